/*
 * On each cast of skill id 0x19, a roll below 0.3 applies placement buff 16 to the owner. It first
 * gets buff 16 from the PlacementBuffManager singleton, then creates an instance at this buff's
 * level and hands it to BuffUtil.TakeBuff. The cast data goes back untouched. The text reads level
 * × 0.5, so level 6 shows 3%.
 */
using System;

public class No34PlacementBuff : BuffBase
{
	public No34PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.CastSkill, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
	{
	}

	public override int GetPriority()
	{
		return 0;
	}

	public override object ProcessBuffEffect(object data)
	{
		// The as-cast requires CastSkillProcessorData, and the roll is drawn only after the skill
		// id matches.
		if ((data as CastSkillProcessorData).skillId == 0x19 && UnityEngine.Random.Range(0f, 1f) < 0.3f)
		{
			var buff_id16 = Singleton<PlacementBuffManager>.Instance.GetBuff(16);
			var newBuff = buff_id16.CreateBuff(controlBase, (EquipmentLevelEnum)level, null);
			BuffUtil.TakeBuff(controlBase, newBuff);
		}
		return data;
	}

	public override Type GetAnimationType()
	{
		return typeof(NoneBuffAnimation);
	}

	public override string GetBuffDescribe()
	{
		// 当释放大招时，30%几率增加{0}%攻速，持续2秒
		return string.Format("当释放大招时，30%几率增加{0}%攻速，持续2秒", level * 0.5f);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 当释放大招时，30%几率增加{0}%攻速，持续2秒
		return string.Format("当释放大招时，30%几率增加{0}%攻速，持续2秒", (int)levelEnum * 0.5f);
	}

	public override int GetBuffId()
	{
		return 0x22;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No34PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
