/*
 * On each enable, asks Android's UI mode service whether the device runs in television mode and
 * turns on the matching child, AndroidTV or Default, under UpSprite and, when assigned,
 * DownSprite.
 */
using UnityEngine;

public class FirstTutorial : MonoBehaviour
{
    public Transform UpSprite;
    public Transform DownSprite;

    void OnEnable()
    {

        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ob_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass ob_Context = new AndroidJavaClass("android.content.Context");
        AndroidJavaObject ob_UI_MODE_SERVICE = ob_Context.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");
        // getSystemService with the UI_MODE_SERVICE name returns the UiModeManager, whose current
        // mode type is compared with Configuration's television constant.
        AndroidJavaObject ob_systemService = ob_Activity.Call<AndroidJavaObject>("getSystemService", ob_UI_MODE_SERVICE);
        int currentModeType = ob_systemService.Call<int>("getCurrentModeType");
        AndroidJavaClass ob_Configuration = new AndroidJavaClass("android.content.res.Configuration");
        int televisionModeType = ob_Configuration.GetStatic<int>("UI_MODE_TYPE_TELEVISION");

        if (televisionModeType == currentModeType)
        {
            // Only activation happens here; the other child keeps whatever active state it already
            // had.
            UpSprite.FindChild("AndroidTV").gameObject.SetActive(true);
            if (DownSprite != null)
            {
                DownSprite.FindChild("AndroidTV").gameObject.SetActive(true);
            }
        }
        else
        {
            UpSprite.FindChild("Default").gameObject.SetActive(true);
            if (DownSprite != null)
            {
                DownSprite.FindChild("Default").gameObject.SetActive(true);
            }
        }
    }
}
