// Stand-in for FingerGestures' FingerHoverPhase.
public enum FingerHoverPhase
{
    None,
    Enter,
    Exit,
}
