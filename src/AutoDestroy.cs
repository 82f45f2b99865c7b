/*
 * Destroys its own GameObject `time` seconds after the component starts.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float time = 1f;

    void Start()
    {
        Destroy(gameObject, time);
    }
}
