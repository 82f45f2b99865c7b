/*
 * Decides how each rewarded-ad request is served and keeps the counters behind that choice in
 * PlayerPrefs and UserManager. Awake sets the static Instance, initialises ZiJieRewardAd, restores
 * the stored platform, and starts a download of an AdConfig whose platform is then stored.
 * LoadRewardAd tries, in order, an ad coupon, then the random skip flag, then hands the request to
 * ZiJieRewardAd if today's quota is above zero. SetLookADCount adds to the watched total, rolls
 * the skip flag again and spends one unit of quota.
 */
using Communication;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Only AdPlatformEnum is read from the downloaded JSON; SetAdPlatform stores it as an int.
/// </summary>
public class AdConfig
{
    /// <summary>
    /// 广告平台类型
    /// </summary>
    public AdPlatformEnum AdPlatformEnum;
}

public class AdvertisementManager : MonoBehaviour
{
    public static AdvertisementManager Instance;

    private ZiJieRewardAd ziJieRewardAd;

    float timeLimit = 5;
    private Timer timer;

    /// <summary>
    /// Chooses the slot table in AdvertisementConst; adPlatformEnum, which is set from config and
    /// PlayerPrefs, is a separate field.
    /// </summary>
    public AdvertisementEnum AdvertisementEnum = AdvertisementEnum.Zijie;

    public AdPlatformEnum adPlatformEnum = AdPlatformEnum.Zijie;

    string SkipAd = "SkipAd";
    string LookAdCount = "LookAdCount";
    string AdPlatform = "AdPlatform";
    string AdConfigUrl = "https://config.example/AdConfigJson.json";

    /// <summary>
    /// The quota that CheckTodayAdCount restores on a new day.
    /// </summary>
    int adCount = 50;
    AdConfig adConfig;

    private void Awake()
    {
        Instance = this;
        ziJieRewardAd = new ZiJieRewardAd();
        ziJieRewardAd.Init();
        // Runs before the coroutine, so adPlatformEnum holds the stored value (or Mix) even if the
        // download fails.
        GetAdPlatform();
        StartCoroutine(GetAdPlatformConfig());
    }

    void InitTime()
    {
        timer = new Timer(1000, int.MaxValue);
        timer.Start(timeLimit);
    }

    void GetAdPlatform()
    {
        //本地保存的平台类型广告
        if (PlayerPrefs.HasKey(AdPlatform))
        {
            int a = PlayerPrefs.GetInt(AdPlatform);
            adPlatformEnum = (AdPlatformEnum)a;
        }
        else
        {
            adPlatformEnum = AdPlatformEnum.Mix;
        }
    }

    // 设置广告平台类型
    void SetAdPlatform(AdPlatformEnum adplatformEnum)
    {
        adPlatformEnum = adplatformEnum;
        PlayerPrefs.SetInt(AdPlatform, (int)adPlatformEnum);
    }

