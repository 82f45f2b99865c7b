/*
 * Links a scene object to an ISkill. SetSkill stores the skill and registers callbacks, so a
 * destroy from the skill destroys this GameObject. Trigger contacts with ControlBase units not
 * tagged like the caster are passed to the skill.
 */
using UnityEngine;

/// <summary>
/// 技能挂载对象
/// </summary>
public class SkillMono : MonoBehaviour
{
    public ISkill skill;
    public void SetSkill(ISkill skill)
    {
        this.skill = skill;
        skill.SetDestory(OnDestroySkill);
        skill.SetCreate(OnCreateSkill);
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Skill")
        {
            return;
        }
        // Needs SetSkill to have run first; otherwise skill is null here.
        if (other.tag != skill.GetCasterTag())
        {
            var unit = other.gameObject.GetComponent<ControlBase>();
            if (unit)
            {

                skill.SetEffectUnit(unit);
            }
        }

    }
    public void Update()
    {
        GetComponent<SpriteRenderer>().sortingOrder = SingletonMono<BattleUI>.Instance.isShow ? short.MaxValue : 0;
    }
    void OnCreateSkill()
    {
        
    }
    void OnDestroySkill()
    {
        Destroy(gameObject);
    }
}
