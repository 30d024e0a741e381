using UnityEngine;
using UnityEngine.UI;

public class EventController : MonoBehaviour
{
    void OnApplicationFocus(bool focusStatus)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AdMediator.showInterstitial();
        }

    }
}
