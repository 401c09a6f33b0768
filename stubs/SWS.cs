// A plain stand-in for the path mover of the third-party waypoint asset, which no registry serves:
// it keeps whether its run is paused and moves nothing.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public bool paused;

        public void Pause() { paused = true; }
        public void Resume() { paused = false; }
    }
}
