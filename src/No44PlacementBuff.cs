using System;

/// <summary>
/// When incoming damage carries skill PlacementAttack, is not flagged isCounter and passes a roll
/// below 0.3, this buff deals level × 1% of that damage through DemageUtil.TakeDemage. The new hit
/// is tagged PlacementAttack with a final true argument. The damage data itself is returned
/// unchanged.
/// </summary>
public class No44PlacementBuff : BuffBase
{
	public No44PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.GetDemage, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
	{
	}

	public override int GetPriority()
	{
		return 0;
	}

	public override object ProcessBuffEffect(object data)
	{
		DemageProcessorData val = data as DemageProcessorData;
		// Damage flagged isCounter never triggers this buff, and the random draw happens only
		// after both earlier checks pass.
		if (val.skillId == (int)SkillIdEnum.PlacementAttack && !val.isCounter && UnityEngine.Random.Range(0f, 1f) < 0.3f)
		{
			var demage = val.demage;
			var caster = val.caster;
			var effecter = val.effecter;
			// Level 3 against 200 damage gives 3 × 0.01 × 200 = 6.
			var reflectDemage = level * 0.01f * demage;
			// The caster and effecter from the incoming data are passed on in the same order.
			DemageUtil.TakeDemage(caster, effecter, reflectDemage, (int)SkillIdEnum.PlacementAttack, true);
		}
		return data;
	}

	public override Type GetAnimationType()
	{
		return typeof(No44PlacementBuffAnimation);
	}

	public override string GetBuffDescribe()
	{
		// 当受到普攻伤害时，30%几率，反弹{0}%伤害
		return string.Format("当受到普攻伤害时，30%几率，反弹{0}%伤害", level);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 当受到普攻伤害时，30%几率，反弹{0}%伤害
		return string.Format("当受到普攻伤害时，30%几率，反弹{0}%伤害", (int)levelEnum);
	}

	public override int GetBuffId()
	{
		return 0x2C;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No44PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
