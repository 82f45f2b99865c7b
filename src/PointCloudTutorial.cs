using UnityEngine;

// This script gives you an example of how to handle a point cloud gesture
public class PointCloudTutorial : MonoBehaviour
{
    // This hooks into the OnCustomGesture event and logs the recognized gesture
    protected virtual void OnCustomGesture(PointCloudGesture gesture)
    {
        // Only logs the recognised template with its score and distance; nothing else reacts to
        // the gesture.
        Debug.Log("Recognized custom gesture: " + gesture.RecognizedTemplate.name 
                + ", match score: " + gesture.MatchScore 
                + ", match distance: " + gesture.MatchDistance);
    }
}
