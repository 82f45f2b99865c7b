/*
 * Lets the player set gemstones into an equipment's slots. SetData fills the slot items from the
 * equipment and the bag list from the user's package. Picking a bag gem puts it in the selected
 * slot and moves the slot's old gem back to the bag list. Mosaic charges coin and diamond, writes
 * the slot gems into the equipment and removes them from the package. Remove empties the selected
 * slot and returns its gem to the package at once. Both refresh BuildEquipmentWindow.
 */
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class MosaicEquipmentPanel : MonoBehaviour
{
    public Texture DefaultTexture;
    public RawImage EquipmentIcon;
    public GameObject GemstonePrefab;

    public List<Gemstone> Gemstones;
    public List<GemstoneItem> GemstoneItems;

    public BuildEquipmentWindow BuildEquipmentWindow;

    public TMPro.TextMeshProUGUI CostCoin;
    public TMPro.TextMeshProUGUI CostDiamond;
    /// <summary>
    /// Backs loopListView. Every count change must be followed by RefreshListView so the view's
    /// item count matches.
    /// </summary>
    private List<Gemstone> gemstonesList = new List<Gemstone>();
    public Button MosaicBtn;
    public Button RmoveBtn;
    public Button CancelBtn;

    //选中装备
    private Equipment Equipment;
    /// <summary>
    /// Slot gems waiting for a mosaic, indexed by slot. SetData sets it from the equipment's gem
    /// list.
    /// </summary>
    private List<Gemstone> mosaicGemstones = new List<Gemstone>();
    private GemstoneItem selectItem;

    public GemstoneItem SelectGemstoneItem
    {
        get => selectItem;
        set
        {
            // Changing the selection only hides the previous item's highlight; turning on the new
            // one is left to the caller, and assigning null just clears the old one.
            if (selectItem != null && selectItem != value)
            {
                selectItem.SelectImage.gameObject.SetActive(false);
            }

            selectItem = value;
        }
    }

    public LoopListView2 loopListView;
    private GemstoneBagItem selectBagItem;


    public GemstoneBagItem SelectGemstoneBagItem
    {
        get => selectBagItem;
        set
        {
            if (selectBagItem!=null && selectBagItem!=value)
            {
                selectBagItem.SelectImage.gameObject.SetActive(false);
            }

            selectBagItem = value;
        }
    }

    public void Awake()
    {
        SetloopListView();
    }

    private void OnEnable()
    {
        AddClickListener();
    }

    private void OnDisable()
    {
        RemoveClickLister();
    }


    private void AddGemStone(GemstoneInfo gemstoneInfo)
    {
        Gemstone gemstone = new Gemstone();
        gemstone.SetGemstoneInfo(gemstoneInfo);
        gemstonesList.Add(gemstone);
        RefreshListView();
    }

    private void AddClickListener()
    {
        MosaicBtn.onClick.AddListener(MosaicClick);
        CancelBtn.onClick.AddListener(Cancel);
        RmoveBtn.onClick.AddListener(RemoveGemstone);
        // Gemstones rewarded while the panel is enabled go straight into the bag list.
        SingletonMono<RewardManager>.Instance.onGetGemstoneReward += AddGemStone;
    }

    private void RemoveClickLister()
    {
        MosaicBtn.onClick.RemoveListener(MosaicClick);
        CancelBtn.onClick.RemoveListener(Cancel);
        RmoveBtn.onClick.RemoveListener(RemoveGemstone);
        SingletonMono<RewardManager>.Instance.onGetGemstoneReward -= AddGemStone;
    }


    public void SetloopListView()
    {
        // Built in Awake while the list is still empty; later counts come in through
        // SetListItemCount.
        loopListView.InitListView(gemstonesList.Count, OnGetItemByIndex);
    }

    public void SetData(Equipment equipment)
    {
        SelectGemstoneItem = null;
        SelectGemstoneBagItem = null;
        this.Equipment = equipment;
        EquipmentIcon.texture = equipment.GetTexture();
        mosaicGemstones = equipment.GetGemStone();

        foreach (var gemstoneItem in GemstoneItems)
        {
            gemstoneItem.gameObject.SetActive(false);
        }

        // Gems beyond the number of slot items are not shown; with 4 gems and 3 items, only the
        // first 3 appear.
        for (var i = 0; i < equipment.GetGemStone().Count; i++)
        {
            if (i < GemstoneItems.Count)
            {
                GemstoneItems[i].gameObject.SetActive(true);
                GemstoneItems[i].SetData(equipment.GetGemStone()[i], GemstonClick, i, this);
            }
        }

        // With no gem set cost, the cost labels keep their previous text.
        if (equipment.GetGemSetCost() != null)
        {
            CostCoin.text = equipment.GetGemSetCost().coinCost.ToString();
            CostDiamond.text = equipment.GetGemSetCost().diamondCost.ToString();
        }

        SetGemstoneBagList();
    }

    private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // Out-of-range indices and null entries return null, so the list view gets no item for
        // them.
        if (index < 0 || index >= gemstonesList.Count) return null;
        var gemstone = gemstonesList[index];

        if (gemstone == null) return null;

        var item = listView.NewListViewItem("GemstoneBagItem");


        var component = item.GetComponent<GemstoneBagItem>();
        if (component != null)
        {
            component.SetData(gemstone, GemstonBagClick, this);
        }

        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        return item;
    }

    private void SetGemstoneBagList()
    {
        gemstonesList.Clear();

        var gemstoneInfos = Singleton<UserManager>.Instance.GetPackageGemstoneList();

        foreach (var gemstoneInfo in gemstoneInfos)
        {
            Gemstone gemstone = new Gemstone();
            gemstone.SetGemstoneInfo(gemstoneInfo);
            gemstonesList.Add(gemstone);
        }

        RefreshListView();
    }

    private void GemstonClick(Gemstone gemstone)
    {
        
    }


    private void GemstonBagClick(Gemstone gemstone)
    {
        // Needs a selected slot. The slot takes the bag gem, and its old gem goes back into the
        // bag list only if it has info and a non-empty name.
        mosaicGemstones[SelectGemstoneItem.Index] = gemstone;
        var temp = SelectGemstoneItem.Gemstone;
        SelectGemstoneItem.SetData(gemstone, GemstonClick, SelectGemstoneItem.Index, this);
        
        
        gemstonesList.Remove(gemstone);
        if (temp != null && temp.GetGemstoneInfo() != null && !string.IsNullOrEmpty(temp.GetName()))
        {
            gemstonesList.Add(temp);
        }
        RefreshListView();
    }

    private void RefreshListView()
    {
        loopListView.SetListItemCount(gemstonesList.Count, true);
        loopListView.RefreshAllShownItem();
    }

    private void MosaicClick()
    {
        if (Equipment.GetGemSetCost() == null) return;

        // If either balance is below its cost, the whole mosaic is cancelled and nothing is
        // charged.
        if (Singleton<UserManager>.Instance.GetUserCoin() < Equipment.GetGemSetCost().coinCost ||
            Singleton<UserManager>.Instance.GetUserDiamond() < Equipment.GetGemSetCost().diamondCost)
        {
            return;
        }

        Singleton<UserManager>.Instance.SetUserCoin(Singleton<UserManager>.Instance.GetUserCoin() -
                                                    Equipment.GetGemSetCost().coinCost);
        Singleton<UserManager>.Instance.SetUserDiamond(Singleton<UserManager>.Instance.GetUserDiamond() -
                                                       Equipment.GetGemSetCost().diamondCost);


        var gemstones = Singleton<UserManager>.Instance.GetPackageGemstoneList();

        // Each slot gem is written at its index and its info removed from the package list. Remove
        // leaves the package unchanged for a gem whose info isn't in it.
        for (var i = 0; i < mosaicGemstones.Count; i++)
        {
            Equipment.AddGemstone(mosaicGemstones[i], i);
            gemstones.Remove(mosaicGemstones[i].GetGemstoneInfo());
        }

        Singleton<UserManager>.Instance.SetPackageGemstoneList(gemstones);
        Singleton<UserManager>.Instance.SetPackageEquipmentList(Singleton<UserManager>.Instance
            .GetPackageEquipmentList());
        //刷新界面
        gameObject.SetActive(false);

        // The build window is pointed at this equipment before its refresh, so it shows the new
        // gems.
        BuildEquipmentWindow.SelectEquipment = Equipment;
        BuildEquipmentWindow.RefreshWindowData();
    }


    private void RemoveGemstone()
    {
        if (SelectGemstoneItem == null)
        {
            ToastManager.Instance.ShowToast("需要先选择镶嵌槽");
            return;
        }

        // Reads the gem stored in the equipment, which can differ from the bag pick the slot item
        // shows.
        var temp = Equipment.GetGemStone()[SelectGemstoneItem.Index];
        if (temp != null && temp.GetGemstoneInfo() != null && !string.IsNullOrEmpty(temp.GetName()))
        {
            // If the slot item shows the stored gem, that gem returns to the bag list. Otherwise
            // the shown pick returns to the bag list, while the stored gem's info still goes to
            // the package below.
            if (ReferenceEquals(temp.GetGemstoneInfo(), SelectGemstoneItem.Gemstone.GetGemstoneInfo()))
            {
                gemstonesList.Add(temp);
            }
            else
            {
                gemstonesList.Add(SelectGemstoneItem.Gemstone);
            }
        }
        else
        {
            ToastManager.Instance.ShowToast("此位置未镶嵌宝石");
            return;
        }

        Equipment.AddGemstone(new Gemstone(), SelectGemstoneItem.Index);
        SelectGemstoneItem.SetData(null, GemstonClick, SelectGemstoneItem.Index, this);
        
        RefreshListView();

        var gemstoneInfos = Singleton<UserManager>.Instance.GetPackageGemstoneList();

        BuildEquipmentWindow.SelectEquipment = Equipment;
        // Unlike mosaic, removal costs nothing and writes the package immediately.
        gemstoneInfos.Add(temp.GetGemstoneInfo());
        Singleton<UserManager>.Instance.SetPackageGemstoneList(gemstoneInfos);
        BuildEquipmentWindow.RefreshWindowData();
    }

    private void Cancel()
    {
        gameObject.SetActive(false);
    }
}
