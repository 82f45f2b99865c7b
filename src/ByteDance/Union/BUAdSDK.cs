/*
 * Callback contracts and enums for an ad SDK. Each load listener pairs OnError(code, message) with
 * one success callback that hands over the loaded ad or ads. Interaction and dislike listeners
 * report what the user does with an ad after it appears. Implementers must match each signature
 * exactly because the collection types differ: express ads arrive as List, while feed and
 * draw-feed ads arrive as IList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    #region Interface
    public interface IInteractionAdInteractionListener
    {
        void OnAdClicked();
        void OnAdShow();
        void OnAdDismiss();
    }

    public interface IInteractionAdListener
    {
        void OnError(int code, string message);
        void OnInteractionAdLoad(InteractionAd ad);
    }

    public interface IExpressAdListener
    {
        void OnError(int code, string message);
        void OnExpressAdLoad(List<ExpressAd> ads);
    }

    public interface IDrawFeedAdListener
    {
        void OnError(int code, string message);

        void OnDrawFeedAdLoad(IList<DrawFeedAd> ads);
    }

    public interface IFeedAdListener
    {
        void OnError(int code, string message);

        void OnFeedAdLoad(IList<FeedAd> ads);
    }

    public interface INativeAdListener
    {
        void OnError(int code, string message);

        /// <summary>
        /// Besides the wrapped ad, the raw Java list arrives as an AndroidJavaObject, which works
        /// only through Unity's Android JNI bridge.
        /// </summary>
        void OnNativeAdLoad(AndroidJavaObject list, NativeAd ad);
    }

    public interface IBannerAdListener
    {
        void OnError(int code, string message);

        void OnBannerAdLoad(BannerAd ad);
    }

    public interface ISplashAdListener
    {
        void OnError(int code, string message);
        /**
         * 开屏广告加载回调，与预加载广告加载回调区分开，建议通过这个回调展示加载的内容
         */
        void OnSplashAdLoad(BUSplashAd ad);
    }

    public interface IBannerAdInteractionListener
    {
        void OnAdClicked(int var2);

        void OnAdShow(int var2);
    }

    public interface IDislikeInteractionListener
    {
        void OnSelected(int var1, string var2);

        void OnCancel();

        void OnRefuse();
    }
    #endregion

    #region

    /// <summary>
    /// Values are explicit integers, so reordering members keeps each slot's number, and
    /// CachedSplash (3) stays distinct from Splash (2).
    /// </summary>
    public enum AdSlotType
    {
        /// <summary>
        /// Banner广告
        /// </summary>
        Banner = 0,

        /// <summary>
        /// 插屏广告
        /// </summary>
        InteractionAd = 1,

        /// <summary>
        /// 启动页广告
        /// </summary>
        Splash = 2,

        /// <summary>
        /// 预加载启动页
        /// </summary>
        CachedSplash = 3,

        /// <summary>
        /// 原生广告
        /// </summary>
        Feed = 4,

        /// <summary>
        /// 激励视频
        /// </summary>
        RewardVideo = 5,

        /// <summary>
        /// 全屏视频广告
        /// </summary>
        FullScreenVideo = 6,

        DrawFeed = 7
    }

    public enum AdOrientation
    {
        Vertical = 0,
        Horizontal = 1
    }

    #endregion
}
