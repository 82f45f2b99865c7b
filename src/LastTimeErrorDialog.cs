/*
 * Button handling matches HttpErrorDialog: the listener is wired on enter and removed on exit, and
 * a click hides the dialog then quits, with no way to continue the session.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 在前一次解密错误的时候可能会生成错误的数据
/// 修复方式是退出游戏，修复数据，再重启游戏
/// </summary>
public class LastTimeErrorDialog : DialogBase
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
        Application.Quit();
    }
}