    // 获取广告平台类型
    IEnumerator GetAdPlatformConfig()
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(AdConfigUrl))
        {
            //发送请求，挂起等待响应
            yield return webRequest.SendWebRequest();
            //检查网络错误
            if (webRequest.isHttpError || webRequest.isNetworkError)
            {
                Debug.LogError(webRequest.error + "\n" + webRequest.downloadHandler.text);
            }
            else
            {
                string strresult = webRequest.downloadHandler.text;
                Debug.Log(strresult);

                adConfig = JsonObjectSerializer.Instance.Deserialize<AdConfig>(strresult);
                SetAdPlatform(adConfig.AdPlatformEnum);
            }
        }
    }

    /// <summary>
    /// Bool变量True代表跳过广告 反之
    /// 跳过广告 直接发奖励
    /// </summary>
    /// <returns></returns>
    bool GetSkipAd()
    {
        // A missing key reads as 0, so ads play until SetSkipAD(1) is called.
        if (PlayerPrefs.GetInt(SkipAd) == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置跳过广告bool变量
    /// 1代表跳过 直接发奖励
    /// 0 代表正常播放广告
    /// </summary>
    /// <returns></returns>
    public void SetSkipAD(int value)
    {
        PlayerPrefs.SetInt(SkipAd ,value);
    }

    /// <summary>
    /// 增加已查看广告次数的接口
    /// </summary>
    /// <param name="count"></param>
    public void SetLookADCount(int count)
    {
        int mycount = 0;
        if (PlayerPrefs.HasKey(LookAdCount))
        {
            mycount = PlayerPrefs.GetInt(LookAdCount);
        }
        mycount += count;
        PlayerPrefs.SetInt(LookAdCount, mycount);

        //设置是否跳过广告
        int a = UnityEngine.Random.Range(0, 5);
        SetSkipAD(0);
        if (a <= 1)
        {
            SetSkipAD(1);
        }
        SetToadyAdCount();
    }
    /// <summary>
    /// 拿到已查看广告次数的接口
    /// </summary>
    public int GetLookADCount()
    {
        int mycount = 0;
        if (PlayerPrefs.HasKey(LookAdCount))
        {
            mycount = PlayerPrefs.GetInt(LookAdCount);
        }
        return mycount;
    }

    /// <summary>
    /// 程序内调用这个接口 加载广告
    /// 回调函数 是返回的奖励
    /// </summary>
    /// <param name="action"></param>
    public void LoadRewardAd(System.Action action, string CodeId)
    {
        #region 加载广告
        // The timer is created lazily and is restarted only when the request goes to
        // ZiJieRewardAd.
        if (timer == null)
        {
            InitTime();
        }
        // 判断广告券是否可用
        if (Singleton<UserManager>.Instance.GetSkipAdCount() > 0)
        {
            action?.Invoke();//直接触发返回结束广告
            //使用广告券
            int skipAdCount = Singleton<UserManager>.Instance.GetSkipAdCount();
            ToastManager.Instance.ShowToast($"使用了广告券，已跳过广告领取奖励！当前剩余广告券{skipAdCount - 1}个");
            Singleton<UserManager>.Instance.SetSkipAdCount(skipAdCount - 1);
        }
        else if (GetSkipAd())
        {
            ToastManager.Instance.ShowToast("恭喜你获得了神秘魔法的祝福，跳过广告领取奖励！");
            Singleton<DailyMissionManager>.Instance.MarkDailyMission(DailyMissionEnum.AD);
          
            action?.Invoke();//直接触发返回结束广告
            // Cleared after use, so one successful roll skips exactly one request.
            SetSkipAD(0);
        }
        else if (CheckTodayAdCount())
        {
            ziJieRewardAd.LoadRewardAd(action, CodeId);
            timer.ReStart();
        }
        else
        {
            ToastManager.Instance.ShowToast("每日广告次数已用尽");
        }
        #endregion
    }

    /// <summary>
    /// 检测今天还能够观看视频的次数有多少
    /// </summary>
    public bool CheckTodayAdCount()
    {
        DateTime time = Singleton<UserManager>.Instance.GetLastAdDate();

        // Compares now with midnight of the last ad date: a last ad at 23:00 yesterday and now at
        // 00:30 gives Days = 1, so the quota resets to adCount and the date becomes now.
        if ((DateTime.Now -new DateTime(time.Year, time.Month, time.Day, 0 , 0 , 0)).Days != 0)
        {
            // 设置广告时间
            Singleton<UserManager>.Instance.SetLastAdDate(DateTime.Now);
            Singleton<UserManager>.Instance.SetTodayAdCount(adCount);
        }
        return Singleton<UserManager>.Instance.GetTodayAdCount() > 0;
    }

    /// <summary>
    /// 设置今天观看视频的总次数
    /// </summary>
    public void SetToadyAdCount()
    {
        int todayCount = Singleton<UserManager>.Instance.GetTodayAdCount();
        // There is no lower bound: 0 becomes -1, which CheckTodayAdCount still treats as
        // exhausted.
        todayCount--;
        Singleton<UserManager>.Instance.SetTodayAdCount(todayCount);
        ToastManager.Instance.ShowToast($"今日广告资源剩余{todayCount}");
    }

}
