using UnityEngine;

/// <summary>
/// Removes itself one second after it spawns.
/// </summary>
public class FireWaterEffect : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject,1f);
    }
}
