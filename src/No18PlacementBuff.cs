/*
 * Grants a timed, stand-alone positive buff, passing 2.1 as its final base argument, that heals in
 * ticks about a second apart with no hp condition. The timer field persists between
 * ProcessBuffEffect calls and, unlike the hp-gated heal, is never cleared except after a tick.
 * No27PlacementBuff applies copies of it by requesting id 18.
 */
using UnityEngine;

public class No18PlacementBuff : BuffBase
{
    public No18PlacementBuff(ControlBase controlBase = null) : base(
        controlBase,
        BuffType.Continuous,
        BuffEffectType.PositiveBuff,
        BuffCoverType.StandAlone,
        2.1f)
    {
    }

    public override int GetPriority()
    {
        return 0;
    }

    float timer = 0;
    private float hpRecoverTime = 1;

    public override object ProcessBuffEffect(object data)
    {
        var processData = data as PropertyProcessorData;

        // Accumulates Time.deltaTime, so each per-frame call advances the timer by that frame's
        // length.
        timer += UnityEngine.Time.deltaTime;
        // Each tick needs strictly more than one second. If the buff lasts its 2.1 time, at most
        // two ticks fit before it ends.
        if (timer > hpRecoverTime)
        {
            timer = 0;
            // Adds 0.0005 per level. Level 4 adds 0.002 per tick, which level * 0.05f prints as
            // 0.2%.
            processData.immediateHpPercentage += 0.0005f * level;
        }


        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No18PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        return string.Format("每秒回复{0}%血量，持续{1}秒", level * 0.05f, GetBuffTime());
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("每秒回复{0}%血量，持续{1}秒", (int)levelEnum * 0.05f, GetBuffTime());
    }

    public override int GetBuffId()
    {
        return 18;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        // Each call creates a fresh instance, so every applied copy starts its timer at 0.
        No18PlacementBuff buff = new No18PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
