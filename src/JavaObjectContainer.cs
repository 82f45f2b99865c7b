/*
 * Creates two Android Java handles on first access and caches them: the Unity player's current
 * activity and the com.common.commonutil.Common class. CdkManager and CommonUtil pass the activity
 * to that class's getVersionCode.
 */
using UnityEngine;

/// <summary>
/// 存储用于与Android原生对象交互的C#对象
/// 可以在需要时扩展更多内容
/// </summary>
public class JavaObjectContainer : Singleton<JavaObjectContainer>
{
    private AndroidJavaObject currentActivity;
    private AndroidJavaClass commonUtil;
    public AndroidJavaObject CurrentActivity
    {
        get
        {
            if (currentActivity == null)
            {
                AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                // Fetched once; later reads reuse the cached activity.
                currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return currentActivity;
        }
    }
    public AndroidJavaClass CommonUtil
    {
        get
        {
            if (commonUtil == null)
            {
                commonUtil = new AndroidJavaClass("com.common.commonutil.Common");
            }
            return commonUtil;
        }
    }
}
