/*
 * Returns the Android package version code from Common's getVersionCode, called with the current
 * activity; a null or non-numeric string gives 0, as in CdkManager.
 */
using Consts;
using System;
using UnityEngine;

public class CommonUtil : Singleton<CommonUtil>
{
    /// <summary>
    /// 获取安卓的包版本号 
    /// </summary>
    /// <returns></returns>
    public int GetVersionCode()
    {
        string Version = Singleton<JavaObjectContainer>.Instance.CommonUtil.CallStatic<string>("getVersionCode", Singleton<JavaObjectContainer>.Instance.CurrentActivity);
        int VersionCode = 0; int.TryParse(Version, out VersionCode);
        return VersionCode;
    }
}
