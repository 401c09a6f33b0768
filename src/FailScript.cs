/*
 * Shows the fail screen and leaves the level: FailClick may request one interstitial, picked by a
 * counter kept in PlayerPrefs, then hides the gameplay controls and opens the fail dialog. Restart
 * and MainMenu show the loading object and start coroutines that wait one second, then load the
 * current scene or the first scene.
 */
using System.Collections;
using UnityEngine;

public class FailScript : MonoBehaviour
{
    public GameObject Loading;
    public GameObject GP_Controls;
    public GameObject FailDialog;
    public bool DisplayAds = false;

    private void Start()
    {
        // Resets time scale on scene start, so the level runs normally even if time was stopped
        // before it loaded.
        Time.timeScale = 1f;
    }

    private void Awake()
    {

    }

    private void Update()
    {

    }
    #region UI BUTTONS

    public void FailClick()
    {
        PlayerPrefs.SetInt("ChartBoastPart", 1);
        // The DisplayAds flag lets the ad request run at most once per instance; later clicks only
        // hide the controls and show the dialog.
        if (!DisplayAds)
        {
            DisplayAds = true;
            {
                PlayerPrefs.SetInt("ChartBoastPart", 1);
                // The stored count picks one of five tags by its remainder mod 5 and is then
                // advanced by one, e.g. 7 gives remainder 2, requests "GamePlay1" and stores 8. A
                // missing key reads as 0 and takes the first branch; a negative count matches no
                // branch and is not advanced.
                int show_ads = PlayerPrefs.GetInt("Ads");
                if (show_ads % 5 == 0)
                {
                    GssAdSdk.MelrovikAds.getInterestitial("AppLovinTag");
                    GssAdSdk.MelrovikAds.logScreen("Applovin Interstitial");
                    Debug.Log("Applovin Interstitial");
                    show_ads = show_ads + 1;
                    PlayerPrefs.SetInt("Ads", show_ads);
                }
                else if (show_ads % 5 == 1)
                {
                    GssAdSdk.MelrovikAds.getInterestitial("GamePlay");
                    Debug.Log("Admob Interstitial");
                    GssAdSdk.MelrovikAds.logScreen("Admob Interstitial");
                    show_ads = show_ads + 1;
                    PlayerPrefs.SetInt("Ads", show_ads);
                }
                else if (show_ads % 5 == 2)
                {
                    GssAdSdk.MelrovikAds.getInterestitial("GamePlay1");
                    GssAdSdk.MelrovikAds.logScreen("chartboost Interstitial");
                    Debug.Log("chartboost Interstitial");
                    show_ads = show_ads + 1;
                    PlayerPrefs.SetInt("Ads", show_ads);
                }

                else if (show_ads % 5 == 3)
                {
                    GssAdSdk.MelrovikAds.getInterestitial("GamePlay2");
                    GssAdSdk.MelrovikAds.logScreen("Admob Interstitial");
                    Debug.Log("Admob Interstitial");
                    show_ads = show_ads + 1;
                    PlayerPrefs.SetInt("Ads", show_ads);
                }
                else if (show_ads % 5 == 4)
                {
                    GssAdSdk.MelrovikAds.getInterestitial("GamePlay3");
                    GssAdSdk.MelrovikAds.logScreen("Heyzap Interstitial");
                    Debug.Log("Heyzap Interstitial");
                    show_ads = show_ads + 1;
                    PlayerPrefs.SetInt("Ads", show_ads);
                }
            }

        }
        {
            // The controls are hidden only if they are active; the dialog is shown either way.
            if (!GP_Controls.activeSelf)
            {

            }
            else
            {
                GP_Controls.SetActive(false);
            }
            FailDialog.SetActive(true);
        }
    }

    public void Restart()
    {
        Loading.SetActive(true);
        // WaitForSeconds runs on scaled time, so the scale must be nonzero or the delay coroutine
        // never finishes.
        Time.timeScale = 1f;
        StartCoroutine(Restart_Delay());
    }

    public void MainMenu()
    {
        Loading.SetActive(true);
        Time.timeScale = 1f;
        StartCoroutine(MainMenu_Delay());
    }

    #endregion

    IEnumerator Restart_Delay()
    {
        Time.timeScale = 1f;
        yield return new WaitForSeconds(1f);
        // Reloads the scene that is currently loaded, by its build index.
        Application.LoadLevelAsync(Application.loadedLevel);
    }

    IEnumerator MainMenu_Delay()
    {
        Time.timeScale = 1f;
        yield return new WaitForSeconds(1f);
        // Index 0 is the first scene in the build settings.
        Application.LoadLevelAsync(0);
    }
}
