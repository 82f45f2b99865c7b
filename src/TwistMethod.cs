using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

/// <summary>
/// Used to select main axis in specialized tweens
/// </summary>
public enum TwistMethod
{
    /// <summary>
    /// Standard is 0, so an unset field defaults to it.
    /// </summary>
    Standard,
    Pivot
}
