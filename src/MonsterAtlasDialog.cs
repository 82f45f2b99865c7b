/*
 * Shows the enemies of one game-copy type as a scrolling list of rows, two enemies per row. The
 * type arrives as the dialog data on enter and changes when one of the seven type buttons is
 * clicked; each path stores the type and calls RefreshData, which takes that type's enemy list
 * from GameCopyManager and resizes the list view. The list view calls OnGetItemByIndex for each
 * row it needs, which slices the stored list into that row's pair and hands it to a
 * MonsterAtlasContainer. Listeners added on enter are removed on exit.
 */
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;
using System.Collections.Generic;

public class MonsterAtlasDialog : DialogBase
{
    public Button closeBtn;
    public Button normalGameCopyBtn;
    public Button coinGameCopyBtn;
    public Button expGameCopyBtn;
    public Button diamondGameCopyBtn;
    public Button equipmentGameCopyBtn;
    public Button gemstoneGameCopyBtn;
    public Button skeletonGameCopyBtn;

    public LoopListView2 loopListView;
    /// <summary>
    /// Selected type; it is set before every RefreshData call, which reads it to choose the enemy
    /// list.
    /// </summary>
    private GameCopyEnum currentGameCopyEnum;
    /// <summary>
    /// Enemy list of the selected type, shared by RefreshData for the row count and by
    /// OnGetItemByIndex for row contents.
    /// </summary>
    private List<EnemyModelConfig> enemyModelList;
    /// <summary>
    /// Enemies per row; both the row count and the row slicing divide by it, so each row gets at
    /// most this many configs.
    /// </summary>
    private const int ITEM_PER_ROW = 2;

    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        // The caller must pass a GameCopyEnum as data; a value of another type makes this cast
        // throw.
        currentGameCopyEnum = (GameCopyEnum)data;
        RefreshData();

