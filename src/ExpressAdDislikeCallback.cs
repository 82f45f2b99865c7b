/*
 * Handles the ad SDK's dislike dialog for express ads. Cancel and refuse only log. A selected
 * reason destroys, through NativeAdManager, the ad chosen by the constructor's type.
 */
using UnityEngine;
using UnityEngine.UI;
using ByteDance.Union;

public sealed class ExpressAdDislikeCallback : ByteDance.Union.IDislikeInteractionListener
{
    private ByteDance.Union.ExpressAd mExpressFeedad;
    private ByteDance.Union.ExpressAd mExpressBannerAd;
    /// <summary>
    /// Chooses which ad OnSelected destroys: 0 for the feed ad, 1 for the banner ad. Any other
    /// value destroys nothing.
    /// </summary>
    private int type;
    public ExpressAdDislikeCallback(ByteDance.Union.ExpressAd mexpressFeedad, ByteDance.Union.ExpressAd mexpressBannerAd,int type)
    {
        mExpressFeedad = mexpressFeedad;
        mExpressBannerAd = mexpressBannerAd;
        this.type = type;
    }


    public void OnCancel()
    {
        Debug.LogError("express dislike OnCancel");
    }

    public void OnRefuse()
    {
        Debug.LogError("express dislike onRefuse");
    }

    public void OnSelected(int position, string reason)
    {
        Debug.LogError("express dislike OnSelected:" + reason);

        switch (type)
        {
            case 0:
                if (mExpressFeedad != null)
                {
                    NativeAdManager.Instance().DestoryExpressAd(mExpressFeedad.handle);
                }
                break;
            case 1:
                if (mExpressBannerAd != null)
                {
                    NativeAdManager.Instance().DestoryExpressAd(mExpressBannerAd.handle);
                    // Clearing the banner reference makes a later selection on this callback skip
                    // the destroy call.
                    mExpressBannerAd = null;
                }
                break;
            default:
                break;
        }
    }
}
