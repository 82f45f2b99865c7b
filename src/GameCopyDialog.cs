/*
 * Lists the game copies. On enter it subscribes Refresh to GameCopyManager's end-or-fail event and
 * refreshes each GameCopySelectItem, passing itself so items can trigger Refresh after a click.
 * Exit unsubscribes, so a closed dialog stops reacting to that event.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCopyDialog : DialogBase
{
    public Button exitButton;
    public GameCopySelectItem[] gameCopySelectItemList;

    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        exitButton.onClick.AddListener(HideDialog);
        SingletonMono<GameCopyManager>.Instance.OnSpecialGameCopyEndOrFail += Refresh;
        Refresh();
    }

    public override void OnDialogExit()
    {
        base.OnDialogExit();
        exitButton.onClick.RemoveListener(HideDialog);
        SingletonMono<GameCopyManager>.Instance.OnSpecialGameCopyEndOrFail -= Refresh;
    }

    public override void OnDialogBreathe()
    {
        base.OnDialogBreathe();
    }

    public void Refresh()
    {
        for (int i = 0; i < gameCopySelectItemList.Length; i++)
        {
            gameCopySelectItemList[i].SetData(this);
        }
    }
}
