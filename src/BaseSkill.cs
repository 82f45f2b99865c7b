/*
 * Holds the runtime state of one skill instance: id, icon path, level, mana cost, caster, spawned
 * SkillMono, the units it has hit, and a chain of linked skill ids. The chain works as a queue:
 * ResetLink fills it from LinkSkillList, and SetNextLinSkill consumes the head as matching skills
 * are used. Emptying the queue starts a ten-second LinkTimer that ProcessLink counts down before
 * refilling it. Create and Destroy bracket the skill's active life by running the optional
 * callbacks and adding it to or removing it from SkillManager. Cast, EnemyCast, ProcessEffect and
 * the attack getters are virtual hooks for subclasses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BaseSkill: ISkill
{
    public const string TexturePrefixPath = "SkillUI/";
    public const string EffectPrefixPath = "SkillEffect/";
    
    private Action skillCreateAction;
    private Action skillEndAction;
    private int id;
    
    protected int aiAttackPower;
    private int ManaCost;
    private int Level;
    private int MaxLevel;
    private string SkillDetails;
    private string TexturePath;
    private Texture2D Texture;
    private Dictionary<int, int> priceDic;
    private int SkillTarget;
    private SkillType SkillType;
    private SkillRank SkillRank;//技能等级

    private List<int> LinkSkillList;//技能解锁完整的技能列表（LinkSkillList有链式的完整Id信息）
    private List<int> LockConditionList;
    /// <summary>
    /// Filled by SetEffectUnit, one unit per call with duplicates kept; ProcessEffect logs an error
    /// while it is still empty.
    /// </summary>
    private List<ControlBase> EffectUnit = new List<ControlBase>();//多个目标的技能
    
    private SkillMono SkillMono;
    /// <summary>
    /// Remaining chain ids in order, with the head being the id expected next; its Count is
    /// compared with LinkSkillList.Count to tell how far the chain has progressed.
    /// </summary>
    private Queue<int> LinkQueue = new Queue<int>();
    public float LinkTimer = 0;//连锁技计时器
    private ControlBase CasterUnit;//施法单位
    protected int AttackPower;

    protected BaseSkill()
    {
        // New skills cap at level 10 unless SetMaxLevel changes it.
        SetMaxLevel(10);
    }

    public void SetId(int id)
    {
        this.id = id;
    }

    public int GetId()
    {
        return this.id;
    }
    
    public void SetTexturePath(string path)
    {
        TexturePath = path;
    }

    public string GetTexturePath()
    {
        return TexturePath;
    }
    
    public Texture2D GetIcon()
    {
        // Loads only while the cache is empty, so the icon is fetched once from "SkillUI/" +
        // TexturePath; a null load result is retried on the next call.
        if (Texture == null)
        {
            Texture = ResourceManager.Instance.LoadIcon(TexturePrefixPath + TexturePath);
        }

        return Texture;
    }
   
    public void SetSkillDetails(string details)
    {
        SkillDetails = details;
    }
    
    public virtual string GetSkillDetails()
    {
        return SkillDetails;
    }

    public void SetLinkSkillList(List<int> list)
    {
        LinkSkillList = list;
    }

    public List<int> GetLinkSkillList()
    {
        return LinkSkillList;
    }

    public bool CanLink()
    {
        // Also requires a nonzero level, the same test CanCast uses.
        return 0 != LinkSkillList?.Count && 0 != GetSkillLevel();
    }

    /// <summary>
    /// 重置连锁技能队列
    /// </summary>
    public void ResetLink()
    {
        // Clearing first drops any half-used chain, so the queue restarts from the first id of
        // LinkSkillList.
        LinkQueue.Clear();
        if (LinkSkillList != null)
        {
            foreach (var id in LinkSkillList)
            {
                LinkQueue.Enqueue(id);
            }
        }
    }

    /// <summary>
    /// Call once per frame. The timer counts down by frame time, and once it reaches zero on a
    /// castable skill with an empty queue the chain is rebuilt from the start.
    /// </summary>
    public void ProcessLink()
    {
        if (LinkTimer > 0)
        {
            LinkTimer -= Time.deltaTime;
        }

        if (LinkTimer <= 0 && CanCast() && LinkQueue.Count == 0)
        {
            // Snaps a negative leftover from the last frame back to exactly zero.
            LinkTimer = 0;
            ResetLink();
        }
    }

    public float GetLinkTimerLeft()
    {
        return LinkTimer;
    }

    public bool IsLinking()
    {
        // True only mid-chain, with at least one id used and at least one left, e.g. a 3-link
        // chain with 2 still queued.
        return LinkSkillList.Count > LinkQueue.Count && 0 != LinkQueue.Count;
    }

    public bool IsOneLinkingLeft()
    {
        return LinkQueue.Count == 1;
    }

    public int GetNextLinkSkillId()
    {
        // Queue.Peek throws InvalidOperationException on an empty queue.
        return LinkQueue.Peek();
    }

    /// <summary>
    /// 检查连锁技能队列是否正确，并触发连锁CD
    /// </summary>
    /// <param name="skillId"></param>
    public void SetNextLinSkill(int skillId)
    {
        // An empty queue means the chain is complete and waiting on LinkTimer, so skills used now
        // advance nothing.
        if (LinkQueue.Count == 0)
        {
            return;
        }
        if (LinkQueue.Peek() == skillId)
        {
            LinkQueue.Dequeue();
        }
        else
        {
            // A wrong id breaks the chain: it restarts from the beginning, and the id still counts
            // if it is the chain's first link. Example: chain [5,6,7] with 6 expected; using 5
            // resets and dequeues 5, leaving [6,7].
            ResetLink();
            if (LinkQueue.Peek() == skillId)
            {
                LinkQueue.Dequeue();
            }
        }

        if (LinkQueue.Count == 0)
        {
            Debug.Log("触发了" + this.GetType().Name);
            // Completing the chain starts a 10 second timer; ProcessLink refills the queue only
            // after it reaches zero.
            LinkTimer = 10f;
        }
    }

    public bool CanCast()
    {
        return 0 != GetSkillLevel();
    }

    public void SetManaCost(int manaCost)
    {
        this.ManaCost = manaCost;
    }

    public int GetManaCost()
    {
        return ManaCost;
    }

    public void SetEffectUnit(ControlBase controlBases)
    {
        EffectUnit.Add(controlBases);
    }

    public List<ControlBase> GetEffectUnit()
    {
        return EffectUnit;
    }

    public string GetCasterTag()
    {
        if(GetCaster() != null)
        {
            return GetCaster().tag;
        }
        return string.Empty;
    }

    public void SetCaster(ControlBase controlBase)
    {
        CasterUnit = controlBase;
    }

    public ControlBase GetCaster()
    {
        return CasterUnit;
    }

    public SkillMono GetSkillMono()
    {
        return SkillMono;
    }

    public void SetSkillMono(SkillMono skillMono)
    {
        this.SkillMono = skillMono;
    }

    public void SetCreate(Action action)
    {
        skillCreateAction = action;
    }

    public void SetDestory(Action action)
    {
        skillEndAction = action;
    }

    /// <summary>
    /// 添加潜在技能至skillManager
    /// </summary>
    public virtual void Create()
    {
        // The callback runs before registration with SkillManager, then a sound keyed by the skill
        // id's text plays.
        skillCreateAction?.Invoke();
        SingletonMono<SkillManager>.Instance.AddEffectkill(this);
        AudioController.Instance.SoundPlay(GetId().ToString(), 1f);
    }

    /// <summary>
    /// 从SkillManager移除潜在技能
    /// </summary>
    public virtual void Destroy()
    {
        // Mirrors Create: the end callback runs before the skill leaves SkillManager.
        skillEndAction?.Invoke();
        SingletonMono<SkillManager>.Instance.RemoveEffectSkill(this);
    }
    
    public virtual void Cast(ControlBase controlBase, int count)
    {
    }
    
    public virtual void EnemyCast(ControlBase controlBase, int count)
    {
    }
    
    public virtual void ProcessEffect()
    {
        if (EffectUnit.Count == 0)
        {
            Debug.LogError("No efficiant unit magic????");
        }
    }
    
    public void SetSkillRank(SkillRank skillrank)
    {
        SkillRank = skillrank;
    }

    public SkillRank GetSkillRank()
    {
        return SkillRank;
    }

    public void SetSkillType(SkillType skilltype)
    {
        SkillType = skilltype;
    }

    public SkillType GetSkillType()
    {
        return SkillType;
    }

    public bool IsAttack()
    {
        return GetSkillType() == SkillType.Attack? true:false;
    }

    public void SetAIAttackPower(int attackPower)
    {
        aiAttackPower = attackPower;
    }

    public virtual int GetAIAttackPower()
    {
        return aiAttackPower;
    }

    public void SetLevelPrice(Dictionary<int, int> pricedic)
    {
        priceDic = pricedic;
    }
    
    public int GetPrice(int level)
    {
        int price = -1;
        // Returns -1 for any level with no entry in priceDic.
        if (priceDic.ContainsKey(level))
        {
            price = priceDic[level];
        }

        return price;
    }

    public void SetSkillLevel(int level)
    {
        Level = level;
    }

    public int GetSkillLevel()
    {
        return Level;
    }

    public void SetMaxLevel(int maxlevel)
    {
        MaxLevel = maxlevel;
    }

    public int GetMaxLevel()
    {
        return MaxLevel;
    }

    public void SetLockCondition(List<int> lockConditionList)
    {
        LockConditionList = lockConditionList;
    }
    
    public bool GetUnLockCondition()
    {
        return true;
    }

    protected int CaculateSkillLevel()
    {
        // Keeps formula levels in 1 to 10, e.g. level 0 becomes 1 and 12 becomes 10.
        return Mathf.Clamp(GetSkillLevel(), 1, 10);
    }

    public void SetAttack(int attack)
    {
        AttackPower = attack;
    }

    public virtual int GetAttack()
    {
        return AttackPower;
    }

    public virtual UltimatePanelPlacementSkill GetChoosedSkill()
    {
        return null;
    }
}
