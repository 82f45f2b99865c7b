/*
 * A scrolling list of the gemstones in the bag, used to choose a gemstone for the socket held in
 * currentSelectGemstone. The list reloads when SetData is called and whenever the bag raises its
 * item-changed event while the panel is enabled. Picking a gemstone swaps it into the socket's
 * info object: the gemstone that was socketed goes back to the bag, and the chosen one is removed
 * from it. Closing the panel refreshes the inset panel and the package window.
 */
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class SelectGemstonePanel : MonoBehaviour
{
    public Button ColseBtn;
    public LoopListView2 LoopListView;
    public Gemstone currentSelectGemstone;
    public PackagePageWindow PackagePageWindow;

    private List<Gemstone> gemstonesList = new List<Gemstone>();

    /// <summary>
    /// The list view is set up once, with whatever count gemstonesList has at that moment. Later
    /// counts are applied through SetListItemCount.
    /// </summary>
    public void Awake()
    {
        InitLoopList();
        ColseBtn.onClick.AddListener(ClosePanel);
    }
    
    /// <summary>
    /// The bag subscription only exists while the panel is enabled, so a hidden panel never
    /// rebuilds its list.
    /// </summary>
    void OnEnable()
    {
        Singleton<BagManager>.Instance.BagItemChangeAction += SetGemstoneBagList;
    }

    void OnDisable()
    {
        Singleton<BagManager>.Instance.BagItemChangeAction -= SetGemstoneBagList;
    }

    /// <summary>
    /// Must be called with a non-null socket gemstone, because SelectGemstone reads its info
    /// without checking for null.
    /// </summary>
    public void SetData(Gemstone gemstone)
    {
        currentSelectGemstone = gemstone;
        SetGemstoneBagList();
    }

    private void InitLoopList()
    {
        LoopListView.InitListView(gemstonesList.Count, OnGetItemByIndex);
    }

    private void SetGemstoneBagList()
    {
        gemstonesList = Singleton<BagManager>.Instance.GetGemstoneList();
        RefreshListView();
    }

    private void RefreshListView()
    {
        // The true argument asks the list view to keep its current scroll position while the count
        // changes.
        LoopListView.SetListItemCount(gemstonesList.Count, true);
        LoopListView.RefreshAllShownItem();
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // Returning null for indexes outside the range or for null entries tells the list view
        // there is no item at that position.
        if (index < 0 || index >= gemstonesList.Count)
            return null;

        Gemstone gemstone = gemstonesList[index];
        if (gemstone == null)
            return null;

        // "GemstoneItem" must match a prefab name registered with the LoopListView2.
        LoopListViewItem2 item = listView.NewListViewItem("GemstoneItem");
        var compItem = item.GetComponent<GemstoneItem>();
        if (compItem != null)
        {
            compItem.SetData(gemstone, SelectGemstone, UnSelectGemstone, this);
        }

        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        return item;
    }

    /// <summary>
    /// Picking a gemstone with the same id and level as the socketed one is rejected, and no change
    /// is made to the bag.
    /// </summary>
    private void SelectGemstone(Gemstone gemstone)
    {
        if (currentSelectGemstone.GetGemstoneInfo().id == gemstone.GetId()
            && currentSelectGemstone.GetGemstoneLevelEnum() == gemstone.GetGemstoneLevelEnum())
        {
            ToastManager.Instance.ShowToast(string.Format("选择的宝石与已镶嵌的相同"));
            return;
        }

        ToastManager.Instance.ShowToast(string.Format("{0}宝石镶嵌成功", gemstone.GetName()));
        var currentGemstoneInfo = currentSelectGemstone.GetGemstoneInfo();
        // An id of -1 marks an empty socket. Otherwise, a copy of the socketed gemstone's info is
        // added back to the bag before the socket is overwritten.
        if (currentSelectGemstone.GetId() != -1)
        {
            GemstoneInfo gemInfo = new GemstoneInfo();
            gemInfo.id = currentGemstoneInfo.id;
            gemInfo.level = currentGemstoneInfo.level;
            gemInfo.CompositeLevel = currentGemstoneInfo.CompositeLevel;
            gemInfo.gemstoneName = currentGemstoneInfo.gemstoneName;
            Singleton<BagManager>.Instance.AddGemstone(gemInfo, true);
        }

        // The socket's existing info object is edited in place, so anything that holds a reference
        // to it sees the new gemstone.
        currentGemstoneInfo.id = gemstone.GetId();
        currentGemstoneInfo.level = gemstone.GetGemstoneLevelEnum();
        currentGemstoneInfo.CompositeLevel = gemstone.GetGemstoneCompLevel();
        currentGemstoneInfo.gemstoneName = gemstone.GetName();
        // Removes the chosen gemstone from the bag and then reloads the list to match.
        Singleton<BagManager>.Instance.RemoveGemstone(gemstone.GetGemstoneInfo(), true);
        SetGemstoneBagList();
        ClosePanel();
    }


    private void UnSelectGemstone(Gemstone gemstone)
    {
    }

    /// <summary>
    /// The panel is hidden first, then the related panels are refreshed so they show the new socket
    /// contents.
    /// </summary>
    private void ClosePanel()
    {
        gameObject.SetActive(false);
        PackagePageWindow.GemstoneInsetPanel.RefreshInfo();
        PackagePageWindow.RefreshWindowData();
    }
}
