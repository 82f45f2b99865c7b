/*
 * Confirmation panel that runs a caller's action after a rewarded ad and then closes itself. The
 * cancel buttons just close it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UnlockGemstonePanel : MonoBehaviour
{
    public Button UnlockBtn;
    public Button CancelBtn;
    public Button CancelMask;
    Action Action;

    public void SetData(Action action)
    {
        Action = action;
        UnlockBtn.onClick.AddListener(UnlockGemstone);
        CancelBtn.onClick.AddListener(ClosePanel);
        CancelMask.onClick.AddListener(ClosePanel);
        // Appended after the caller's action, so the panel closes after that action runs.
        Action += ClosePanel;
    }

    /// <summary>
    /// Removes the listeners added by SetData, so each SetData call should be followed by one
    /// disable.
    /// </summary>
    private void OnDisable()
    {
        UnlockBtn.onClick.RemoveListener(UnlockGemstone);
        CancelBtn.onClick.RemoveListener(ClosePanel);
        CancelMask.onClick.RemoveListener(ClosePanel);
    }

    public void UnlockGemstone()
    {
        AdvertisementManager.Instance.LoadRewardAd(Action,AdvertisementConst.BaoShiLanJieSuo);
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }
}
