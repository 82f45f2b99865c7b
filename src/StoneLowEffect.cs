using UnityEngine;

public class StoneLowEffect : MonoBehaviour
{
    public Transform diamondEffect;
    public float speed = 2;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is in degrees per second around the local x axis.
        diamondEffect.Rotate(Vector3.right * Time.deltaTime * speed, Space.Self);
    }
}
