// A plain stand-in for the ad SDK, which is not rebuilt: each call writes one line naming the call
// and its argument, and no ad is shown.
using UnityEngine;

namespace GssAdSdk
{
    public static class MelrovikAds
    {
        public static void getInterestitial(string placement) { Debug.Log("MelrovikAds.getInterestitial(" + placement + ")"); }
        public static void logScreen(string name) { Debug.Log("MelrovikAds.logScreen(" + name + ")"); }
        public static void destroyBanners() { Debug.Log("MelrovikAds.destroyBanners()"); }
    }
}
