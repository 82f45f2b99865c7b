/*
 * Destroys its effect object after the delay passed to SetDestroy, or at once when SkillManager
 * raises OnClearSkillEffect. OnDestroy removes the subscription.
 */
using UnityEngine;

public class FinalSkillEffect : MonoBehaviour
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

    public void SetDestroy(float time)
    {
        Destroy(gameObject, time);
    }
    
    private void OnSkillClear()
    {
        Destroy(gameObject);
    }
}
