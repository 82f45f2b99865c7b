using UnityEngine;

/// <summary>
/// Releases express (feed and banner) ads. No native ad views exist here, so destroying one
/// only logs it.
/// </summary>
public class NativeAdManager
{
    private static NativeAdManager instance;

    public static NativeAdManager Instance()
    {
        if (instance == null)
        {
            instance = new NativeAdManager();
        }
        return instance;
    }

    /// <summary>
    /// Takes the ad's handle as the SDK gives it.
    /// </summary>
    public void DestoryExpressAd(object expressAd)
    {
        Debug.Log("DestoryExpressAd");
    }
}
