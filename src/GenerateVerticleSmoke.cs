/*
 * Each time more than 0.25 seconds build up, spawns smoke from smokeResource 0.164 units straight
 * above the object and destroys it 0.3 seconds later.
 */
using UnityEngine;

public class GenerateVerticleSmoke : MonoBehaviour
{
    public GameObject smokeResource;
    private float timer = 0;

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > 0.25f)
        {
            timer = 0;
            GameObject smoke = GameObject.Instantiate(smokeResource, transform.position + Vector3.up * 0.164f, Quaternion.identity);
            GameObject.Destroy(smoke, 0.3f);
        }
    }
}
