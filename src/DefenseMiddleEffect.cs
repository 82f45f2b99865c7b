/*
 * Destroys the game object carrying this effect 0.8 seconds after it starts.
 */
using UnityEngine;

public class DefenseMiddleEffect : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 0.8f);
    }
}
