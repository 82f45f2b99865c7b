/*
 * Holds Timer objects and advances each running one by the frame's delta time in LateUpdate;
 * AddTimer and RemoveTimer ignore duplicates and absent entries. It also fetches a remote
 * timestamp in a coroutine, parses the JSON field data.t as a long and hands it to the callback,
 * showing an error dialog when the request fails. Awake writes the static Instance, so the last
 * one awakened is the one reached through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class TimerManager : MonoBehaviour
{
    public static TimerManager Instance;
    private long currentTime;
    
    private readonly List<Timer> timers = new List<Timer>();
    private string timeUrl = "http://api.m.taobao.com/rest/api3.do?api=mtop.common.getTimestamp";

    public void Awake()
    {
        Instance = this;
    }

    private void LateUpdate()
    {
        // Count is read again on every pass, so a timer added during another timer's Update is
        // advanced in the same frame.
        for (int j = 0; j < timers.Count; j++)
        {
            if (timers[j].IsRunning)
            {
                timers[j].Update(Time.deltaTime);
            }
        }
    }

    public void AddTimer(Timer timer)
    {
        if (!timers.Contains(timer))
        {
            timers.Add(timer);
        }
    }

    public void RemoveTimer(Timer timer)
    {
        if (timers.Contains(timer))
        {
            timers.Remove(timer);
        }
    }

    /// <summary>
    /// The callback runs a frame or more later, when the request completes, and only on success.
    /// </summary>
    public void GetCurrentHttpTime(Action<long> action)
    {
        StartCoroutine(GetHttpTime(action));
    }

    #region 淘宝时间获取
    private void GetTimeErrorAction()
    {
        //提示弹窗
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.HttpErrorDialog, null);
    }

    //获取淘宝时间
    IEnumerator GetHttpTime(Action<long> action)
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(timeUrl))
        {
            yield return webRequest.SendWebRequest();
            //对http请求结果的判断
            if (webRequest.isHttpError || webRequest.isNetworkError)
            {
                Debug.LogError(webRequest.error + "\n" + webRequest.downloadHandler.text);
                GetTimeErrorAction();
            }
            else
            {
                string result = webRequest.downloadHandler.text;
                Debug.Log(result);
                //json解析获取时间
                HttpTimeData httpTimeData = JsonObjectSerializer.Instance.Deserialize<HttpTimeData>(result);
                Debug.Log("CurrentHttpTime" + httpTimeData.data.t);
                // If data.t isn't a valid long, the callback never runs and no dialog is shown;
                // TryParse still overwrites currentTime, with 0.
                if (long.TryParse(httpTimeData.data.t, out currentTime))
                {
                    action?.Invoke(currentTime);
                }
            }
        }
    }

    //时间戳转datetime类型
    public DateTime TimestampToDateTime(long timestamp)
    {
        // The Unix epoch shifted into the local time zone, so the result is local wall-clock time.
        var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Treats the timestamp as seconds and converts to 100-ns ticks: 60 becomes 600,000,000
        // ticks, one minute after the epoch.
        long lTime = timestamp * 10000000;
        TimeSpan toNow = new TimeSpan(lTime);
        return startTime.Add(toNow);
    }
    #endregion
}

public class HttpTimeData
{
    public string api;
    public Data data;
}

public class Data
{
    public string t;
}
