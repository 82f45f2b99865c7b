/*
 * Shows two named values and a slider at the left value's share of their sum: 30 against 70 gives
 * 0.3, and two zeros give NaN.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropertyAgainstItem : MonoBehaviour
{
    public Text leftValueText;
    public Text leftNameText;
    public Text rightValueText;
    public Text rightNameText;

    public Slider slider;

    public void SetData(string leftName, float leftValue, string rightName, float rightValue)
    {
        leftNameText.text = leftName;
        leftValueText.text = leftValue.ToString();

        rightNameText.text = rightName;
        rightValueText.text = rightValue.ToString();

        slider.value = leftValue / (leftValue + rightValue);
    }
}
