/*
 * Drives the map page as a recycled scroll list whose rows each show three numbered map entries,
 * sized from the player's checkpoint. Entering builds the list once, refreshes it and subscribes
 * to stage-over and button events. Exiting unsubscribes, so every enter needs a matching exit or
 * the handlers are added twice. Pausing and resuming only toggle visibility and keep the
 * subscriptions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;

public class MapPageWindow : UIBase
{

    private const int ITEM_PER_ROW = 3;
    private bool isFirstInit = true;

    public LoopListView2 loopListView;
    private List<MapItemUI> mapItemUIList;

    public Button gameCopyEntry;
    //帮助
    public Button mapHelper;

    public override void DoOnEntering(object data)
    {
        if (isFirstInit)
        {
            isFirstInit = false;
            // The row count is ceil((checkpoint + 1) / 3). Checkpoint 7 gives ceil(8 / 3) = 3
            // rows, covering entries 1 to 9.
            loopListView.InitListView(Mathf.CeilToInt((Singleton<UserManager>.Instance.GetUserLevelCheckPoint() + 1) / 3f), OnGetItemByIndex);
        }
        // Refreshing on every entry shows progress made while the page was away.
        OnStageOver();
        base.gameObject.SetActive(true);
        SingletonMono<GameControl>.Instance.onStageOver += OnStageOver;
            gameCopyEntry.onClick.AddListener(OnGameCopyEntryClick);
        mapHelper.onClick.AddListener(OnMapHelperClick);
    }

    public override void DoOnPausing(object data)
    {
        base.gameObject.SetActive(false);
    }

    public override void DoOnResuming(object data)
    {
        base.gameObject.SetActive(true);
    }

    public override void DoOnExiting(object data)
    {
        base.gameObject.SetActive(false);
        SingletonMono<GameControl>.Instance.onStageOver -= OnStageOver;
        gameCopyEntry.onClick.RemoveListener(OnGameCopyEntryClick);
        mapHelper.onClick.RemoveListener(OnMapHelperClick);

    }
    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0)
        {
            return null;
        }

        LoopListViewItem2 item = listView.NewListViewItem("MapItemList");
        MapItemList itemScript = item.GetComponent<MapItemList>();

        // The flag is set, but no one-time setup happens here.
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }
        for (int i = 0; i < ITEM_PER_ROW; i++)
        {
            // 每个item显示三个消息框，依次类推
            int itemIndex = index * ITEM_PER_ROW + i;
            // Entries are numbered from 1, so row 2 shows 7, 8 and 9. The last row can reach past
            // checkpoint + 1.
            itemScript.mapItemUIList[i].SetData(itemIndex + 1);
        }

        return item;
    }

    private void OnStageOver()
    {
        loopListView.SetListItemCount(Mathf.CeilToInt((Singleton<UserManager>.Instance.GetUserLevelCheckPoint() + 1) / 3f));
        // Integer division picks the row of the current checkpoint: checkpoint 7 gives row 2, and
        // checkpoint 0 gives -1 / 3 = 0, because C# truncates toward zero.
        loopListView.RefreshAllShownItemWithFirstIndex((Singleton<UserManager>.Instance.GetUserLevelCheckPoint()-1)/3);
    }
    private void OnGameCopyEntryClick()
    {
        // Checkpoint 20 or below only shows the toast; the dialog opens from checkpoint 21 on.
        if (Singleton<UserManager>.Instance.GetUserLevelCheckPoint() <= 20)
        {
            ToastManager.Instance.ShowToast("必须通关第20世界才能解锁副本");
            return ;
        }
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.GameCopyDialog, null);
    }

    private void OnMapHelperClick()
    {
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.HelperDialog, HelperType.Map);
    }
}
