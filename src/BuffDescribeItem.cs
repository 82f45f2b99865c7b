/*
 * Shows one buff row. SetData writes the buff's description, then tints the text by the buff's
 * level read as an EquipmentLevelEnum.
 */
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class BuffDescribeItem : MonoBehaviour
{
    public Text BuffDescribe;

    private IBuff mbuff;

    public void SetData(IBuff buff)
    {
        mbuff = buff;
        BuffDescribe.text = buff.GetBuffDescribe();
        SetColor();
    }

    private void SetColor()
    {
        // Starts as all zeros, so a level outside the listed cases leaves the text fully
        // transparent.
        Color color = new Color();
        switch ((EquipmentLevelEnum)mbuff.GetBuffLevel())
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
                color = new Color(1.0f, 0, 1.0f, 1.0f);
                break;
            case EquipmentLevelEnum.Orange:
                // The three-argument constructor sets alpha to 1.
                color = new Color(0.87f, 0.47f, 0.03f);
                break;
            case EquipmentLevelEnum.Red:
                color = Color.red;
                break;
        }
        BuffDescribe.color = color;
    }
}
