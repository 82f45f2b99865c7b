/*
 * Destroys the game object carrying this effect two seconds after it starts.
 */
using UnityEngine;

public class StoneDefenseEffect : MonoBehaviour
{

    void Start()
    {
        Destroy(gameObject, 2f);
    }
}
