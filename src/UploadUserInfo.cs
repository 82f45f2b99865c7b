using UnityEngine;

/// <summary>
/// Login request body; with camelCase it is sent as {"userInfo": ..., "gameInfo": ...}.
/// </summary>
public class UploadUserInfo
{
    public User userInfo;
    public GameInfo gameInfo;
}


public class User
{
    /// <summary>
    /// 昵称
    /// </summary>
    public string name;
    /// <summary>
    /// 头像地址
    /// </summary>
    public string Avatar;
    /// <summary>
    /// openID
    /// </summary>
    public string openid;
    /// <summary>
    /// unionID
    /// </summary>
    public string unionid;
    /// <summary>
    /// 性别
    /// </summary>
    public string gender;
}

/// <summary>
/// Sent at login and returned as data in the save reply.
/// </summary>
public class GameInfo
{
    /// <summary>
    /// 已通过关卡
    /// </summary>
    public int checkpoint;
    /// <summary>
    /// 游戏数据
    /// </summary>
    public string gameData;
}
public class GameInfoRepose : HttpBody
{
    public GameInfo data;
}
