using System;

/// <summary>
/// When incoming damage is not flagged isCounter, a roll below 0.3 raises the damage data's
/// immediateHpPercentaage by 0.001 per level. The same data object is returned, so the caller sees
/// the change. The text shows level × 0.1 as a percent, matching the effect: level 3 adds 0.003,
/// shown as 0.3%.
/// </summary>
public class No45PlacementBuff : BuffBase
{
	public No45PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.GetDemage, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
	{
	}

	public override int GetPriority()
	{
		return 0;
	}

	public override object ProcessBuffEffect(object data)
	{
		// Data must be a DemageProcessorData, or the as-cast gives null and the next field read
		// throws.
		DemageProcessorData val = data as DemageProcessorData;
		if (!val.isCounter && UnityEngine.Random.Range(0f, 1f) < 0.3f)
		{
			val.immediateHpPercentaage += 0.001f * level;
		}
		return data;
	}

	public override Type GetAnimationType()
	{
		return typeof(No45PlacementBuffAnimation);
	}

	public override string GetBuffDescribe()
	{
		// 当受到伤害时，30%几率回复{0}%血量
		return string.Format("当受到伤害时，30%几率回复{0}%血量", level * 0.1f);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 当受到伤害时，30%几率回复{0}%血量
		return string.Format("当受到伤害时，30%几率回复{0}%血量", (int)levelEnum * 0.1f);
	}

	public override int GetBuffId()
	{
		return 0x2D;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No45PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
