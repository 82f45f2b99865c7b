/*
 * Destroys the game object carrying this effect 0.87 seconds after it starts.
 */
using UnityEngine;

public class DefenseSkillTriggerEffect : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 0.87f);
    }
}
