/*
 * Destroys the game object carrying this effect one second after it starts.
 */
using UnityEngine;

public class StoneSkillTriggerEffect : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 1f);
    }
}
