using System;

public class No43PlacementBuff : BuffBase
{
	/// <summary>
	/// Each time property data is processed, this continuous buff adds to getDemageIncrease in
	/// proportion to the owner's missing HP share. At level 2 and 25% HP it adds 0.75 × 100 ×
	/// 0.0005 × 2 = 0.075. The text shows level × 0.05 per lost percent.
	/// </summary>
	public No43PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.Continuous, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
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
		// At full HP the missing share is 0, so nothing is added, and the bonus peaks as HP nears
		// zero.
		val.getDemageIncrease += (1f - hpRatio) * 100f * 0.0005f * level;
		return data;
	}

	public override Type GetAnimationType()
	{
		return typeof(No43PlacementBuffAnimation);
	}

	public override string GetBuffDescribe()
	{
		// 增加当前损失血量百分比*{0}%的伤害
		return string.Format("增加当前损失血量百分比*{0}%的伤害", level * 0.05f);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 增加当前损失血量百分比*{0}%的伤害
		return string.Format("增加当前损失血量百分比*{0}%的伤害", (int)levelEnum * 0.05f);
	}

	public override int GetBuffId()
	{
		return 0x2B;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No43PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
