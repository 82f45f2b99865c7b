/*
 * Shows the combo progress of the skill named by SkillId. Init reads that skill from SkillManager,
 * shows the lock image at level 0, subscribes to combo events and redraws. Relase removes those
 * subscriptions, so each Init needs a matching Relase. A combo success stores the count and
 * redraws. A cast or a clear resets the count to 0, and a cast also spawns a trigger effect at
 * this item.
 */
using System;
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;
using UnityEngine.UI;

public class SkillComboItem : MonoBehaviour
{
    private const string SKILL_ICON_PREFIX = "SkillPrompt/";
    public int SkillId;
    public Image Skill;
    public Image SkillLight;
    public Image SkillIcon;
    public Image LockSkill;
    public Image comboCount;

    public List<Sprite> CoundSprites;

    private int skillCount;
    private ISkill skill;

    /// <summary>
    /// SkillId must be one of 9 to 21 for OnComboSKillCastSuccess to find its effect path here.
    /// </summary>
    private Dictionary<int, string> triggerResourceDic;

    public SkillComboItem()
    {
        var dic=new Dictionary<int, string>();
        dic.Add(9,"MagicCircle/WaterSkillTrigger");
        dic.Add(10,"MagicCircle/WaterSkillTrigger");
        dic.Add(11,"MagicCircle/WaterSkillTrigger");
        dic.Add(12,"MagicCircle/FIRESkillTrigger");
        dic.Add(13,"MagicCircle/FIRESkillTrigger");
        dic.Add(14,"MagicCircle/FIRESkillTrigger");
        dic.Add(15,"MagicCircle/StoneSkillTrigger");
        dic.Add(16,"MagicCircle/StoneSkillTrigger");
        dic.Add(17,"MagicCircle/StoneSkillTrigger");
        dic.Add(18,"MagicCircle/DefenseSkillTrigger");
        dic.Add(19,"MagicCircle/DefenseSkillTrigger");
        dic.Add(20,"MagicCircle/DefenseSkillTrigger");
        dic.Add(21, "MagicCircle/FinalSkillTrigger");
        triggerResourceDic = dic;
    }

    public void Init()
    {
        skillCount = 0;
        skill = SingletonMono<SkillManager>.Instance.GetSkill(SkillId); 
        // Level 0 means locked: the lock image shows, and the skill, light, icon and count images
        // hide.
        Skill.gameObject.SetActive(skill.GetSkillLevel()!=0);
        SkillLight.gameObject.SetActive(skill.GetSkillLevel()!=0);
        SkillIcon.gameObject.SetActive(skill.GetSkillLevel()!=0);
        LockSkill.gameObject.SetActive(skill.GetSkillLevel()==0);
        comboCount.gameObject.SetActive(skill.GetSkillLevel()!=0);
        // Handlers are added on each Init, so calling Init twice without Relase runs each handler
        // twice per event.
        SingletonMono<SkillManager>.Instance.OnSkillCanCast += OnComboSKillCastSuccess;
        SingletonMono<SkillManager>.Instance.OnComboSuccess += OnComboSuccess;
        SingletonMono<SkillManager>.Instance.OnComboClear += OnComboSKillClear;
        Redraw();
    }

    public void Relase()
    {
        SingletonMono<SkillManager>.Instance.OnComboClear -= OnComboSKillClear;
        SingletonMono<SkillManager>.Instance.OnComboSuccess -= OnComboSuccess;
        SingletonMono<SkillManager>.Instance.OnSkillCanCast -= OnComboSKillCastSuccess;
    }

    private void OnComboSuccess(KeyValuePair<int, int> combo)
    {
        if (combo.Key == SkillId)
        {
            Debug.Log("comboCount:"+combo);
            skillCount = combo.Value;
            Redraw();
        }
    }
    private void OnComboSKillCastSuccess(int skillId, int count)
    {
        if (skillId == SkillId)
        {
            skillCount = 0;
            Redraw();
            // The effect is loaded at this item's own position and rotation.
            ResourceManager.Instance.LoadEffect(triggerResourceDic[SkillId],transform.position, transform.rotation);
        }
    }


    public void OnComboSKillClear()
    {
        skillCount = 0;
        Redraw();
    }

    private void Redraw()
    {
        // A locked skill is never redrawn, so its images keep the state set in Init.
        if (skill.GetSkillLevel() > 0)
        {
            if (skillCount > 0)
            {
                SkillIcon.gameObject.SetActive(true);
                SkillLight.gameObject.SetActive(true);
                // The count image shows from the second combo step on; a skillCount of 3 uses
                // CoundSprites[2].
                comboCount.gameObject.SetActive(skillCount > 1);

                // A count larger than the sprite list keeps the sprite already assigned instead of
                // indexing past the list.
                if (skillCount <= CoundSprites.Count)
                {
                    comboCount.sprite = CoundSprites[skillCount - 1];
                }
            }
            else
            {
                SkillLight.gameObject.SetActive(false);
                SkillIcon.gameObject.SetActive(false);
                comboCount.gameObject.SetActive(false);
            }
        }
    }
}
