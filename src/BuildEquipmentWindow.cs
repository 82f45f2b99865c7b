/*
 * Rebuilds the grid data from two sources on every refresh. Worn items are read from each
 * placement's slots and wrapped in new Equipment objects, and the BagManager's equipment list is
 * appended after them. A LoopListView2 draws that data six cells per row, and clicking an
 * equipment cell makes it SelectEquipment, which the cleanse, reforge, forge and mosaic panels
 * receive. Entering subscribes the button and reward handlers and exiting removes them, while
 * pausing and exiting both clear the selection and show BattleUI again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;
using TMPro;
/// <summary>
/// Forging screen: a grid of worn equipment followed by bag equipment, with a slot for the selected
/// item and buttons to open the cleanse, reforge, forge and mosaic panels.
/// </summary>
public class BuildEquipmentWindow : UIBase
{
    /// <summary>
    /// Holds worn and bag equipment in grid order and is rebuilt on every refresh.
    /// </summary>
    List<Equipment> EquipmentList = new List<Equipment>();
    List<Gemstone> gemstonesList = new List<Gemstone>();
    /// <summary>
    /// Backing data for the grid. Its count sets the row count and its order decides which cell
    /// shows which item.
    /// </summary>
    List<GoodsInfo> goodsItems = new List<GoodsInfo>();
    /// <summary>
    /// The item the side panels act on. It is set by clicking a grid cell or by BuildEquipmentPanel
    /// after a forge, and it is null when nothing is selected.
    /// </summary>
    public Equipment SelectEquipment;
    public  LoopListView2 loopListView;
    public Button SelectEquipmentBtn;
    public RawImage BuildEquipmentImage;
    public Texture DefultIcon;
    public TextMeshProUGUI PutInEquipment;
    public EquipmentInfoPanel EquipmentInfoPanel;
    public Button CleanBtn;
    public Button BuildBtn;
    public Button MosaicBtn;
    public Button ReBuildBtn;
    public CleanEquipmentPanel CleanEquipmentPanel;
    public ReBuildEquipmentPanel ReBuildEquipmentPanel;
    public BuildEquipmentPanel BuildEquipmentPanel;
    public MosaicEquipmentPanel MosaicEquipmentPanel;
    GoodsItem selectItem;
    public Button buildEquipHelperBtn;
    public GameObject helperRedPoint;
    /// <summary>
    /// Replacing the stored item with a different one, including null, hides the old item's
    /// selection image. Assigning the same item again leaves it highlighted.
    /// </summary>
    public GoodsItem SelectGoodItem
    {
        get { return selectItem; }
        set
        {
            if(selectItem!=null&& selectItem != value)
            {
                selectItem.SelectImage.gameObject.SetActive(false);
            }
            selectItem = value;
        }
    }
    /// <summary>
    /// Number of cells per grid row. CaclRow and OnGetItemByIndex both depend on it.
    /// </summary>
    int ItemCountPerRow = 6;
    public void Awake()
    {
        // This runs while goodsItems is still empty, so the list starts with zero rows until
        // RefreshWindowData fills it.
        SetloopListView();
    }
    /// <summary>
    /// Clears the selection and returns the slot to its placeholder icon and prompt.
    /// </summary>
    public void ResetWindow()
    {
        SelectGoodItem = null;
        SelectEquipment = null;
        BuildEquipmentImage.texture = DefultIcon;
        PutInEquipment.gameObject.SetActive(true);
        EquipmentInfoPanel.ResetPanel();
    }
    /// <summary>
    /// Rebuilds goodsItems, resizes the list to the new row count and rebinds the visible rows. It
    /// then redraws the info panel if an item is selected.
    /// </summary>
    public void RefreshWindowData()
    {
        SetGoodInfoList();
            loopListView.SetListItemCount(CaclRow(),true);
            loopListView.RefreshAllShownItem();

        if(SelectEquipment!=null)
        {
            EquipmentInfoPanel.SetData(SelectEquipment);
        }
    }
    private void SetGoodInfoList()
    {
        // All three lists are cleared first, so repeated refreshes never duplicate entries.
        EquipmentList.Clear();
        gemstonesList.Clear();
        goodsItems.Clear();

        List<EquipmentInfo> EquipList = GetWornEquipment();
        foreach (EquipmentInfo i in EquipList)
        {
            // A new wrapper is created for each worn item on every refresh, so the worn Equipment
            // objects from an earlier refresh are not the ones in the new list.
            Equipment equip = new Equipment();
            equip.SetEquipmentInfo(i);
            EquipmentList.Add(equip);
            equip.IsWorn = true;
            goodsItems.Add(equip);
        }
        
        List<Equipment> equipmentList = BagManager.Instance.GetEquipmentList();
        foreach (Equipment i in equipmentList)
        {
            EquipmentList.Add(i);
            // Bag objects are the same instances BagManager holds, so this flag is written onto
            // those instances.
            i.IsWorn = false;
            goodsItems.Add(i);
        }

    }
    /// <summary>
    /// Slots are checked in the order head, body, off-hand, weapon, shoes, accessories. A slot
    /// counts only if it is non-null and has a non-empty equipName.
    /// </summary>
    private List<EquipmentInfo> GetWornEquipment()
    {

        List<EquipmentInfo> EquipInfos=new List<EquipmentInfo>();
        List<PlacementPlayerControlInfo>  placementPlayerControlInfos = UserManager.Instance.GetPlacementPlayerControlInfo();
        for (int i = 0; i < placementPlayerControlInfos.Count; i++)
        {
            List<EquipmentInfo> equipWorns = new List<EquipmentInfo>();
            if( placementPlayerControlInfos[i].headEquipmentInfo!=null&&!string.IsNullOrEmpty( placementPlayerControlInfos[i].headEquipmentInfo.equipName))
            {
                equipWorns.Add(placementPlayerControlInfos[i].headEquipmentInfo);
            }
            if (placementPlayerControlInfos[i].bodyEquipmentInfo != null && !string.IsNullOrEmpty(placementPlayerControlInfos[i].bodyEquipmentInfo.equipName))
            {

                equipWorns.Add(placementPlayerControlInfos[i].bodyEquipmentInfo);
            }
            if (placementPlayerControlInfos[i].offHandEquipmentInfo != null && !string.IsNullOrEmpty(placementPlayerControlInfos[i].offHandEquipmentInfo.equipName))
            {

                equipWorns.Add(placementPlayerControlInfos[i].offHandEquipmentInfo);
            }
            if (placementPlayerControlInfos[i].weaponEquipmentInfo != null && !string.IsNullOrEmpty(placementPlayerControlInfos[i].weaponEquipmentInfo.equipName))
            {

                equipWorns.Add(placementPlayerControlInfos[i].weaponEquipmentInfo);
            }
            if (placementPlayerControlInfos[i].shoesEquipmentInfo != null && !string.IsNullOrEmpty(placementPlayerControlInfos[i].shoesEquipmentInfo.equipName))
            {

                equipWorns.Add(placementPlayerControlInfos[i].shoesEquipmentInfo);
            }
            if (placementPlayerControlInfos[i].accessoriesEquipmentInfo != null && !string.IsNullOrEmpty(placementPlayerControlInfos[i].accessoriesEquipmentInfo.equipName))
            {

                equipWorns.Add(placementPlayerControlInfos[i].accessoriesEquipmentInfo);
            }
            for (int j=0;j< equipWorns.Count;j++)
            {
                // Tags the EquipmentInfo itself with its placement index. A placement wearing a
                // head piece and a weapon adds two entries with the same index.
                equipWorns[j].PlayerWornIndex = placementPlayerControlInfos[i].placementControlIndex;
                EquipInfos.Add(equipWorns[j]);
            }
            
        }
        return EquipInfos;
    }
    public void SetloopListView()
    {
        loopListView.SetListItemCount(CaclRow(),true);
        // InitListView is given the row count, not the item count, and uses OnGetItemByIndex to
        // build each row.
        loopListView.InitListView(CaclRow(),OnGetItemByIndex);
    }
    /// <summary>
    /// Rounds up. For example, 13 items give 13 / 6 = 2 full rows plus one more for the leftover
    /// item, so 3 rows.
    /// </summary>
    private int CaclRow()
    {
        int rowCount = goodsItems.Count / ItemCountPerRow;
        if (goodsItems.Count % ItemCountPerRow > 0)//存不满一行的部分要给他占一行
        {
            rowCount = rowCount + 1;
        }
        return rowCount;
    }
    /// <summary>
    /// Builds one row. The index is a row number, and cell i shows item index * 6 + i, so row 2,
    /// cell 3 shows item 15.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0)
        {
            return null;
        }

        LoopListViewItem2 item = listView.NewListViewItem("GoodsItemList");
        GoodsItemList goodsItemList = item.GetComponent<GoodsItemList>();
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }
        for (int i=0;i<ItemCountPerRow;i++)
        {
            int curDataIndex = index * ItemCountPerRow + i;

            // Cells past the end of the data, as in a last partial row, are hidden rather than
            // removed.
            if (curDataIndex >= goodsItems.Count)
            {
                goodsItemList.mItemList[i].gameObject.SetActive(false);
                continue;
            }
            goodsItemList.mItemList[i].gameObject.SetActive(true);
            GoodsInfo goodInfo = goodsItems[curDataIndex];
            if (goodInfo == null)
            {
                // A null entry ends the build and the whole row is returned as null.
                return null;
            }
            goodsItemList.mItemList[i].SetItemData(goodInfo, EquipmentGoodItemClick,this);
        }

        return item;
    }

    /// <summary>
    /// Only equipment with info and a non-empty name can be selected. Anything else is ignored and
    /// the current selection stays.
    /// </summary>
    private void EquipmentGoodItemClick(GoodsInfo goodInfo)
    {
        Equipment equip = goodInfo as Equipment;
        if (equip == null || equip.GetEquipmentInfo() == null|| string.IsNullOrEmpty(equip.GetName()))
        {
            return;
        }
        SelectEquipment = equip;
        BuildEquipmentImage.texture = equip.GetTexture();
        PutInEquipment.gameObject.SetActive(false);
        EquipmentInfoPanel.SetData(equip);
    }
    private void GemstoneItemClick(GoodsInfo goodInfo)
    {
    }
    /// <summary>
    /// Clearing depends on the stored grid item, not on SelectEquipment, so the click does nothing
    /// when no grid item is recorded.
    /// </summary>
    private void PutDownEquipment()
    {
        if (selectItem != null)
        {
            PutInEquipment.gameObject.SetActive(true);
            BuildEquipmentImage.texture = DefultIcon;
            SelectGoodItem = null;
            SelectEquipment = null;
            EquipmentInfoPanel.ResetPanel();
        }
    }
    /// <summary>
    /// Called from DoOnEntering and undone by RemoveClickListener in DoOnExiting. Pause and resume
    /// leave these subscriptions in place, so reward events keep refreshing the window while it is
    /// paused.
    /// </summary>
    private void SetBtnClick()
    {
        SelectEquipmentBtn.onClick.AddListener(PutDownEquipment);
        CleanBtn.onClick.AddListener(ClearEquipmentPanelActivity);
        ReBuildBtn.onClick.AddListener(ReBuildEquipmentPanelActivity);
        BuildBtn.onClick.AddListener(BuildEquipmentPanelActivity);
        MosaicBtn.onClick.AddListener(MosaicEquipmentPanelActivity);
        buildEquipHelperBtn.onClick.AddListener(OnBuildEquipHelperButtonClick);

        RewardManager.Instance.onGetEquipReward += AddEquipment;
        RewardManager.Instance.onGetGemstoneReward += AddGemStone;
    }
    private void RemoveClickListener()
    {
        SelectEquipmentBtn.onClick.RemoveListener(PutDownEquipment);
        CleanBtn.onClick.RemoveListener(ClearEquipmentPanelActivity);
        ReBuildBtn.onClick.RemoveListener(ReBuildEquipmentPanelActivity);
        BuildBtn.onClick.RemoveListener(BuildEquipmentPanelActivity);
        MosaicBtn.onClick.RemoveListener(MosaicEquipmentPanelActivity);
        buildEquipHelperBtn.onClick.RemoveListener(OnBuildEquipHelperButtonClick);
        RewardManager.Instance.onGetEquipReward -= AddEquipment;
        RewardManager.Instance.onGetGemstoneReward -= AddGemStone;
    }
    /// <summary>
    /// The reward argument is not used. The whole grid is rebuilt from the user and bag managers.
    /// </summary>
    private void AddEquipment(EquipmentInfo equipmentInfo)
    {
        RefreshWindowData();
    }
    private void AddGemStone(GemstoneInfo gemstoneInfo)
    {
        RefreshWindowData();
    }
    public override void DoOnEntering(object data)
    {
        // The window is shown and refreshed before handlers are attached, and BattleUI stays
        // hidden until pause or exit.
        this.gameObject.SetActive(true);
        RefreshWindowData();
        SetBtnClick();
        BattleUI.Instance.Hide();
    }
    public override void DoOnResuming(object data)
    {
        base.gameObject.SetActive(true);
        RefreshWindowData();
        BattleUI.Instance.Hide();
    }
    public override void DoOnPausing(object data)
    {
        base.gameObject.SetActive(false);
        // Pausing drops the selection, so resuming shows the grid with the placeholder slot again.
        ResetWindow();
        BattleUI.Instance.Show();
    }
    public override void DoOnExiting(object data)
    {
        base.gameObject.SetActive(false);
        ResetWindow();
        RemoveClickListener();
        BattleUI.Instance.Show();
    }
    public void ClearEquipmentPanelActivity()
    {
        // Does nothing without a selection. The panel is activated before it receives the item.
        if (SelectEquipment != null)
        {
            this.CleanEquipmentPanel.gameObject.SetActive(true);
            this.CleanEquipmentPanel.SetData(SelectEquipment);
        }
    }
    public void ReBuildEquipmentPanelActivity()
    {
        // Does nothing without a selection. The panel is activated before it receives the item.
        if (SelectEquipment != null)
        {
            this.ReBuildEquipmentPanel.gameObject.SetActive(true);
            this.ReBuildEquipmentPanel.SetData(SelectEquipment);
        }
    }
    /// <summary>
    /// Opens the forge panel only when an equipment is selected.
    /// </summary>
    public void BuildEquipmentPanelActivity()
    {
        if (SelectEquipment != null)
        {
            // Activating first lets BuildEquipmentPanel's OnEnable attach its Save and Cancel
            // handlers before SetData fills the panel.
            this.BuildEquipmentPanel.gameObject.SetActive(true);
            this.BuildEquipmentPanel.SetData(SelectEquipment);
        }
    }
    /// <summary>
    /// Opens the mosaic panel only when an equipment is selected.
    /// </summary>
    public void MosaicEquipmentPanelActivity()
    {
        if (SelectEquipment != null)
        {
            this.MosaicEquipmentPanel.gameObject.SetActive(true);
            this.MosaicEquipmentPanel.SetData(SelectEquipment);
        }
    }
    private void OnBuildEquipHelperButtonClick()
    {
        // The helper red dot is hidden before the forging helper dialog opens.
        helperRedPoint.gameObject.SetActive(false);
    SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.HelperDialog,HelperType.BuildEquip);
    }
}
