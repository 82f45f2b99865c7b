/*
 * Builds the character screen, where the player picks a party member, reviews their stats and
 * skills, spends unallocated attribute points and resets attributes or skills. Party members come
 * from the user manager's placement list, each wrapped in a CharacterData and shown as a draggable
 * select item whose drag order is saved back as the new placement order. Selecting a member
 * creates a CacheCharacterData copy that receives the pending point spends as base values, so each
 * stat line shows the current value plus a green preview of the gain. Entering the window loads
 * skills, builds the list views and subscribes handlers, and exiting undoes those subscriptions.
 * Resets spend a free counter kept in PlayerPrefs first and fall back to a reward ad.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using TMPro;
using SuperScrollView;
using static UnityEngine.EventSystems.EventTrigger;
using static UnityEngine.GraphicsBuffer;

public class CharacterWindow : UIBase
{
    /// <summary>
    /// PlayerPrefs key holding the number of free attribute resets left; a missing key reads as 1,
    /// so one free reset is available before the key is ever written.
    /// </summary>
    public const string FREE_PROPERTY_RESET_KEY = "FREE_PROPERTY_RESET_KEY";
    /// <summary>
    /// PlayerPrefs key for the free skill reset counter, read with the same default of 1 as the
    /// attribute counter.
    /// </summary>
    public const string FREE_SKILL_RESET_KEY = "FREE_SKILL_RESET_KEY";
    /// <summary>
    /// Rebuilt from the user manager's placement list by SetCharacterList; its order decides the
    /// sibling order of the select items.
    /// </summary>
    public List<CharacterData> characterDataList;
    public Transform PlayerGroup;
    /// <summary>
    /// Select items created so far; CreateCharacterSelectItem uses its length to know which entries
    /// of characterDataList still need an item.
    /// </summary>
    public List<CharacterSelectItem> CharacterSelectItems;
    /// <summary>
    /// Indexed by each entry's placementControlIndex, so the prefab list needs one entry for every
    /// index AddNewCharacter can assign.
    /// </summary>
    public List<GameObject> CharacterSelectItemPrefab;
    public Button AddPlayerBtn;
    public Image AddPlayerImage;
    /// <summary>
    /// Indexed by party size minus one, capped at the stage table's last index, to show the art for
    /// the next slot.
    /// </summary>
    public Sprite[] addPlayerSprite;

    public TextMeshProUGUI PlayerLevel;
    public Slider PlayerExpSlider;
    public Text PlayerProfession;
    public Text HP;
    public Text Attack;
    public Text MAttack;
    public Text MP;
    public Text AttackSpeed;
    public Text Armor;
    public Text MagicArmor;
    public Text SunderArmor;
    public Text SunderMagicArmor;
    public Text Flee;
    public Text Crit;
    public Text CriticalAddition;
    public Text CureAddition;
    public Text CriticalHoldout;

    public Button ShowPanelPropertyBtn;
    public Button DisablePanelPropertyBtn;
    public GameObject PanelProperty;
    //属性
    public TextMeshProUGUI Constitution;
    public TextMeshProUGUI Power;
    public TextMeshProUGUI Agile;
    public TextMeshProUGUI Intelligence;
    public TextMeshProUGUI Lucky;
    public TextMeshProUGUI RemainingProperty;
    public PropertyButton ConstitutionBtn;
    public PropertyButton PowerBtn;
    public PropertyButton AgileBtn;
    public PropertyButton IntelligenceBtn;
    public PropertyButton LuckyBtn;
    public PropertyButton SubConstitutionBtn;
    public PropertyButton SubPowerBtn;
    public PropertyButton SubAgileBtn;
    public PropertyButton SubIntelligenceBtn;
    public PropertyButton SubLuckyBtn;
    public Button HalfConstitutionBtn;
    public Button HalfPowerBtn;
    public Button HalfAgileBtn;
    public Button HalfIntelligenceBtn;
    public Button HalfLuckyBtn;
    public TextMeshProUGUI ConstitutionChangeText;
    public TextMeshProUGUI PowerChangeText;
    public TextMeshProUGUI AgileChangeText;
    public TextMeshProUGUI IntelligenceChangeText;
    public TextMeshProUGUI LuckyChangeText;
    public Button ConfirmPropertyBtn;

    public Button ResetProperty;
    public Image resetPropertyImage;
    public Sprite adSprite;
    public Sprite ticketSprite;

    /// <summary>
    /// Skills the player owns, in config order; null until InitSkillData runs, and CaclRow and
    /// OnGetItemByIndex read it.
    /// </summary>
    List<PanelPlacementSkillData> skillDataList = null;
    //技能
    public TextMeshProUGUI RemainingSkill;
    public Button ResetSkill;
    public Image resetSkillImage;
    public SkillDetailsPanel SkillDetailsPanel;
    public GameObject ResetADPanel;
    public Button CloseResetADPanelBtn;
    public Button ShowAdBtn;
    /// <summary>
    /// Character whose stats the window shows; set by CharacterSelectClick and used by every stat,
    /// reset and point handler.
    /// </summary>
    public CharacterData currentSelectPlayer;
    /// <summary>
    /// Preview copy of the selected character; its base attributes hold the pending point counts so
    /// Refresh yields the stats after confirming.
    /// </summary>
    CacheCharacterData currentCacheCharacterData;


    /// <summary>
    /// Skill list rows each hold this many skill slots; CaclRow and OnGetItemByIndex must agree on
    /// it.
    /// </summary>
    const int SKILL_ITEM_COUNT_PER_ROW = 3;
    public SuperScrollView.LoopListView2 skillLoopListView;
    public Button characterHelperBtn;

    /// <summary>
    /// Replaces the list contents with fresh CharacterData objects, one per placement entry, in the
    /// user manager's stored order.
    /// </summary>
    private void SetCharacterList()
    {
        if (characterDataList is null) { characterDataList = new List<CharacterData>(); }
        characterDataList.Clear();
        List<PlacementPlayerControlInfo> placementPlayerControlInfos = Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo();
        for (int i = 0; i < placementPlayerControlInfos.Count; ++i)
        {
            characterDataList.Add(new CharacterData(placementPlayerControlInfos[i]));
        }
    }

    /// <summary>
    /// Must run after InitSkillData, since the row count comes from skillDataList.
    /// </summary>
    public void InitloopListView()
    {
        skillLoopListView.InitListView(CaclRow(), OnGetItemByIndex);
    }

    /// <summary>
    /// Keeps only config entries whose id appears in the player's owned skill index list, so the
    /// result follows config order rather than ownership order.
    /// </summary>
    private void InitSkillData()
    {
        List<int> playerSkillIndexList = SingletonMono<PanelPlacementSkillManager>.Instance.playerSkillIndex;
        skillDataList = SingletonMono<PanelPlacementSkillManager>.Instance.panelPlacementSkillConfig.panelPlacementSkillDatas
                .Where(item => playerSkillIndexList.Contains(item.id)).ToList();
    }

    /// <summary>
    /// Ceiling division of the skill count by the row width: 7 skills give 7/3 = 2 rows plus 1 for
    /// the remainder, so 3; 6 give 2; 0 give 0.
    /// </summary>
    private int CaclRow()
    {
        int value = skillDataList.Count / SKILL_ITEM_COUNT_PER_ROW;
        if (skillDataList.Count % SKILL_ITEM_COUNT_PER_ROW > 0)
        {
            value += 1;
        }
        return value;
    }

    /// <summary>
    /// Resizes the list to the current row count and redraws visible rows, so rows pick up changed
    /// skill data after a reset or when a detail panel closes.
    /// </summary>
    private void RefreshSkillItem()
    {
        skillLoopListView.SetListItemCount(CaclRow(), true);
        skillLoopListView.RefreshAllShownItem();
    }


    /// <summary>
    /// Fills one row of the skill grid. Slot i of row index shows skill index * 3 + i; with 7
    /// skills, row 2 shows skill 6 and hides its other two slots.
    /// </summary>
    private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0) { return null; }

        LoopListViewItem2 item = listView.NewListViewItem("CharacterSkillList");
        // Appends the row index to the pooled object's name; reused objects keep the earlier
        // suffix as well.
        item.gameObject.name = item.gameObject.name + index;
        CharacterSkillList itemScript = item.GetComponent<CharacterSkillList>();

        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }

        for (int i = 0; i < SKILL_ITEM_COUNT_PER_ROW; i++)
        {
            int skilIndex = index * SKILL_ITEM_COUNT_PER_ROW + i;
            // Slots past the end of the list are hidden and not filled, which only happens in the
            // last row.
            if (skilIndex >= skillDataList.Count)
            {
                itemScript.mItemList[i].gameObject.SetActive(false);
                continue;
            }
            itemScript.mItemList[i].gameObject.SetActive(true);

            PanelPlacementSkillData skillData = skillDataList[skilIndex];
            // A null entry abandons the whole row and returns no item to the list view.
            if (skillData == null) { return null; }
            itemScript.mItemList[i].SetData(skillData, SkillItemClick, this);
        }

        return item;
    }


    /// <summary>
    /// Opens the details panel for the clicked skill; its close event leads back to
    /// OnSkillDetailClose, which redraws the rows.
    /// </summary>
    void SkillItemClick(PanelPlacementSkillData skillData)
    {
        SkillDetailsPanel.gameObject.SetActive(true);
        SkillDetailsPanel.SetData(skillData);
    }

    /// <summary>
    /// Called on entering and on resuming, after SetCharacterList has filled characterDataList.
    /// </summary>
    void InitCharacterSelectItem()
    {
        CreateCharacterSelectItem();

        // Turning the first item's toggle off and then on makes its value change even when it was
        // already on, so its change handling runs and the first character is selected.
        PlayerGroup.GetChild(0).GetComponentInChildren<CharacterSelectItem>().SelectButton.isOn = false;
        PlayerGroup.GetChild(0).GetComponentInChildren<CharacterSelectItem>().SelectButton.isOn = true;
        // Uses the smaller of party size minus one and the last stage index so addPlayerSprite is
        // not read past the stage table once every slot is filled.
        int index = UnityEngine.Mathf.Min(Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo().Count - 1, SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage.Count - 1);
        AddPlayerImage.sprite = addPlayerSprite[index];
    }

    /// <summary>
    /// Creates items only for entries beyond the existing item count, so calling it again after a
    /// new character is added builds just the new one.
    /// </summary>
    private void CreateCharacterSelectItem()
    {
        for (int i = CharacterSelectItems.Count; i < characterDataList.Count; i++)
        {
            GameObject temp = Instantiate(CharacterSelectItemPrefab[characterDataList[i].placementPlayerControlInfo.placementControlIndex]);
            temp.transform.SetParent(PlayerGroup);
            temp.transform.localScale = Vector3.one;
            // The new object was appended as last child; this moves it before the object that was
            // last until now, keeping that final child at the end of the group.
            temp.transform.SetSiblingIndex(PlayerGroup.childCount - 2);
            CharacterSelectItem characterSelectItem = temp.GetComponentInChildren<CharacterSelectItem>();
            // Finishing a drag on any item reorders the saved placement list through
            // CharacterSort.
            temp.GetComponent<DragGridHelper>().DragGridEndAction += CharacterSort;
            CharacterSelectItems.Add(characterSelectItem);
            characterSelectItem.SetItemClick(CharacterSelectClick);
            characterSelectItem.SetData(characterDataList[i]);
        }
        RefreshCharacterPosition();
        RefreshCharacterItemWeapon();
        // Party size minus one equal to the stage table length means every stage-locked slot is
        // already filled, so the add button is hidden for good.
        if (Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo().Count - 1 == SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage.Count)
        {
            AddPlayerBtn.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Places each item's parent object at the sibling index of its character in characterDataList,
    /// matching items to data by placement info reference.
    /// </summary>
    private void RefreshCharacterPosition()
    {
        for (int i = 0; i < characterDataList.Count; i++)
        {
            foreach (var temp in CharacterSelectItems)
            {
                if (characterDataList[i].placementPlayerControlInfo == temp.characterData.placementPlayerControlInfo)
                {
                    temp.transform.parent.SetSiblingIndex(i);
                }
            }
        }
    }
    /// <summary>
    /// Reads the items in their current hierarchy order after a drag, saves that order as the new
    /// placement list and shows a toast.
    /// </summary>
    private void CharacterSort()
    {
        List<PlacementPlayerControlInfo> placementPlayerControlInfos = new List<PlacementPlayerControlInfo>();
        List<CharacterSelectItem> characterSelectItems = PlayerGroup.GetComponentsInChildren<CharacterSelectItem>().ToList();
        if (characterSelectItems != null)
        {

            foreach (CharacterSelectItem c in characterSelectItems)
            {
                placementPlayerControlInfos.Add(c.characterData.placementPlayerControlInfo);
            }
        }
        ToastManager.Instance.ShowToast("角色排列将在下回合生效");
        Singleton<UserManager>.Instance.SetPlacementPlayerControlInfo(placementPlayerControlInfos, true);
        // Runs after the save so each placement entry recalculates its equipment index from its
        // new place in the list.
        for (int i = 0; i < placementPlayerControlInfos.Count; i++)
        {
            placementPlayerControlInfos[i].ChangePlayEquipmentIndex();
        }
    }

    /// <summary>
    /// Selecting a character discards any unconfirmed point spends, rebuilds the preview copy from
    /// the new character and refreshes stats and skills.
    /// </summary>
    private void CharacterSelectClick(CharacterData characterData)
    {
        currentSelectPlayer = characterData;
        currentCacheCharacterData = new CacheCharacterData(characterData.placementPlayerControlInfo);
        // Must follow the new cache object, because SetPropertyText writes the zeroed counts into
        // it and refreshes it.
        ResetCacheProperty();
        currentSelectPlayer.Refresh();
        currentCacheCharacterData.Refresh();
        SetCharacterInfo();
        RefreshSkillItem();
    }
    /// <summary>
    /// Adds a party slot when the unlocked maximum allows one; otherwise tells the player which
    /// checkpoint unlocks the next slot.
    /// </summary>
    private void AddNewCharacter()
    {
        if (Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo().Count == GetMaxPlayerCount())
        {
            // Every slot already exists, so there is nothing to unlock and no toast is shown.
            if (Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo().Count - 1 == SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage.Count)
            {
                return;
            }
            // The threshold for the next slot sits at party size minus one: with 2 members and
            // thresholds [3, 6, 9] the toast names 6.
            int needCheckPoint = SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage[Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo().Count - 1];
            ToastManager.Instance.ShowToast($"必须通关第{needCheckPoint}世界", duringTime: 1f);
            return;
        }
        List<PlacementPlayerControlInfo> placementPlayerControlInfos = Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo();
        PlacementPlayerControlInfo placementPlayerControlInfo = new PlacementPlayerControlInfo();
        // The new entry's control index equals the party size before adding, which also picks its
        // prefab in CreateCharacterSelectItem.
        placementPlayerControlInfo.placementControlIndex = Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo().Count;
        placementPlayerControlInfos.Add(placementPlayerControlInfo);
        Singleton<UserManager>.Instance.SetPlacementPlayerControlInfo(placementPlayerControlInfos, true);
        characterDataList.Add(new CharacterData(placementPlayerControlInfo));
        CreateCharacterSelectItem();
        // Updates the add button art only while a stage-locked slot remains, keeping the index
        // inside addPlayerSprite.
        if (Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo().Count - 1 < SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage.Count)
        {
            AddPlayerImage.sprite = addPlayerSprite[Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo().Count - 1];
        }
    }
    /// <summary>
    /// Starts at one slot and adds one for each stage threshold the user's checkpoint is strictly
    /// greater than: thresholds [3, 6, 9] with checkpoint 7 give 3.
    /// </summary>
    private int GetMaxPlayerCount()
    {
        int count = 1;
        for (int i = 0; i < SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage.Count; i++)
        {
            int needCheckPoint = SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage[i];
            if (Singleton<UserManager>.Instance.GetUserLevelCheckPoint() > needCheckPoint)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Writes every stat line from the selected character, appending the difference to the preview
    /// copy in green when the two differ.
    /// </summary>
    private void SetCharacterInfo()
    {

        // Levels up to 99 show plainly; above that the text shows a tier and a level within 1 to
        // 99. Level 150 gives tier CeilToInt(150 / 99) - 1 = 1 and level 51, and level 198 gives
        // tier 1 and level 99 because a remainder of 0 shows as 99.
        PlayerLevel.text = currentSelectPlayer.level <= 99 ? $"{currentSelectPlayer.level.ToString()}级" : $"{(Mathf.CeilToInt(currentSelectPlayer.level / 99f) - 1).ToString()}转{(currentSelectPlayer.level % 99 == 0 ? 99 : currentSelectPlayer.level % 99)}级";
        // Fills the bar with current experience over the experience returned for the next level.
        PlayerExpSlider.value = (float)currentSelectPlayer.exp / SingletonMono<ExperienceManager>.Instance.GetLevelExperience(currentSelectPlayer.level + 1);
        PlayerProfession.text = Singleton<TypeTransformText>.Instance.GetPlayerProfession(currentSelectPlayer.weaponEquipmentInfo);
        // Health is cut to a whole number with a long cast, while the other stats are rounded to 3
        // decimals and their previews to 2.
        HP.text = ((long)currentSelectPlayer.maxHp).ToString() + (currentCacheCharacterData.maxHp != currentSelectPlayer.maxHp ? $"<color=#00ff00>+{Math.Round((double)(currentCacheCharacterData.maxHp - currentSelectPlayer.maxHp), 2).ToString()}</color>" : string.Empty);
        Attack.text = Math.Round((double)(currentSelectPlayer.attack), 3).ToString() + (currentCacheCharacterData.attack != currentSelectPlayer.attack ? $"<color=#00ff00>+{Math.Round((double)(currentCacheCharacterData.attack - currentSelectPlayer.attack), 2).ToString()}</color>" : string.Empty);
        MAttack.text = Math.Round((double)(currentSelectPlayer.magicAttack), 3).ToString() + (currentCacheCharacterData.magicAttack != currentSelectPlayer.magicAttack ? $"<color=#00ff00>+{Math.Round((double)(currentCacheCharacterData.magicAttack - currentSelectPlayer.magicAttack), 2).ToString()}</color>" : string.Empty);
        MP.text = Math.Round((double)(currentSelectPlayer.energyRecovery), 3).ToString() + (currentCacheCharacterData.energyRecovery != currentSelectPlayer.energyRecovery ? $"<color=#00ff00>+{Math.Round((double)(currentCacheCharacterData.energyRecovery - currentSelectPlayer.energyRecovery), 2).ToString()}</color>" : string.Empty);
        AttackSpeed.text = Math.Round((double)(currentSelectPlayer.attackSpeed), 3).ToString() + (currentCacheCharacterData.attackSpeed != currentSelectPlayer.attackSpeed ? $"<color=#00ff00>+{Math.Round((double)(currentCacheCharacterData.attackSpeed - currentSelectPlayer.attackSpeed), 2).ToString()}</color>" : string.Empty);
        Armor.text = Math.Round((double)(currentSelectPlayer.armor), 3).ToString() + (currentCacheCharacterData.armor != currentSelectPlayer.armor ? $"<color=#00ff00>+{Math.Round((double)(currentCacheCharacterData.armor - currentSelectPlayer.armor), 2).ToString()}</color>" : string.Empty);
        MagicArmor.text = Math.Round((double)(currentSelectPlayer.magicArmor), 3).ToString() + (currentCacheCharacterData.magicArmor != currentSelectPlayer.magicArmor ? $"<color=#00ff00>+{Math.Round((double)(currentCacheCharacterData.magicArmor - currentSelectPlayer.magicArmor), 2).ToString()}</color>" : string.Empty);
        SunderArmor.text = Math.Round((double)(currentSelectPlayer.sunderArmor), 3).ToString() + (currentCacheCharacterData.sunderArmor != currentSelectPlayer.sunderArmor ? $"<color=#00ff00>+{Math.Round((double)(currentCacheCharacterData.sunderArmor - currentSelectPlayer.sunderArmor), 2).ToString()}</color>" : string.Empty);
        SunderMagicArmor.text = Math.Round((double)(currentSelectPlayer.sunderMagicArmor), 3).ToString() + (currentCacheCharacterData.sunderMagicArmor != currentSelectPlayer.sunderMagicArmor ? $"<color=#00ff00>+{Math.Round((double)(currentCacheCharacterData.sunderMagicArmor - currentSelectPlayer.sunderMagicArmor), 2).ToString()}</color>" : string.Empty);
        // Dodge and crit are stored as fractions and shown as percentages, so 0.125 shows as
        // 12.5%.
        Flee.text = Math.Round((double)((currentSelectPlayer.flee * 100)), 3).ToString() + (currentCacheCharacterData.flee != currentSelectPlayer.flee ? $"<color=#00ff00>+{Math.Round((double)((currentCacheCharacterData.flee - currentSelectPlayer.flee) * 100), 2).ToString()}</color>" : string.Empty) + "%";
        Crit.text = Math.Round((double)((currentSelectPlayer.critical * 100)), 3).ToString() + (currentCacheCharacterData.critical != currentSelectPlayer.critical ? $"<color=#00ff00>+{Math.Round((double)((currentCacheCharacterData.critical - currentSelectPlayer.critical) * 100), 2).ToString()}</color>" : string.Empty) + "%";
        CriticalAddition.text = Math.Round((double)(currentSelectPlayer.criticalAddition), 3).ToString() + (currentCacheCharacterData.criticalAddition != currentSelectPlayer.criticalAddition ? $"<color=#00ff00>+{Math.Round((double)(currentCacheCharacterData.criticalAddition - currentSelectPlayer.criticalAddition), 2).ToString()}</color>" : string.Empty);
        CureAddition.text = Math.Round((double)(currentSelectPlayer.cureAddition), 3).ToString() + (currentCacheCharacterData.cureAddition != currentSelectPlayer.cureAddition ? $"<color=#00ff00>+{Math.Round((double)(currentCacheCharacterData.cureAddition - currentSelectPlayer.cureAddition), 2).ToString()}</color>" : string.Empty);
        CriticalHoldout.text = Math.Round((double)(currentSelectPlayer.criticalHoldout), 3).ToString() + (currentCacheCharacterData.criticalHoldout != currentSelectPlayer.criticalHoldout ? $"<color=#00ff00>+{Math.Round((double)(currentCacheCharacterData.criticalHoldout - currentSelectPlayer.criticalHoldout), 2).ToString()}</color>" : string.Empty);



        Constitution.text = currentSelectPlayer.vit.ToString();
        Power.text = currentSelectPlayer.str.ToString();
        Agile.text = currentSelectPlayer.agi.ToString();
        Intelligence.text = currentSelectPlayer.intel.ToString();
        Lucky.text = currentSelectPlayer.luk.ToString();
        RemainingSkill.text = currentSelectPlayer.GetRemainingSkill().ToString();
    }
    /// <summary>
    /// Spends a free reset if the counter is not zero; otherwise opens the ad panel and hooks the
    /// ad button to the attribute reset.
    /// </summary>
    private void ResetPropertyClick()
    {
        int value = PlayerPrefs.GetInt(FREE_PROPERTY_RESET_KEY, 1);
        if (value != 0)
        {
            // The counter is decreased before the reset, and RefreshResetTicket then swaps the
            // icon to the ad sprite once it reaches 0.
            PlayerPrefs.SetInt(FREE_PROPERTY_RESET_KEY, value - 1);
            ToastManager.Instance.ShowToast("属性重置券生效，已重置属性", duringTime: 1);
            currentSelectPlayer.ResetProperty();
            ResetCharacter();
            RefreshResetTicket();
            return;
        }
        ResetADPanel.SetActive(true);
        // CloseAdClick clears every ad button listener, which keeps only the listener added here
        // when the panel next opens.
        ShowAdBtn.onClick.AddListener(ResetPropertyAction);
    }
    /// <summary>
    /// Skill reset twin of ResetPropertyClick with its own counter, which also redraws the skill
    /// rows.
    /// </summary>
    private void ResetSkillClick()
    {
        int value = PlayerPrefs.GetInt(FREE_SKILL_RESET_KEY, 1);
        if (value != 0)
        {
            PlayerPrefs.SetInt(FREE_SKILL_RESET_KEY, value - 1);
            ToastManager.Instance.ShowToast("技能重置券生效，已重置技能", duringTime: 1);
            currentSelectPlayer.ResetSkill();
            ResetCharacter();
            RefreshSkillItem();
            RefreshResetTicket();
            return;
        }
        ResetADPanel.SetActive(true);
        ShowAdBtn.onClick.AddListener(ResetSkillAction);
    }
    /// <summary>
    /// Hides the ad panel and clears every ad button listener; ResetCharacter calls it too, so a
    /// finished reset also closes the panel.
    /// </summary>
    private void CloseAdClick()
    {
        ResetADPanel.SetActive(false);
        ShowAdBtn.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// Passes the attribute reset to the ad manager as a callback; when it runs is up to that
    /// manager, and this path leaves the free counter unchanged.
    /// </summary>
    private void ResetPropertyAction()
    {
        AdvertisementManager.Instance.LoadRewardAd(delegate
        {
            currentSelectPlayer.ResetProperty();
            ResetCharacter();
        }, AdvertisementConst.ShuXingChongZhi);
    }
    private void ResetSkillAction()
    {
        AdvertisementManager.Instance.LoadRewardAd(delegate
        {
            currentSelectPlayer.ResetSkill();
            ResetCharacter();
            RefreshSkillItem();
        }, AdvertisementConst.JiNengChongZhi);
    }

    /// <summary>
    /// Shared finish for every reset: refreshes both characters, saves user data, redraws stats and
    /// pending points, then closes the ad panel.
    /// </summary>
    private void ResetCharacter()
    {
        currentSelectPlayer.Refresh();
        currentCacheCharacterData.Refresh();
        Singleton<UserManager>.Instance.Save();
        SetCharacterInfo();
        SetPropertyText();
        CloseAdClick();
    }
    /// <summary>
    /// Subscribed to the user manager's change event, so outside data changes redraw the selected
    /// character without saving.
    /// </summary>
    private void RefreshWindow()
    {
        currentSelectPlayer.Refresh();
        currentCacheCharacterData.Refresh();
        SetCharacterInfo();
        SetPropertyText();
    }

    /// <summary>
    /// Every subscription here has a matching removal in RemoveClickListener; entering twice
    /// without exiting would attach each handler twice.
    /// </summary>
    private void SetBtnClick()
    {
        Singleton<UserManager>.Instance.UserInfoChange += RefreshWindow;
        AddPlayerBtn.onClick.AddListener(AddNewCharacter);
        //属性加减
        ConstitutionBtn.onClick.AddListener(AddConstitution);
        PowerBtn.onClick.AddListener(AddPower);
        AgileBtn.onClick.AddListener(AddAgile);
        IntelligenceBtn.onClick.AddListener(AddIntelligence);
        LuckyBtn.onClick.AddListener(AddLucky);
        SubConstitutionBtn.onClick.AddListener(SubConstitution);
        SubPowerBtn.onClick.AddListener(SubPower);
        SubAgileBtn.onClick.AddListener(SubAgile);
        SubIntelligenceBtn.onClick.AddListener(SubInt);
        SubLuckyBtn.onClick.AddListener(SubLucky);
        HalfConstitutionBtn.onClick.AddListener(HalfConstitution);
        HalfPowerBtn.onClick.AddListener(HalfPower);
        HalfAgileBtn.onClick.AddListener(HalfAgile);
        HalfIntelligenceBtn.onClick.AddListener(HalfIntelligence);
        HalfLuckyBtn.onClick.AddListener(HalfLucky);
        ConfirmPropertyBtn.onClick.AddListener(SaveProperty);
        //洗点
        ResetProperty.onClick.AddListener(ResetPropertyClick);
        ResetSkill.onClick.AddListener(ResetSkillClick);
        CloseResetADPanelBtn.onClick.AddListener(CloseAdClick);

        characterHelperBtn.onClick.AddListener(OnCharacterHelperBtnClick);

        ShowPanelPropertyBtn.onClick.AddListener(ShowPropertyPanel);
        DisablePanelPropertyBtn.onClick.AddListener(DisablePropertyPanel);
    }
    void ShowPropertyPanel()
    {
        PanelProperty.gameObject.SetActive(true);
    }
    void DisablePropertyPanel()
    {
        PanelProperty.gameObject.SetActive(false);
    }

    private void RemoveClickListener()
    {
        Singleton<UserManager>.Instance.UserInfoChange -= RefreshWindow;
        AddPlayerBtn.onClick.RemoveListener(AddNewCharacter);
        //属性加减
        ConstitutionBtn.onClick.RemoveListener(AddConstitution);
        PowerBtn.onClick.RemoveListener(AddPower);
        AgileBtn.onClick.RemoveListener(AddAgile);
        IntelligenceBtn.onClick.RemoveListener(AddIntelligence);
        LuckyBtn.onClick.RemoveListener(AddLucky);
        SubConstitutionBtn.onClick.RemoveListener(SubConstitution);
        SubPowerBtn.onClick.RemoveListener(SubPower);
        SubAgileBtn.onClick.RemoveListener(SubAgile);
        SubIntelligenceBtn.onClick.RemoveListener(SubInt);
        SubLuckyBtn.onClick.RemoveListener(SubLucky);
        HalfConstitutionBtn.onClick.RemoveListener(HalfConstitution);
        HalfPowerBtn.onClick.RemoveListener(HalfPower);
        HalfAgileBtn.onClick.RemoveListener(HalfAgile);
        HalfIntelligenceBtn.onClick.RemoveListener(HalfIntelligence);
        HalfLuckyBtn.onClick.RemoveListener(HalfLucky);
        ConfirmPropertyBtn.onClick.RemoveListener(SaveProperty);
        //洗点
        ResetProperty.onClick.RemoveListener(ResetPropertyClick);
        ResetSkill.onClick.RemoveListener(ResetSkillClick);
        CloseResetADPanelBtn.onClick.RemoveListener(CloseAdClick);

        characterHelperBtn.onClick.RemoveListener(OnCharacterHelperBtnClick);

        ShowPanelPropertyBtn.onClick.RemoveListener(ShowPropertyPanel);
        DisablePanelPropertyBtn.onClick.RemoveListener(DisablePropertyPanel);
    }
    /// <summary>
    /// Points left after the pending spends; the add and half handlers only act while it is above
    /// 0.
    /// </summary>
    int RemainingCount()
    {
        return currentSelectPlayer.GetRemainingProperty() - vitcount - strcount - agicount - intcount - luckycount;
    }

    /// <summary>
    /// Pending, unconfirmed points for each attribute; they are applied only by SaveProperty and
    /// are zeroed when a character is selected.
    /// </summary>
    int vitcount = 0;
    int strcount = 0;
    int agicount = 0;
    int intcount = 0;
    int luckycount = 0;
    private void AddConstitution()
    {
        vitcount = RemainingCount() > 0 ? vitcount + 1 : vitcount;
        SetPropertyText();
    }
    private void HalfConstitution()
    {
        // Adds half the remaining points rounded up: 5 remaining add 3, and 1 remaining adds 1, so
        // repeated presses run down to zero.
        vitcount = RemainingCount() > 0 ? vitcount + Mathf.CeilToInt(RemainingCount() / 2f) : vitcount;
        SetPropertyText();
    }
    private void SubConstitution()
    {
        // Removing stops at zero, so a pending count never goes negative.
        vitcount = vitcount > 0 ? vitcount - 1 : vitcount;
        SetPropertyText();
    }
    private void AddPower()
    {
        strcount = RemainingCount() > 0 ? strcount + 1 : strcount;
        SetPropertyText();
    }
    private void HalfPower()
    {
        strcount = RemainingCount() > 0 ? strcount + Mathf.CeilToInt(RemainingCount() / 2f) : strcount;
        SetPropertyText();
    }
    private void SubPower()
    {
        strcount = strcount > 0 ? strcount - 1 : strcount;
        SetPropertyText();
    }

    private void AddAgile()
    {
        agicount = RemainingCount() > 0 ? agicount + 1 : agicount;
        SetPropertyText();
    }
    private void HalfAgile()
    {
        agicount = RemainingCount() > 0 ? agicount + Mathf.CeilToInt(RemainingCount() / 2f) : agicount;
        SetPropertyText();
    }
    private void SubAgile()
    {
        agicount = agicount > 0 ? agicount - 1 : agicount;
        SetPropertyText();
    }
    private void AddIntelligence()
    {
        intcount = RemainingCount() > 0 ? intcount + 1 : intcount;
        SetPropertyText();
    }
    private void HalfIntelligence()
    {
        intcount = RemainingCount() > 0 ? intcount + Mathf.CeilToInt(RemainingCount() / 2f) : intcount;
        SetPropertyText();
    }
    private void SubInt()
    {
        intcount = intcount > 0 ? intcount - 1 : intcount;
        SetPropertyText();
    }
    private void AddLucky()
    {
        luckycount = RemainingCount() > 0 ? luckycount + 1 : luckycount;
        SetPropertyText();
    }
    private void HalfLucky()
    {
        luckycount = RemainingCount() > 0 ? luckycount + Mathf.CeilToInt(RemainingCount() / 2f) : luckycount;
        SetPropertyText();
    }
    private void SubLucky()
    {
        luckycount = luckycount > 0 ? luckycount - 1 : luckycount;
        SetPropertyText();
    }
    /// <summary>
    /// Central redraw after any pending change: writes the counts and remaining points, pushes the
    /// counts into the preview copy as base values, shows the confirm button only while a count is
    /// nonzero, then redraws stats.
    /// </summary>
    private void SetPropertyText()
    {
        Debug.Log("RemainingCount:" + RemainingCount());
        ConstitutionChangeText.text = vitcount.ToString();
        PowerChangeText.text = strcount.ToString();
        AgileChangeText.text = agicount.ToString();
        IntelligenceChangeText.text = intcount.ToString();
        LuckyChangeText.text = luckycount.ToString();
        RemainingProperty.text = RemainingCount().ToString();
        currentCacheCharacterData.baseVit = vitcount;
        currentCacheCharacterData.baseStr = strcount;
        currentCacheCharacterData.baseAgi = agicount;
        currentCacheCharacterData.baseLuk = luckycount;
        currentCacheCharacterData.baseIntel = intcount;
        currentCacheCharacterData.Refresh();
        ConfirmPropertyBtn.gameObject.SetActive(vitcount != 0 || strcount != 0 || agicount != 0 || intcount != 0 || luckycount != 0);
        SetCharacterInfo();
    }
    /// <summary>
    /// Zeroes all pending counts and redraws; needs currentCacheCharacterData to be set, as
    /// SetPropertyText writes to it.
    /// </summary>
    private void ResetCacheProperty()
    {
        vitcount = 0;
        intcount = 0;
        luckycount = 0;
        strcount = 0;
        agicount = 0;
        SetPropertyText();
    }
    /// <summary>
    /// Applies the pending counts to the character, zeroes them and the preview base values,
    /// redraws, refreshes both characters and saves user data.
    /// </summary>
    private void SaveProperty()
    {
        currentSelectPlayer.AddVit(vitcount);
        currentSelectPlayer.AddInt(intcount);
        currentSelectPlayer.AddLuk(luckycount);
        currentSelectPlayer.AddStr(strcount);
        currentSelectPlayer.AddAgi(agicount);
        vitcount = 0; intcount = 0; luckycount = 0; strcount = 0; agicount = 0;
        currentCacheCharacterData.baseVit = vitcount;
        currentCacheCharacterData.baseStr = strcount;
        currentCacheCharacterData.baseAgi = agicount;
        currentCacheCharacterData.baseLuk = luckycount;
        currentCacheCharacterData.baseIntel = intcount;
        SetPropertyText();
        currentSelectPlayer.Refresh();
        currentCacheCharacterData.Refresh();
        Singleton<UserManager>.Instance.Save();
    }

    /// <summary>
    /// Order matters: skills must load before the list view reads their count, and the character
    /// list must exist before select items are built and the first one is selected.
    /// </summary>
    public override void DoOnEntering(object data)
    {
        gameObject.SetActive(true);
        InitSkillData();
        InitloopListView();
        SetCharacterList();
        InitCharacterSelectItem();
        SetBtnClick();
        RefreshResetTicket();
        SkillDetailsPanel.OnSkillDetailClose += OnSkillDetailClose;
        // Getting a ticket redraws the reset icons; this subscription and the skill detail one are
        // removed in DoOnExiting.
        SingletonMono<RewardManager>.Instance.onGetTicket += RefreshResetTicket;

    }

    /// <summary>
    /// Rebuilds character data and adds items for characters added while paused, then redraws
    /// skills and reset icons without subscribing anything again.
    /// </summary>
    public override void DoOnResuming(object data)
    {
        base.DoOnResuming(data);
        SetCharacterList();
        InitCharacterSelectItem();
        RefreshSkillItem();
        RefreshResetTicket();
    }

    /// <summary>
    /// Only hides the window; subscriptions stay active while paused.
    /// </summary>
    public override void DoOnPausing(object data)
    {
        base.DoOnPausing(data);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Undoes what DoOnEntering subscribed, and hides the window and the skill details panel.
    /// </summary>
    public override void DoOnExiting(object data)
    {
        gameObject.SetActive(false);
        SkillDetailsPanel.gameObject.SetActive(false);
        RemoveClickListener();
        SkillDetailsPanel.OnSkillDetailClose -= OnSkillDetailClose;
        SingletonMono<RewardManager>.Instance.onGetTicket -= RefreshResetTicket;

    }
    void OnSkillDetailClose()
    {
        RefreshSkillItem();
    }
    /// <summary>
    /// Hides the helper red point and opens the helper dialog for the character screen.
    /// </summary>
    private void OnCharacterHelperBtnClick()
    {
        helperRedPoint.gameObject.SetActive(false);
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.HelperDialog, HelperType.Character);
    }

    /// <summary>
    /// Shows the ticket sprite on each reset button while its free counter is nonzero, and the ad
    /// sprite once it reaches 0.
    /// </summary>
    private void RefreshResetTicket()
    {
        if (PlayerPrefs.GetInt(FREE_SKILL_RESET_KEY, 1) != 0)
        {

            resetSkillImage.sprite = ticketSprite;
        }
        else
        {
            resetSkillImage.sprite = adSprite;
        }
        if (PlayerPrefs.GetInt(FREE_PROPERTY_RESET_KEY, 1) != 0)
        {
            resetPropertyImage.sprite = ticketSprite;
        }
        else
        {
            resetPropertyImage.sprite = adSprite;
        }
    }

    /// <summary>
    /// Asks every select item to redraw its weapon display.
    /// </summary>
    private void RefreshCharacterItemWeapon()
    {
        for (int i = 0; i < CharacterSelectItems.Count; i++)
        {
            CharacterSelectItems[i].RefreshItemWeapon();
        }
    }
    /// <summary>
    /// Red point on the helper button, hidden once the helper dialog is opened.
    /// </summary>
    public GameObject helperRedPoint;
}
