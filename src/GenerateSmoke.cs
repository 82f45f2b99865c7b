/*
 * Each time more than 0.25 seconds build up, spawns smoke from smokeResource 0.164 units back
 * along the object's right axis and 0.164 up, then destroys it after 1.26 seconds.
 */
using UnityEngine;

public class GenerateSmoke : MonoBehaviour
{
    public GameObject smokeResource;
    private float timer = 0;

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > 0.25f)
        {
            timer = 0;
            GameObject smoke = GameObject.Instantiate(smokeResource, transform.position + transform.right * -0.164f + Vector3.up * 0.164f, Quaternion.identity);
            GameObject.Destroy(smoke, 1.26f);
        }
    }
}
