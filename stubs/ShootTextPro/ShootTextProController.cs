// Stand-in for the ShootTextPro asset's ShootTextProController (global namespace): floating combat
// text. Nothing is drawn; the latest texts asked for are kept in memory in Shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShootTextProController : MonoBehaviour
{
    const int MaxKept = 50;

    /// <summary>Delay before a new text starts to move.</summary>
    public float DelayMoveTime;

    /// <summary>Default animation type (src's TextAnimationType, typed as Enum here).</summary>
    public Enum textAnimationType;

    public struct ShootText
    {
        public string content;
        public Transform target;
        public Enum animationType;
        public float delayMoveTime;
    }

    /// <summary>The last texts shown, oldest first.</summary>
    public List<ShootText> Shown { get; } = new List<ShootText>();

    /// <summary>Takes src's TextAnimationType (defined in the game assembly, so typed as Enum here).</summary>
    public void CreatShootText(string content, Transform target, Enum animationType)
    {
        if (Shown.Count == MaxKept) Shown.RemoveAt(0);
        Shown.Add(new ShootText { content = content, target = target, animationType = animationType, delayMoveTime = DelayMoveTime });
    }
}
