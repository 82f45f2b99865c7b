using UnityEngine;

/// <summary>
/// Destroys itself 0.3 s after it spawns.
/// </summary>
public class WaterLowHitEffect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 0.3f);

    }
}
