using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buff id 3. It blocks incoming debuffs, clears existing debuffs, and zeroes damage, using three
/// different event data types.
/// </summary>
public class InvincibleBuff : BuffBase
{
    // type add buff make that when update there will be multiple invincible check,
    // this may bring some bugs in future
    public InvincibleBuff(ControlBase controlBase = null)
        : base(
            controlBase,
            BuffType.GetDemage | BuffType.Continuous | BuffType.AddBuff,
            BuffEffectType.PositiveBuff | BuffEffectType.Invincible,
            BuffCoverType.StandAlone,
            float.PositiveInfinity
            ) { }

    /// <summary>
    /// Priority 99 sits just below counterattack's 100. When a hit is zeroed, the order of those
    /// two decides whether a counter still happens.
    /// </summary>
    public override int GetPriority()
    {
        return 99;
    }

    public override object ProcessBuffEffect(object data)
    {

        BuffProcessorData buffProcessorData;
        PropertyProcessorData propertyProcessorData;
        DemageProcessorData demageProcessorData;


        if (data is BuffProcessorData)
        {

            buffProcessorData = (BuffProcessorData)data;

            // This line has no null check, unlike DizzyPlacementBuff. If an earlier buff has set
            // buff to null, this throws.
            BuffEffectType buffEffectType = buffProcessorData.buff.GetBuffEffectType();

            // NOTE: remove debuff
            if ((buffEffectType & BuffEffectType.Debuff) != 0)
            {
                // Any incoming buff that has the Debuff flag is discarded while this buff is
                // active.
                buffProcessorData.buff = null;
            }
            else if (buffEffectType == this.GetBuffEffectType())
            {

                // NOTE : when stand alone buff need merge, update rest time at first,
                // otherwise the coming new buff will overwrite the current buff
                IBuff buff = buffProcessorData.buff;
                float currentCoverRestTime = this.GetRestTime();

                // Unlike the stun, a repeat invincibility replaces the remaining time rather than
                // adding to it. The saved currentCoverRestTime is not used.
                SetRestTime(buff.GetRestTime());

                buffProcessorData.buff = null;
            }

        }


        if (data is PropertyProcessorData)
        {

            propertyProcessorData = (PropertyProcessorData)data;

            List<IBuff> buffList = controlBase.GetBuffList();

            for (int i = 0; i < buffList.Count; i++)
            {

                IBuff buff = buffList[i];
                if ((buff.GetBuffEffectType() & BuffEffectType.Debuff) != 0)
                {
                    // A rest time of 0 ends every debuff already on the unit, presumably when the
                    // manager next updates.
                    buff.SetRestTime(0);
                }
            }
        }

        //when invincible time need remove debuff silence and dizzy and other control skill

        if (data is DemageProcessorData)
        {
            demageProcessorData = (DemageProcessorData)data;
            // This zeroes all damage, no matter what source it comes from.
            demageProcessorData.demage = 0;
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(InvincibleBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 3;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        InvincibleBuff invincibleBuff = new InvincibleBuff(controlBase);
        invincibleBuff.SetBuffLevel(equipmentLevelEnum);
        // extraData must be a boxed float duration.
        invincibleBuff.SetRestTime((float)extraData);
        return invincibleBuff;
    }
}
