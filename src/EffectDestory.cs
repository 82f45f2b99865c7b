using UnityEngine;

public class EffectDestory : MonoBehaviour
{
    public float Time;
    // Use this for initialization
    void Start()
    {
        // Destroys the object Time seconds after it starts.
        Destroy(gameObject, Time);
    }
}
