/*
 * On each cast of skill id 0x18, a roll below 0.3 creates placement buff 21 for the owner and
 * applies it at this buff's own level. The cast data is returned untouched. The shown text scales
 * as level × 0.5, so level 4 reads 2%.
 */
using System;

public class No30PlacementBuff : BuffBase
{
	public No30PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.CastSkill, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity)
	{
	}

	public override int GetPriority()
	{
		return 0;
	}

	public override object ProcessBuffEffect(object data)
	{
		// Data must be a CastSkillProcessorData, or the as-cast gives null and the field read
		// throws. Because of the short-circuit, the random draw happens only when the skill id
		// matches.
		if ((data as CastSkillProcessorData).skillId == 0x18 && UnityEngine.Random.Range(0f, 1f) < 0.3f)
		{
			var buff_id21 = Singleton<PlacementBuffManager>.Instance.GetBuff(21);
			// Casting level back to EquipmentLevelEnum passes the level through unchanged, so a
			// level-4 buff grants a level-4 buff 21.
			var newBuff = buff_id21.CreateBuff(controlBase, (EquipmentLevelEnum)level, null);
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
		// 当普通攻击时，30%几率增加{0}%洞悉，持续2秒
		return string.Format("当普通攻击时，30%几率增加{0}%洞悉，持续2秒", level * 0.5f);
	}

	public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
	{
		// 当普通攻击时，30%几率增加{0}%洞悉，持续2秒
		return string.Format("当普通攻击时，30%几率增加{0}%洞悉，持续2秒", (int)levelEnum * 0.5f);
	}

	public override int GetBuffId()
	{
		return 0x1e;
	}

	public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
	{
		var buff = new No30PlacementBuff(controlBase);
		buff.SetBuffLevel(equipmentLevelEnum);
		return buff;
	}
}
