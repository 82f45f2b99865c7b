/*
 * Runs the bag screen. It shows the party's characters, the selected character's six worn slots,
 * gem columns and stats, and a scrolling grid of bag items with equipment first, then gemstones.
 * It also handles wearing, taking off, single decomposition, rule-based decomposition and sorting.
 * DoOnEntering fills the character list, subscribes button, reward and bag-change handlers, builds
 * the character selectors and redraws; DoOnExiting unsubscribes them again. Most actions end in
 * RefreshWindowData, which rebuilds the shared goodItems list and the grid from BagManager.
 * RefreshWindowData dereferences currentSelectPlayer, which only CharacterSelectClick assigns, so
 * a character must be selected before any redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class PackagePageWindow : UIBase
{
    public EquipmentPanel EquipmentPanel;

    public GemstoneInfoPanel GemstoneInfoPanel;

    public LoopListView2 loopListView;

    public Button DecompositionEquipmentBtn;
    public Button DecompositionGemstoneBtn;

    public Button ArrangeBtn;

    // 属性显示
    // 职业
    public Text PlayerProfession;

    public Text HP;

    // 物攻
    public Text Attack;

    // 魔攻
    public Text MAttack;

    public Text MP;

    // 攻速
    public Text AttackSpeed;

    // 物防减免
    public Text Armor;

    // 魔防减免
    public Text MagicArmor;

    // 穿甲
    public Text SunderArmor;

    // 魔穿
    public Text SunderMagicArmor;

    // 闪避
    public Text Flee;

    // 暴击
    public Text Crit;

    public Text CriticalAddition;
    public Text CureAddition;

    // 暴抗
    public Text CriticalHoldout;

    /// <summary>
    /// Rebuilt from UserManager on every entry and resume; its order is the display order of the
    /// character selectors.
    /// </summary>
    public List<CharacterData> characterDataList;

    /// <summary>
    /// Only grows: InitCharacterSelectItem creates selectors just for indexes at or past its
    /// current count, so selectors made on an earlier visit are kept and reused.
    /// </summary>
    public List<CharacterSelectItem> CharacterSelectItems = new List<CharacterSelectItem>();

    public Transform PlayerGroup;
    /// <summary>
    /// Indexed by each character's placementControlIndex, so it needs a prefab for every index that
    /// can occur.
    /// </summary>
    public List<GameObject> CharacterSelectItemPrefab;

    public GoodsItem headEquipment;
    public GoodsItem bodyEquipment;
    public GoodsItem weaponEquipment;
    public GoodsItem offHandEquipment;
    public GoodsItem shoesEquipment;
    public GoodsItem accessoriesEquipment;

    public GemStoneGroupItem HeadGemStone;
    public GemStoneGroupItem BodyGemStone;
    public GemStoneGroupItem WeaponGemStone;
    public GemStoneGroupItem OffHandGemStone;
    public GemStoneGroupItem ShoesGemStone;
    public GemStoneGroupItem AccessoriesGemStone;

    public GameObject DecompositionConfirmPanel;

    public TextMeshProUGUI DecompoCoin;
    public TextMeshProUGUI DecompoDiamond;
    public Button DecompoConfirmBtn;
    public Button DecompoCancelBtn;

    public Button DecomposeSetBtn;
    public DecompositionSettingPanel DecompositionSettingPanel;

    public CharacterData currentSelectPlayer;

    public EquipmentRefinePanel EquipmentRefinePanel;

    public GemstoneInsetPanel GemstoneInsetPanel;

    public SelectGemstonePanel SelectGemstonePanel;

    /// <summary>
    /// Backing field of SelectGoodItem; stays null until something outside this file assigns the
    /// property, and is cleared after every wear, take-off and decomposition.
    /// </summary>
    private GoodsItem selectItem;

    /// <summary>
    /// Replacing the selection with a different item hides the old item's highlight and copies the
    /// old item's goodInfo into GoodsInfo. Setting null therefore also clears the highlight.
    /// Assigning the same item again changes nothing.
    /// </summary>
    public GoodsItem SelectGoodItem
    {
        get => selectItem;
        set {
            if (selectItem != null && selectItem != value)
            {
                selectItem.SelectImage.gameObject.SetActive(false);
                this.GoodsInfo = selectItem.goodInfo;
            }
            selectItem = value;

        }
    }

    /// <summary>
    /// Written only by the SelectGoodItem setter, with the info of the item being deselected.
    /// </summary>
    public GoodsInfo GoodsInfo;

    private List<Equipment> EquipmentList = new List<Equipment>();
    private List<Gemstone> gemstonesList = new List<Gemstone>();
    /// <summary>
    /// Flat list behind the grid: every equipment first, then every gemstone. Grid cell k shows
    /// entry k.
    /// </summary>
    private List<GoodsInfo> goodItems = new List<GoodsInfo>();
    /// <summary>
    /// Row width for both CaclRow and OnGetItemByIndex. Each row prefab's mItemList is indexed 0 to
    /// 5, so it must hold at least this many slots.
    /// </summary>
    private int ItemCountPerRow = 6;

    public Button packageHelperBtn;
    public GameObject helperRedPoint;

    /// <summary>
    /// At this point goodItems is still empty, so the list starts with zero rows. Later refreshes
    /// set the real count.
    /// </summary>
    public void Awake()
    {
        SetloopListView();
    }

    private void SetCharacterList()
    {
        if (characterDataList == null)
        {
            characterDataList = new List<CharacterData>();
        }
        characterDataList.Clear();
        // The placement info order decides the character order used everywhere else in the window.
        var info = Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo();
        for (int i = 0; i < info.Count; i++)
        {
            characterDataList.Add(new CharacterData(info[i]));
        }
    }

    private void InitCharacterSelectItem()
    {
        // Starting at the current selector count means a resume only adds selectors for characters
        // that are new since the last visit.
        for (int i = CharacterSelectItems.Count; i < characterDataList.Count; i++)
        {
            var item = Instantiate(CharacterSelectItemPrefab[characterDataList[i].placementPlayerControlInfo.placementControlIndex]);
            item.transform.SetParent(PlayerGroup);
            // SetParent keeps world scale by default, so the scale is reset to keep the selector
            // at its prefab size inside the group.
            item.transform.localScale = Vector3.one;
            item.transform.SetSiblingIndex(PlayerGroup.childCount-1);
            var it = item.GetComponentInChildren<CharacterSelectItem>();
            // After a drag ends, CharacterSort reads the new sibling order and saves it.
            item.GetComponent<DragGridHelper>().DragGridEndAction += CharacterSort;
            CharacterSelectItems.Add(it);
            it.SetItemClick(CharacterSelectClick);
            it.SetData(characterDataList[i]);
        }

        RefreshCharacterItemWeapon();
        
        // A Toggle only raises its change event when isOn actually changes. Forcing it off and
        // then on makes the first child's selection logic run even if it was already on.
        PlayerGroup.GetChild(0).GetComponentInChildren<CharacterSelectItem>().SelectButton.isOn = false;
        PlayerGroup.GetChild(0).GetComponentInChildren<CharacterSelectItem>().SelectButton.isOn = true;
        
        // Runs after the selection so selectors follow characterDataList order, whatever order
        // they were instantiated in.
        RefreshCharacterPosition();
    }

    /// <summary>
    /// Reads the selectors in their current hierarchy order and saves that order as the new
    /// placement list. It then asks each placement to update its equipment index. The toast tells
    /// the player the new order only applies from the next round.
    /// </summary>
    private void CharacterSort()
    {
        List<PlacementPlayerControlInfo> listTemp = new List<PlacementPlayerControlInfo>();
        List<CharacterSelectItem> temp = PlayerGroup.GetComponentsInChildren<CharacterSelectItem>().ToList();
        if (temp != null)
        {
            foreach (var ch in temp)
            {
                listTemp.Add(ch.characterData.placementPlayerControlInfo);
            }
        }
        ToastManager.Instance.ShowToast("角色排列将在下回合生效");
        Singleton<UserManager>.Instance.SetPlacementPlayerControlInfo(listTemp, true);
        for (int i = 0; i < listTemp.Count; i++)
        {
            listTemp[i].ChangePlayEquipmentIndex();
        }
    }

    /// <summary>
    /// For each character, finds the selector with the same placement info and moves that
    /// selector's root to the character's index. Example: list [B, A] puts B's root at sibling 0,
    /// then A's root at sibling 1.
    /// </summary>
    private void RefreshCharacterPosition()
    {
        for (int i = 0; i < characterDataList.Count; i++)
        {
            foreach (var cha in CharacterSelectItems)
            {
                if (characterDataList[i].placementPlayerControlInfo == cha.characterData.placementPlayerControlInfo)
                {
                    cha.transform.parent.SetSiblingIndex(i);
                }
            }
        }
    }

    /// <summary>
    /// The only place currentSelectPlayer is set. It refreshes the character's derived values, then
    /// redraws the worn slots, stats and gem columns for it.
    /// </summary>
    private void CharacterSelectClick(CharacterData characterData)
    {
        Debug.LogError("CharacterSelectClick(CharacterData characterData)");
        currentSelectPlayer = characterData;
        currentSelectPlayer.Refresh();
        SetCharacterEquipment();
        SetCharacterInfo();
        SetEquipmentColum();
    }

    /// <summary>
    /// Each slot gets a new Equipment wrapper around the character's stored info. The wrappers
    /// therefore differ from the bag's objects, which is why EquipmentGoodItemClick compares the
    /// inner EquipmentInfo.
    /// </summary>
    private void SetCharacterEquipment()
    {
        //头 
        var HeadEquipment = new Equipment();
        HeadEquipment.SetEquipmentInfo(currentSelectPlayer.headEquipmentInfo);
        headEquipment.SetItemData(HeadEquipment, EquipmentGoodItemClick,this);

        //身体
        var BodyEquipment = new Equipment();
        BodyEquipment.SetEquipmentInfo(currentSelectPlayer.bodyEquipmentInfo);
        bodyEquipment.SetItemData(BodyEquipment, EquipmentGoodItemClick,this);

        //武器
        var Weapon = new Equipment();
        Weapon.SetEquipmentInfo(currentSelectPlayer.weaponEquipmentInfo);
        weaponEquipment.SetItemData(Weapon, EquipmentGoodItemClick,this);

        //副手
        var OffHand = new Equipment();
        OffHand.SetEquipmentInfo(currentSelectPlayer.offHandEquipmentInfo);
        offHandEquipment.SetItemData(OffHand, EquipmentGoodItemClick,this);

        //鞋子
        var Shoes = new Equipment();
        Shoes.SetEquipmentInfo(currentSelectPlayer.shoesEquipmentInfo);
        shoesEquipment.SetItemData(Shoes, EquipmentGoodItemClick,this);

        //饰品
        var Accessories = new Equipment();
        Accessories.SetEquipmentInfo(currentSelectPlayer.accessoriesEquipmentInfo);
        accessoriesEquipment.SetItemData(Accessories, EquipmentGoodItemClick,this);
    }

    private void SetEquipmentColum()
    {
        //头
        HeadGemStone.SetData(currentSelectPlayer.headEquipmentColumn);
        //身体
        BodyGemStone.SetData(currentSelectPlayer.bodyEquipmentColumn);
        //武器
        WeaponGemStone.SetData(currentSelectPlayer.weaponEquipmentColumn);
        //副手
        OffHandGemStone.SetData(currentSelectPlayer.offHandEquipmentColumn);
        //鞋子
        ShoesGemStone.SetData(currentSelectPlayer.shoesEquipmentColumn);
        //饰品
        AccessoriesGemStone.SetData(currentSelectPlayer.accessoriesEquipmentColumn);
    }

    /// <summary>
    /// Called from DoOnEntering but not DoOnResuming. A pause does not unsubscribe, so a resume
    /// must not subscribe again or every handler would fire twice.
    /// </summary>
    private void SetBtnClick()
    {
        // Both decompose buttons share one handler, which decides by the type of the selected
        // item.
        DecompositionEquipmentBtn.onClick.AddListener(Decomposition);
        DecompositionGemstoneBtn.onClick.AddListener(Decomposition);
        DecompoConfirmBtn.onClick.AddListener(CofirmDecompoClick);
        DecompoCancelBtn.onClick.AddListener(CancelDecompoClick);
        DecomposeSetBtn.onClick.AddListener(DecomposeSetBtnClick);
        ArrangeBtn.onClick.AddListener(ArrangePackageItem);
        packageHelperBtn.onClick.AddListener(OnPackageHelperButtonClick);

        // Rewards and any bag change all end in a full RefreshWindowData.
        SingletonMono<RewardManager>.Instance.onGetEquipReward += AddEquipment;
        SingletonMono<RewardManager>.Instance.onGetGemstoneReward += AddGemStone;
        Singleton<BagManager>.Instance.BagItemChangeAction += RefreshWindowData;
    }

    /// <summary>
    /// Mirrors SetBtnClick one for one. Any handler added there must also be removed here, or it
    /// keeps firing after the window exits.
    /// </summary>
    private void RemoveClickListener()
    {
        DecompositionEquipmentBtn.onClick.RemoveListener(Decomposition);
        DecompositionGemstoneBtn.onClick.RemoveListener(Decomposition);
        DecompoConfirmBtn.onClick.RemoveListener(CofirmDecompoClick);
        DecompoCancelBtn.onClick.RemoveListener(CancelDecompoClick);
        DecomposeSetBtn.onClick.RemoveListener(DecomposeSetBtnClick);
        ArrangeBtn.onClick.RemoveListener(ArrangePackageItem);
        packageHelperBtn.onClick.RemoveListener(OnPackageHelperButtonClick);
        
        SingletonMono<RewardManager>.Instance.onGetEquipReward -= AddEquipment;
        SingletonMono<RewardManager>.Instance.onGetGemstoneReward -= AddGemStone;
        Singleton<BagManager>.Instance.BagItemChangeAction -= RefreshWindowData;
    }

    /// <summary>
    /// HP is truncated to a whole number, and other stats are rounded to 3 decimals. Flee and
    /// critical are stored as fractions and shown as percentages: 0.0525 shows as "5.25%".
    /// </summary>
    private void SetCharacterInfo()
    {
        PlayerProfession.text = Singleton<TypeTransformText>.Instance.GetPlayerProfession(currentSelectPlayer.weaponEquipmentInfo);
        HP.text = ((long)currentSelectPlayer.maxHp).ToString();
        Attack.text = Math.Round(currentSelectPlayer.attack, 3).ToString();
        MAttack.text = Math.Round(currentSelectPlayer.magicAttack, 3).ToString();
        MP.text = Math.Round(currentSelectPlayer.energyRecovery, 3).ToString();
        AttackSpeed.text = Math.Round(currentSelectPlayer.attackSpeed, 3).ToString();
        Armor.text = Math.Round(currentSelectPlayer.armor, 3).ToString();
        MagicArmor.text = Math.Round(currentSelectPlayer.magicArmor, 3).ToString();
        SunderArmor.text = Math.Round(currentSelectPlayer.sunderArmor, 3).ToString();
        SunderMagicArmor.text = Math.Round(currentSelectPlayer.sunderMagicArmor, 3).ToString();
        Flee.text = Math.Round(currentSelectPlayer.flee * 100, 3).ToString() + "%";
        Crit.text = Math.Round(currentSelectPlayer.critical * 100, 3).ToString() + "%";
        CriticalAddition.text = Math.Round(currentSelectPlayer.criticalAddition, 3).ToString();
        CureAddition.text = Math.Round(currentSelectPlayer.cureAddition, 3).ToString();
        CriticalHoldout.text = Math.Round(currentSelectPlayer.criticalHoldout, 3).ToString();
    }
    
    /// <summary>
    /// Order matters: the character list must exist before the selectors are built from it, and
    /// selecting the first character must happen before RefreshWindowData reads
    /// currentSelectPlayer.
    /// </summary>
    public override void DoOnEntering(object data)
    {
        gameObject.SetActive(true);
        SetCharacterList();
        SetBtnClick();
        InitCharacterSelectItem();
        RefreshWindowData();
        SingletonMono<BattleUI>.Instance.Hide();
    }

    /// <summary>
    /// Listeners are still attached from DoOnEntering because DoOnPausing does not remove them.
    /// Only the data and any new selectors are rebuilt.
    /// </summary>
    public override void DoOnResuming(object data)
    {
        base.DoOnResuming(data);
        SetCharacterList();
        InitCharacterSelectItem();
        RefreshWindowData();
        SingletonMono<BattleUI>.Instance.Hide();
    }

    /// <summary>
    /// Closes both info panels and clears the selection highlight, so a resumed window starts with
    /// nothing selected.
    /// </summary>
    public override void DoOnPausing(object data)
    {
        base.DoOnPausing(data);
        EquipmentPanel.gameObject.SetActive(false);
        GemstoneInfoPanel.gameObject.SetActive(false);
        SelectGoodItem = null;
        SingletonMono<BattleUI>.Instance.Show();
    }

    /// <summary>
    /// Unsubscribes first, so bag or reward events arriving after exit no longer redraw the hidden
    /// window.
    /// </summary>
    public override void DoOnExiting(object data)
    {
        RemoveClickListener();
        EquipmentPanel.gameObject.SetActive(false);
        GemstoneInfoPanel.gameObject.SetActive(false);
        SelectGoodItem = null;
        gameObject.SetActive(false);
        SingletonMono<BattleUI>.Instance.Show();
    }

    /// <summary>
    /// Full redraw: recomputes the character's stats, redraws slots, gem columns and stats, then
    /// rebuilds goodItems before resizing the grid. The grid's row count depends on the rebuilt
    /// list.
    /// </summary>
    public void RefreshWindowData()
    {
        currentSelectPlayer.Refresh();
        SetCharacterEquipment();
        SetEquipmentColum();
        SetCharacterInfo();
        SetGoodInfoList();
        loopListView.SetListItemCount(CaclRow());
        loopListView.RefreshAllShownItem();
    }

    /// <summary>
    /// The reward's details are ignored; the whole window is redrawn from BagManager.
    /// </summary>
    private void AddEquipment(EquipmentInfo equipmentInfo)
    {
        RefreshWindowData();
    }

    private void AddGemStone(GemstoneInfo gemstoneInfo)
    {
        RefreshWindowData();
    }

    /// <summary>
    /// Ceiling division of the item count by the row width. 13 items gives 13/6 = 2 with remainder
    /// 1, so 3 rows; 12 gives 2 rows; 0 gives 0 rows.
    /// </summary>
    private int CaclRow()
    {
        int Line = goodItems.Count / ItemCountPerRow;
        if (goodItems.Count % ItemCountPerRow > 0)
        {
            Line++;
        }

        return Line;
    }

    /// <summary>
    /// Replaces both cached lists with BagManager's current ones. The same snapshot is later used
    /// by the rule-based decomposition.
    /// </summary>
    private void SetGoodInfoList()
    {
        goodItems.Clear();
        EquipmentList = Singleton<BagManager>.Instance.GetEquipmentList();
        gemstonesList = Singleton<BagManager>.Instance.GetGemstoneList();
        goodItems = goodItems.Concat(EquipmentList).ToList();
        goodItems = goodItems.Concat(gemstonesList).ToList();
    }

    public void SetloopListView()
    {
        // Both calls use the current goodItems count, which is zero when called from Awake.
        loopListView.SetListItemCount(CaclRow(), true);
        loopListView.InitListView(CaclRow(), OnGetItemByIndex);
    }

    /// <summary>
    /// Fills one grid row. Row r shows entries r*6 to r*6+5. With 14 items, row 2 shows entries 12
    /// and 13 and hides its last four slots. A null entry makes the whole row return null.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0)
        {
            return null;
        }

        LoopListViewItem2 item = listView.NewListViewItem("GoodsItemList");
        GoodsItemList itemScript = item.GetComponent<GoodsItemList>();
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }

        for (int i = 0; i < ItemCountPerRow; i++)
        {
            int itemDataIndex = index * ItemCountPerRow + i;
            if (itemDataIndex >= goodItems.Count)
            {
                itemScript.mItemList[i].gameObject.SetActive(false);
                continue;
            }
            itemScript.mItemList[i].gameObject.SetActive(true);
            var goodInfo = goodItems[itemDataIndex];
            if (goodInfo == null)
            {
                return null;
            }
            // Equipment and gemstones get different click handlers, which open the equipment panel
            // and the gemstone panel respectively.
            switch (goodInfo.GoodType)
            {
                case GoodType.Equipment:
                    itemScript.mItemList[i].SetItemData(goodInfo, EquipmentGoodItemClick, this);
                    break;
                //宝石
                case GoodType.Gemstone:
                    itemScript.mItemList[i].SetItemData(goodInfo, GemstoneItemClick, this);
                    break;
            }
        }

        return item;
    }

    /// <summary>
    /// Clears the slot that matches the item's kind, saves the character's equipment and recomputes
    /// stats. It then puts the item back into the bag, closes the panel, clears the selection and
    /// redraws. The argument is cast with as, so it must be Equipment.
    /// </summary>
    public void TakeOffEquipment(GoodsInfo goodInfo)
    {
        //脱下装备
        var equ = goodInfo as Equipment;
        switch (equ.GetEquipmentEnum())
        {
            case EquipmentEnum.Head:
                headEquipment.SetItemData(null,null,this);
                currentSelectPlayer.headEquipmentInfo = null;
                break;
            case EquipmentEnum.Body:
                bodyEquipment.SetItemData(null,null,this);
                currentSelectPlayer.bodyEquipmentInfo = null;
                break;
            case EquipmentEnum.Shoes:
                shoesEquipment.SetItemData(null,null,this);
                currentSelectPlayer.shoesEquipmentInfo = null;
                break;
            case EquipmentEnum.Weapon:
                weaponEquipment.SetItemData(null,null,this);
                currentSelectPlayer.weaponEquipmentInfo = null;
                break;
            case EquipmentEnum.OffHand:
                offHandEquipment.SetItemData(null,null,this);
                currentSelectPlayer.offHandEquipmentInfo = null;
                break;
            case EquipmentEnum.Accessories:
                accessoriesEquipment.SetItemData(null,null,this);
                currentSelectPlayer.accessoriesEquipmentInfo = null;
                break;
        }
        currentSelectPlayer.SaveEquipment();
        currentSelectPlayer.Refresh();
        Singleton<BagManager>.Instance.AddEquipment(equ.GetEquipmentInfo(), true);
        EquipmentPanel.gameObject.SetActive(false);
        SelectGoodItem = null;
        RefreshWindowData();
    }

    /// <summary>
    /// Swaps items: the slot's previous info is kept in equ2 before the new item replaces it, and
    /// the character is saved. The old item returns to the bag, and the new one is removed from the
    /// bag.
    /// </summary>
    public void WearEquipment(GoodsInfo goodInfo)
    {
        //穿戴装备
        var equ = goodInfo as Equipment;
        EquipmentInfo equ2 = null;
        switch (equ.GetEquipmentEnum())
        {
            case EquipmentEnum.Head:
                headEquipment.SetItemData(equ,EquipmentGoodItemClick,this);
                equ2 = currentSelectPlayer.headEquipmentInfo;
                currentSelectPlayer.headEquipmentInfo = equ.GetEquipmentInfo();
                break;
            case EquipmentEnum.Body:
                bodyEquipment.SetItemData(equ,EquipmentGoodItemClick,this);
                equ2 = currentSelectPlayer.bodyEquipmentInfo;
                currentSelectPlayer.bodyEquipmentInfo = equ.GetEquipmentInfo();
                break;
            case EquipmentEnum.Shoes:
                shoesEquipment.SetItemData(equ,EquipmentGoodItemClick,this);
                equ2 = currentSelectPlayer.shoesEquipmentInfo;
                currentSelectPlayer.shoesEquipmentInfo = equ.GetEquipmentInfo();
                break;
            case EquipmentEnum.Weapon:
                weaponEquipment.SetItemData(equ,EquipmentGoodItemClick,this);
                equ2 = currentSelectPlayer.weaponEquipmentInfo;
                currentSelectPlayer.weaponEquipmentInfo = equ.GetEquipmentInfo();
                break;
            case EquipmentEnum.OffHand:
                offHandEquipment.SetItemData(equ,EquipmentGoodItemClick,this);
                equ2 = currentSelectPlayer.offHandEquipmentInfo;
                currentSelectPlayer.offHandEquipmentInfo = equ.GetEquipmentInfo();
                break;
            case EquipmentEnum.Accessories:
                accessoriesEquipment.SetItemData(equ,EquipmentGoodItemClick,this);
                equ2 = currentSelectPlayer.accessoriesEquipmentInfo;
                currentSelectPlayer.accessoriesEquipmentInfo = equ.GetEquipmentInfo();
                break;
        }
        currentSelectPlayer.SaveEquipment();
        
        // A null slot or one whose Id is -1 counts as empty, so nothing is returned to the bag.
        if (equ2 != null && equ2.Id != -1)
        {
            Singleton<BagManager>.Instance.AddEquipment(equ2, true);
        }
        Singleton<BagManager>.Instance.RemoveEquipment(equ.GetEquipmentInfo(), true);
        EquipmentPanel.gameObject.SetActive(false);
        SelectGoodItem = null;
        RefreshWindowData();
        // Selectors show each character's weapon, so they are refreshed after any wear, since the
        // weapon may have changed.
        RefreshCharacterItemWeapon();
    }

    /// <summary>
    /// Opens the equipment panel. It compares the clicked item with whatever is worn in the same
    /// slot of the current character.
    /// </summary>
    void EquipmentGoodItemClick(GoodsInfo goodInfo)
    {
        //展示装备面板UI
        var equ = goodInfo as Equipment;
        // Empty slot wrappers have no info or no name, so clicking them does nothing.
        if (equ == null || equ.GetEquipmentInfo() == null || string.IsNullOrEmpty(equ.GetName()))
        {
            return;
        }

        EquipmentCompared equipmentCompared = new EquipmentCompared();

        Equipment Headmet = null;
        switch (equ.GetEquipmentEnum())
        {
            case EquipmentEnum.Head:
                Headmet = headEquipment.goodInfo as Equipment;
                break;
            case EquipmentEnum.Body:
                Headmet = bodyEquipment.goodInfo as Equipment;
                break;
            case EquipmentEnum.Shoes:
                Headmet = shoesEquipment.goodInfo as Equipment;
                break;
            case EquipmentEnum.Weapon:
                Headmet = weaponEquipment.goodInfo as Equipment;
                break;
            case EquipmentEnum.OffHand:
                Headmet = offHandEquipment.goodInfo as Equipment;
                break;
            case EquipmentEnum.Accessories:
                Headmet = accessoriesEquipment.goodInfo as Equipment;
                break;
        }

        // Three cases. If the clicked item is the worn one (same EquipmentInfo object), only it is
        // shown. If the slot holds a real item (Id not -1), worn and clicked are compared.
        // Otherwise only the clicked item is shown.
        if ((Headmet != null && Headmet.GetEquipmentInfo() != null) && ReferenceEquals((Headmet).GetEquipmentInfo(), equ.GetEquipmentInfo()))
        {
            equipmentCompared.WearEquipment = Headmet;
            equipmentCompared.ComparedEquipment = null;
        }
        else if ((Headmet != null && Headmet.GetEquipmentInfo() != null) && Headmet.GetId() != -1)
        {
            equipmentCompared.WearEquipment = Headmet;
            equipmentCompared.ComparedEquipment = equ;
        }
        else
        {
            equipmentCompared.WearEquipment = null;
            equipmentCompared.ComparedEquipment = equ;
        }

        GemstoneInfoPanel.gameObject.SetActive(false);
        EquipmentPanel.gameObject.SetActive(true);
        EquipmentPanel.SetEquipmentInfo(equipmentCompared);
    }

    /// <summary>
    /// Only one info panel is visible at a time. The gemstone panel replaces the equipment panel.
    /// </summary>
    void GemstoneItemClick(GoodsInfo goodInfo)
    {
        var gem = goodInfo as Gemstone;
        EquipmentPanel.gameObject.SetActive(false);
        GemstoneInfoPanel.gameObject.SetActive(true);
        GemstoneInfoPanel.SetData(gem);
    }

    /// <summary>
    /// Only items found in goodItems, the bag list, can be decomposed. Any other selected item,
    /// such as one from a worn slot, just logs a message. With nothing selected, the click is
    /// ignored.
    /// </summary>
    void Decomposition()
    {
        if (SelectGoodItem != null)
        {
            if (goodItems.Contains(SelectGoodItem.goodInfo))
            {
                ShowConfirmDecompositionDialog();
            }
            else
            {
                Debug.LogError("脱下装备后才可以分解");
            }
        }
    }

    /// <summary>
    /// Shows the pieces the selected item would yield. Only the row for its kind is visible:
    /// equipment pieces for equipment, gemstone pieces for gemstones.
    /// </summary>
    void ShowConfirmDecompositionDialog()
    {
        RefineCost pieces = new RefineCost();
        var equ = SelectGoodItem.goodInfo as Equipment;
        var gem = SelectGoodItem.goodInfo as Gemstone;
        if (equ != null)
        {
            pieces.equipPieces = equ.GetDecomposePrice().equipPieces;
            DecompoCoin.text = pieces.equipPieces.ToString();
            DecompoCoin.transform.parent.gameObject.SetActive(true);
            DecompoDiamond.transform.parent.gameObject.SetActive(false);
        }
        if (gem != null)
        {
            pieces.gemstonePieces = gem.GetDecomposePrice().gemstonePieces;
            DecompoDiamond.text = pieces.gemstonePieces.ToString();
            DecompoCoin.transform.parent.gameObject.SetActive(false);
            DecompoDiamond.transform.parent.gameObject.SetActive(true);
        }

        DecompositionConfirmPanel.SetActive(true);
    }

    /// <summary>
    /// Relies on SelectGoodItem still holding the item that Decomposition checked. It removes that
    /// item from the bag and adds its pieces to the user's totals. RefineCost starts at zero, so
    /// the kind not decomposed adds nothing. Only equipment counts toward the decompose daily
    /// mission.
    /// </summary>
    void CofirmDecompoClick()
    {
        RefineCost pieces = new RefineCost();
        var equ = SelectGoodItem.goodInfo as Equipment;
        var gem = SelectGoodItem.goodInfo as Gemstone;
        if (equ != null)
        {
            Singleton<BagManager>.Instance.RemoveEquipment(equ.GetEquipmentInfo(), true);
            pieces.equipPieces = equ.GetDecomposePrice().equipPieces;
            Singleton<DailyMissionManager>.Instance.MarkDailyMission(DailyMissionEnum.DecomposeEquip);
        }

        if (gem != null)
        {
            Singleton<BagManager>.Instance.RemoveGemstone(gem.GetGemstoneInfo(), true);
            pieces.gemstonePieces = gem.GetDecomposePrice().gemstonePieces;
        }
        EquipmentPanel.gameObject.SetActive(false);
        GemstoneInfoPanel.gameObject.SetActive(false);
        SelectGoodItem = null;
        var equipmentPiece = Singleton<UserManager>.Instance.GetEquipmentPiece();
        var gemstonePiece = Singleton<UserManager>.Instance.GetGemstonePiece();
        equipmentPiece += pieces.equipPieces;
        Singleton<UserManager>.Instance.SetEquipmentPiece(equipmentPiece);
        gemstonePiece += pieces.gemstonePieces;
        Singleton<UserManager>.Instance.SetGemstonePiece(gemstonePiece);
        RefreshWindowData();
        DecompositionConfirmPanel.SetActive(false);
    }

    void CancelDecompoClick()
    {
        DecompositionConfirmPanel.SetActive(false);
    }

    void DecomposeSetBtnClick()
    {
        DecompositionSettingPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs the rule-based decomposition for both kinds, then closes the panels, clears the
    /// selection and redraws once.
    /// </summary>
    public void DecomposeSetSelect()
    {
        DecomposeEquipmentItem();
        DecomposeSetttingGemstone();
        EquipmentPanel.gameObject.SetActive(false);
        GemstoneInfoPanel.gameObject.SetActive(false);
        SelectGoodItem = null;
        RefreshWindowData();
    }

    /// <summary>
    /// Works on the EquipmentList snapshot from the last refresh or sort. Matches are collected
    /// first and removed afterwards, so the list is not changed while it is being scanned. The
    /// daily mission is marked once per decomposed item.
    /// </summary>
    void DecomposeEquipmentItem()
    {
        long equipPiece = 0;
        List<EquipmentInfo> list = new List<EquipmentInfo>();
        for (int i = 0; i < EquipmentList.Count; i++)
        {
            if (Singleton<DecompositionSetting>.Instance.AutoDecomposeEquipment(EquipmentList[i].GetEquipmentInfo()))
            {
                equipPiece += EquipmentList[i].GetDecomposePrice().equipPieces;
                list.Add(EquipmentList[i].GetEquipmentInfo());
                Singleton<DailyMissionManager>.Instance.MarkDailyMission(DailyMissionEnum.DecomposeEquip);
            }
        }

        var equipmentPiece = Singleton<UserManager>.Instance.GetEquipmentPiece();
        equipmentPiece += equipPiece;
        Singleton<UserManager>.Instance.SetEquipmentPiece(equipmentPiece);

        for (int i = 0; i < list.Count; i++)
        {
            // The second argument is true only for the last removal of the batch, while single
            // removals elsewhere pass true.
            Singleton<BagManager>.Instance.RemoveEquipment(list[i], i == list.Count - 1);
        }
    }

    /// <summary>
    /// Each unit of a gemstone stack is checked separately. The rule takes the same info every
    /// time, so a matching stack of 3 adds 3 removal entries and 3 times its price.
    /// </summary>
    void DecomposeSetttingGemstone()
    {
        long gemstonePeice = 0;
        List<GemstoneInfo> list = new List<GemstoneInfo>();
        for (int i = 0; i < gemstonesList.Count; i++)
        {
            for (int j = 0; j < gemstonesList[i].GetGemstoneInfo().count; j++)
            {
                if (Singleton<DecompositionSetting>.Instance.AutoDecomposeGemstone(gemstonesList[i].GetGemstoneInfo()))
                {
                    list.Add(gemstonesList[i].GetGemstoneInfo());
                    gemstonePeice += gemstonesList[i].GetDecomposePrice().gemstonePieces;
                }
            }
        }

        var gemPiece = Singleton<UserManager>.Instance.GetGemstonePiece();
        gemPiece += gemstonePeice;
        
        for (int i = 0; i < list.Count; i++)
        {
            Singleton<BagManager>.Instance.RemoveGemstone(list[i], i == list.Count - 1);
        }
        // The new total is stored only after all removals.
        Singleton<UserManager>.Instance.SetGemstonePiece(gemPiece);
    }

    /// <summary>
    /// Sorts the bag, then rebuilds goodItems the same way SetGoodInfoList does. Only the grid is
    /// refreshed; the character's slots and stats are left as they are.
    /// </summary>
    void ArrangePackageItem()
    {
        Singleton<BagManager>.Instance.ArrangePackageItem();
        EquipmentList = Singleton<BagManager>.Instance.GetEquipmentList();
        gemstonesList = Singleton<BagManager>.Instance.GetGemstoneList();
        goodItems.Clear();
        goodItems = goodItems.Concat(EquipmentList).ToList();
        goodItems = goodItems.Concat(gemstonesList).ToList();
        loopListView.SetListItemCount(CaclRow());
        loopListView.RefreshAllShownItem();
    }

    /// <summary>
    /// Hides the helper's red dot before opening the bag help dialog.
    /// </summary>
    void OnPackageHelperButtonClick()
    {
        helperRedPoint.gameObject.SetActive(false);
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.HelperDialog, HelperType.Package);
    }

    /// <summary>
    /// Called after the selectors are created and after every wear, so each selector's weapon
    /// display matches its character.
    /// </summary>
    void RefreshCharacterItemWeapon()
    {
        for (int i = 0; i < CharacterSelectItems.Count; i++)
        {
            CharacterSelectItems[i].RefreshItemWeapon();
        }
    }
    
}
