/*
 * Heals a share of max health each second while its owner stays above half health. The timer
 * advances by Time.deltaTime only while hp over maxHp exceeds 0.5. Each time the timer passes
 * hpRecoverTime, it resets and adds 0.001 per level to immediateHpPercentage. Dropping to half
 * health or below resets it. CreateBuff sets only the level.
 */
using UnityEngine;

public class No04PlacementBuff : BuffBase
{

    private float timer = 0;

    private float hpRecoverTime = 1f; // s

    public No04PlacementBuff(ControlBase controlBase = null) : base(
        controlBase,
        BuffType.Continuous,
        BuffEffectType.PositiveBuff,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    public override int GetPriority()
    {
        return 0;
    }

    public override object ProcessBuffEffect(object data)
    {

        PropertyProcessorData propertyProcessorData =
            data as PropertyProcessorData;

        if (propertyProcessorData.hp / propertyProcessorData.maxHp > .5)
        {
            timer += Time.deltaTime;
            if (timer > hpRecoverTime)
            {
                timer = 0;
                propertyProcessorData.immediateHpPercentage += 0.001f * level;
            }
        }
        else
        {
            // Progress toward the next heal is lost, not paused: after 0.8 s accumulated, a single
            // frame at or below half health restarts the count from 0.
            timer = 0;
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No04PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        // Level 2 adds 0.002 per tick, shown here as 0.2%.
        return string.Format("当血量高于50%时, 每秒回复{0}%的血量", (level * 0.1f));
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("当血量高于50%时, 每秒回复{0}%的血量", ((int)levelEnum * 0.1f));
    }

    public override int GetBuffId()
    {
        return 4;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        No04PlacementBuff no04PlacementBuff = new No04PlacementBuff(controlBase);
        no04PlacementBuff.SetBuffLevel(equipmentLevelEnum);

        return no04PlacementBuff;
    }
}
