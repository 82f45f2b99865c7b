/*
 * One stat row in the equipment explain dialog: SetData writes two name/value pairs into their
 * Text fields and positions the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentPropertyAgainstItem : MonoBehaviour
{
    public Text leftValueText;
    public Text leftNameText;
    public Text rightValueText;
    public Text rightNameText;
    public Slider slider;

    public void SetData(string leftName, float leftValue, string rightName, float rightValue, float sliderValue)
    {
        leftNameText.text = leftName;
        leftValueText.text = leftValue.ToString();
        rightNameText.text = rightName;
        rightValueText.text = rightValue.ToString();
        // Unity clamps Slider.value to the slider's min and max, so a rate outside that range
        // rests at an end.
        slider.value = sliderValue;
    }
}
