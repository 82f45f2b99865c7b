/*
 * Shows a reward text passed as string dialog data; both buttons hide the dialog, wired once in
 * Start rather than on each enter.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewWorldRewardDialog : DialogBase
{
    public Button CloseBtn;
    public Button ConfirmBtn;

    public Text RewardText;

    void Start()
    {
        CloseBtn.onClick.AddListener(CloseDialog);
        ConfirmBtn.onClick.AddListener(CloseDialog);
    }

    public void SetData(string content)
    {
        RewardText.text = content;
    }

    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        string num = (string)data;
        SetData(num);
    }

    private void CloseDialog()
    {       
        HideDialog();
    }
}
