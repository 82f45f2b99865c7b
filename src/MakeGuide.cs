/*
 * Stores, on a MonoBehaviour, an inspector-editable list that pairs UI GameObjects with hierarchy
 * path strings; nothing shown here fills or reads the list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GuideUI
{
    public GameObject go;
    public string hierarchyPath;

    public GuideUI(GameObject go, string hierarchyPath)
    {
        this.go = go;
        this.hierarchyPath = hierarchyPath;
    }
}

/// <summary>
/// 制作新手引导
/// </summary>
public class MakeGuide : MonoBehaviour
{
    /// <summary>
    /// 需要制作引导的ui
    /// </summary>
    public List<GuideUI> guideList = new List<GuideUI>();
}
