/*
 * Destroys the game object carrying this effect 1.95 seconds after it starts.
 */
using UnityEngine;

public class FinalSkilTriggerEffect : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 1.95f);
    }
}
