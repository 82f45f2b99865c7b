/*
 * Destroys the game object carrying this effect 0.81 seconds after it starts.
 */
using UnityEngine;

public class FireSkillTriggerEffect : MonoBehaviour
{

    void Start()
    {
        Destroy(gameObject, 0.81f);
    }
}
