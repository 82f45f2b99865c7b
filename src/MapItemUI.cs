/*
 * One world-entry card. SetData binds a world number, picks its picture and name, and enables
 * entry only up to the user's checkpoint. A click either changes stage at once or first switches
 * back to the Normal game copy, through a confirm dialog when GameCopyManager asks for one.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapItemUI : MonoBehaviour
{
    [HideInInspector]
    public int mapIndex;
    public Text mapName;
    public Image mapImg;
    public Button enterMapBtn;
    public Sprite[] mapList;
    public void SetData(int data)
    {
        mapIndex = data;
        // World numbers start at 1 and pictures repeat every five. World 1 uses mapList[0], world
        // 5 uses mapList[4], and world 6 uses mapList[0] again.
        mapImg.sprite = mapList[(mapIndex - 1) % 5];
        mapName.text = $"第{data.ToString()}世界";

        // Clears old listeners because the card may be rebound, so one click never fires twice.
        enterMapBtn.onClick.RemoveAllListeners();

        enterMapBtn.onClick.AddListener(OnEnterMapClick);

        // Worlds up to and including the user's checkpoint can be entered. Later ones are shown
        // but cannot be clicked.
        if (mapIndex <= Singleton<UserManager>.Instance.GetUserLevelCheckPoint())
        {
            enterMapBtn.interactable = true;
        }
        else
        {
            enterMapBtn.interactable = false;
        }

    }

    private void OnEnterMapClick()
    {
        // When already in Normal, the stage changes directly with no copy switch.
        if(SingletonMono<GameCopyManager>.Instance.GetCurrentGameCopyEnum() == GameCopyEnum.Normal)
        {
            SingletonMono<GameControl>.Instance.ChangeStage(mapIndex, 0);
            return;
        }

        if (!SingletonMono<GameCopyManager>.Instance.UserChangeGameCopy())
        {
            // When leaving the current game copy needs no confirmation, the confirm dialog's OK
            // path runs at once: wave 0 of the chosen world.
            OnDialogOkClick(mapIndex);
        }
        else
        {
            // The dialog carries the world number in data and hands it back to OnDialogOkClick on
            // confirm.
            SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.ChangeGameCopyDialog, new ChangeGameCopyValueObject()
            {
                previousGameCopy = SingletonMono<GameCopyManager>.Instance.GetCurrentGameCopyEnum(),
                willEnterGameCopy = GameCopyEnum.Normal,
                callback = OnDialogOkClick,
                data = mapIndex
            });
        }
        
    }

    private void OnDialogOkClick(object data)
    {
        // Switches to Normal before changing stage. The data must be the boxed int world number,
        // or the cast throws.
        SingletonMono<GameCopyManager>.Instance.ChangeGameCopy(GameCopyEnum.Normal);
        SingletonMono<GameControl>.Instance.ChangeStage((int)(data), 0);
    }
}
