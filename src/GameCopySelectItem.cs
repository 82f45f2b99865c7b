/*
 * One selectable game copy. SetData shows remaining attempts (daily count plus tickets) and swaps
 * the enter button for a battling marker when this copy is the current one. A click either
 * switches immediately or, when UserChangeGameCopy returns true, opens ChangeGameCopyDialog, whose
 * confirm callback performs the stage change. The owning dialog then refreshes every item.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCopySelectItem : MonoBehaviour
{
    public GameCopyEnum gameCopyEnum;
    public RawImage[] rewardListImage;
    public Text restCountText;
    public GameObject battleingText;
    public Button enterGameCopyBtn;

    private GameCopyDialog gameCopyDialog;
 
    public void SetData(GameCopyDialog gameCopyDialog)
    {
        this.gameCopyDialog = gameCopyDialog;
        // A total of zero shows the red exhausted message; otherwise the green text includes the
        // count.
        restCountText.text = GetTotalRestCount() == 0? "<color=#ff0000>今日挑战次数已用完</color>" : "<color=#00ff00>剩余挑战次数:"+ GetTotalRestCount() + "</color>";
        bool currentIsSpecialGameCopy = SingletonMono<GameCopyManager>.Instance.GetCurrentGameCopyEnum() == gameCopyEnum;
        battleingText.gameObject.SetActive(currentIsSpecialGameCopy);
        enterGameCopyBtn.gameObject.SetActive(!currentIsSpecialGameCopy);
        // SetData runs on every refresh, so existing listeners are cleared first; without this,
        // each refresh would add one more click handler.
        enterGameCopyBtn.onClick .RemoveAllListeners();
        enterGameCopyBtn.onClick.AddListener(OnStartBattleBtnClick);

    }
    
    private void OnStartBattleBtnClick()
    {
        if (GetTotalRestCount() <= 0)
        {
            ToastManager.Instance.ShowToast("该副本今日挑战次数已用尽~");
            return;
        }
        
        if (SingletonMono<GameCopyManager>.Instance.GetCurrentGameCopyEnum() != gameCopyEnum)
        {
            if (!SingletonMono<GameCopyManager>.Instance.UserChangeGameCopy())
            {
                // The copy is switched before checkpoints are read. Normal resumes at the saved
                // wave, and any other copy starts at wave 0.
                SingletonMono<GameCopyManager>.Instance.ChangeGameCopy(gameCopyEnum);
                int changeCheckPoint = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
                int changeWaveCheckPoint= gameCopyEnum == GameCopyEnum.Normal
                    ? Singleton<UserManager>.Instance.GetUserWaveCheckPoint()
                    : 0;
                
                SingletonMono<GameControl>.Instance.ChangeStage(changeCheckPoint, changeWaveCheckPoint);
            }
            else
            {
                // The stage change is deferred to OnChangeGameCopyDialogOKClick, which runs only
                // if the opened dialog invokes the callback.
                SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.ChangeGameCopyDialog,
                    new ChangeGameCopyValueObject()
                    {
                        previousGameCopy = SingletonMono<GameCopyManager>.Instance.GetCurrentGameCopyEnum(),
                        willEnterGameCopy = gameCopyEnum,
                        callback = OnChangeGameCopyDialogOKClick,
                        data = null
                    });
            }
        }

        // This runs on every path past the attempt check, including right after opening the
        // confirm dialog, before anything has changed.
        gameCopyDialog.Refresh();
    }

    private void OnChangeGameCopyDialogOKClick(object data)
    {
        int changeCheckPoint = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        
        int changeWaveCheckPoint= gameCopyEnum == GameCopyEnum.Normal ? Singleton<UserManager>.Instance.GetUserWaveCheckPoint() : 0;
        SingletonMono<GameControl>.Instance.ChangeStage(changeCheckPoint, changeWaveCheckPoint);
        gameCopyDialog.Refresh();
    }

    private int GetTotalRestCount()
    {
        // Tickets add to daily attempts: 0 remaining plus 2 tickets gives 2, so entering is still
        // allowed.
        return SingletonMono<GameCopyManager>.Instance.GetRestCount(gameCopyEnum) +
               SingletonMono<GameCopyManager>.Instance.GetTicketCount(gameCopyEnum);
    }
}
