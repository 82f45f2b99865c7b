/*
 * Destroys the game object carrying this effect 10 seconds after it starts.
 */
using UnityEngine;

public class DefenseLowEffect : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 10f);
    }
}
