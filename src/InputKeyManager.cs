/*
 * Keeps a stack of back-key actions; each Escape press runs only the top one without removing it,
 * so callers must remove their own entry with UnRegistBackKey, in reverse order of registration.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 输入按键管理器
/// </summary>
public class InputKeyManager : SingletonMono<InputKeyManager>
{
    private Stack<Action> backKeyStack;

    public InputKeyManager()
    {
        if (backKeyStack == null)
        {
            backKeyStack = new Stack<Action>();;
        }
    }
    
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (backKeyStack.Count > 0)
            {
                var backAction =  backKeyStack.Peek();  
                backAction.Invoke();
            }
        }
    }

    /// <summary>
    /// 注册按键
    /// </summary>
    /// <param name="callback">需要执行的方法</param>
    public void RegistBackKey(Action callback)
    {
        backKeyStack.Push(callback);
    }

    /// <summary>
    /// 取消注册按键
    /// </summary>
    public void UnRegistBackKey()
    {
        // Removes the newest entry whatever the caller registered; Stack.Pop throws
        // InvalidOperationException when nothing is registered.
        backKeyStack.Pop();
    }
}
