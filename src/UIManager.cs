/*
 * Loads one UI prefab per window type from Resources/UI in Awake, creates each panel the first
 * time it is requested, and reuses that instance after that. Shown panels are kept on a stack:
 * pushing pauses the current top and enters the new panel, and popping exits the top and resumes
 * the one beneath. ShowPanel chooses between three modes. Stack mode always pushes. Pop-up mode
 * enters a panel without pausing the top. The default single-task mode unwinds the stack back to a
 * panel already on it.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : SingletonMono<UIManager>
{
    public Transform UICanvas;

    /// <summary>
    /// Filled with every window type in LoadAllUIPrefabs.
    /// </summary>
    List<UIWindowType> uiPrefabPath = new List<UIWindowType>();

    private Stack<UIBase> UIPanelStack;
    /// <summary>
    /// One instance per window type, created on first request by GetPanel.
    /// </summary>
    private Dictionary<UIWindowType, UIBase> UIPanelDict;

    private Dictionary<UIWindowType, GameObject> UIPrefabDict = new Dictionary<UIWindowType, GameObject>();

    private string ResourceDir = "UI";

    /// <summary>
    /// 唤醒
    /// </summary>
    private void Awake()
    {
        LoadAllUIPrefabs();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// 释放
    /// </summary>
    private void OnDestroy()
    {
    }

    /// <summary>
    /// 显示面板
    /// </summary>
    /// <param name="UIPanelName"></param>
    /// <param name="data"></param>
    public void ShowPanel(UIWindowType UIPanelName, object data = null, UIShowMode showMode = UIShowMode.SingleTask)
    {
        // Stack mode pushes even when the panel is already on the stack, so it can appear there
        // more than once.
        if (showMode == UIShowMode.Stack)
        {
            PushPanel(UIPanelName, data);
        }
        else if (showMode == UIShowMode.PopUp)
        {
            PopUpPanel(UIPanelName, data);
        }
        else
        {
            if (UIPanelStack == null)
            {
                UIPanelStack = new Stack<UIBase>();
            }
            UIBase panel = GetPanel(UIPanelName);
            // If the panel is already on the stack, the panels above it are popped until it is on
            // top. It is not entered again, only resumed by the last pop, and every pop receives
            // the same data.
            if (UIPanelStack.Contains(panel))
            {
                while (UIPanelStack.Peek() != panel)
                {
                    PopPanel(data);
                }
            }
            else
            {
                PushPanel(UIPanelName, data);
            }
        }
    }

    /// <summary>
    /// 隐藏面板
    /// </summary>
    ///<param name="data">数据</param>
    public void HidePanel(object data = null)
    {
        PopPanel(data);
    }

    /// <summary>
    /// 入栈面板
    /// </summary>
    /// <param name="UIPanelName"></param>
    /// <param name="data"></param>
    private void PushPanel(UIWindowType UIPanelName, object data)
    {
        if (UIPanelStack == null)
        {
            UIPanelStack = new Stack<UIBase>();
        }
        // 入栈前 调用当前栈顶的Pause方法
        if (UIPanelStack.Count > 0)
        {
            UIBase topPanel = UIPanelStack.Peek();
            topPanel.DoOnPausing(data);
        }
        // 获取面板
        UIBase UIPanel = GetPanel(UIPanelName);
        if (UIPanel == null)
        {
            Debug.LogError("UI面板上没有添加UIBase组件");
        }
        else
        {
            UIPanel.DoOnEntering(data);
        }

        UIPanelStack.Push(UIPanel);
    }

    /// <summary>
    /// 显示面板
    /// </summary>
    /// <param name="UIPanelName"></param>
    /// <param name="data"></param>
    private void PopUpPanel(UIWindowType UIPanelName, object data)
    {
        if (UIPanelStack == null)
        {
            UIPanelStack = new Stack<UIBase>();
        }

        // 获取面板
        UIBase UIPanel = GetPanel(UIPanelName);
        if (UIPanel == null)
        {
            Debug.LogError("UI面板上没有添加UIBase组件");
        }
        else
        {
            UIPanel.DoOnEntering(data);
        }

        // A pop-up already on top is not pushed a second time, but it is still re-entered with the
        // new data.
        if (UIPanelStack.Count == 0 || UIPanel != UIPanelStack.Peek())
        {
            UIPanelStack.Push(UIPanel);
        }
    }

    /// <summary>
    /// 出栈面板
    /// </summary>
    private void PopPanel(object data = null)
    {
        if (UIPanelStack == null)
        {
            UIPanelStack = new Stack<UIBase>();
        }

        // 判断一下栈里面是否有页面
        if (UIPanelStack.Count == 0)
        {
            // Popping an empty stack does nothing.
            return;
        }

        // 出栈前Hiding当前栈顶的页面
        UIBase topPanel = UIPanelStack.Pop();
        // The old top exits before the panel beneath resumes, and both receive the same data.
        topPanel.DoOnExiting(data);

        // 出栈后Display当前栈顶的页面
        if (UIPanelStack.Count > 0)
        {
            UIBase nextPanel = UIPanelStack.Peek();
            nextPanel.DoOnResuming(data);
        }
    }

    /// <summary>
    /// 获取面板
    /// </summary>
    /// <param name="UIPanelName">面板名称</param>
    /// <returns></returns>
    private UIBase GetPanel(UIWindowType UIPanelName)
    {
        if (UIPanelDict == null)
        {
            UIPanelDict = new Dictionary<UIWindowType, UIBase>();
        }

        UIPanelDict.TryGetValue(UIPanelName, out UIBase uiPanel);

        if (uiPanel == null)
        {
            // Throws KeyNotFoundException when no prefab was found for this type at load time.
            var instPanel = Instantiate(UIPrefabDict[UIPanelName], UICanvas);
            instPanel.transform.SetSiblingIndex(3);
            instPanel.name = UIPanelName.ToString();
            UIBase UIPanel = instPanel.GetComponent<UIBase>();
            UIPanelDict.Add(UIPanelName, UIPanel);
            return UIPanel;
        }
        else
            return uiPanel;
    }

    private void LoadAllUIPrefabs()
    {
        // Each index is cast to the enum, so window types are assumed to have values 0 to n-1.
        for (int i = 0; i < Enum.GetNames(typeof(UIWindowType)).Length; i++)
        {
            uiPrefabPath.Add((UIWindowType)i);
        }

        foreach (UIWindowType enumWindowType in uiPrefabPath)
        {
            GameObject prefab = Resources.Load<GameObject>(ResourceDir + "/" + enumWindowType);
            // Types with no prefab under the resource folder are skipped without a message.
            if (prefab)
            {
                UIPrefabDict.Add(enumWindowType, prefab);
            }
        }
    }

    public GameObject Find(string name)
    {
        // Searches below this manager's own transform, by name or by slash-separated path, not
        // below UICanvas.
        Transform t = transform.Find(name);
        if (t == null)
        {
            return null;
        }
        else
        {
            return t.gameObject;
        }
    }

}
