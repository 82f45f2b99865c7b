using UnityEngine;

/// <summary>
/// Http请求基类
/// </summary>
public class HttpBody
{
    public int code;
    public string message;
    public long timestamp;
}
