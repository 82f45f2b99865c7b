/*
 * Shows a data error notice that quits the application when its button is pressed or when a
 * three-second countdown ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataErrorDialog : DialogBase
{
    public Button button;
    public Text Countdown;

    private float time = 3;
    private float timeTemp = 0;

    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        button.onClick.AddListener(ButtonClick);
    }

    public override void OnDialogExit()
    {
        base.OnDialogExit();
        button.onClick.RemoveListener(ButtonClick);
    }

    public override void OnDialogBreathe()
    {
        base.OnDialogBreathe();

        // Elapsed time accumulates on each breathe. With 1.4 s elapsed the label shows the
        // truncated 1, and the application quits once 3 s have passed.
        timeTemp += Time.deltaTime;
        Countdown.text = ((int)(time - timeTemp)).ToString();

        if (time - timeTemp <= 0)
        {
            Application.Quit();
        }
    }

    private void ButtonClick()
    {
        HideDialog();
        Application.Quit();
    }
}
