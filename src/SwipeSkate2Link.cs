/*
 * Clicked passes a fixed market URL to the platform to open.
 */
using UnityEngine;

public class SwipeSkate2Link : MonoBehaviour {
    public void Clicked()
    {
        Application.OpenURL("market://details?id=com.melvalor.swipeskate2");
    }
}
