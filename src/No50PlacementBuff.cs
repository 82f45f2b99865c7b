using System;

/// <summary>
/// When incoming damage is not flagged isCounter, a roll below 0.3 creates placement buff 18 at
/// this buff's level and applies it to the owner with BuffUtil.TakeBuff. The damage data is
/// returned unchanged. The text uses a 0.05 step, not 0.5, so level 4 shows 0.2%.
/// </summary>
public class No50PlacementBuff : BuffBase
{
	public No50PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.GetDemage, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
	{
	}

	public override int GetPriority()
	{
		return 0;
	}

	public override object ProcessBuffEffect(object data)
	{
		if (!(data as DemageProcessorData).isCounter && UnityEngine.Random.Range(0f, 1f) < 0.3f)
		{
			var buff_id18 = Singleton<PlacementBuffManager>.Instance.GetBuff(18);
			// Owner and level pass through as they are, so a level-4 holder receives a level-4
			// buff 18 on itself.
			var newBuff = buff_id18.CreateBuff(controlBase, (EquipmentLevelEnum)level, null);
			BuffUtil.TakeBuff(controlBase, newBuff);
		}
		return data;
	}

	public override Type GetAnimationType()
	{
		return typeof(No50PlacementBuffAnimation);
	}

	public override string GetBuffDescribe()
	{
		// 当受到伤害时，30%几率回复{0}%血量，持续2秒
		return string.Format("当受到伤害时，30%几率回复{0}%血量，持续2秒", level * 0.05f);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 当受到伤害时，30%几率回复{0}%血量，持续2秒
		return string.Format("当受到伤害时，30%几率回复{0}%血量，持续2秒", (int)levelEnum * 0.05f);
	}

	public override int GetBuffId()
	{
		return 0x32;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No50PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
