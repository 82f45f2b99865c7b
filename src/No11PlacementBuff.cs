/*
 * Heals the owner in ticks about a second apart while the hp ratio is below half, as a permanent,
 * stand-alone positive buff. The timer field carries state between ProcessBuffEffect calls: it
 * accumulates frame time while hp is low and is cleared whenever hp is not. Dropping out of the
 * low state and re-entering it therefore restarts the full wait.
 */
using UnityEngine;

public class No11PlacementBuff : BuffBase
{
    public No11PlacementBuff(ControlBase controlBase = null) : base(
        controlBase,
        BuffType.Continuous,
        BuffEffectType.PositiveBuff,
        BuffCoverType.StandAlone,
        float.PositiveInfinity)
    {
    }

    float timer = 0;
    float hpRecoverTime = 1f;

    public override int GetPriority()
    {
        return 0;
    }

    public override object ProcessBuffEffect(object data)
    {
        var processData = data as PropertyProcessorData;
        if (processData.hp / processData.maxHp < 0.5f)
        {
            // Adds Time.deltaTime, so each per-frame call advances the timer by that frame's
            // duration.
            timer += UnityEngine.Time.deltaTime;
            // The comparison is strictly greater than one second. Resetting to 0 discards any
            // overshoot, so ticks land slightly more than a second apart.
            if (timer > hpRecoverTime)
            {
                timer = 0;
                // Adds 0.001 per level. Level 2 adds 0.002 each tick, which the description prints
                // as 0.2%.
                processData.immediateHpPercentage += 0.001f * level;
            }
        }
        else
        {
            // Clearing the timer here means partial progress is never carried into a later low-hp
            // stretch.
            timer = 0;
        }


        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No11PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        return string.Format("当血量低于50%时, 每秒回复{0}%的血量", level * 0.1f);
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("当血量低于50%时, 每秒回复{0}%的血量", (int)levelEnum * 0.1f);
    }

    public override int GetBuffId()
    {
        return 11;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        No11PlacementBuff buff = new No11PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
