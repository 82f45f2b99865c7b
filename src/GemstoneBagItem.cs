/*
 * A selectable gem cell in the bag list of MosaicEquipmentPanel. It shows the gem's icon and tints
 * the button and background by level, or shows a default icon for an empty gem. Selection is held
 * in the panel's SelectGemstoneBagItem field. Each cell sets its highlight from that field when
 * filled, and a click stores the cell there, lights its own highlight and calls the stored action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class GemstoneBagItem : MonoBehaviour
{

    public Texture DefaultTexture;
    public RawImage GemstoneIcon;
    public Image SelectImage;
    public Image BG;

    public Sprite whiteTex;
    public Sprite greenTex;
    public Sprite blueTex;
    public Sprite purpleTex;
    public Sprite orangeTex;
    public Sprite redTex;
    public Button GemstonBtn;
    public Gemstone Gemstone;

    private Action<Gemstone> ClickAction;
    private MosaicEquipmentPanel MosaicEquipmentPanel;

    /// <summary>
    /// Shows a bag gem of MosaicEquipmentPanel. Clicking selects this item, then calls
    /// clickAction with the gem.
    /// </summary>
    public void SetData(Gemstone gemstone, Action<Gemstone> clickAction, MosaicEquipmentPanel mosaicEquipmentPanel)
    {
        Gemstone = gemstone;
        ClickAction = clickAction;
        MosaicEquipmentPanel = mosaicEquipmentPanel;
        // Empty cells (null gem, no info, or id -1) skip SetColor, so they keep whatever tint and
        // background sprite they had before.
        if (gemstone != null && gemstone.GetGemstoneInfo() != null && gemstone.GetId() != -1)
        {
            GemstoneIcon.texture = gemstone.GetTexture();
            SetColor(gemstone.GetGemstoneLevelEnum());
        }
        else
        {
            GemstoneIcon.texture = DefaultTexture;
        }
        // A click never turns other cells' highlights off; only a later SetData recomputes each
        // highlight from the panel's selection.
        SelectImage.gameObject.SetActive(mosaicEquipmentPanel.SelectGemstoneBagItem == this);
        // Clearing first keeps one handler when a cell is refilled.
        GemstonBtn.onClick.RemoveAllListeners();
        GemstonBtn.onClick.AddListener(OnGemstonClick);
    }

    private void OnGemstonClick()
    {
        MosaicEquipmentPanel.SelectGemstoneBagItem = this;
        SelectImage.gameObject.SetActive(true);
        // An empty cell still passes its Gemstone, which may be null, to the action.
        ClickAction?.Invoke(Gemstone);
    }

    /// <summary>
    /// Uses the same level palette as the gemstone item panels, applied to the button tint; an
    /// unmatched level leaves the tint and sprite unchanged.
    /// </summary>
    private void SetColor(EquipmentLevelEnum equipmentLevelEnum)
    {
        switch (equipmentLevelEnum)
        {
            case EquipmentLevelEnum.White:
                GemstonBtn.image.color = Color.white;
                BG.sprite = whiteTex;
                break;
            case EquipmentLevelEnum.Green:
                GemstonBtn.image.color = Color.green;
                BG.sprite = greenTex;
                break;
            case EquipmentLevelEnum.Blue:
                GemstonBtn.image.color = Color.blue;
                BG.sprite = blueTex;
                break;
            case EquipmentLevelEnum.Purple:
                GemstonBtn.image.color = new Color(1.0f, 0.0f, 1.0f, 1);
                BG.sprite = purpleTex;
                break;
            case EquipmentLevelEnum.Orange:
                GemstonBtn.image.color = new Color(0.91f, 0.33f, 0.12f);
                BG.sprite = orangeTex;
                break;
            case EquipmentLevelEnum.Red:
                GemstonBtn.image.color = Color.red;
                BG.sprite = redTex;
                break;
            default:
                break;
        }

    }
}
