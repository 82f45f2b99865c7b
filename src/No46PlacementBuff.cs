using System;

/// <summary>
/// When incoming damage is not flagged isCounter, a roll below 0.3 adds the buff level as flat
/// energy to the damage data's immediateEnergy. The same data object is returned for the caller.
/// The text shows the level directly, so level 5 grants 5 points.
/// </summary>
public class No46PlacementBuff : BuffBase
{
	public No46PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.GetDemage, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
	{
	}

	public override int GetPriority()
	{
		return 0;
	}

	public override object ProcessBuffEffect(object data)
	{
		DemageProcessorData val = data as DemageProcessorData;
		if (!val.isCounter && UnityEngine.Random.Range(0f, 1f) < 0.3f)
		{
			// This adds to any energy already on the data instead of replacing it.
			val.immediateEnergy += level;
		}
		return data;
	}

	public override Type GetAnimationType()
	{
		return typeof(No46PlacementBuffAnimation);
	}

	public override string GetBuffDescribe()
	{
		// 当受到伤害时，30%几率回复{0}点能量
		return string.Format("当受到伤害时，30%几率回复{0}点能量", level);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 当受到伤害时，30%几率回复{0}点能量
		return string.Format("当受到伤害时，30%几率回复{0}点能量", (int)levelEnum);
	}

	public override int GetBuffId()
	{
		return 0x2E;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No46PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
