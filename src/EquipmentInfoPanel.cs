/*
 * Detail card for one piece of equipment. SetData fills the name, slot, weapon type, quality and
 * icon, grows a pool of property rows to fit the item, then wires the buttons. When given a
 * CharacterData, the name carries the column's +strengthen count, and the refine and gemstone
 * buttons open PackagePageWindow panels for that character's column in the same slot; without one,
 * those buttons do nothing. Disabling the panel clears the lock flags on the item's properties.
 * Row lock buttons are shown only when the item has more than lockMax properties.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Set by SetData and read by every click handler and formatter; OnDisable sets it back to
    /// null.
    /// </summary>
    public Equipment Equipment;
    public TextMeshProUGUI Name;
    public TextMeshProUGUI BuildLevel;
    public TextMeshProUGUI Level;
    public TextMeshProUGUI EquType;
    public Text QualityText;
    public RawImage Icon;
    public Transform PropertyParent;
    public GameObject PropertyItemPrefabs;
    public GameObject GemstoneItemPrefabs;
    public List<EquipmentPropertyItem> EquipmentPropertyItems = new List<EquipmentPropertyItem>();
    public List<EquipmentGemstoneItem> EquipmentGemsoneItems = new List<EquipmentGemstoneItem>();
    public Button WearEquipment;
    public Button TakeOffEquipment;
    public PackagePageWindow PackagePageWindow;
    /// <summary>
    /// Passed to every property row; when false, the min~max range text is hidden.
    /// </summary>
    public bool ShowPropertyRange;

    public Button RefineEquipmentColumnBtn;
    public Button EquipmentColumnGemstoneBtn;
    public Button EquipmentExplainBtn;
    /// <summary>
    /// Null when the panel shows an item without a character, as for the compared side in
    /// EquipmentPanel.
    /// </summary>
    private CharacterData characterData;

    public void SetData(Equipment equipmentInfo, CharacterData characterdata = null)
    {
        Equipment = equipmentInfo;
        characterData = characterdata;
        // Example: strengthenCount 3 on the item's slot column and name Sword gives "+3 Sword".
        Name.text = characterdata != null ? string.Format("+{0} {1}", characterdata.GetEquipmentColumn(equipmentInfo.GetEquipmentEnum()).strengthenCount, equipmentInfo.GetName()) : equipmentInfo.GetName();
        // Version 0 adds a prefix in front of the already built text, including any +count part.
        if (equipmentInfo.GetVersion() == 0)
        {
            Name.text = string.Format("(旧){0}", Name.text);
        }
        // Re-shows the elements that ResetPanel hides, so a reset panel becomes fully visible
        // again.
        BuildLevel.gameObject.SetActive(true);
        // These three read the Equipment field, so it must be assigned above first.
        SetEquipmentColor();
        SetEquipmentType();
        SetEquipmentEnum();
        // Icon is optional in the prefab; the text fields are not null-checked.
        if (Icon != null)
        {
            Icon.texture = equipmentInfo.GetTexture();
        }
        QualityText.transform.parent.gameObject.SetActive(true);
        QualityText.text = Singleton<EquipmentLevelTransform>.Instance.EquipmentLevelName(equipmentInfo.GetEquipmentLevelEnum());
        // Rows are never destroyed: the pool only grows, and rows beyond the item's property count
        // are hidden below.
        CreateEquipmentPropertyItem();
        // Example: with 5 pooled rows and 3 properties, rows 0 to 2 get data at sibling indices 0
        // to 2, and rows 3 and 4 are hidden.
        for (int i = 0; i < EquipmentPropertyItems.Count; i++)
        {
            if (i < equipmentInfo.GetEquipProperty().Count)
            {
                EquipmentPropertyItems[i].SetData(equipmentInfo.GetEquipProperty()[i], equipmentInfo, ShowPropertyRange);
                EquipmentPropertyItems[i].gameObject.SetActive(true);
                // Setting the sibling index keeps the on-screen row order the same as the property
                // order.
                EquipmentPropertyItems[i].transform.SetSiblingIndex(i);
            }
            else
            {
                EquipmentPropertyItems[i].gameObject.SetActive(false);
            }
        }
        SetBtnClick();
    }

    void SetBtnClick()
    {
        // RemoveAllListeners before AddListener keeps one handler per button, because SetData can
        // run many times without the panel being disabled.
        if (WearEquipment != null)
        {
            WearEquipment.onClick.RemoveAllListeners();
            WearEquipment.onClick.AddListener(WearEquipmentClick);
        }
        if (TakeOffEquipment != null)
        {
            TakeOffEquipment.onClick.RemoveAllListeners();
            TakeOffEquipment.onClick.AddListener(TakeOffEquipmentClick);
        }
        if (RefineEquipmentColumnBtn != null)
        {
            RefineEquipmentColumnBtn.onClick.RemoveAllListeners();
            RefineEquipmentColumnBtn.onClick.AddListener(RefineEquipmentColumnClick);
        }
        if (EquipmentColumnGemstoneBtn != null)
        {
            EquipmentColumnGemstoneBtn.onClick.RemoveAllListeners();
            EquipmentColumnGemstoneBtn.onClick.AddListener(GemstoneEquipmentColumnClick);
        }
        if (EquipmentExplainBtn != null)
        {
            // The explain button is shown only for weapons.
            if (Equipment.GetEquipmentEnum() == EquipmentEnum.Weapon)
            {
                EquipmentExplainBtn.gameObject.SetActive(true);
                EquipmentExplainBtn.onClick.RemoveAllListeners();
                EquipmentExplainBtn.onClick.AddListener(ShowEquipmentExplainDialog);
            }
            else
            {
                EquipmentExplainBtn.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears isLock on every property of the shown item, so the item does not carry locks set here
    /// once the panel closes. It also drops the Equipment reference.
    /// </summary>
    private void OnDisable()
    {
        if (Equipment != null)
        {
            for (int i = 0; i < Equipment.GetEquipProperty().Count; i++)
            {
                Equipment.GetEquipProperty()[i].isLock = false;
            }
            Equipment = null;
        }
    }

    /// <summary>
    /// Blanks the texts and hides all rows without touching Equipment or the pools; a later SetData
    /// re-activates what it needs.
    /// </summary>
    public void ResetPanel()
    {
        Name.text = "";
        Level.text = "";
        EquType.text = "";
        BuildLevel.gameObject.SetActive(false);
        QualityText.transform.parent.gameObject.SetActive(false);
        foreach (var item in EquipmentPropertyItems)
        {
            item.gameObject.SetActive(false);
        }
        foreach (var item in EquipmentGemsoneItems)
        {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps the slot to its display label; an unmatched slot leaves the type text empty.
    /// </summary>
    void SetEquipmentType()
    {
        string type = "";
        switch (Equipment.GetEquipmentEnum())
        {
            case EquipmentEnum.Head:
                type = "头盔";
                break;
            case EquipmentEnum.Body:
                type = "防具";
                break;
            case EquipmentEnum.Shoes:
                type = "鞋子";
                break;
            case EquipmentEnum.Weapon:
                type = "武器";
                break;
            case EquipmentEnum.OffHand:
                type = "副手";
                break;
            case EquipmentEnum.Accessories:
                type = "饰品";
                break;
            default:
                break;
        }
        EquType.text = type;
    }

    /// <summary>
    /// Shows the weapon kind in the BuildLevel text. Sword gets a different label when the item
    /// sits in the OffHand slot, and Other or unmatched types leave the text empty.
    /// </summary>
    void SetEquipmentEnum()
    {
        string equipmentEnum = "";
        switch (Equipment.GetEquipmentType())
        {
            case EquipmentType.Sword:
                if (Equipment.GetEquipmentEnum() == EquipmentEnum.OffHand)
                {
                    equipmentEnum = "盾牌";
                }
                else
                {
                    equipmentEnum = "单手剑";
                }
                break;
            case EquipmentType.Dagger:
                equipmentEnum = "匕首";
                break;
            case EquipmentType.MagicWand:
                equipmentEnum = "法杖";
                break;
            case EquipmentType.Axe:
                equipmentEnum = "单手斧";
                break;
            case EquipmentType.Hammer:
                equipmentEnum = "战锤";
                break;
            case EquipmentType.Other:
                break;
            default:
                break;
        }
        BuildLevel.text = equipmentEnum;
    }

    /// <summary>
    /// Uses the same quality palette as the gemstone items; an unmatched level leaves a transparent
    /// black name.
    /// </summary>
    void SetEquipmentColor()
    {
        Color color = new Color();
        switch (Equipment.GetEquipmentLevelEnum())
        {
            case EquipmentLevelEnum.White:
                color = Color.white;
                break;
            case EquipmentLevelEnum.Green:
                color = Color.green;
                break;
            case EquipmentLevelEnum.Blue:
                color = Color.blue;
                break;
            case EquipmentLevelEnum.Purple:
                color = new Color(1.0f, 0.0f, 1.0f, 1);
                break;
            case EquipmentLevelEnum.Orange:
                color = new Color(0.91f, 0.33f, 0.12f);
                break;
            case EquipmentLevelEnum.Red:
                color = Color.red;
                break;
        }
        Name.color = color;
    }

    /// <summary>
    /// Creates only the shortfall. With 3 pooled rows and 5 properties, 2 rows are instantiated; a
    /// zero or negative difference creates none.
    /// </summary>
    void CreateEquipmentPropertyItem()
    {
        int length = Equipment.GetEquipProperty().Count - EquipmentPropertyItems.Count;
        for (int i = 0; i < length; i++)
        {
            // The prefab must carry an EquipmentPropertyItem component, otherwise null is added to
            // the pool.
            EquipmentPropertyItem item = Instantiate(PropertyItemPrefabs, PropertyParent).GetComponent<EquipmentPropertyItem>();
            EquipmentPropertyItems.Add(item);
        }
    }

    /// <summary>
    /// Shows or hides every row's lock button according to activity, but only when the item has
    /// more than lockMax (2) properties. With 2 or fewer properties, all lock buttons are hidden
    /// regardless.
    /// </summary>
    public void EquipmentPropertyLockActivity(bool activity)
    {
        if (Equipment.GetEquipProperty().Count > lockMax)
        {
            for (int i = 0; i < EquipmentPropertyItems.Count; i++)
            {
                EquipmentPropertyItems[i].LockBtnActivite(activity);
            }
        }
        else
        {
            for (int i = 0; i < EquipmentPropertyItems.Count; i++)
            {
                EquipmentPropertyItems[i].LockBtnActivite(false);
            }
        }
    }

    /// <summary>
    /// Hands the same callback to every pooled row, hidden ones included; each row drops it again
    /// in its own OnDisable.
    /// </summary>
    public void SetEquipmentPropertyLockAction(Action action)
    {
        for (int i = 0; i < EquipmentPropertyItems.Count; i++)
        {
            EquipmentPropertyItems[i].SetLockBtnAction(action);
        }
    }

    void WearEquipmentClick()
    {
        // When no PackagePageWindow is assigned, the null-conditional makes wear and take-off do
        // nothing.
        PackagePageWindow?.WearEquipment(Equipment);
    }

    void TakeOffEquipmentClick()
    {
        PackagePageWindow?.TakeOffEquipment(Equipment);
    }

    /// <summary>
    /// Threshold for EquipmentPropertyLockActivity: lock buttons can appear only above this
    /// property count.
    /// </summary>
    private int lockMax = 2;



    /// <summary>
    /// Looks up the character's column for the shown item's slot and opens the refine panel on it;
    /// does nothing for a panel set without CharacterData.
    /// </summary>
    void RefineEquipmentColumnClick()
    {
        if (characterData != null)
        {
            PackagePageWindow.EquipmentRefinePanel.SetData(characterData.GetEquipmentColumn(Equipment.GetEquipmentEnum()));
            PackagePageWindow.EquipmentRefinePanel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Uses the same column lookup as the refine click, but opens the gemstone inset panel.
    /// </summary>
    void GemstoneEquipmentColumnClick()
    {
        if (characterData != null)
        {
            PackagePageWindow.GemstoneInsetPanel.SetData(characterData.GetEquipmentColumn(Equipment.GetEquipmentEnum()));
            PackagePageWindow.GemstoneInsetPanel.gameObject.SetActive(true);
        }
    }

    void ShowEquipmentExplainDialog()
    {
        // Passes the Equipment as the dialog argument; this is reachable only for weapons, because
        // the button is hidden otherwise.
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.EquipmentExplainDialog, Equipment);
    }
}
