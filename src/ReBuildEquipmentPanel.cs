/*
 * Panel for rebuilding the properties of a piece of equipment. SetData loads an item and shows its
 * cost. Each lock a player sets through the original info panel calls CalculateCost again, because
 * lock activity is switched on there. Rebuild takes coins and equipment pieces, then builds a
 * separate afterEquipment that holds newly rolled properties next to the original. Save copies
 * only the property list back onto the original. Cancel simply hides the panel and leaves the
 * original unchanged.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ReBuildEquipmentPanel : MonoBehaviour
{
    public Texture DefaultIcon;
    public RawImage EquipmentIcon;
    public EquipmentInfoPanel OriginalEquipmentPanel;
    public EquipmentInfoPanel AfterEquipmentPanel;
    public TextMeshProUGUI CostCoin;
    public TextMeshProUGUI CostDiamond;

    public Button ReBuildBtn;
    public Button SaveBtn;
    public Button CancelBtn;

    public BuildEquipmentWindow BuildEquipmentWindow;

    private Equipment originalEquipment;
    private EquipmentInfo originalEquipmentInfo;

    private List<EquipProperty> equipProperties = new List<EquipProperty>();

    private Equipment afterEquipment;

    /// <summary>
    /// 锁定属性的消耗倍率
    /// </summary>
    private float lockCostRate = 1.7f;

    private long coinCost;
    private long diamondCost;

    /// <summary>
    /// Clears any earlier rebuild result and hides the after panel, so reopening the panel for
    /// another item starts fresh.
    /// </summary>
    public void SetData(Equipment equipment)
    {
        originalEquipment = equipment;
        afterEquipment = null;
        equipProperties = new List<EquipProperty>();
        AfterEquipmentPanel.gameObject.SetActive(false);
        //设置装备图标
        EquipmentIcon.texture = originalEquipment.GetTexture();

        RefreshInfo();
    }

    private void RefreshInfo()
    {
        CalculateCost();

        OriginalEquipmentPanel.SetData(originalEquipment);
        OriginalEquipmentPanel.EquipmentPropertyLockActivity(true);
        // The lock callback makes every lock toggle update the displayed cost right away.
        OriginalEquipmentPanel.SetEquipmentPropertyLockAction(CalculateCost);

        // Before the first Rebuild there is no result, so only the original panel is filled in.
        if (afterEquipment != null)
        {
            AfterEquipmentPanel.SetData(afterEquipment);
            AfterEquipmentPanel.EquipmentPropertyLockActivity(false);
        }
    }

    /// <summary>
    /// Listeners are added on enable and removed on disable, so repeated show and hide cycles never
    /// register a handler twice.
    /// </summary>
    private void OnEnable()
    {
        AddClickListener();
    }

    private void OnDisable()
    {
        RemoveClickLister();
    }

    private void AddClickListener()
    {
        ReBuildBtn.onClick.AddListener(Rebuild);
        SaveBtn.onClick.AddListener(SaveEquipment);
        CancelBtn.onClick.AddListener(CancelBtnClick);
    }

    private void RemoveClickLister()
    {
        ReBuildBtn.onClick.RemoveListener(Rebuild);
        SaveBtn.onClick.RemoveListener(SaveEquipment);
        CancelBtn.onClick.RemoveListener(CancelBtnClick);
    }

    /// <summary>
    /// The cost is multiplied once for each locked property, and the result is truncated after each
    /// step. For example, a base of 100 coins with two locks gives 100 → 170 → 289. The "diamond"
    /// figure is actually equipment pieces.
    /// </summary>
    private void CalculateCost()
    {
        coinCost = originalEquipment.GetReBuildCost().coinCost;
        diamondCost = originalEquipment.GetReBuildCost().equipPieces;

        for (int i = 0; i < originalEquipment.GetEquipProperty().Count; i++)
        {
            if (originalEquipment.GetEquipProperty()[i].isLock)
            {
                coinCost = (long)(coinCost * lockCostRate);
                diamondCost = (long)(diamondCost * lockCostRate);
            }
        }

        CostCoin.text = coinCost.ToString();
        CostDiamond.text = diamondCost.ToString();
    }

    private void Rebuild()
    {
        if (originalEquipment.GetReBuildCost() == null)
        {
            return;
        }

        // This uses the cost last computed by CalculateCost, so the lock state at the moment of
        // the click is what gets charged.
        if (Singleton<UserManager>.Instance.GetUserCoin() >= coinCost
            && Singleton<UserManager>.Instance.GetEquipmentPiece() >= diamondCost
        )
        {
            Singleton<UserManager>.Instance.SetUserCoin(Singleton<UserManager>.Instance.GetUserCoin() - coinCost, true);
            Singleton<UserManager>.Instance.SetEquipmentPiece(Singleton<UserManager>.Instance.GetEquipmentPiece() - diamondCost);
        }
        else
        {
            ToastManager.Instance.ShowToast("金币或装备碎片不足");
            return;
        }

        ToastManager.Instance.ShowToast("重铸成功");
        Singleton<DailyMissionManager>.Instance.MarkDailyMission(DailyMissionEnum.RebuildEquip);
        // The new properties come from the original item. The original itself is not changed until
        // the player saves.
        equipProperties = originalEquipment.GetReBuildProperty();
        afterEquipment = new Equipment();
        // The copy keeps the version, name, id, type and refine level, and only the property list
        // is swapped for the rebuilt one.
        EquipmentInfo _equipmentInfo = new EquipmentInfo();
        _equipmentInfo.Version = originalEquipment.GetVersion();
        _equipmentInfo.equipName = originalEquipment.GetName();
        _equipmentInfo.Id = originalEquipment.GetId();
        _equipmentInfo.equipmentType = originalEquipment.GetEquipmentType();
        _equipmentInfo.propertyList = equipProperties;
        _equipmentInfo.refineLevel = originalEquipment.GetRefineLevel();
        afterEquipment.SetEquipmentInfo(_equipmentInfo);

        OriginalEquipmentPanel.SetData(originalEquipment);
        AfterEquipmentPanel.SetData(afterEquipment);

        OriginalEquipmentPanel.gameObject.SetActive(true);
        AfterEquipmentPanel.gameObject.SetActive(true);

        // Recomputes the cost and redraws both panels. The after panel has locking turned off, so
        // only the original's locks affect the price.
        RefreshInfo();
    }

    private void CancelBtnClick()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Saving without a rebuild result only closes the panel.
    /// </summary>
    private void SaveEquipment()
    {
        if (afterEquipment != null)
        {
            // Only the property list moves across. The original's other fields stay as they were.
            originalEquipment.GetEquipmentInfo().propertyList =
                afterEquipment.GetEquipmentInfo().propertyList;
            // Hands the current package list back to UserManager's setter after the original item
            // has been changed in place.
            Singleton<UserManager>.Instance.SetPackageEquipmentList(
                Singleton<UserManager>.Instance.GetPackageEquipmentList());
            BuildEquipmentWindow.RefreshWindowData();
        }

        gameObject.SetActive(false);
    }
}
