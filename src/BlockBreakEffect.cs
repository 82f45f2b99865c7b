/*
 * Destroys the game object carrying this effect 0.46 seconds after the component starts.
 */
using UnityEngine;

public class BlockBreakEffect : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 0.46f);
    }
}
