/*
 * Forging dialog for one Equipment. SetData shows the item's icon, refine cost and stats. Save
 * pays the coin and diamond cost, refines the item, hands the bag list back to the user manager
 * and pushes the result into BuildEquipmentWindow. Button handlers exist only while the dialog is
 * enabled, so it must be active for Save and Cancel to respond.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BuildEquipmentPanel : MonoBehaviour
{
    public Texture DefaultIcon;
    public RawImage EquipmentIcon;
    public EquipmentInfoPanel EquipmentPanel;
    public TextMeshProUGUI CostCoin;
    public TextMeshProUGUI CostDiamond;
    public Button SaveBtn;
    public Button CancelBtn;
    public BuildEquipmentWindow BuildEquipmentWindow;
    Equipment Equipment;
    public void SetData(Equipment equipment)
    {
        Equipment = equipment;
        EquipmentIcon.texture=Equipment.GetTexture();
        RefreshInfo();
    }
    private void RefreshInfo()
    {

        CalculateCost();
        EquipmentPanel.SetData(Equipment);
    }
    /// <summary>
    /// A null refine cost marks the top forge level, and in that case the cost texts keep whatever
    /// they showed before.
    /// </summary>
    private void CalculateCost()
    {
        if (Equipment.GetRefineCost() != null)
        {
            CostCoin.text = Equipment.GetRefineCost().coinCost.ToString();
            CostDiamond.text = Equipment.GetRefineCost().diamondCost.ToString();
        }
    }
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
        SaveBtn.onClick.AddListener(BuildEquipment);
        CancelBtn.onClick.AddListener(ClosePanel);
    }
    private void RemoveClickLister()
    {
        SaveBtn.onClick.RemoveListener(BuildEquipment);
        CancelBtn.onClick.RemoveListener(ClosePanel);
    }
    private void ClosePanel()
    {
        this.gameObject.SetActive(false);
    }
    private void BuildEquipment()
    {
        if(Equipment.GetRefineCost()==null)
        {
            ToastManager.Instance.ShowToast("已达到打造最高等级！");
            return;
        }
        // Both currencies must cover the cost before either is deducted. For example, with 500
        // coins against a cost of 300 but 10 diamonds against a cost of 20, the shortage toast
        // shows and nothing is spent.
        if (UserManager.Instance.GetUserCoin() >= Equipment.GetRefineCost().coinCost && UserManager.Instance.GetUserDiamond() >= Equipment.GetRefineCost().diamondCost)
        {
            UserManager.Instance.SetUserCoin(UserManager.Instance.GetUserCoin() - Equipment.GetRefineCost().coinCost, true);
            UserManager.Instance.SetUserDiamond(UserManager.Instance.GetUserDiamond() - Equipment.GetRefineCost().diamondCost, true);
        }
        else
        {
            ToastManager.Instance.ShowToast("钻石或金币不足");
            return;
        }
        // Currency is taken before Refine runs, so the cost paid is the one read before the level
        // changes.
        Equipment.Refine();
        RefreshInfo();
        // Passes the current bag list back to SetPackageEquipmentList after the refine.
        UserManager.Instance.SetPackageEquipmentList(UserManager.Instance.GetPackageEquipmentList());
        // The selection is set before the window refresh, so the window's info panel redraws with
        // the refined item.
        BuildEquipmentWindow.SelectEquipment = Equipment;
        ToastManager.Instance.ShowToast("打造成功");
        BuildEquipmentWindow.RefreshWindowData();
    }
}
