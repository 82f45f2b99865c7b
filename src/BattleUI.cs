/*
 * Drives the in-battle HUD. It relays game-over and stage-over events from GameControl to
 * GameCopyManager's decision methods, and it opens dialogs from its buttons. Start subscribes to
 * GameControl and EnemySpawner events and wires every button, and OnDestroy removes each of those
 * handlers again, so the two lists must stay in step. Update redraws the stage label and the
 * double-reward countdown every frame. A scrolling buff list gets its data from
 * RefreshBuffListView and builds its rows on demand through OnGetItemByIndex.
 */
using System;
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class BattleUI : SingletonMono<BattleUI>
{
    
    public List<SpecialSkillIconItem> specialSkillIconItemList;

    public GameObject gameOverUI;
    public GameObject stageOverUI;
    
    public Button gameOverBtn;      
    public Button stageOverBtn;
    public Button battlePassBtn;
    public Button doubleRewardBtn;
    public Button battleHelperBtn;
    public Button monsterAtlasBtn;

    public Button dailyMissionBtn;

    public GameObject doubleRewardRedpoint;
    public GameObject battlePassRedpoint;
    public GameObject battleHelperRedpoint;

    public Text stageText;

    public CanvasGroup canvasGroup;

    /// <summary>
    /// Set by Show and Hide, and it only mirrors the alpha state of canvasGroup.
    /// </summary>
    public bool isShow = true;

    //Buff怪猎图鉴
    public GameObject BuffPanel;
    public LoopListView2 loopListView;
    public Button CloseBuffPanelBtn;
    /// <summary>
    /// Backing data for the buff scroll view. RefreshBuffListView replaces it wholesale and
    /// OnGetItemByIndex reads it.
    /// </summary>
    List<IBuff> buffList = new List<IBuff>();

    public Text restTimeText;

    public Sprite doubleRewardIcon;
    public Sprite noDoubleRewardIcon;
    public Image doubleRewardImage;

    private void Start()
    {
        // Hides the game-over screen before any event can fire, so the scene starts with it
        // closed.
        CloseAllUI();
        SingletonMono<GameControl>.Instance.onGameOver += ShowGameOverUI;
        SingletonMono<GameControl>.Instance.onStageOver += ShowStageOverUI;
        SingletonMono<GameControl>.Instance.onRestart += CloseAllUI;
        SingletonMono<EnemySpawner>.Instance.onWaveClear += OnWaveClear;

        gameOverBtn.onClick.AddListener(OnGameOverBtnClick);
        stageOverBtn.onClick.AddListener(OnStageOverBtnClick);
        battlePassBtn.onClick.AddListener(OnBattlePassBtnClick);
        doubleRewardBtn.onClick.AddListener(OnDoubleRewardClick);
        battleHelperBtn.onClick.AddListener(OnBattleHelperButtonClick);
        monsterAtlasBtn.onClick.AddListener(OnMonsterAtlasButtonClick);
        dailyMissionBtn.onClick.AddListener(OnDailyMissionButtonClick);
        // Starts the buff list empty and also wires the buff panel's close button, whose listener
        // OnDestroy removes.
        SetloopListView();

        // Both checks run once at startup, and each may open its own NewWorldRewardDialog, so a
        // user can see two in a row.
        CheckOldUserReward();
        CheckUserV2Reward();
    }

    private void CheckOldUserReward()
    {
        // A null or empty message means there is nothing to award, and no dialog opens.
        string rewardMessage = Singleton<UserManager>.Instance.OldUserInfoProcess();
        if (!string.IsNullOrEmpty(rewardMessage))
        {
            SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.NewWorldRewardDialog, rewardMessage);
        }
    }

    private void CheckUserV2Reward()
    {
        string rewardMessage = Singleton<UserManager>.Instance.UserInfoV2ResetWorld();
        if (!string.IsNullOrEmpty(rewardMessage))
        {
            SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.NewWorldRewardDialog, rewardMessage);
        }
    }

    void SetloopListView()
    {
        // Starts with zero items. Rows appear only once RefreshBuffListView sets a count.
        loopListView.InitListView(0, OnGetItemByIndex);
        CloseBuffPanelBtn.onClick.AddListener(DisableBufflistPanel);
    }

    public void EnableBuffListPanel()
    {
        BuffPanel.SetActive(true);
    }
    public void DisableBufflistPanel()
    {
        BuffPanel.SetActive(false);
    }
    public void RefreshBuffListView(List<IBuff> buffs)
    {
        // Keeps a reference to the caller's list, not a copy, so later edits to that list show up
        // on the next refresh.
        buffList = buffs;
        // Resizing and then refreshing the shown rows makes rows already on screen rebind to the
        // new data instead of keeping their old text.
        loopListView.SetListItemCount(buffList.Count, true);
        loopListView.RefreshAllShownItem();
    }
    /// <summary>
    /// Item provider for LoopListView2, called for each index the view needs. Returning null for an
    /// out-of-range index or a null entry gives that index no row.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0 || index >= buffList.Count)
        {
            return null;
        }

        IBuff itemdata = buffList[index];
        if (itemdata == null)
        {
            return null;
        }

        // Takes an instance of the prefab named BuffDescribeItem from the view and fills it from
        // the buff at that index.
        LoopListViewItem2 item = listView.NewListViewItem("BuffDescribeItem");
        BuffDescribeItem itemScript = item.GetComponent<BuffDescribeItem>();
        if (itemScript != null)
        {
            itemScript.SetData(itemdata);
        }

        // The flag is only set, once per item, and no extra setup runs on first use.
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }


        return item;
    }

    private void OnDestroy()
    {
        // Mirrors every subscription made in Start. A handler missed here would stay attached to
        // the singleton after this UI is gone.
        SingletonMono<GameControl>.Instance.onGameOver -= ShowGameOverUI;
        SingletonMono<GameControl>.Instance.onStageOver -= ShowStageOverUI;
        SingletonMono<GameControl>.Instance.onRestart -= CloseAllUI;
        SingletonMono<EnemySpawner>.Instance.onWaveClear -= OnWaveClear;

        gameOverBtn.onClick.RemoveListener(OnGameOverBtnClick);
        stageOverBtn.onClick.RemoveListener(OnStageOverBtnClick);
        battlePassBtn.onClick.RemoveListener(OnBattlePassBtnClick);
        doubleRewardBtn.onClick.RemoveListener(OnDoubleRewardClick);
        CloseBuffPanelBtn.onClick.RemoveListener(DisableBufflistPanel);
        battleHelperBtn.onClick.RemoveListener(OnBattleHelperButtonClick);
        monsterAtlasBtn.onClick.RemoveListener(OnMonsterAtlasButtonClick);
        dailyMissionBtn.onClick.RemoveListener(OnDailyMissionButtonClick);
    }

    private void OnMonsterAtlasButtonClick()
    {
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.MonsterAtlasDialog, SingletonMono<GameCopyManager>.Instance.GetCurrentGameCopyEnum());
    }

    /// <summary>
    /// Show and Hide only change opacity, so the object stays active and keeps running Update.
    /// </summary>
    public void Show()
    {
        isShow = true;
        canvasGroup.alpha = 1.0f;
    }

    public void Hide()
    {
        isShow = false;
        canvasGroup.alpha = 0.0f;
    }

    private void Update()
    {
        stageText.text = SingletonMono<GameCopyManager>.Instance.GetDescribeStr();
        DateTime doubleRewardDate = Singleton<UserManager>.Instance.GetDoubleRewardDate();

        // Example countdown: 3725 seconds left gives 3725/3600 = 1 hour, 3725/60 % 60 = 2 minutes
        // and 3725 % 60 = 5 seconds, shown as "01:02:05". Hours do not wrap, so 90000 seconds
        // shows "25:00:00".
        if (doubleRewardDate > DateTime.Now)
        {
            TimeSpan sp = doubleRewardDate - DateTime.Now;
            // The cast truncates the fraction, so 59.9 seconds left shows as 59.
            int totalSeconds  = (int)sp.TotalSeconds;

            doubleRewardImage.GetComponent<Image>().sprite = doubleRewardIcon;
            restTimeText.gameObject.SetActive(true);
            restTimeText.text = $"{(totalSeconds / 3600).ToString("00")}:{(totalSeconds / 60 % 60).ToString("00")}:{(totalSeconds % 60).ToString("00")}";
        }
        else
        {
            // Once the date has passed, the icon switches and the label shows fixed text instead
            // of a time. The label stays active.
            doubleRewardImage.GetComponent<Image>().sprite = noDoubleRewardIcon;
            restTimeText.text = "双倍奖励";
        }    
    }


    /// <summary>
    /// Neither end event opens a screen here. What follows is left to GameCopyManager.
    /// </summary>
    private void ShowGameOverUI()
    {
        SingletonMono<GameCopyManager>.Instance.MakeStageFailDecision();

    }
    private void ShowStageOverUI()
    {
        SingletonMono<GameCopyManager>.Instance.MakeStageEndDecision();
    }
    private void CloseAllUI()
    {
        gameOverUI.gameObject.SetActive(false);
    }

    private void OnBattleHelperButtonClick()
    {
        // Clicking clears the button's red-dot marker before the dialog is shown.
        battleHelperRedpoint.gameObject.SetActive(false);
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.HelperDialog, HelperType.Battle);
    }

    private void OnDailyMissionButtonClick()
    {
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.DailyMissionDialog, null);
    }

    private void OnGameOverBtnClick()
    {
        SingletonMono<GameControl>.Instance.RestartGame();
    }

    private void OnStageOverBtnClick()
    {
        SingletonMono<GameControl>.Instance.NextStage();
    }

    private void OnStageClearBtnClick()
    {
        SingletonMono<GameControl>.Instance.RestartGame();
    }

    private void OnBattlePassBtnClick()
    {
        battlePassRedpoint.gameObject.SetActive(false);
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.BattlePassDialog, null);
    }

    private void OnDoubleRewardClick()
    {
        doubleRewardRedpoint.gameObject.SetActive(false);
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.DoubleRewardDialog, null);
    }

    private void OnWaveClear(int stage, int wave)
    {
        // The boss warning plays only past stage 5 and only after waves 3, 8 and 13. For example,
        // stage 6 wave 8 triggers it, but stage 5 wave 3 does not.
        if(stage > 5 && (wave == 3 || wave == 8 || wave == 13))
        {
            // Needs an Animator on this same object that has a BossComing trigger.
            base.GetComponent<Animator>().SetTrigger("BossComing");
        }
    }

}
