/*
 * Runs the top menu bar: currency labels, buttons that open reward and settings dialogs, and an
 * online-reward countdown. It also checks time against a server clock from TimerManager. Start
 * wires the listeners, loads the reward schedule, and requests server time to grant offline
 * rewards or flag a device clock that disagrees with it. Three coroutines stamp the last-exit time
 * each minute, add ten seconds of online time every ten seconds, and recheck server time every
 * five minutes. Online progress is kept in UserManager, so a restart resumes the countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TopMenuUI : MonoBehaviour
{
    public TextMeshProUGUI CoinText;
    public TextMeshProUGUI DiamondText;
    public Text EquipmentPiecesText;
    public Text GemstonePiecesText;
    public TextMeshProUGUI onlineText;
    public Button OnlineRewardsBtn;
    public Button SigninBtn;
    public Button LotteryBtn;
    public Button SettingBtn;
    public GameObject onlineRedPoint;
    public GameObject signinRedPoint;
    public GameObject lotteryRedPoint;
    
    /// <summary>
    /// The moment this screen started or last reset the online schedule; reward due times are
    /// computed from it.
    /// </summary>
    public DateTime startGameTime;
    public DateTime nextOnlineRewardDate;
    [HideInInspector]public OnlineRewardEnum nextOnlineRewardEnum;

    void Start()
    {
        SetButtonListener();
        RefreshUserMoney();
        LoadOnlineRewardDate();
        TimerManager.Instance.GetCurrentHttpTime(ContrastLeaveTime);
        // Unsubscribed in OnDestroy so the singleton event does not keep calling into a destroyed
        // menu.
        Singleton<UserManager>.Instance.UserInfoChange += RefreshUserMoney;
        StartCoroutine(Tick());
        StartCoroutine(Tick10());
        StartCoroutine(Tick300());
    }

    private void ContrastLeaveTime(long time)
    {
        
        var lastExitGameDate=Singleton<UserManager>.Instance.GetLastExitGameDate();
        // A stored date whose timestamp is zero or negative is replaced by server time, which
        // gives zero offline minutes.
        if (TimeUtils.ConvertToTimeStamp(lastExitGameDate)<=0)
        {
            lastExitGameDate = TimeUtils.ConvertToDateTime(time);
        }
        Debug.LogError("lastExitGameDate"+lastExitGameDate);
        // Server time is milliseconds since 1970, converted to a local DateTime so it can be
        // compared with DateTime.Now and the stored exit date.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1));
        DateTime dt = startTime.AddMilliseconds(time);
        // Offline minutes: a last exit at 10:00 and server time of 10:20 give 20.
        var exitminutes = (int)(dt - lastExitGameDate).TotalMinutes;
        // The gap between the device clock and the server, in whole minutes. A gap beyond 30
        // either way counts as a time error.
        int timeMinute = (int)(dt - DateTime.Now).TotalMinutes;
        if (timeMinute>30||timeMinute<-30)
        {
            Singleton<UserManager>.Instance.SetTimeErrorCount();
            SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.LastTimeErrorDialog,null);
        }
        else if(Singleton<UserManager>.Instance.GetTimeErrorCount()>1)
        {
            // After more than one recorded error, later checks with a correct clock still show the
            // data error dialog and give no offline reward.
            SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.DataErrorDialog,null);
        }
        else
        {
            Debug.Log("exitminutes:"+exitminutes);
            // Offline rewards need more than five minutes away. In this branch the exit date is
            // updated whether or not a reward is shown.
            if (exitminutes > 5)
            {
                SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.OfflineRewardDialog,exitminutes);
            }
            Singleton<UserManager>.Instance.SetLastExitGameDate(DateTime.Now);
        }
    }

    void OnApplicationPause(bool pause)
    {
        // A pause value of false means the app resumed, so offline time and clock drift are
        // checked again.
        if (pause == false)
        {
            TimerManager.Instance.GetCurrentHttpTime(ContrastLeaveTime);
        }
    }

    void OnDestroy()
    {
        Singleton<UserManager>.Instance.UserInfoChange -= RefreshUserMoney;
        RemoveButtonListener();
    }

    void SetButtonListener()
    {
        SettingBtn.onClick.AddListener(SettingClick);
        OnlineRewardsBtn.onClick.AddListener(OnlineRewardsClick);
        SigninBtn.onClick.AddListener(SigninClick);
        LotteryBtn.onClick.AddListener(LotteryClick);
    }

    void RemoveButtonListener()
    {
        SettingBtn.onClick.RemoveListener(SettingClick);
        OnlineRewardsBtn.onClick.RemoveListener(OnlineRewardsClick);
        SigninBtn.onClick.RemoveListener(SigninClick);
        LotteryBtn.onClick.RemoveListener(LotteryClick);
    }

    void RefreshUserMoney()
    {
        CoinText.text = 
            Singleton<CountUtils>.Instance.CountTransform(Singleton<UserManager>.Instance.GetUserCoin());
        DiamondText.text = Singleton<UserManager>.Instance.GetUserDiamond().ToString();
        EquipmentPiecesText.text = Singleton<UserManager>.Instance.GetEquipmentPiece().ToString();
        GemstonePiecesText.text = Singleton<UserManager>.Instance.GetGemstonePiece().ToString();
    }

    void OnlineRewardsClick()
    {
        onlineRedPoint.gameObject.SetActive(false);
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.OnlineRewardDialog,this);
    }

    void SigninClick()
    {
        signinRedPoint.gameObject.SetActive(false);
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.SigninRewardDialog, null);
    }

    void LotteryClick()
    {
        lotteryRedPoint.gameObject.SetActive(false);
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.LotteryRewardDialog,null);
    }

    void SettingClick()
    {
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.SettingPopupDialog,null);
    }

    private void Update()
    {
        // Counts down as MM:SS with no cap on the minutes, so 125 seconds shows 02:05.
        if (nextOnlineRewardDate>DateTime.Now)
        {
            var leftSeconds=(int)(nextOnlineRewardDate - DateTime.Now).TotalSeconds;
            onlineText.text = $"{(leftSeconds/60).ToString("00")}:{(leftSeconds%60).ToString("00")}";
        }
        else
        {
            onlineText.text = "可领取";
        }
    }

    public void RefreshOnlineReward()
    {
        // Unlike LoadOnlineRewardDate, this restarts the schedule from now and clears the
        // accumulated online seconds, so the next reward's full wait applies.
        startGameTime = DateTime.Now;
        var date = Singleton<UserManager>.Instance.GetAlreadyOnlineRewardDate();
        // A stored reward date from another calendar day resets the claimed progress to None.
        if (date.Date!=startGameTime.Date)
        {
            Singleton<UserManager>.Instance.SetAlreadyGetOnlineReward(OnlineRewardEnum.None);
            Singleton<UserManager>.Instance.SetAlreadOnlineRewardDate(DateTime.Now);
        }
        var localAlreadyGetOnlineRewardEnum = Singleton<UserManager>.Instance.GetAlreadyGetOnlineReward();
        nextOnlineRewardEnum = SingletonMono<RewardManager>.Instance.GetNextRewardEnum(localAlreadyGetOnlineRewardEnum);
        nextOnlineRewardDate =
            SingletonMono<RewardManager>.Instance.GetOnlineRewardDatetime(nextOnlineRewardEnum, startGameTime);
        var rewardData=SingletonMono<RewardManager>.Instance.GenerateNextReward(localAlreadyGetOnlineRewardEnum);
        Singleton<UserManager>.Instance.SetCurrentOnlineRewardData(rewardData);
        Singleton<UserManager>.Instance.SetNextOnlineRewardSeconds(0);
    }

    public void LoadOnlineRewardDate()
    {
        startGameTime = DateTime.Now;
        var date = Singleton<UserManager>.Instance.GetAlreadyOnlineRewardDate();
        // Here only a new day regenerates the pending reward; on the same day the stored reward is
        // kept.
        if (date.Date!=startGameTime.Date)
        {
            Singleton<UserManager>.Instance.SetAlreadyGetOnlineReward(OnlineRewardEnum.None);
            Singleton<UserManager>.Instance.SetAlreadOnlineRewardDate(DateTime.Now);
            var rewardData=SingletonMono<RewardManager>.Instance.GenerateNextReward(OnlineRewardEnum.None);
            Singleton<UserManager>.Instance.SetCurrentOnlineRewardData(rewardData);
            Singleton<UserManager>.Instance.SetNextOnlineRewardSeconds(0);
        }
        var localAlreadyGetOnlineRewardEnum = Singleton<UserManager>.Instance.GetAlreadyGetOnlineReward();
        nextOnlineRewardEnum = SingletonMono<RewardManager>.Instance.GetNextRewardEnum(localAlreadyGetOnlineRewardEnum);
        var localNextOnlineRewardSeconds = Singleton<UserManager>.Instance.GetNextOnlineRewardSeconds();
        // Accumulated online seconds move the due time earlier: a reward due 600 s after start,
        // with 120 s accumulated, is due in 480 s.
        nextOnlineRewardDate =
            SingletonMono<RewardManager>.Instance.GetOnlineRewardDatetime(nextOnlineRewardEnum, startGameTime)
                .AddSeconds(-localNextOnlineRewardSeconds);
    }

    private IEnumerator Tick()
    {
        while (true)
        {
            yield return new WaitForSeconds(60);
            // Stamped every minute, so the stored exit time trails the real stop by at most about
            // a minute.
            Singleton<UserManager>.Instance.SetLastExitGameDate(DateTime.Now);
        }
    }

    private IEnumerator Tick10()
    {
        while (true)
        {
            yield return new WaitForSeconds(10);
            var nextOnlineRewardSeconds = Singleton<UserManager>.Instance.GetNextOnlineRewardSeconds();
            // Adds ten seconds per tick, so online progress is kept in ten-second steps across
            // restarts.
            Singleton<UserManager>.Instance.SetNextOnlineRewardSeconds(nextOnlineRewardSeconds+10);
        }
    }

    private IEnumerator Tick300()
    {
        while (true)
        {
            yield return new WaitForSeconds(300);
            TimerManager.Instance.GetCurrentHttpTime(CheckHeartTime);
        }
    }

    void CheckHeartTime(long time)
    {
        var timeDiff = time - Singleton<UserManager>.Instance.HeartTime;
        Debug.LogError("timeDiff"+timeDiff);
        // Checks run five minutes apart, so less than 240000 ms (four minutes) of server time
        // counts as a time error, and HeartTime is left unchanged.
        if (timeDiff<240000)
        {
            SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.LastTimeErrorDialog,null);
        }
        else
        {
            Singleton<UserManager>.Instance.HeartTime = time;
        }
    }
}
