/*
 * Drives one entry in a character selection list. The entry is a toggle that reports its
 * CharacterData when switched on, plus three sprite slots that show the weapon and shield matching
 * the character's equipped weapon type. SetItemClick and SetData can be called in either order,
 * because the stored callback is read only when the toggle turns on.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectItem : MonoBehaviour
{
    [SerializeField]
    public Toggle SelectButton;

    [SerializeField]
    public Image CharacterIcon;
    [SerializeField]
    public TextMeshProUGUI CharacterName;

    private System.Action<CharacterData> clickAction;

    public CharacterData characterData;

    //角色身上的武器
    public SpriteRenderer leftWeaponSprite;
    public SpriteRenderer rightWeaponSprite;
    public SpriteRenderer leftShieldSprite;

    public Sprite swordSprite;
    public Sprite shieldSprite;
    public Sprite daggerSprite;
    public Sprite WandSprite;
    public Sprite axeSprite;
    public Sprite hammerSprite;

    public void SetItemClick(System.Action<CharacterData> action)
    {
        clickAction = action;
        Debug.LogError("SetItemClick");
    }

    public void SetData(CharacterData characterData)
    {
        this.characterData = characterData;
        if (clickAction == null)
        {
            Debug.Log("未设置人物选中事件");
        }
        // Joins the nearest ToggleGroup up the hierarchy so only one entry can be on at a time; if
        // there is no parent group, the toggle stays ungrouped.
        SelectButton.group = GetComponentInParent<ToggleGroup>();
        SelectButton.onValueChanged.RemoveAllListeners();//先移除旧的监听器，确保只添加一次  
        SelectButton.onValueChanged.AddListener(ItemClick);//添加新的监听器  
    }

    public void ItemClick(bool isOn)
    {
        // Turning off is ignored, so moving the selection from one entry to another fires the
        // callback once, for the entry turned on.
        if (isOn)
        {
            Debug.LogError("ItemClick");
            clickAction?.Invoke(characterData);
        }
    }

    //根据当前装备刷新显示
    public void RefreshItemWeapon()
    {
        // Reads the weapon record held in CharacterData, which Refresh reloads. With no weapon,
        // all three sprites are cleared.
        if (characterData.weaponEquipmentInfo != null)
        {
            SetEquipmentSprite(characterData.weaponEquipmentInfo.equipmentType);

        }
        else
        {
            SetEquipmentSprite(EquipmentType.Other);
        }
    }

    private void SetEquipmentSprite(EquipmentType equipmentType)
    {
        // Types without a case keep whatever sprites were shown before. Sword shows a sword on the
        // right and a shield on the left, while Dagger and Axe show the same sprite in both hands.
        switch (equipmentType)
        {
            case EquipmentType.Other:
                leftWeaponSprite.sprite = null;
                rightWeaponSprite.sprite = null;
                leftShieldSprite.sprite = null;
                break;
            case EquipmentType.Sword:
                leftWeaponSprite.sprite = null;
                leftShieldSprite.sprite = shieldSprite;
                rightWeaponSprite.sprite = swordSprite;
                break;
            case EquipmentType.Dagger:
                leftWeaponSprite.sprite = daggerSprite;
                leftShieldSprite.sprite = null;
                rightWeaponSprite.sprite = daggerSprite;

                break;
            case EquipmentType.MagicWand:
                leftWeaponSprite.sprite = null;
                rightWeaponSprite.sprite = WandSprite;
                leftShieldSprite.sprite = null;

                break;
            case EquipmentType.Axe:
                leftWeaponSprite.sprite = axeSprite;
                rightWeaponSprite.sprite = axeSprite;
                leftShieldSprite.sprite = null;

                break;
            case EquipmentType.Hammer:
                leftWeaponSprite.sprite = null;
                rightWeaponSprite.sprite = hammerSprite;
                leftShieldSprite.sprite = shieldSprite;

                break;
        }
    }
}
