using System;

public class No42PlacementBuff : BuffBase
{
	/// <summary>
	/// Each time property data is processed, this continuous buff adds to demageReduce in
	/// proportion to the share of HP the owner has lost. At level 5 and 30% HP it adds 0.7 × 100 ×
	/// 0.0004 × 5 = 0.14. The text shows level × 0.04 per lost percent.
	/// </summary>
	public No42PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.Continuous, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
	{
	}

	public override int GetPriority()
	{
		return 0;
	}

	public override object ProcessBuffEffect(object data)
	{
		PropertyProcessorData val = data as PropertyProcessorData;
		var hpRatio = val.hp / val.maxHp;
		// 1 − hpRatio is the missing share, so at full HP this adds nothing and the bonus grows as
		// HP falls.
		val.demageReduce += (1f - hpRatio) * 100f * 0.0004f * level;
		return data;
	}

	public override Type GetAnimationType()
	{
		return typeof(No42PlacementBuffAnimation);
	}

	public override string GetBuffDescribe()
	{
		// 减少当前损失血量百分比*{0}%的伤害
		return string.Format("减少当前损失血量百分比*{0}%的伤害", level * 0.04f);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 减少当前损失血量百分比*{0}%的伤害
		return string.Format("减少当前损失血量百分比*{0}%的伤害", (int)levelEnum * 0.04f);
	}

	public override int GetBuffId()
	{
		return 0x2A;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No42PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
