// Stand-in for FingerGestures' PointCloudGesture: a recognized custom gesture, with its template and match.
public class PointCloudGesture
{
    public PointCloudGestureTemplate RecognizedTemplate { get; set; }
    public float MatchScore { get; set; }
    public float MatchDistance { get; set; }
}
