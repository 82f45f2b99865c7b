using System;

/// <summary>
/// Each time property data is processed, this continuous buff adds to demageReduce in proportion to
/// the owner's remaining HP share. At level 5 it adds 1 × 100 × 0.0004 × 5 = 0.2 at full HP and 0.1
/// at half HP. The text shows level × 0.04, the percent gained per percent of remaining HP.
/// </summary>
public class No40PlacementBuff : BuffBase
{
	public No40PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.Continuous, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
	{
	}

	public override int GetPriority()
	{
		return 0;
	}

	public override object ProcessBuffEffect(object data)
	{
		PropertyProcessorData val = data as PropertyProcessorData;
		// While hp stays within 0..maxHp, this ratio runs from 0 when empty to 1 when full, so the
		// bonus shrinks as the owner loses HP.
		var hpRatio = val.hp / val.maxHp;
		// Adding rather than assigning keeps whatever reduction is already on the data.
		val.demageReduce += hpRatio * 100f * 0.0004f * level;
		return data;
	}

	public override Type GetAnimationType()
	{
		return typeof(No40PlacementBuffAnimation);
	}

	public override string GetBuffDescribe()
	{
		// 减少当前剩余血量百分比*{0}%的伤害
		return string.Format("减少当前剩余血量百分比*{0}%的伤害", level * 0.04f);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 减少当前剩余血量百分比*{0}%的伤害
		return string.Format("减少当前剩余血量百分比*{0}%的伤害", (int)levelEnum * 0.04f);
	}

	public override int GetBuffId()
	{
		return 0x28;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No40PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
