// Stand-in for FingerGestures' PointCloudGestureTemplate: a named gesture asset.
using UnityEngine;

public class PointCloudGestureTemplate : ScriptableObject { }
