/*
 * Destroys the game object carrying this effect 0.3 seconds after it starts.
 */
using UnityEngine;

public class WaterLowHitCriEffect : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 0.3f);
    }
}
