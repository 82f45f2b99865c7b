/*
 * Shows the daily missions in a recycled scroll list, with one DailyMissionItem row per
 * DailyMissionEnum value showing progress and a button. The dialog builds the list once. It
 * refreshes every shown row on enter and whenever DailyMissionManager raises OnDailyMissionMark. A
 * row's button either claims the reward, recording the mission in UserManager's already-rewarded
 * list, or closes the dialog and opens the place where the mission can be done.
 */
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class DailyMissionItem : MonoBehaviour
{
    public Text missionName;
    public Slider progress;
    public Text progressText;
    public Button interactionButton;
    public Text buttonText;
    DailyMissionEnum dailyMissionEnum;
    DailyMissionDialog dailyMissionDialog;

    /// <summary>
    /// Called for every shown row, including rows the list reuses, so it rebuilds each visible
    /// field from the managers instead of keeping earlier state.
    /// </summary>
    public void SetData(DailyMissionDialog dailyMissionDialog, DailyMissionEnum dailyMissionEnum)
    {
        this.dailyMissionDialog = dailyMissionDialog;
        this.dailyMissionEnum = dailyMissionEnum;
        missionName.text = Singleton<DailyMissionManager>.Instance.GetDailyMissionName(dailyMissionEnum);
        int min = 0;
        int max = 0;
        // CheckProgress writes the current and target counts into min and max through ref and
        // returns whether the mission is accomplished.
        bool isAccomplish = Singleton<DailyMissionManager>.Instance.CheckProgress(dailyMissionEnum, ref min, ref max);
        progress.value = (float)min / max;
        // The shown count is capped at the target, so a progress of 5 against 3 reads "3/3".
        progressText.text = Mathf.Min(min, max) + "/" + max;
        // There are three button states: a done and claimed mission is disabled, a done but
        // unclaimed one offers the reward, and an unfinished one offers to go to the mission.
        if (isAccomplish)
        {
            if (Singleton<UserManager>.Instance.GetDailyMissionAlreadyReward().Contains((int)this.dailyMissionEnum))
            {
                interactionButton.interactable = false;
                buttonText.text = "已完成";
            }
            else
            {
                interactionButton.interactable = true;
                buttonText.text = "领取奖励";
            }
        }
        else
        {
            interactionButton.interactable = true;
            buttonText.text = "前往";
        }
        // Clearing first stops recycled rows from stacking one more click handler on each SetData
        // call.
        interactionButton.onClick.RemoveAllListeners();
        interactionButton.onClick.AddListener(OnButtonClick);
    }

    private void OnButtonClick()
    {
        int min = 0;
        int max = 0;
        // Progress is checked again at click time rather than relying on the label set in SetData.
        bool isAccomplish = Singleton<DailyMissionManager>.Instance.CheckProgress(dailyMissionEnum, ref min, ref max);
        if (isAccomplish)
        {
            var dailyMissionAlreadyReward = Singleton<UserManager>.Instance.GetDailyMissionAlreadyReward();
            // The already-rewarded check blocks a second claim, and the mission is written back to
            // UserManager before the reward is granted.
            if (!dailyMissionAlreadyReward.Contains((int)dailyMissionEnum))
            {
                interactionButton.interactable = false;
                buttonText.text = "已完成";
                dailyMissionAlreadyReward.Add((int)dailyMissionEnum);
                Singleton<UserManager>.Instance.SetDailyMissionAlreadyReward(dailyMissionAlreadyReward);
                SingletonMono<RewardManager>.Instance.GetDailyMissionRewrad(dailyMissionEnum);
            }
        }
        else
        {
            // An unfinished mission closes this dialog and either switches a bottom-menu tab or
            // opens the lottery dialog; AD and any other value do nothing.
            dailyMissionDialog.HideDialog();
            switch (dailyMissionEnum)
            {
                case DailyMissionEnum.RefineEquip:
                    SingletonMono<BottomMenuUI>.Instance.PackageTge.isOn = true;
                    break;
                case DailyMissionEnum.RebuildEquip:
                    SingletonMono<BottomMenuUI>.Instance.BuileEquipmentTge.isOn = true;
                    break;
                case DailyMissionEnum.BuyShopItem:
                    SingletonMono<BottomMenuUI>.Instance.ShopTge.isOn = true;
                    break;
                case DailyMissionEnum.Lottery:
                    SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.LotteryRewardDialog,null);
                    break;
                case DailyMissionEnum.PassGameCopy:
                    SingletonMono<BottomMenuUI>.Instance.MapTge.isOn = true;
                    break;
                case DailyMissionEnum.CleanEquip:
                    SingletonMono<BottomMenuUI>.Instance.BuileEquipmentTge.isOn = true;
                    break;
                case DailyMissionEnum.DecomposeEquip:
                    SingletonMono<BottomMenuUI>.Instance.PackageTge.isOn = true;
                    break;
                case DailyMissionEnum.AD:
                default:
                    break;
            }
        }
    }
}

public class DailyMissionDialog : DialogBase
{
    public Button closeBtn;
    public LoopListView2 loopListView;
    /// <summary>
    /// Guards InitListView so the list is created only on the first enter, while later enters just
    /// refresh it.
    /// </summary>
    bool isFirst = true;

    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        closeBtn.onClick.AddListener(HideDialog);
        if (isFirst)
        {
            isFirst = false;
            // Nine rows are created, and each row index is cast straight to a DailyMissionEnum, so
            // row 0 shows enum value 0.
            loopListView.InitListView(9, OnGetItemByIndex);
        }
        RefreshItem();
        // This subscription is undone in OnDialogExit so that a hidden dialog stops refreshing.
        Singleton<DailyMissionManager>.Instance.OnDailyMissionMark += OnDailyMissionMark;
    }

    public override void OnDialogExit()
    {
        base.OnDialogExit();
        closeBtn.onClick.RemoveListener(HideDialog);
        Singleton<DailyMissionManager>.Instance.OnDailyMissionMark -= OnDailyMissionMark;
    }

    private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0)
        {
            return null;
        }
        LoopListViewItem2 item = listView.NewListViewItem("DailyMissionItem");
        DailyMissionItem itemScript = item.GetComponent<DailyMissionItem>();

        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }
        // The loop runs exactly once, binding the row to the mission whose enum value equals
        // index.
        for (int i = 0; i < 1; ++i)
        {
            int index2 = index + i;
            itemScript.SetData(this,(DailyMissionEnum)index2);
        }
        return item;
    }

    void RefreshItem()
    {
        loopListView.RefreshAllShownItem();
    }

    private void OnDailyMissionMark()
    {
        RefreshItem();
    }
}
