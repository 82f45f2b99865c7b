/*
 * Confirms switching away from the game copy currently being challenged. Entering reads a
 * ChangeGameCopyValueObject and shows a warning naming the previous copy. Confirming shows the
 * total reward, switches to the new copy and then runs the optional callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeGameCopyDialog : DialogBase
{
    public Text warningText;
    public Button closeBtn;
    public Button okBtn;

    ChangeGameCopyValueObject changeGameCopyValueObject;

    /// <summary>
    /// Listeners added here are removed in OnDialogExit, so each enter and exit pair leaves one
    /// handler per button.
    /// </summary>
    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        changeGameCopyValueObject = (ChangeGameCopyValueObject)data;
        closeBtn.onClick.AddListener(HideDialog);
        okBtn.onClick.AddListener(OnOkBtnClick);
        warningText.text = "是否停止挑战当前副本？\n当前正在挑战：" + SingletonMono<GameCopyManager>.Instance.GetGameCopyNameStr(changeGameCopyValueObject.previousGameCopy) + "\n\n切换后副本挑战次数将消耗掉";
    }

    public override void OnDialogExit()
    {
        base.OnDialogExit();
        closeBtn.onClick.RemoveListener(HideDialog);
        okBtn.onClick.RemoveListener(OnOkBtnClick);
    }

    public override void OnDialogBreathe()
    {
        base.OnDialogBreathe();
    }

    private void OnOkBtnClick()
    {
        HideDialog();
        // The reward total is read before ChangeGameCopy runs, so it is taken from the state
        // before the switch.
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.ShowGameCopyRewardDialog,SingletonMono<GameCopyManager>.Instance.GetTotalGameCopyReward());
        SingletonMono<GameCopyManager>.Instance.ChangeGameCopy(changeGameCopyValueObject.willEnterGameCopy);
        if (changeGameCopyValueObject.callback != null)
        {
            changeGameCopyValueObject.callback(changeGameCopyValueObject.data);
        }
    }
}
