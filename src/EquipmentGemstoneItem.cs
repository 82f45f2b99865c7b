/*
 * Shows one gemstone slot: its icon, name, description and a quality-coloured background. SetData
 * fills these from a valid gem. For a gem that is null, lacks info or has id -1, it shows a
 * default icon, a placeholder name and a white background instead. For any non-null gem it then
 * recolours the name and background by the gem's level.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentGemstoneItem : MonoBehaviour
{
    public RawImage GemstoneIcon;
    public Texture DefaultTexture;
    public Image BG;
    public TextMeshProUGUI GemstoneName;
    public TextMeshProUGUI GemstoneDescribe;

    private Gemstone Gemstone;

    public Sprite whiteTex;
    public Sprite greenTex;
    public Sprite blueTex;
    public Sprite purpleTex;
    public Sprite orangeTex;
    public Sprite redTex;
    public void SetData(Gemstone gemstone)
    {
        Gemstone = gemstone;
        // A gem counts as filled only when it exists, has info and its id is not -1;
        // GemstoneBagItem uses the same test.
        if (Gemstone != null && Gemstone.GetGemstoneInfo() != null && Gemstone.GetId() != -1)
        {
            GemstoneIcon.texture = Gemstone.GetTexture();
            GemstoneName.text = Gemstone.GetName();
            GemstoneDescribe.text = "TODO";
        }
        else
        {
            GemstoneIcon.texture = DefaultTexture;
            GemstoneName.text = "空";
            GemstoneDescribe.text = string.Empty;
            GemstoneName.color = Color.white;
            BG.sprite = whiteTex;
        }
        // A non-null but empty gem (no info, or id -1) still falls through to the level switch, so
        // its colour and background come from its level rather than the white set above.
        if (gemstone == null)
        {
            return;
        }
        // A default Color is transparent black; if the level matches no case, the name gets that
        // colour.
        Color color = new Color();
        switch (gemstone.GetGemstoneLevelEnum())
        {
            case EquipmentLevelEnum.White:
                color = Color.white;
                BG.sprite = whiteTex;
                break;
            case EquipmentLevelEnum.Green:
                color = Color.green;
                BG.sprite = greenTex;
                break;
            case EquipmentLevelEnum.Blue:
                color = Color.blue;
                BG.sprite = blueTex;
                break;
            case EquipmentLevelEnum.Purple:
                color = new Color(1.0f, 0.0f, 1.0f);
                BG.sprite = purpleTex;
                break;
            case EquipmentLevelEnum.Orange:
                color = new Color(0.91f, 0.33f, 0.12f);
                BG.sprite = orangeTex;
                break;
            case EquipmentLevelEnum.Red:
                color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
                BG.sprite = redTex;
                break;
        }
        GemstoneName.color = color;
    }
}
