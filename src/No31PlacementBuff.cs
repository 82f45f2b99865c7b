/*
 * On each cast of skill id 0x19, a roll below 0.3 raises the cast data's immediateHpPercentage by
 * 0.001 per level. The same data object is returned, so the caller sees the change. The text shows
 * level × 0.1 as a percent, which agrees with the effect: level 3 adds 0.003, shown as 0.3%.
 */
using System;

public class No31PlacementBuff : BuffBase
{
	public No31PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.CastSkill, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
	{
	}

	public override int GetPriority()
	{
		return 0;
	}

	public override object ProcessBuffEffect(object data)
	{
		// Any other data type makes this null, and the next line then throws, so callers must pass
		// CastSkillProcessorData.
		CastSkillProcessorData castSkillProcessorData = data as CastSkillProcessorData;
		if (castSkillProcessorData.skillId == 0x19 && UnityEngine.Random.Range(0f, 1f) < 0.3f)
		{
			castSkillProcessorData.immediateHpPercentage += 0.001f * level;
		}
		return data;
	}

	public override Type GetAnimationType()
	{
		return typeof(No31PlacementBuffAnimation);
	}

	public override string GetBuffDescribe()
	{
		// 当释放技能时，30%几率回复{0}%血量
		return string.Format("当释放技能时，30%几率回复{0}%血量", level * 0.1f);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 当释放技能时，30%几率回复{0}%血量
		return string.Format("当释放技能时，30%几率回复{0}%血量", (int)levelEnum * 0.1f);
	}

	public override int GetBuffId()
	{
		return 0x1f;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No31PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
