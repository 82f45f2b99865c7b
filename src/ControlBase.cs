/*
 * Abstract MonoBehaviour base for a battle character. It holds stats, equipment slots, a buff
 * list, UI sliders and a state machine, and subclasses supply decisions, creation and how
 * processed data is applied. Subclasses must call Init first, because it fetches the components
 * and builds the buff processors and state machine that Update uses. Each frame Update refreshes
 * damage and healing rates. Unless the stage is over, it then ages and prunes buffs, steps the
 * state machine, sets draw order and sliders, and switches to Death once hp drops below zero.
 * Damage, healing, buffs and skill casts all follow one path: the buff list is filtered by
 * BuffType, run through the matching processor, and the result is applied to this character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;

public abstract class ControlBase : MonoBehaviour, IPointerClickHandler, IPanelData
{
    /// <summary>
    /// Callback for the running timed cast; StartNeedCastingSkill replaces it on every call, so
    /// only the latest cast's callback is kept.
    /// </summary>
    public Action OnCastingComplete;

    //组件 
    public Canvas canvasTransform;
    public Slider hpSlider;
    public Slider enerySlider;
    public Slider castingSlider;

    public Transform headPosition;
    public Transform footPosition;
    public Transform bodyPosition;
    public Transform weaponPosition;
    public SpriteRenderer SpriteRenderer;
 
    public float energy;

  
    public float castingTimer;
    public float previousMaxHp;
    //状态机部分
    [HideInInspector] public SPUM_Prefabs Spum;
    protected SortingGroup sortingGroup;

    protected CharacterStateMachine CharacterStateMachine;

    protected Dictionary<CharacterEnum, BaseCharacterControState<ControlBase>> CharacterStateStateMachineDic;
    protected float controlTimer;
    /// <summary>
    /// Average damage dealt per second since the stage began, recalculated in CaclDps; Cps is the
    /// same for healing.
    /// </summary>
    public float Dps = 0;
    public float Cps = 0;

    public abstract void MakeDecision();


    public abstract ControlBase Create(Transform position, PlacementControlType placementControlType, object data);

    #region 装备部份

    public List<IPanelPlacementSkill> panelPlacementSkills = new List<IPanelPlacementSkill>();
    public IEquipment headEquipment;
    public IEquipment bodyEquipment;
    public IEquipment weaponEquipment;
    public IEquipment offHandWeaponEquipment;
    public IEquipment shoesEquipment;
    public IEquipment accessoriesEquipment;

    #endregion

    #region 属性

    [Header("血量")] public float hp;

    public float maxEnergy = 100;
    public int level { get; set; }
    public float exp { get; set; }
    public int vit { get; set; }
    public int agi { get; set; }
    public int luk { get; set; }
    public int intel { get; set; }
    public int str { get; set; }
    /// <summary>
    /// Returns 0 instead of dividing when maxHp is 0; hp 30 of maxHp 120 gives 0.25.
    /// </summary>
    public float HpRate => (maxHp != 0) ? hp / maxHp : 0;
    public float maxHp { get; set; }
    public float energyRecovery { get; set; }
    public float attack { get; set; }
    public float flee { get; set; }
    public float magicAttack { get; set; }
    public float critical { get; set; }
    public float attackSpeed { get; set; }
    public float demageReduce { get; set; }
    public float getDemageIncrease { get; set; }

    public float armor { get; set; }
    public float magicArmor { get; set; }

    public float criticalAddition { get; set; }

    public float cureAddition { get; set; }

    public float criticalHoldout { get; set; }

    public float sunderArmor { get; set; }

    public float sunderMagicArmor { get; set; }

    public bool isDizzy { get; set; }

    public bool isSilent { get; set; }
    public bool isCasting { get; set; }
    public float castingTime { get; set; }
    
    #endregion

    #region 技能施放警戒线(只触发打出30护盾等一次性技能，持续技能BUFF由别的处理)

    /// <summary>
    /// Active buffs on this character; aged by ProcessBuffTime, pruned by RemoveTimeoutBuff each
    /// frame, and handed out by reference through GetBuffList.
    /// </summary>
    private List<IBuff> buffList = new List<IBuff>();
    protected Queue<int> skillsQueue = new Queue<int>();

    #endregion

    #region BUFF处理

    private ContinuousBuffProcessor continuousBuffProcessor;
    private GetAttackBuffProcessor getAttackBuffProcessor;
    private AddBuffProcessor addBuffProcessor;
    private CastSkillBuffProcessor castSkillBuffProcessor;
    private CauseDemageBuffProcessor causeDemageBuffProcessor;
    private CureBuffProcessor cureBuffProcessor;
    private BuffAnimationController buffAnimationController;
    #endregion

    /// <summary>
    /// Must run before the first Update, which uses sortingGroup and the buff processors directly;
    /// the state machine starts in the Run state.
    /// </summary>
    protected void Init()
    {
        Spum = GetComponent<SPUM_Prefabs>();
        sortingGroup = GetComponent<SortingGroup>();
        ShootTextProController = GetComponent<ShootTextProController>();

        continuousBuffProcessor = new ContinuousBuffProcessor();
        getAttackBuffProcessor = new GetAttackBuffProcessor();
        addBuffProcessor = new AddBuffProcessor();
        castSkillBuffProcessor = new CastSkillBuffProcessor();
        buffAnimationController = new BuffAnimationController();
        causeDemageBuffProcessor = new CauseDemageBuffProcessor();
        cureBuffProcessor = new CureBuffProcessor();

        CharacterStateMachine = new CharacterStateMachine();
        InitCharacterStateStateMachineDic();
        CharacterStateMachine.Init(this, CharacterStateStateMachineDic, CharacterEnum.Run);
    }

    /// <summary>
    /// Virtual so a subclass can register other or extra states; Add throws if the same
    /// CharacterEnum is added twice.
    /// </summary>
    public virtual void InitCharacterStateStateMachineDic()
    {
        CharacterStateStateMachineDic = new Dictionary<CharacterEnum, BaseCharacterControState<ControlBase>>();
        CharacterStateStateMachineDic.Add(CharacterEnum.Run, new CharacterControRunState());
        CharacterStateStateMachineDic.Add(CharacterEnum.Attack, new CharacterControAttackState());
        CharacterStateStateMachineDic.Add(CharacterEnum.Death, new CharacterControDeathState());
    }

    public void ChangeCharacterState(CharacterEnum characterEnum)
    {
        CharacterStateMachine.ChangeState(characterEnum);
    }

    public virtual void Update()
    {
        // Runs before the stage-over check so the rate counters are reset while the stage is over.
        CaclDps();
        if (GameControl.isStageOver) return;

        // Continuous effects are computed before buffs are aged and expired ones removed, and the
        // animations then reflect the pruned list.
        HandleContinuous();
        ProcessBuffTime();
        RemoveTimeoutBuff();
        HandleBuffAnimation();

        if (CharacterStateMachine != null)
        {
            CharacterStateMachine.Breathe();
        }

        // Draw order grows as the foot moves down: foot y 0.5 gives (2 - 0.5) * 100 = 150 and y -1
        // gives 300, so lower characters draw on top; above y 2 the absolute value makes it rise
        // again, so y 3 gives 100. While the battle UI is hidden both orders are 0.
        canvasTransform.sortingOrder = SingletonMono<BattleUI>.Instance.isShow
            ? Mathf.Abs((int)((2 - footPosition.transform.position.y) * 100))
            : 0;
        sortingGroup.sortingOrder = SingletonMono<BattleUI>.Instance.isShow
            ? Mathf.Abs((int)((2 - footPosition.transform.position.y) * 100))
            : 0;

        hpSlider.value = hp / maxHp;
        enerySlider.value = energy / maxEnergy;
        if (castingSlider != null)
        {
            castingSlider.gameObject.SetActive(isCasting);
            castingSlider.value = castingTimer / castingTime;
        }

        // Only hp strictly below 0 triggers death; the BoxCollider is disabled before the state
        // changes, and the request repeats on each later frame while hp stays negative.
        if (hp < 0)
        {
            GetComponent<BoxCollider>().enabled = false;
            ChangeCharacterState(CharacterEnum.Death);
            return;
        }
    }

    #region AI通用

    /// <summary>
    /// Dps and Cps are totals divided by time since the stage started, so 300 damage after 10
    /// seconds gives 30; while the stage is over the time and totals go back to 0, so the next
    /// stage starts fresh.
    /// </summary>
    private void CaclDps()
    {
        if (GameControl.isStageOver)
        {
            psTime = 0;
            demageData = 0;
            cureData = 0;
            return;
        }

        psTime += Time.deltaTime;
        Dps = (demageData / psTime);
        Cps = (cureData / psTime);
    }

    /// <summary>
    /// 站位角色施放普通攻击技能(技能判定器)
    /// </summary>
    public void CastPlacementAttackSkill()
    {
        // FreeCast performs the attack; HandleCastSkill then passes the same skill id through the
        // CastSkill buffs and the subclass's ApplyCastSkillProcessData.
        SingletonMono<SkillManager>.Instance.FreeCast((int)SkillIdEnum.PlacementAttack, this);
        HandleCastSkill((int)SkillIdEnum.PlacementAttack);


        // The int overload of Random.Range excludes its maximum, so i is 1 to 4 and one of
        // attack01 to attack04 plays.
        var i = UnityEngine.Random.Range(1, 5);
        AudioController.Instance.SoundPlay("attack0" + i, 1f);
    }

    /// <summary>
    /// 站位角色施放终极技能
    /// </summary>
    public void CastPlacementUltimateSkill()
    {
        // A silenced character skips the ultimate entirely, including the cast-skill processing.
        if (!isSilent)
        {
            SingletonMono<SkillManager>.Instance.FreeCast((int)SkillIdEnum.UltimatePlacement, this);
            HandleCastSkill((int)SkillIdEnum.UltimatePlacement);
        }
    }

    /// <summary>
    /// Starts a timed cast by resetting the timer and storing the callback; the casting slider
    /// shows progress while isCasting is true, and advancing castingTimer and invoking the callback
    /// are left to other code.
    /// </summary>
    public void StartNeedCastingSkill(float castTime, Action callback)
    {
        isCasting = true;
        castingTime = castTime;
        castingTimer = 0;
        OnCastingComplete = callback;
    }

    #endregion

    #region BUFF处理

    protected void ProcessBuffTime()
    {
        foreach (var i in buffList)
        {
            var newTime = i.GetRestTime() - Time.deltaTime;
            i.SetRestTime(newTime);
        }
    }

    //清除过时的BUFF
    protected void RemoveTimeoutBuff()
    {
        // Removal goes through a second list because removing from buffList while the foreach runs
        // over it would throw.
        List<IBuff> willRemoveBuff = new List<IBuff>();
        foreach (var i in buffList)
        {
            if (i.GetRestTime() <= 0)
                willRemoveBuff.Add(i);
        }

        foreach (var i in willRemoveBuff)
        {
            buffList.Remove(i);
        }
    }

    /// <summary>
    /// BUFF数据处理

    /// </summary>
    protected PropertyProcessorData CreatePropertyProcessData()
    {
        // A fresh snapshot each call: current hp, maxHp and isCasting, with every percentage,
        // fixed bonus and flag zeroed, so continuous buffs compute their totals from scratch every
        // frame instead of stacking on last frame's result.
        var propertyProcessData = new PropertyProcessorData
        {
            hp = hp,
            maxHp = maxHp,
            vitPercentage = 0,
            agiPercentage = 0,
            lukPercentage = 0,
            intPercentage = 0,
            strPercentage = 0,
            attackPercentage = 0,
            attackSpeedPercentage = 0,
            energyRecoveryPercentage = 0,
            magicAttackPercentage = 0,
            fleePercentage = 0,
            criticalPercentage = 0,
            attackFixValue = 0,
            magicAttackFixValue = 0,
            immediateHpPercentage = 0,
            immediateEnergy = 0,
            demageReduce = 0,
            getDemageIncrease = 0,
            isDizzy = false,
            isSilent = false,
            isCasting = isCasting,
        };

        return propertyProcessData;
    }
    
    protected void HandleContinuous()
    {
        var propertyProcessData = CreatePropertyProcessData();
        var tempBuffList = BuffFilter.GetEffectBuff(buffList, BuffType.Continuous);
        var processedData = continuousBuffProcessor.ProcessBuff(propertyProcessData, tempBuffList);
        ApplyPropertyProcessData(processedData);
    }

    protected abstract void ApplyPropertyProcessData(PropertyProcessorData data);

    #region 般数值处理

    /// <summary>
    /// Resolves one incoming hit in order: hit flash, dodge, flat increase and reduction, critical
    /// or armor reduction, reporting to the caster, then a floor of 1 and the hp loss with floating
    /// text.
    /// </summary>
    protected virtual void ApplyGetDemageProcessData(DemageProcessorData data)
    {
        //受击变色
        if (data.demage > 1 && SpriteRenderer != null)
        {
            // Finishing the previous flash before starting a new one keeps two colour tweens from
            // fighting; the sprite turns red and fades to white over one second.
            tween?.Complete();
            SpriteRenderer.color = Color.red;
            tween = SpriteRenderer.DOColor(Color.white, 1);
        }

        // Dodge applies only to normal attacks: with effecter.flee 0.2, a roll below 0.2, about
        // one hit in five, zeroes the damage, shows the dodge text and skips the rest, including
        // the hp loss.
        var checkFlee = UnityEngine.Random.Range(0f, 1f);
        var willFlee = data.effecter.flee;


        if (checkFlee < willFlee &&
            data.skillId == (int)SkillIdEnum.PlacementAttack) //闪避判定
        {
            data.demage = 0;
            ShootTextProController.CreatShootText("闪避", transform, TextAnimationType.None);

            return;
        }

        // Flat adjustment clamped at 0: damage 50 with caster getDemageIncrease 5 and effecter
        // demageReduce 10 becomes 45.
        data.demage = Mathf.Max(0, data.demage + data.caster.getDemageIncrease - data.effecter.demageReduce); //伤害增减


        var checkCritical = UnityEngine.Random.Range(0f, 1f);
        var willCritical = data.caster.critical;

        var isCrit = false;

        // A critical needs a normal attack that is not a counter and a roll below caster.critical;
        // it replaces the plain armor step below.
        if (checkCritical < willCritical &&
            data.skillId == (int)SkillIdEnum.PlacementAttack &&
            !data.isCounter) //暴击判定
        {
            isCrit = true;
            var demagePow = Mathf.Pow(data.demage, 2);
            // Effective armor is a²/(a + sunder). For example, with armor 10 and sunder 10 this is
            // 100/20 = 5, and damage 20 becomes 400/(20 + 5) = 16. When armor plus sunder is 0 the
            // effective armor is taken as 0.
            var armorPowValue = (data.effecter.armor + data.caster.sunderArmor) != 0 ? Mathf.Pow(data.effecter.armor, 2) / (data.effecter.armor + data.caster.sunderArmor) : 0;
            var originArmorDemage = (data.demage + armorPowValue) != 0 ? Mathf.Pow(data.demage, 2) / (data.demage + armorPowValue) : 0;
            var critDemage = (data.caster.criticalAddition + data.effecter.criticalHoldout) != 0 ? (float)Math.Pow(data.caster.criticalAddition, 2) /
                             (data.caster.criticalAddition + data.effecter.criticalHoldout) : 0;
            // The critical bonus criticalAddition²/(criticalAddition + criticalHoldout) is added
            // after armor: addition 20 against holdout 20 adds 400/40 = 10, and if the two sum to
            // 0 nothing is added.
            data.demage = originArmorDemage + critDemage;
        }

        // With armor 0 the effective armor is 0 and damage d becomes d²/d = d, unchanged.
        if (data.skillId == (int)SkillIdEnum.PlacementAttack && !isCrit) //普攻计算护甲
        {
            var demagePow = Mathf.Pow(data.demage, 2);
            var armorPowValue = (data.effecter.armor + data.caster.sunderArmor) != 0 ? Mathf.Pow(data.effecter.armor, 2) / (data.effecter.armor + data.caster.sunderArmor) : 0;
            var armorDemage = (data.demage + armorPowValue) != 0 ? Mathf.Pow(data.demage, 2) / (data.demage + armorPowValue) : 0;
            data.demage = armorDemage;
        }
        else if (data.skillId == (int)SkillIdEnum.UltimatePlacement && !isCrit) //魔法计算护甲
        {
            // The ultimate uses the same formula with magicArmor and sunderMagicArmor; any other
            // skill id skips armor entirely.
            var demgePow = Mathf.Pow(data.demage, 2);
            var magicArmorPowValue = (data.effecter.magicArmor + data.caster.sunderMagicArmor) != 0 ? Mathf.Pow(data.effecter.magicArmor, 2) /
                                     (data.effecter.magicArmor + data.caster.sunderMagicArmor) : 0;
            var armorDemage = (data.demage + magicArmorPowValue) != 0 ? Mathf.Pow(data.demage, 2) / (data.demage + magicArmorPowValue) : 0;
            data.demage = armorDemage;
        }
        // Damage above 1 from a non-counter hit is reported to the caster, which adds it to its
        // own damage total.
        if (data.demage > 1&&!data.isCounter)
        {
            data.caster.TakeCauseDemage(data);
        }


        // Floating text colour: red for a critical normal attack, yellow for a plain one, purple
        // for any other skill.
        var shootTextType = TextAnimationType.Yellow;
        if (data.skillId == (int)SkillIdEnum.PlacementAttack)
        {
            if (isCrit)
            {
                shootTextType = TextAnimationType.Red;
            }
            else
            {
                shootTextType = TextAnimationType.Yellow;
            }
        }
        else
        {
            shootTextType =TextAnimationType.Purple;
        }
        // Every hit that gets this far costs at least 1 hp, even if armor or reductions brought it
        // to 0; the shown number is truncated to a whole value.
        data.demage = data.demage >= 1 ? data.demage : 1;
        hp -= data.demage;

        ShootTextProController.CreatShootText("-" + ((long)data.demage).ToString(), transform, shootTextType);
    }

    protected void HandleGetDemage(DemageProcessorData data)
    {
        var tempBuffList = BuffFilter.GetEffectBuff(buffList, BuffType.GetDemage);

        var processedData = getAttackBuffProcessor.ProcessBuff(data, tempBuffList);

        ApplyGetDemageProcessData(processedData);
    }

    protected virtual void ApplyCauseDemageProcessData(DemageProcessorData data)
    {
        ApplyGetDemageProcessData(data);
    }

    /// <summary>
    /// Called on the attacker after it lands a hit; the damage joins the total that CaclDps divides
    /// by elapsed time.
    /// </summary>
    protected void HandleCauseDemage(DemageProcessorData data)
    {
        var tempBuffList = BuffFilter.GetEffectBuff(buffList, BuffType.CauseDemage);

        var processedData = causeDemageBuffProcessor.ProcessBuff(data, tempBuffList);

        demageData += data.demage;
    }

    #endregion
    #region BUFF处理

    /// <summary>
    /// A null buff adds nothing; there is no duplicate check, so adding the same kind twice gives
    /// two entries.
    /// </summary>
    protected virtual void ApplyAddBuffProcessData(BuffProcessorData data)
    {
        if (data.buff == null) return;
        var newBuff = data.buff;
        buffList.Add(newBuff);
    }

    protected void HandleAddBuff(BuffProcessorData data)
    {
        var tempBuffList = BuffFilter.GetEffectBuff(buffList, BuffType.AddBuff);
        var processData = addBuffProcessor.ProcessBuff(data, tempBuffList);
        ApplyAddBuffProcessData(processData);
    }
    #endregion
    #region 治疗

    /// <summary>
    /// Text appears only when the combined heal is at least 1.
    /// </summary>
    protected virtual void ApplyCureProcessData(CureProcessorData data)
    {
        if (data.value + maxHp * data.percentageValue >= 1)
        {
            ShootTextProController.CreatShootText("+" + ((long)(data.value + maxHp * data.percentageValue)).ToString(),
                transform, TextAnimationType.Green);
        }

        // The flat part is capped at maxHp first, then the percentage part: maxHp 200, hp 150,
        // value 30 and percentageValue 0.1 give 180, then min(180 + 20, 200) = 200.
        hp = Mathf.Min(hp + data.value, maxHp);
        hp = Mathf.Min(hp + maxHp * data.percentageValue, maxHp);
        energy += data.immediateEnergy;
    }

    protected void HandleCure(CureProcessorData data)
    {
        Debug.LogError("治疗:" + data.value + " " + data.percentageValue);
        var tempBuffList = BuffFilter.GetEffectBuff(buffList, BuffType.TakeCure);

        cureBuffProcessor.ProcessBuff(data, tempBuffList);

        ApplyCureProcessData(data);
        cureData += data.value;
    }

    #endregion

    #region 技能施放处理

    /// <summary>
    /// 由子类实现是否产生怒气减少的处理
    /// </summary>
    protected abstract void ApplyCastSkillProcessData(CastSkillProcessorData data);

    protected CastSkillProcessorData CreateCastSkillProcessData(int skillId)
    {
        var castSkillProcesData = new CastSkillProcessorData(skillId);
        return castSkillProcesData;
    }

    protected void HandleCastSkill(int skillId)
    {
        var castSkillProcessData = CreateCastSkillProcessData(skillId);

        var tempBuffList = BuffFilter.GetEffectBuff(buffList, BuffType.CastSkill);

        var processedData = castSkillBuffProcessor.ProcessBuff(castSkillProcessData, tempBuffList);

        ApplyCastSkillProcessData(processedData);
    }

    #endregion

    #region 动画处理

    protected void HandleBuffAnimation()
    {
        buffAnimationController.ProcessAnimation(this, buffList);
    }

    protected void ClearBuffAnimation()
    {
        buffAnimationController.ClearBuffAnimation();
    }

    #endregion

    #region 统一处理BUFF的事件处理通用(子类实现defg)

    public void TakeCauseDemage(DemageProcessorData demageProcessData)
    {
        HandleCauseDemage(demageProcessData);
    }

    public void TakeGetDemage(DemageProcessorData demageProcessData)
    {
        HandleGetDemage(demageProcessData);
    }

    public void TakeCure(CureProcessorData cureProcessorData)
    {
        HandleCure(cureProcessorData);
    }

    public void TakeBuff(BuffProcessorData buffProcessorData)
    {
        HandleAddBuff(buffProcessorData);
    }

    /// <summary>
    /// 获取BUFF列表(供给敌方驱散使用)
    /// </summary>
    public List<IBuff> GetBuffList()
    {
        // Returns the live list, not a copy, so a dispel that removes entries changes this
        // character's buffs directly.
        return buffList;
    }

    #endregion

    #region 驱散

    public void ClearBuffList()
    {
        buffList.Clear();
    }

    #endregion

    #endregion

    #region 通用清除的一些操作

    public void ClearControllerEffect()
    {
        ClearBuffAnimation();
    }

    #endregion

    #region 角色动画方法(走路、待机、攻击、死亡)(子类实现def)

    public virtual void Attack()
    {
    }

    public virtual void Run()
    {
    }

    /// <summary>
    /// Dying drops all buffs and their animations so none keep running on the body.
    /// </summary>
    public virtual void Death()
    {
        ClearBuffList();
        ClearBuffAnimation();
    }

    public virtual void Idle()
    {
    }

    #endregion

    public void OnMouseUp()
    {
    }

    private ShootTextProController ShootTextProController;
    /// <summary>
    /// Seconds since the stage started, reset while the stage is over; demageData and cureData are
    /// the totals divided by it.
    /// </summary>
    private float psTime;
    private float demageData;
    private float cureData;
    /// <summary>
    /// The hit-flash colour tween, kept so the next hit can finish it first.
    /// </summary>
    DG.Tweening.Tween tween;


    /// <summary>
    /// Clicking the character opens the battle UI's buff panel filled with this character's current
    /// buffs.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        SingletonMono<BattleUI>.Instance.RefreshBuffListView(GetBuffList());
        SingletonMono<BattleUI>.Instance.EnableBuffListPanel();
    }
}
