/*
 * Shows a skill's icon from SkillManager. A click passes the item's skillId to every registered
 * callback.
 */
using System;
using ByteDance.Union;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SkillUIItem : MonoBehaviour, IPointerClickHandler
{
    public int skillId;
    public RawImage Icon;
    public GameObject lockedUI;
    private Action<int> onSkillItemClick;

    public void Draw()
    {
        var skill = SingletonMono<SkillManager>.Instance.GetSkill(skillId);
        Icon.texture = skill.GetIcon();
        Debug.Log(skill.GetId()+" "+skill.GetUnLockCondition());
        // The icon is hidden unless the unlock condition holds and the skill level is above zero.
        Icon.gameObject.SetActive(skill.GetUnLockCondition() && skill.GetSkillLevel() > 0);
    }


    public void AddSkillItemClickCallback(Action<int> callback)
    {
        // Callbacks join one multicast delegate, so adding the same one twice makes it run twice
        // per click.
        onSkillItemClick += callback;
    }

    public void RemoveSkillItemClickCallback(Action<int> callback)
    {
        onSkillItemClick -= callback;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        onSkillItemClick?.Invoke(skillId);
    }
}
