/*
 * Loads and shows rewarded video ads through the ad SDK and pays out a caller's reward. Init must
 * run first to create AdNative. LoadRewardAd builds an AdSlot and passes the callback to a
 * RewardVideoAdListener; when the ad loads, that listener attaches a RewardAdInteractionListener
 * carrying the same callback and shows the ad at once. Only a verified reward marks the daily ad
 * mission, runs the callback and records one view with AdvertisementManager.
 */
using ByteDance.Union;
using System;
using UnityEngine;
using Object = System.Object;

public class ZiJieRewardAd
{
    private AdNative AdNative;

    public RewardVideoAd rewardVideoAd;
    public System.Action AdvertisementAction;

    public void Init()
    {
        AdNative = SDK.CreateAdNative();

        SDK.RequestPermissionIfNecessary();

    }
    
    //加载激励广告
    public void LoadRewardAd(Action action, string CodeId)
    {
        // A held ad is disposed and cleared and the call returns without loading, so the call
        // after that is the one that loads.
        if (rewardVideoAd != null)
        {
            Debug.LogError("广告已经加载");
            rewardVideoAd.Dispose();
            rewardVideoAd = null;
            return;
        }
        // Whatever amount OnRewardVerify receives is only logged; the callback takes no arguments.
        AdSlot adSlot = new AdSlot.Builder()
            .SetCodeId(CodeId)
            .SetSupportDeepLink(true)
            .SetImageAcceptedSize(1080, 1920)
            .SetRewardName("钻石") // 奖励的名称
            .SetRewardAmount(3) // 奖励的数量
            .SetUserID("user123") // 用户id,必传参数
            .SetMediaExtra("media_extra") // 附加参数，可选
            .SetOrientation(AdOrientation.Vertical) //必填参数，期望视频的播放方向：AdOrientation.HORIZONTAL（横向）或AdOrientation.VERTICAL（竖向）
            .SetExpressViewAcceptedSize(1080, 1920) //期望模板广告view的size,单位dp
            .Build();

        AdNative.LoadRewardVideoAd(adSlot, new RewardVideoAdListener(action));
    }
}

public class RewardVideoAdListener : IRewardVideoAdListener
{
    public System.Action rewardAction;

    public RewardVideoAdListener(Action action)
    {
        rewardAction = action;
    }
    /// <summary>
    /// Load errors are only logged; the reward callback never runs on this path.
    /// </summary>
    public void OnError(int code, string message)
    {
        Debug.LogError("OnRewardError: " + message);
    }

    /// <summary>
    /// 广告资源加载完毕回调
    /// </summary>
    /// <param name="ad">激励式视频广告对象</param>
    public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad)
    {
        // An express ad loaded here is neither shown nor given the reward listener, so the
        // callback cannot fire from it.
        Debug.Log("OnExpressRewardVideoAdLoad");
    }

    /// <summary>
    /// 视频广告Id素材加载完成回调
    /// </summary>
    /// <param name="ad">激励式视频广告对象</param>
    public void OnRewardVideoAdLoad(RewardVideoAd ad)
    {

        Debug.Log("OnRewardVideoAdLoad");
        // Attaches the callback before the show call at the end of this method, so the showing's
        // reward events reach it.
        ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(rewardAction));
        ad.SetDownloadListener(new AppDownloadListener());
        Debug.Log(string.Format("获取广告交互类型:{0}", ad.GetInteractionType()));
        ad.ShowRewardVideoAd();
    }

    /// <summary>
    /// 视频广告素材物料缓存成功。
    /// </summary>
    public void OnRewardVideoCached()
    {
        Debug.Log("OnRewardVideoCached");
    }
}

/// <summary>
/// 视频广告交互类
/// </summary>
public class RewardAdInteractionListener : IRewardAdInteractionListener
{
    public System.Action rewardAction;

    public RewardAdInteractionListener(Action action)
    {
        rewardAction = action;
    }
    /// <summary>
    /// 广告关闭
    /// </summary>
    public void OnAdClose()
    {
        Debug.Log("关闭广告");
    }

    /// <summary>
    /// 广告展示时回调。
    /// </summary>
    public void OnAdShow()
    {
        Debug.Log("展示广告");
    }

    /// <summary>
    /// 广告视频/图片被点击
    /// </summary>
    public void OnAdVideoBarClick()
    {
        Debug.Log("视频被点击");
    }

    /// <summary>
    /// 奖励已经校验。
    /// </summary>
    /// <param name="rewardVerify">true 有效。</param>
    /// <param name="rewardAmount">奖励的数量</param>
    /// <param name="rewardName">奖励的名称</param>
    public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
    {
        Debug.Log(string.Format(" 奖励发放有效 rewardVerify:{0},rewardAmount{1},rewardName{2}", rewardVerify, rewardAmount, rewardName));
        // An unverified reward returns before any side effect; only the log line above has run.
        if (!rewardVerify)
        {
            return;
        }
        // Order: daily mission mark, then the caller's reward, then a view count of 1 through
        // SetLookADCount.
        Singleton<DailyMissionManager>.Instance.MarkDailyMission(DailyMissionEnum.AD);

        rewardAction?.Invoke();
        AdvertisementManager.Instance.SetLookADCount(1);
    }

    /// <summary>
    ///  视频播放完成回调。
    /// </summary>
    public void OnVideoComplete()
    {
        Debug.Log("视频播放完成");
    }

    /// <summary>
    /// 视频播放出错的回调
    /// </summary>
    public void OnVideoError()
    {
        Debug.Log("视频播放错误");
    }
}
