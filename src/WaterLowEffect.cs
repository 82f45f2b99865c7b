/*
 * Bobs diamondEffect up and down by sampling animationCurve in a loop, scaled by amplitude, with
 * speed setting how fast the loop runs.
 */
using UnityEngine;

public class WaterLowEffect : MonoBehaviour
{
    public Transform diamondEffect;
    public float speed = 2;
    public float amplitude = 0.05f;

    public AnimationCurve animationCurve;

    private float timer;
    private float y;

    void Update()
    {
        timer += Time.deltaTime * speed;

        // timer % 1 loops the curve over 0 to 1, so with speed 2 it plays twice per second. The
        // scaled value replaces localPosition entirely, which keeps x and z at zero.
        y = animationCurve.Evaluate(timer % 1) * amplitude;
        diamondEffect.transform.localPosition = Vector3.up * y;
    }
}
