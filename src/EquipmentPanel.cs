/*
 * Popup that shows a worn item beside a compared item, each in its own EquipmentInfoPanel.
 * SetEquipmentInfo takes an EquipmentCompared passed as object, hides whichever side is null and
 * fills the other. Only the worn side receives the current player, so only it shows the
 * +strengthen count and working column buttons. Closing hides the popup and clears
 * PackagePageWindow's selected item.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentPanel : MonoBehaviour
{
    public PackagePageWindow packagePageWindow;
    public GameObject WearEquipment;
    public GameObject ComparedEquipment;
    public EquipmentInfoPanel WearEquipmentInfoPanel;
    public EquipmentInfoPanel ComparedEquipmentPanel;
    public Button CloseBtn;
    void Start()
    {
        CloseBtn.onClick.AddListener(CloseWindow);
    }

    private void OnDestroy()
    {
        CloseBtn.onClick.RemoveListener(CloseWindow);
    }

    void CloseWindow()
    {
        gameObject.SetActive(false);
        packagePageWindow.SelectGoodItem = null;
    }

    private EquipmentCompared equipmentCompared;
    /// <summary>
    /// Any argument that is not an EquipmentCompared, including null, only logs an error and leaves
    /// both panels as they were.
    /// </summary>
    public void SetEquipmentInfo(object equipments)
    {
        equipmentCompared = equipments as EquipmentCompared;
        if (equipmentCompared != null)
        {
            WearEquipment.SetActive(equipmentCompared.WearEquipment != null);
            ComparedEquipment.SetActive(equipmentCompared.ComparedEquipment != null);
            if (equipmentCompared.WearEquipment != null)
            {
                WearEquipmentInfoPanel.SetData(equipmentCompared.WearEquipment, packagePageWindow.currentSelectPlayer);
            }
            if (equipmentCompared.ComparedEquipment != null)
            {
                ComparedEquipmentPanel.SetData(equipmentCompared.ComparedEquipment);
            }
        }
        else
        {
            Debug.LogError("装备详情参数有误");
        }
    }
}

/// <summary>
/// Either field may be null; EquipmentPanel shows only the non-null sides.
/// </summary>
public class EquipmentCompared
{
    public Equipment WearEquipment;
    public Equipment ComparedEquipment;
}
