/*
 * Hit effect that destroys itself after 0.3 seconds; each frame its sprite's sorting order follows
 * BattleUI.isShow, 200 when set and 0 otherwise.
 */
using UnityEngine;

public class FireLowHitEffect : MonoBehaviour
{

    void Start()
    {
        Destroy(gameObject, 0.3f);

    }

    public void Update()
    {
        GetComponent<SpriteRenderer>().sortingOrder =SingletonMono<BattleUI>.Instance.isShow?200:0;
    }
}
