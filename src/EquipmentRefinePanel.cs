/*
 * Confirms one refine step on a character's equipment column. SetData shows the current and next
 * +level and the coin and piece cost that EquipmentManager gives for the current level, then
 * rewires the buttons. Confirming checks both balances, raises the level, deducts coins then
 * pieces, and refreshes the package window. It then reruns SetData so the panel shows the next
 * step's cost. Cancel and the mask only hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentRefinePanel : MonoBehaviour
{
    public Text CurrentRefineLevelText;
    public Text NextRefineLevelText;
    public Text RefineCostText;
    public Text RefineFragmentText;
    public Button RefineConfirmBtn;
    public Button RefineCancelBtn;
    public Button MaskBtn;

    private EquipmentColumn EquipmentColumn;
    private RefineCost refineCost;
    public PackagePageWindow PackagePageWindow;

    public void SetData(EquipmentColumn equipmentColumn)
    {
        EquipmentColumn = equipmentColumn;
        // The cost is keyed by the level before refining: at +3, the cost for count 3 is shown
        // against the next level +4.
        refineCost = SingletonMono<EquipmentManager>.Instance.EquipmentRefineCost(equipmentColumn.strengthenCount);
        CurrentRefineLevelText.text = string.Format("+{0}", EquipmentColumn.strengthenCount.ToString());
        NextRefineLevelText.text = string.Format("+{0}", equipmentColumn.strengthenCount + 1);
        RefineCostText.text = refineCost.coinCost.ToString();
        RefineFragmentText.text = refineCost.equipPieces.ToString();
        RefineConfirmBtn.onClick.RemoveAllListeners();
        RefineCancelBtn.onClick.RemoveAllListeners();
        MaskBtn.onClick.RemoveAllListeners();
        RefineConfirmBtn.onClick.AddListener(RefineConfirmClick);
        RefineCancelBtn.onClick.AddListener(ClosePanelClick);
        MaskBtn.onClick.AddListener(ClosePanelClick);
    }

    void RefineConfirmClick()
    {
        // Both resources must cover the cost; if either one is short, nothing is changed or
        // deducted.
        if (Singleton<UserManager>.Instance.GetEquipmentPiece() >= refineCost.equipPieces && Singleton<UserManager>.Instance.GetUserCoin() >= refineCost.coinCost)
        {
            EquipmentColumn.strengthenCount++;
            long coin = Singleton<UserManager>.Instance.GetUserCoin();
            coin -= refineCost.coinCost;
            Singleton<UserManager>.Instance.SetUserCoin(coin, true);
            long piece = Singleton<UserManager>.Instance.GetEquipmentPiece();
            piece -= refineCost.equipPieces;
            Singleton<UserManager>.Instance.SetEquipmentPiece(piece);
            // SetData is rerun after the refresh to load the cost for the new level, so the player
            // can confirm again without reopening the panel.
            PackagePageWindow.RefreshWindowData();
            SetData(EquipmentColumn);
            ToastManager.Instance.ShowToast("强化成功");
            Singleton<DailyMissionManager>.Instance.MarkDailyMission(DailyMissionEnum.RefineEquip);
        }
        else
        {
            ToastManager.Instance.ShowToast("金币或碎片不足");
        }
    }

    void ClosePanelClick()
    {
        gameObject.SetActive(false);
    }
}
