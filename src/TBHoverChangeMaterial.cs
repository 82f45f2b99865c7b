/*
 * Swaps the renderer's shared material to hoverMaterial when a finger hover enters, and back to
 * the material captured in Start on any other phase.
 */
using UnityEngine;

// This script shows you how to change material on finger over
public class TBHoverChangeMaterial : MonoBehaviour
{
    public Material hoverMaterial;
    private Material normalMaterial;

    protected virtual void Start()
    {
        normalMaterial = GetComponent<Renderer>().sharedMaterial;
    }

    protected virtual void OnFingerHover(FingerHoverEvent e)
    {
        if (e.Phase == FingerHoverPhase.Enter)
        {
            GetComponent<Renderer>().sharedMaterial = hoverMaterial;
        }
        else
        {
            GetComponent<Renderer>().sharedMaterial = normalMaterial;
        }
    }
}
