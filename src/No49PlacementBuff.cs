using System;

/// <summary>
/// When incoming damage is not flagged isCounter, a roll below 0.3 applies placement buff 17 to the
/// owner. The buff comes from the PlacementBuffManager singleton at this buff's level and is
/// applied through BuffUtil.TakeBuff. No field of the damage data changes. The text reads level ×
/// 0.5, so level 2 shows 1%.
/// </summary>
public class No49PlacementBuff : BuffBase
{
	public No49PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.GetDemage, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
	{
	}

	public override int GetPriority()
	{
		return 0;
	}

	public override object ProcessBuffEffect(object data)
	{
		// The roll is drawn only for damage that is not flagged isCounter, giving about a 30%
		// chance per qualifying hit.
		if (!(data as DemageProcessorData).isCounter && UnityEngine.Random.Range(0f, 1f) < 0.3f)
		{
			var buff_id17 = Singleton<PlacementBuffManager>.Instance.GetBuff(17);
			var newBuff = buff_id17.CreateBuff(controlBase, (EquipmentLevelEnum)level, null);
			BuffUtil.TakeBuff(controlBase, newBuff);
		}
		return data;
	}

	public override Type GetAnimationType()
	{
		return typeof(No49PlacementBuffAnimation);
	}

	public override string GetBuffDescribe()
	{
		// 当受到伤害时，30%几率增加{0}%能量回复，持续2秒
		return string.Format("当受到伤害时，30%几率增加{0}%能量回复，持续2秒", level * 0.5f);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 当受到伤害时，30%几率增加{0}%能量回复，持续2秒
		return string.Format("当受到伤害时，30%几率增加{0}%能量回复，持续2秒", (int)levelEnum * 0.5f);
	}

	public override int GetBuffId()
	{
		return 0x31;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No49PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
