using UnityEngine;

// This script shows you how to change scale on finger over
public class TBHoverChangeScale : MonoBehaviour
{
    public float hoverScaleFactor = 1.5f;
    private Vector3 originalScale = Vector3.one;

    protected virtual void Start()
    {
        originalScale = transform.localScale;
    }

    protected virtual void OnFingerHover(FingerHoverEvent e)
    {
        if (e.Phase == FingerHoverPhase.Enter)
        {
            // Scales from the scale captured in Start, not the current one, so repeated Enter
            // events never compound.
            transform.localScale = hoverScaleFactor * originalScale;
        }
        else
        {
            transform.localScale = originalScale;
        }
    }
}
