/*
 * Redeems a code the player enters. CheckCdk stores it in CDK. GetCdkJson then either downloads
 * the JSON map of codes to CdkBody or reuses the cached map before AnalyzeCdk checks it. A code
 * succeeds only if it is in the map, has no PlayerPrefs mark and has a Version no higher than the
 * Android version code. Success marks the code and passes each reward to RewardManager. CDK is
 * read only when the download ends, so a second CheckCdk during the request means the newer code
 * is the one checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Consts;
using UnityEngine;
using UnityEngine.Networking;
using SDKWarehouse;

[Serializable]
public class CdkBody
{
    public int Version;
    public int Coin;
    public int Diamon;
    public int EquipmentPiece;
    public int GemstonPiece;
    public long Exp;
    //额外的奖励
    public List<RewardData> rewardDatas;
}
public class CdkManager : SingletonMono<CdkManager>
{
    private string url = "https://cdk-config.example/CdkJsonV2.json";
    
    private string CDK;
    /// <summary>
    /// Null until a download parses. A failed request only logs an error, shows no toast and leaves
    /// this null, so the next CheckCdk downloads again.
    /// </summary>
    private Dictionary<string, CdkBody> cdkBody;
    private void Awake()
    {
        UnityEngine.Debug.Log("当前网络状态：" + UnityEngine.Application.internetReachability);
    }
    public void CheckCdk(string Cdk)
    {
        CDK = Cdk;
        GetCdkJson();
    }

    void GetCdkJson()
    {
        if(cdkBody == null)
        {
            StartCoroutine(GetRequest());
            return;
        }
        else
        {
            AnalyzeCdk();
        }
    }
    IEnumerator GetRequest()
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(url))
        {

            yield return webRequest.SendWebRequest();

            if (webRequest.isHttpError || webRequest.isNetworkError)
            {
                UnityEngine.Debug.LogError(webRequest.error + "\n" + webRequest.downloadHandler.text);
            }
            else
            {
                string response = webRequest.downloadHandler.text;
                UnityEngine.Debug.Log(response);
                // On malformed JSON, Deserialize returns null, which AnalyzeCdk reports as a
                // failed check.
                cdkBody = JsonObjectSerializer.Instance.Deserialize<Dictionary<string, CdkBody>>(response);

                AnalyzeCdk();
            }
        }
    }

    //解析Cdk
    void AnalyzeCdk()
    {
        if (cdkBody != null && cdkBody.ContainsKey(CDK))
        {
            //查询是否已经使用了
            if (PlayerPrefs.HasKey(CDK))
            {
                ToastManager.Instance.ShowToast("这个兑换码已经使用过了");
                return;
            }
            //检查版本号
            //获取当前的版本号
            string Version = Singleton<JavaObjectContainer>.Instance.CommonUtil.CallStatic<string>("getVersionCode", Singleton<JavaObjectContainer>.Instance.CurrentActivity);
            // An unparsable version string leaves VersionCode at 0, so any code whose Version is
            // above 0 is rejected.
            int VersionCode = 0; int.TryParse(Version, out VersionCode);
            Debug.Log(string.Format("CDK版本号:{0},当前版本号:{1}", cdkBody[CDK].Version, VersionCode));
            //校验当前版本号
            if (cdkBody[CDK].Version <= VersionCode)
            {
                // The mark is saved before any reward is granted, so the code counts as used even
                // if a later reward call throws.
                PlayerPrefs.SetInt(CDK, 1);
            }
            else
            {
                ToastManager.Instance.ShowToast("兑换码校验失败");
                return;
            }
            ToastManager.Instance.ShowToast("兑换成功！");
            SingletonMono<RewardManager>.Instance.GenerateCoinReward(cdkBody[CDK].Coin);
            SingletonMono<RewardManager>.Instance.GenerateDiamondReward(cdkBody[CDK].Diamon);
            SingletonMono<RewardManager>.Instance.GenerateExperienceReward(cdkBody[CDK].Exp);
            SingletonMono<RewardManager>.Instance.GenerateEquipmentPieceReward(cdkBody[CDK].EquipmentPiece);
            SingletonMono<RewardManager>.Instance.GenerateGemstonePieceReward(cdkBody[CDK].GemstonPiece);
            for (int i = 0; i < cdkBody[CDK].rewardDatas.Count; i++)
            {
                // Only the last extra reward gets true; with an empty list, GetReward is never
                // called.
                if (i == cdkBody[CDK].rewardDatas.Count - 1)
                {
                    SingletonMono<RewardManager>.Instance.GetReward(cdkBody[CDK].rewardDatas[i], true);
                }
                else
                {
                    SingletonMono<RewardManager>.Instance.GetReward(cdkBody[CDK].rewardDatas[i], false);
                }
            }
        }
        else
        {
            ToastManager.Instance.ShowToast("兑换码校验失败");
        }
    }
}
