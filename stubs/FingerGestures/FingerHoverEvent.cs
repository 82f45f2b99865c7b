// Stand-in for FingerGestures' FingerHoverEvent: a finger entering or leaving an object.
public class FingerHoverEvent
{
    public FingerHoverPhase Phase { get; set; }
}
