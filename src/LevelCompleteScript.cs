/*
 * Opens the complete dialog it was given when CompleteCall runs.
 */
using UnityEngine;

public class LevelCompleteScript : MonoBehaviour
{
    public GameObject CompleteDialog;

    public void CompleteCall()
    {
        CompleteDialog.SetActive(true);
    }
}
