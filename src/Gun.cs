using UnityEngine;

public class Gun : MonoBehaviour
{
    // The scope's zoom step, 0 to 4; MoveAround turns slower at higher steps.
    public int IndexZoom;
}
