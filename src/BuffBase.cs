/*
 * Holds the state shared by every buff: its gain or loss type, effect type, cover type, level and
 * timing. Subclasses supply the priority, the effect applied to a passed value, the animation type
 * and a factory for new instances. The constructor copies the given duration into both restTime
 * and totalTime.
 */
using UnityEngine;

public abstract class BuffBase : IBuff
{
    protected ControlBase controlBase;

    //区分增益Buff减益Buff
    private BuffType buffType;
    //指定效果的类型
    private BuffEffectType buffEffectType;
    private BuffCoverType buffCoverType;
    //剩余时间
    private float restTime;
    //Buff等级，根据Buff来源确定
    protected int level;
    //总时间
    protected float totalTime;

    /// <summary>
    /// 获取Buff优先级
    /// </summary>
    /// <returns></returns>
    public abstract int GetPriority();

    /// <summary>
    /// 直接处理Buff效果（类似加百分之多少攻击力）
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public abstract object ProcessBuffEffect(object data);

    /// <summary>
    /// 获取buff持续动画，返回一个BuffAnimation的子类型
    /// </summary>
    /// <returns></returns>
    public abstract System.Type GetAnimationType();

    /// <summary>
    /// 获取buff实例
    /// </summary>
    /// <param name="controlBase"></param>
    /// <param name="equipmentLevelEnum"></param>
    /// <param name="extraData"></param>
    /// <returns></returns>
    public abstract IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null);


    public BuffBase(ControlBase effecter, BuffType buffType, BuffEffectType buffEffectType, BuffCoverType buffCoverType, float restTime)
    {
        this.buffType = buffType;
        this.buffEffectType = buffEffectType;
        this.buffCoverType = buffCoverType;
        this.restTime = restTime;
        // Both start equal; SetRestTime later changes only restTime, so GetBuffTime keeps
        // returning the starting duration. Example: built with 10, then SetRestTime(4) leaves
        // GetRestTime at 4 and GetBuffTime at 10.
        this.totalTime = restTime;
        controlBase = effecter;
    }

    public BuffEffectType GetBuffEffectType() { return buffEffectType; }

    public BuffType GetBuffType()
    {
        return buffType;
    }

    public BuffCoverType GetBuffCoverType()
    {
        return buffCoverType;
    }
    public void SetRestTime(float time)
    {
        restTime = time;
    }

    public float GetRestTime()
    {
        return restTime;
    }

    public float GetBuffTime()
    {
        return totalTime;
    }

    /// <summary>
    /// Throws unless a subclass overrides it; the same holds for both GetBuffDescribe overloads.
    /// </summary>
    public virtual int GetBuffId()
    {
        throw new System.NotImplementedException();
    }
    public virtual string GetBuffDescribe()
    {
        throw new System.NotImplementedException();
    }
    public virtual string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        throw new System.NotImplementedException();
    }

    public void SetBuffLevel(EquipmentLevelEnum equipmentLevelEnum)
    {
        // Stores the enum's underlying integer, so the level number follows the values declared in
        // EquipmentLevelEnum.
        level = (int)equipmentLevelEnum;
    }
    public int GetBuffLevel()
    {
        return level;
    }
}
