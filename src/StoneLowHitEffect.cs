/*
 * Destroys the game object carrying this effect 0.5 seconds after it starts.
 */
using UnityEngine;

public class StoneLowHitEffect : MonoBehaviour
{

    void Start()
    {
        Destroy(gameObject, 0.5f);
    }
}
