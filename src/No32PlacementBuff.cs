/*
 * On each cast of skill id 0x19, a roll below 0.3 adds the buff level straight to the cast data's
 * immediateEnergy. The data is returned for the caller to apply. The text shows the level as flat
 * points, so level 5 grants 5 energy.
 */
using System;

public class No32PlacementBuff : BuffBase
{
	public No32PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.CastSkill, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
	{
	}

	public override int GetPriority()
	{
		return 0;
	}

	public override object ProcessBuffEffect(object data)
	{
		var val = data as CastSkillProcessorData;
		if (val.skillId == 0x19 && UnityEngine.Random.Range(0f, 1f) < 0.3f)
		{
			// This adds to any amount already on the data rather than overwriting it.
			val.immediateEnergy += level;
		}
		return data;
	}

	public override Type GetAnimationType()
	{
		return typeof(No32PlacementBuffAnimation);
	}

	public override string GetBuffDescribe()
	{
		// 当释放大招时，30%几率回复{0}点能量
		return string.Format("当释放大招时，30%几率回复{0}点能量", level);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 当释放大招时，30%几率回复{0}点能量
		return string.Format("当释放大招时，30%几率回复{0}点能量", (int)levelEnum);
	}

	public override int GetBuffId()
	{
		return 0x20;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No32PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
