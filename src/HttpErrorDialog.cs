/*
 * Its only button hides the dialog and then quits the application, so this dialog offers no retry
 * path.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// http请求失败对话框
/// </summary>
public class HttpErrorDialog : DialogBase
{
    public Button button;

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

    private void ButtonClick()
    {
        HideDialog();
        // Unity ignores Application.Quit in the editor, so there the game keeps running with the
        // dialog hidden.
        Application.Quit();
    }
}
