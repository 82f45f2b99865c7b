using System;

public class No41PlacementBuff : BuffBase
{
	/// <summary>
	/// Each time property data is processed, this continuous buff adds to getDemageIncrease in
	/// proportion to the owner's remaining HP share. At level 4 and 80% HP it adds 0.8 × 100 ×
	/// 0.0005 × 4 = 0.16. The text shows level × 0.05 = 0.2, and 80 × 0.2% gives the same 16%.
	/// </summary>
	public No41PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.Continuous, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
	{
	}

	public override int GetPriority()
	{
		return 0;
	}

	public override object ProcessBuffEffect(object data)
	{
		PropertyProcessorData val = data as PropertyProcessorData;
		// The ratio reaches 1 at full HP, where the increase peaks, and 0 at empty.
		var hpRatio = val.hp / val.maxHp;
		val.getDemageIncrease += hpRatio * 100f * 0.0005f * level;
		return data;
	}

	public override Type GetAnimationType()
	{
		return typeof(No41PlacementBuffAnimation);
	}

	public override string GetBuffDescribe()
	{
		// 增加当前剩余血量百分比*{0}%的伤害
		return string.Format("增加当前剩余血量百分比*{0}%的伤害", level * 0.05f);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 增加当前剩余血量百分比*{0}%的伤害
		return string.Format("增加当前剩余血量百分比*{0}%的伤害", (int)levelEnum * 0.05f);
	}

	public override int GetBuffId()
	{
		return 0x29;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No41PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
