/*
 * Opens and closes dialogs as a stack. At Awake, each DialogType whose name matches a prefab under
 * Resources UI/Dialog is cached. ShowDialog clones a new background under UICanvas with the panel
 * inside it, then calls OnDialogEnter and pushes the panel. CloseDialog pops the top panel and
 * calls OnDialogExit. Each frame, Update calls OnDialogBreathe on the topmost dialog only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//面板类型
public enum DialogType
{
    /// <summary>
    /// Values must run contiguously from 0, because LoadAllUIPrefabs casts each index below the
    /// name count back to a DialogType. Each name is also a prefab file name.
    /// </summary>
    MotyDialog = 0,
    CDKDialog = 1,
    BubbleDialog = 2,
    InputDialog = 3,
    SDKPanel = 4,
    BlackMarketPanel,
    RescueDialog,
    BuyShopItemDialog,
    ShowGameCopyRewardDialog,
    ChangeGameCopyDialog,
    HttpErrorDialog,
    EquipmentExplainDialog,
    HelperDialog,
    GameCopyDialog,
    SettingPopupDialog,
    NewWorldRewardDialog,
    MonsterAtlasDialog,
    DailyMissionDialog,
    BattlePassDialog,
    DoubleRewardDialog,
    LastTimeErrorDialog,
    DataErrorDialog,
    OfflineRewardDialog,
    OnlineRewardDialog,
    SigninRewardDialog,
    LotteryRewardDialog,
    MonsterDetailDialog,
    GemstoneCompositeDialog,
}
public class DialogManager : SingletonMono<DialogManager>
{
    private string ResourceDir = "UI/Dialog";
    //Hirearchy组件
    public Transform UICanvas;
    //面板背景
    public GameObject dialogBGPrefab;
    //当前Panel栈
    private Stack<DialogBase> UIPanelStack = null;
    //UI面板
    private Dictionary<DialogType, GameObject> UIPrefabDict = new Dictionary<DialogType, GameObject>();
    private void Awake()
    {
        LoadAllUIPrefabs();
    }

    private void Update()
    {
        // The stack is created by the first ShowDialog or CloseDialog, so nothing runs before
        // either is called.
        if (UIPanelStack == null)
        {
            return;
        }
        if (UIPanelStack.Count > 0)
        {
            UIPanelStack.Peek().OnDialogBreathe();
        }
    }
    //UI功能函数   
    //显示面板一般接口
    public void ShowDialog(DialogType dialogType,object data = null)
    {
        if (UIPanelStack == null)
        {
            UIPanelStack = new Stack<DialogBase>();
        }
        DialogBase dialogBase = GetDialog(dialogType);

        // OnDialogEnter runs before the push, so the new dialog is not yet the top of the stack
        // while it runs.
        dialogBase.OnDialogEnter(data);

        UIPanelStack.Push(dialogBase);
    }
    //隐藏最顶层面板
    public void CloseDialog()
    {
        if (UIPanelStack == null)
        {
            UIPanelStack = new Stack<DialogBase>();
        }
        if (UIPanelStack.Count == 0)
        {
            Debug.LogError("CloseDialog Error");
            return;
        }
        DialogBase preDialog = UIPanelStack.Pop();
        preDialog.OnDialogExit();
    }

    /// <summary>
    /// 获取面板对象
    /// </summary>
    /// <param name="dialogType"></param>
    /// <returns></returns>
    private DialogBase GetDialog(DialogType dialogType)
    {
        // A type whose prefab was not found at load has no entry, so this indexer throws
        // KeyNotFoundException for it.
        GameObject dialogPrefab = UIPrefabDict[dialogType];
        GameObject dialogBG = Instantiate(dialogBGPrefab, UICanvas);
        GameObject dialogPanel = Instantiate(dialogPrefab, dialogBG.transform);
        // Making the background the last sibling draws the new dialog above earlier ones on the
        // canvas.
        dialogBG.transform.SetAsLastSibling();
        dialogPanel.name = dialogType.ToString();
        // The prefab's root object must carry a DialogBase component for SetBG and the stack calls
        // to work.
        DialogBase uiPanelBase = dialogPanel.GetComponent<DialogBase>();
        uiPanelBase.SetBG(dialogBG);
        return uiPanelBase;
    }

    //加载所有UI
    private void LoadAllUIPrefabs()
    {
        List<DialogType> type = new List<DialogType>();
        for (int i = 0; i < Enum.GetNames(typeof(DialogType)).Length; i++)
        {
            type.Add((DialogType)i);
        }
        foreach (var dialogType in type)
        {
            GameObject dialogPrefab = Resources.Load<GameObject>(ResourceDir + "/" + dialogType);
            if (dialogPrefab)
            {
                UIPrefabDict.Add(dialogType, dialogPrefab);
            }
        }
    }

}
