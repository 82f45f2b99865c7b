/*
 * Keeps an effect object until the SetDestroy timer ends or SkillManager's OnClearSkillEffect
 * fires. It unsubscribes on destroy, so the manager keeps no handler for it.
 */
using UnityEngine;

public class WaterStoneEffect : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {
        SingletonMono<SkillManager>.Instance.OnClearSkillEffect+= OnSkillClear;
    }
    public void OnDestroy()
    {
        SingletonMono<SkillManager>.Instance.OnClearSkillEffect-= OnSkillClear;
    }

    public void SetDestroy(float seconds)
    {
        Destroy(gameObject, seconds);
    }
    
    private void OnSkillClear()
    {
        Destroy(gameObject);
    }
}
