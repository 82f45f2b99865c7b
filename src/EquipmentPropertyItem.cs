/*
 * One row of an equipment's property list. SetData formats the property's label, value and min~max
 * range, colours them by rarity and wires the lock button. A click on the lock button toggles the
 * property's isLock flag, refusing a new lock once LockCount properties of the same item are
 * locked, then runs the callback set by SetLockBtnAction. Disabling the row resets the lock label
 * and drops that callback, so it has to be set again after each enable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentPropertyItem : MonoBehaviour
{
    public Text PropertyType;
    public Text PropertyValue;
    public Text PropertyMinValue;
    public Text PropertyMaxValue;
    public Button LockButton;
    public Text LockBtnText;
    private EquipProperty EquipProperty;
    private Equipment Equipment;
    System.Action lockAction;
    public void SetData(EquipProperty equipProperty, Equipment equipment,bool showPropertyRange)
    {
        EquipProperty = equipProperty;
        Equipment = equipment;
        // The enum name is the fallback label for any property with no case below.
        string propertyType = equipProperty.panelPropertyEnum.ToString();
        // Values are rounded to two decimals, so 12.3456 shows as 12.35.
        PropertyValue.text = Math.Round(equipProperty.propertyValue, 2).ToString();
        // The range is built as "(min~max)", with each number wrapped in a yellow rich-text colour
        // tag.
        string text = string.Format("(<color=#FFFF00>{0}</color>~", (Math.Round(equipProperty.propertyMinValue, 2).ToString()));
        PropertyMinValue.text = text + string.Format("<color=#FFFF00>{0}</color>)", (Math.Round(equipProperty.propertyMaxValue, 2).ToString()));
        switch (equipProperty.panelPropertyEnum)
        {
            case PanelPropertyEnum.Vit:
                propertyType = "体质";
                break;
            case PanelPropertyEnum.Agi:
                propertyType = "敏捷";
                break;
            case PanelPropertyEnum.Luk:
                propertyType = "幸运";
                break;
            case PanelPropertyEnum.Int:
                propertyType = "智力";
                break;
            case PanelPropertyEnum.Str:
                propertyType = "力量";
                break;
            case PanelPropertyEnum.hp:
                propertyType = "血量";
                break;
            case PanelPropertyEnum.attack:
                propertyType = "物理攻击";
                break;
            case PanelPropertyEnum.magicAttack:
                propertyType = "魔法攻击";
                break;
            case PanelPropertyEnum.armor:
                propertyType = "物理抗性";
                break;
            case PanelPropertyEnum.magicArmor:
                propertyType = "魔法抗性";
                break;
            case PanelPropertyEnum.sunderMagicArmor:
                propertyType = "魔法穿透";
                break;
            case PanelPropertyEnum.sunderArmor:
                propertyType = "物理穿透";
                break;
            case PanelPropertyEnum.criticalAddition:
                propertyType = "暴击加成";
                break;
            case PanelPropertyEnum.cureAddition:
                propertyType = "治疗加成";
                break;
            case PanelPropertyEnum.criticalHoldout:
                propertyType = "暴击抵抗";
                break;
            case PanelPropertyEnum.energyRecovery:
                propertyType = "能量恢复";
                break;
            case PanelPropertyEnum.attackSpeed:
                propertyType = "攻击速度";
                break;
            // Flee and critical are stored as fractions, so these cases overwrite the plain texts
            // with percentages: 0.1234 becomes 12.34%.
            case PanelPropertyEnum.flee:
                propertyType = "闪避率";
                PropertyValue.text = Math.Round(equipProperty.propertyValue*100, 2).ToString()+"%";
                text = string.Format("(<color=#FFFF00>{0}</color>~", (Math.Round(equipProperty.propertyMinValue*100, 2).ToString()+"%"));
                PropertyMinValue.text = text + string.Format("<color=#FFFF00>{0}</color>)", (Math.Round(equipProperty.propertyMaxValue*100, 2).ToString()+"%"));
                break;
            case PanelPropertyEnum.critical:
                propertyType = "暴击率";
                PropertyValue.text = Math.Round(equipProperty.propertyValue * 100, 2).ToString() + "%";
                text = string.Format("(<color=#FFFF00>{0}</color>~", (Math.Round(equipProperty.propertyMinValue * 100, 2).ToString() + "%"));
                PropertyMinValue.text = text + string.Format("<color=#FFFF00>{0}</color>)", (Math.Round(equipProperty.propertyMaxValue * 100, 2).ToString() + "%"));
                break;
            default:
                break;
        }
        string color = "";
        // Each rarity maps to an opening rich-text colour tag that the </color> added below
        // closes.
        switch (equipProperty.rareLevel)
        {
            case EquipPropertyRareLevelEnum.normal:
                color = "<color=#6F440A>";
                break;
            case EquipPropertyRareLevelEnum.rare:
                color = "<color=#0324C1>";
                break;
            case EquipPropertyRareLevelEnum.veryrare:
                color = "<color=#A900FF>";
                break;
            default:
                break;
        }

        PropertyType.text = string.Format("{0}{1}</color>: ", color, propertyType);
        // The rarity colour wraps the value after any percentage formatting, so percentages are
        // coloured too.
        PropertyValue.text = string.Format("{0}{1}</color>", color, PropertyValue.text);
        // The range text is always built; showPropertyRange only decides whether it is visible.
        PropertyMinValue.gameObject.SetActive(showPropertyRange);
        if (LockButton != null)
        {
            // Clearing first keeps one click handler when the row is reused for another property.
            LockButton.onClick.RemoveAllListeners();
            LockButton.onClick.AddListener(LockButtonClick);
        }
    }

    /// <summary>
    /// Maximum number of properties of one item that may be locked at once.
    /// </summary>
    private int LockCount = 4;

    /// <summary>
    /// Resets the label to the unlocked text and drops the callback; the property's isLock flag is
    /// left unchanged.
    /// </summary>
    private void OnDisable()
    {
        LockBtnText.text = "锁定属性";
        lockAction = null;
    }
    public void LockBtnActivite(bool activity)
    {
        LockButton.gameObject.SetActive(activity);
    }

    public void SetLockBtnAction(System.Action action)
    {
        lockAction = action;
    }
    /// <summary>
    /// Unlocking always succeeds. Locking first counts the item's locked properties; with 4 already
    /// locked and LockCount 4, the toast shows and nothing changes.
    /// </summary>
    void LockButtonClick()
    {
        if (EquipProperty.isLock)
        {
            LockBtnText.text = "锁定属性";
            EquipProperty.isLock = false;
        }
        else
        {
            int lockcont = 0;
            for (int i = 0; i < Equipment.GetEquipProperty().Count; i++)
            {
                if (Equipment.GetEquipProperty()[i].isLock)
                {
                    lockcont++;
                }
            }
            if (lockcont >= LockCount)
            {
                ToastManager.Instance.ShowToast("每次最多只能锁定四条属性");
                // Returning here also skips lockAction, so a refused lock triggers no callback.
                return;
            }
            else
            {
                LockBtnText.text = "已锁定";
                EquipProperty.isLock = true;
            }
        }
        // Runs after either a successful lock or an unlock.
        lockAction?.Invoke();
    }
}
