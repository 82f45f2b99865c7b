using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Settings for one floating combat text. The X and Y increments apply on each move step. The two
/// offsets only shift where the text starts, and delayMoveTime holds back its first move.
/// </summary>
public class ShootTextInfo
{
    /// <summary>
    /// 文本内容
    /// </summary>
    public string content;
    /// <summary>
    /// 动画类型
    /// </summary>
    public TextAnimationType animationType;
    /// <summary>
    /// 飘动类型
    /// </summary>
    public TextMoveType moveType;
    /// <summary>
    /// 缓存的Transform
    /// </summary>
    public Transform cacheTranform;
    /// <summary>
    /// 文字大小
    /// </summary>
    public int size;
    /// <summary>
    /// 延迟飘动时间
    /// </summary>
    public float delayMoveTime;
    /// <summary>
    /// 每次飘动X增量
    /// </summary>
    public float xIncrement;
    /// <summary>
    /// 每次飘动Y增量
    /// </summary>
    public float yIncrement;
    /// <summary>
    /// 飘动开始偏移Y
    /// </summary>
    public float initializedVerticalPositionOffset;
    /// <summary>
    /// 飘动开始偏移X
    /// </summary>
    public float initializedHorizontalPositionOffset;
}
