/*
 * Sets a uniform scale at start from canvas x-scale over 0.0026: 0.0026 gives 1.
 */
using UnityEngine;

public class SpawnAutoFit : MonoBehaviour
{
    public Transform canvas;

    private void Start()
    {
        transform.localScale =
            canvas.localScale.x / 0.0026f * Vector3.one;
    }
}
