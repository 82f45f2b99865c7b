/*
 * Base for dialog panels. DialogManager hands each panel its background, and OnDialogEnter binds
 * HideDialog to the back key. Closing pops the dialog, unbinds the key and destroys the
 * background, which also destroys the panel parented inside it. Overrides must call the base
 * methods to keep this.
 */
using UnityEngine;

public class DialogBase : MonoBehaviour
{
    private GameObject dialogBG;

    public void SetBG(GameObject bg)
    {
        dialogBG = bg;
    }

    protected void CloseBG()
    {
        Destroy(dialogBG);
    }

    //UI初始化
    public virtual void OnDialogEnter(object data)
    {
        SingletonMono<InputKeyManager>.Instance.RegistBackKey(HideDialog);
    }
    //UI关闭
    public virtual void OnDialogExit()
    {
        SingletonMono<InputKeyManager>.Instance.UnRegistBackKey();
        CloseBG();
    }
    //UI界面运行
    public virtual void OnDialogBreathe()
    {

    }
    //隐藏面板
    public virtual void HideDialog()
    {
        SingletonMono<DialogManager>.Instance.CloseDialog();
    }
}
