/*
 * Runs a property re-roll for one equipment item. SetData shows the item and its cost, and lock
 * toggles in the original panel rerun the cost calculation. Clear pays the cost, draws a new
 * property list and shows it on a preview copy. SaveEquipment writes that list into the original
 * item's record and stores the package list. Cancelling, or saving before any re-roll, closes the
 * panel without changing the item.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CleanEquipmentPanel : MonoBehaviour
{
    [SerializeField] public Texture DefaultIcon;
    [SerializeField] public RawImage EquipmentIcon;
    [SerializeField] public EquipmentInfoPanel OriginalEquipmentPanel;
    [SerializeField] public EquipmentInfoPanel AfterEquipmentPanel;
    [SerializeField] public TextMeshProUGUI CostCoin;
    [SerializeField] public TextMeshProUGUI CostDiamond;
    [SerializeField] public Button ClearBtn;
    [SerializeField] public Button SaveBtn;
    [SerializeField] public Button CancelBtn;
    [SerializeField] public BuildEquipmentWindow BuildEquipmentWindow;

    private Equipment originalEquipment;
    private EquipmentInfo originalEquipmentInfo;

    private Equipment afterEquipment;
    private long coinCost;
    private long equipmentPiececsCost;
    /// <summary>
    /// Each locked property multiplies both costs by this factor.
    /// </summary>
    private int lockCostRate = 2;

    /// <summary>
    /// Holds the property list from the latest Clear. SetData resets it to empty, and SaveEquipment
    /// installs it on the original item.
    /// </summary>
    private List<EquipProperty> equipProperties = new List<EquipProperty>();

    public void SetData(Equipment equipment)
    {
        originalEquipment = equipment;
        afterEquipment = null;
        equipProperties = new List<EquipProperty>();
        AfterEquipmentPanel.gameObject.SetActive(false);
        EquipmentIcon.texture = originalEquipment.GetTexture();
        RefreshInfo();
    }

    private void RefreshInfo()
    {
        CalculateCost();

        OriginalEquipmentPanel.SetData(originalEquipment);
        OriginalEquipmentPanel.EquipmentPropertyLockActivity(true);
        // Recomputes the cost whenever a lock changes, so the shown price and the amount Clear
        // charges follow the current locks.
        OriginalEquipmentPanel.SetEquipmentPropertyLockAction(() =>
        {
            CalculateCost();
        });
        if (afterEquipment != null)
        {
            AfterEquipmentPanel.SetData(afterEquipment);
        }
    }

    private void OnEnable()
    {
        // Listeners are added here and removed in OnDisable, so each button has one handler for
        // each period the panel is open.
        AddClickListener();
    }

    private void OnDisable()
    {
        RemoveClickLister();
        // Unlocks the properties from the latest re-roll when the panel closes. After SetData with
        // no Clear the list is empty and nothing changes.
        for (int i = 0; i < equipProperties.Count; i++)
        {
            equipProperties[i].isLock = false;
        }
    }

    private void AddClickListener()
    {
        ClearBtn.onClick.AddListener(Clear);
        SaveBtn.onClick.AddListener(SaveEquipment);
        CancelBtn.onClick.AddListener(CancelBtnClick);
    }

    private void RemoveClickLister()
    {
        ClearBtn.onClick.RemoveListener(Clear);
        SaveBtn.onClick.RemoveListener(SaveEquipment);
        CancelBtn.onClick.RemoveListener(CancelBtnClick);
    }

    /// <summary>
    /// Starts from the item's base clear cost and multiplies by lockCostRate once per locked
    /// property. A base of 100 coins with two locks gives 100 × 2 × 2 = 400. The CostDiamond label
    /// shows the equipment-piece amount.
    /// </summary>
    private void CalculateCost()
    {
        coinCost = originalEquipment.GetClearCost().coinCost;
        equipmentPiececsCost = originalEquipment.GetClearCost().equipPieces;
        for (int i = 0; i < originalEquipment.GetEquipProperty().Count; i++)
        {
            if (originalEquipment.GetEquipProperty()[i].isLock)
            {
                coinCost *= lockCostRate;
                equipmentPiececsCost *= lockCostRate;
            }
        }
        CostCoin.text = coinCost.ToString();
        CostDiamond.text = equipmentPiececsCost.ToString();
    }

    private void Clear()
    {
        if (originalEquipment.GetClearCost() == null)
        {
            return;
        }
        // Compares against the cost fields last set by CalculateCost, so the charge matches the
        // shown price. Both balances must cover their cost, or nothing is deducted.
        if (Singleton<UserManager>.Instance.GetUserCoin() >= coinCost && Singleton<UserManager>.Instance.GetEquipmentPiece() >= equipmentPiececsCost)
        {
            Singleton<UserManager>.Instance.SetUserCoin(Singleton<UserManager>.Instance.GetUserCoin() - coinCost);
            Singleton<UserManager>.Instance.SetEquipmentPiece(Singleton<UserManager>.Instance.GetEquipmentPiece() - equipmentPiececsCost);
        }
        else
        {
            //提示金币,装备碎片不足
            ToastManager.Instance.ShowToast("金币或装备碎片不足");
            return;
        }
        Singleton<DailyMissionManager>.Instance.MarkDailyMission(DailyMissionEnum.CleanEquip);
        ToastManager.Instance.ShowToast("洗练成功");
        // The preview copies the version, name, id, type and refine level from the original and
        // takes only the new properties, so the original stays unchanged until SaveEquipment.
        equipProperties = originalEquipment.GetClearNewProperty();
        afterEquipment = new Equipment();
        EquipmentInfo equipmentInfo = new EquipmentInfo();
        equipmentInfo.Version = originalEquipment.GetVersion();
        equipmentInfo.equipName = originalEquipment.GetName();
        equipmentInfo.Id = originalEquipment.GetId();
        equipmentInfo.equipmentType = originalEquipment.GetEquipmentType();
        equipmentInfo.propertyList = equipProperties;
        equipmentInfo.refineLevel = originalEquipment.GetRefineLevel();
        afterEquipment.SetEquipmentInfo(equipmentInfo);

        OriginalEquipmentPanel.SetData(originalEquipment);
        AfterEquipmentPanel.SetData(afterEquipment);
        OriginalEquipmentPanel.gameObject.SetActive(true);
        AfterEquipmentPanel.gameObject.SetActive(true);
        AfterEquipmentPanel.EquipmentPropertyLockActivity(false);

        RefreshInfo();
    }

    private void CancelBtnClick()
    {
        gameObject.SetActive(false);
    }

    private void SaveEquipment()
    {
        if (afterEquipment != null)
        {
            // Only a saved re-roll reaches the original. Closing without saving discards the
            // preview even though its cost has already been paid.
            originalEquipment.GetEquipmentInfo().propertyList = equipProperties;
            Singleton<UserManager>.Instance.SetPackageEquipmentList(Singleton<UserManager>.Instance.GetPackageEquipmentList());
            BuildEquipmentWindow.RefreshWindowData();
        }
        gameObject.SetActive(false);
    }
}