        closeBtn.onClick.AddListener(HideDialog);
        normalGameCopyBtn.onClick.AddListener(OnNormalGameCopyClick);
        coinGameCopyBtn.onClick.AddListener(OnCoinGameCopyClick);
        expGameCopyBtn.onClick.AddListener(OnExpGameCopyClick);
        diamondGameCopyBtn.onClick.AddListener(OnDiamondGameCopyClick);
        equipmentGameCopyBtn.onClick.AddListener(OnEquipmentGameCopyClick);
        gemstoneGameCopyBtn.onClick.AddListener(OnGemstoneGameCopyClick);
        skeletonGameCopyBtn.onClick.AddListener(OnSkeletonKingGameCopyClick);
    }

    public override void OnDialogExit()
    {
        base.OnDialogExit();

        closeBtn.onClick.RemoveListener(HideDialog);
        normalGameCopyBtn.onClick.RemoveListener(OnNormalGameCopyClick);
        coinGameCopyBtn.onClick.RemoveListener(OnCoinGameCopyClick);
        expGameCopyBtn.onClick.RemoveListener(OnExpGameCopyClick);
        diamondGameCopyBtn.onClick.RemoveListener(OnDiamondGameCopyClick);
        equipmentGameCopyBtn.onClick.RemoveListener(OnEquipmentGameCopyClick);
        gemstoneGameCopyBtn.onClick.RemoveListener(OnGemstoneGameCopyClick);
        skeletonGameCopyBtn.onClick.RemoveListener(OnSkeletonKingGameCopyClick);
    }

    private void OnNormalGameCopyClick()
    {
        currentGameCopyEnum = GameCopyEnum.Normal;
        RefreshData();
    }

    private void OnCoinGameCopyClick()
    {
        currentGameCopyEnum = GameCopyEnum.Coin;
        RefreshData();
    }

    private void OnExpGameCopyClick()
    {
        currentGameCopyEnum = GameCopyEnum.Experience;
        RefreshData();
    }

    private void OnDiamondGameCopyClick()
    {
        currentGameCopyEnum = GameCopyEnum.Diamond;
        RefreshData();
    }

    private void OnEquipmentGameCopyClick()
    {
        currentGameCopyEnum = GameCopyEnum.Equipment;
        RefreshData();
    }

    private void OnGemstoneGameCopyClick()
    {
        currentGameCopyEnum = GameCopyEnum.Gemstone;
        RefreshData();
    }

    private void OnSkeletonKingGameCopyClick()
    {
        currentGameCopyEnum = GameCopyEnum.SkeletonKing;
        RefreshData();
    }

    private void RefreshData()
    {
        switch (currentGameCopyEnum)
        {
            case GameCopyEnum.Normal:
                enemyModelList = SingletonMono<GameCopyManager>.Instance.normalGameCopyConfig.enemyModelList;
                break;
            case GameCopyEnum.Coin:
               enemyModelList = SingletonMono<GameCopyManager>.Instance.coinGameCopyConfig.enemyModelList;
                break;
            case GameCopyEnum.Diamond:
               enemyModelList = SingletonMono<GameCopyManager>.Instance.diamondGameCopyConfig.enemyModelList;
                break;
            case GameCopyEnum.Experience:
                enemyModelList = SingletonMono<GameCopyManager>.Instance.experienceGameCopyConfig.enemyModelList;
                break;
            case GameCopyEnum.Equipment:
                enemyModelList = SingletonMono<GameCopyManager>.Instance.equipmentGameCopyConfig.enemyModelList;
                break;
            case GameCopyEnum.Gemstone:
                enemyModelList = SingletonMono<GameCopyManager>.Instance.gemstoneGameCopyConfig.enemyModelList;
                break;
            case GameCopyEnum.SkeletonKing:
                enemyModelList = SingletonMono<GameCopyManager>.Instance.skeletonKingGameCopyConfig.enemyModelList;
                break;
            // An unlisted type leaves enemyModelList as it was.
            default:
                break;
        }

        // The list view is initialised once per dialog instance with its row callback; later
        // refreshes, including later opens, only change the count.
        if (isFirst)
        {
            isFirst = false;
            // Row count rounds up so a leftover single enemy gets its own row: 5 enemies give
            // ceil(2.5) = 3 rows.
            loopListView.InitListView(Mathf.CeilToInt(enemyModelList.Count / (float)ITEM_PER_ROW), OnGetItemByIndex);
        }

        loopListView.SetListItemCount(Mathf.CeilToInt(enemyModelList.Count / (float)ITEM_PER_ROW));
        // Rows are rebuilt starting at index 0, so rows already on screen take the new list's
        // contents.
        loopListView.RefreshAllShownItemWithFirstIndex(0);
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0)
        {
            return null;
        }
        // Gets a row item built from the list view's prefab named MonsterAtlasContainer.
        LoopListViewItem2 item = listView.NewListViewItem("MonsterAtlasContainer");
        MonsterAtlasContainer itemScript = item.GetComponent<MonsterAtlasContainer>();

        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;          
        }

        List<EnemyModelConfig> enemyModelConfigList = new List<EnemyModelConfig>();
        
        for (int i = 0; i < ITEM_PER_ROW; i++)
        {
            // Row index maps to enemy indices index*2 and index*2+1; for row 2 of 5 enemies that
            // is 4 and 5, only 4 exists, so the row gets one config and its second slot is hidden.
            int enemyModelConfigIndex = index * ITEM_PER_ROW + i;
            if (enemyModelConfigIndex <= enemyModelList.Count - 1)
            {
                enemyModelConfigList.Add(enemyModelList[enemyModelConfigIndex]);
            }
        }

        itemScript.SetData(enemyModelConfigList);       
        return item;
    }

    /// <summary>
    /// Starts true so the first RefreshData, run from OnDialogEnter, initialises the list view.
    /// </summary>
    private bool isFirst = true;
}
