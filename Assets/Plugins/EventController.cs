/*
 * Shows an AdMediator interstitial when the app regains focus on Android.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventController : MonoBehaviour
{
    void OnApplicationFocus(bool focusStatus)
    {
        // Unity also calls this when focus is lost, and then no ad is shown.
        if (focusStatus && Application.platform == RuntimePlatform.Android)
        {
            AdMediator.showInterstitial();
        }

    }
}
