/*
 * Stun debuff that also merges repeat stuns. On a property record it marks the owner dizzy and
 * cancels casting. On a buff record it absorbs an incoming buff of the same effect type by adding
 * that buff's rest time to its own. CreateBuff takes the duration as a boxed float in extraData.
 */
using UnityEngine;

public class DizzyPlacementBuff : BuffBase
{
    public DizzyPlacementBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.Continuous | BuffType.AddBuff,
        BuffEffectType.Debuff | BuffEffectType.Dizzy,
        BuffCoverType.StandAlone,
        5f
        ) { }

    public override int GetPriority()
    {
        return -2;
    }

    public override object ProcessBuffEffect(object data)
    {
        if (data is PropertyProcessorData)
        {

            // multiple control event :disable cast event
            ((PropertyProcessorData)data).isDizzy = true;
            ((PropertyProcessorData)data).isCasting = false;

        }
        else if (data is BuffProcessorData)
        {

            if (((BuffProcessorData)data).buff == null) return data;

            if (((BuffProcessorData)data)
                .buff.GetBuffEffectType() == GetBuffEffectType())
            {
                IBuff buff = ((BuffProcessorData)data).buff;
                float currentCoverRestTime = GetRestTime();
                // This stacks rather than refreshes: 2 s remaining plus an incoming 3 s stun
                // leaves 5 s. Nulling the record's buff below keeps the newcomer from also being
                // added.
                SetRestTime(buff.GetRestTime() + currentCoverRestTime);

                ((BuffProcessorData)data).buff = null;
            }

        }
        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(DizzyBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 1;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        DizzyPlacementBuff dizzyPlacementBuff = new DizzyPlacementBuff(controlBase);
        dizzyPlacementBuff.SetBuffLevel(equipmentLevelEnum);
        // The (float) cast unboxes, so extraData must be a boxed float; a boxed int such as 5
        // throws InvalidCastException.
        dizzyPlacementBuff.SetRestTime((float)extraData);
        return dizzyPlacementBuff;
    }
}
