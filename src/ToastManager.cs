/*
 * Keeps a queue of reusable Toast objects for showing messages. ShowToast starts a coroutine that
 * waits until 0.1 s have passed since the last toast, then takes a pooled toast or instantiates
 * one from PreToast, sets its text and duration, and shows it; the toast later hands itself back
 * through ReturnToast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToastManager : MonoBehaviour
{
    private static ToastManager mInstance;

    public int ToastPoolSize = 5;
    public Canvas ShowCanvas;
    public GameObject PreToast;

    public static ToastManager Instance
    {
        get { return mInstance; }
    }

    private int currentIndex;
    private float LastToastTime;
    private Queue<Toast> toastPool;

    private void Awake()
    {
        mInstance = this;
        toastPool = new Queue<Toast>();
        // Init throws unless ShowCanvas and PreToast are assigned, then puts one ready toast into
        // the pool.
        Init();
    }

    private void Init()
    {
        if (null == ShowCanvas)
            throw new Exception("未绑定Canvas");

        if (null == PreToast)
            throw new Exception("未绑定Toast");

        ReturnToast(GetToast());
    }

    public void ReturnToast(Toast tempToast)
    {
        // Beyond ToastPoolSize the toast is destroyed: with the default 5, a sixth returned toast
        // is destroyed.
        if (toastPool.Count < ToastPoolSize)
        {
            toastPool.Enqueue(tempToast);
        }
        else
        {
            Destroy(tempToast.gameObject);
        }
    }

    public Toast GetToast()
    {
        if (toastPool.Count > 0)
        {
            return toastPool.Dequeue();
        }

        Toast view = Instantiate(PreToast).GetComponent<Toast>();
        // New toasts start parented under the manager and inactive; Show moves them to ShowCanvas.
        view.transform.SetParent(transform);
        view.transform.localScale = Vector3.one;
        view.gameObject.SetActive(false);
        return view;
    }

    /// <summary>
    /// 显示Toast
    /// 默认短时间显示
    /// </summary>
    /// <param name="str"></param>
    public void ShowToast(string str)
    {
        StartCoroutine(WaitShowToast(str, Toast.DURING_SHOR));
    }

    IEnumerator WaitShowToast(string str, float duringTime)
    {
        // A call within 0.1 s of the last shown toast polls at each end of frame; since
        // LastToastTime changes as soon as one waiter passes, queued calls come out one at a time,
        // 0.1 s or more apart.
        while ((Time.time - LastToastTime) < 0.1f)
        {
            yield return new WaitForEndOfFrame();
        }

        Toast toast = GetToast();
        toast.SetText(str);
        toast.SetDuring(duringTime);
        toast.Show();
        toast.gameObject.SetActive(true);

        LastToastTime = Time.time;
    }


    /// <summary>
    /// 设置Toast时间后显示
    /// </summary>
    /// <param name="str"></param>
    /// <param name="duringTime"></param>
    public void ShowToast(string str, float duringTime)
    {
        StartCoroutine(WaitShowToast(str, duringTime));
    }
}
