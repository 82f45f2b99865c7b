/*
 * Test hook: a button click parses the input field as a long and logs CountTransform's result at
 * error level; long.Parse throws on text that is not a whole number in range.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestCountUtil : MonoBehaviour
{
    public InputField inputField;
    public Button button;

    void Start()
    {
        button.onClick.AddListener(ButtonClick);
    }

    public void ButtonClick()
    {
        count();
    }

    private void count()
    {
        long count = long.Parse(inputField.text);
        Debug.LogError(Singleton<CountUtils>.Instance.CountTransform(count));
    }
    void Update()
    {

    }
}
