/*
 * Reduces incoming damage from skill Active_Id3. The reduction is 3% for each unit that
 * UserManager's GetUserLevelCheckPoint returns, capped at 99%, so the cut grows with that value
 * instead of with this buff's level. The two description methods repeat the same calculation,
 * which makes the displayed percentage follow it.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// 免疫3%普攻伤害
/// </summary>
public class No71PlacementBuff : BuffBase {
    /// <summary>
    /// GetDemage trigger with infinite duration; the stored level is never read.
    /// </summary>
    public No71PlacementBuff(ControlBase controlBase = null) : base(controlBase, global::BuffType.GetDemage, BuffEffectType.PositiveBuff, global::BuffCoverType.StandAlone, float.PositiveInfinity) {

    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {

        DemageProcessorData demageData = data as DemageProcessorData;
        // The value is read fresh on each hit, so it reflects the current checkpoint. For example,
        // a checkpoint of 5 gives 0.15.
        float checkPoint = 0.03f * Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        // The cap keeps the multiplier at 0.01 or more, so damage never reaches zero. A checkpoint
        // of 40 gives 1.2, which is capped to 0.99.
        checkPoint = Mathf.Min(checkPoint, 0.99f);
        // Hits from other skill ids pass through unchanged.
        if (demageData.skillId == (int)SkillType.Active_Id3) {
            // With a checkpoint of 5, 200 damage becomes 200 × 0.85 = 170.
            demageData.demage = demageData.demage * (1 - checkPoint);
        }

        return data;
    }

    public override Type GetAnimationType() {
        return typeof(No71PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        // The same formula as above, so the text matches the reduction actually applied.
        float checkPoint = 0.03f * Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        checkPoint = Mathf.Min(checkPoint, 0.99f);
        // The format "0.#" keeps at most one decimal, so 0.15 displays as 15.
        return $"免疫{(checkPoint * 100).ToString("0.#")}%普攻伤害";
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        // levelEnum is ignored; the result depends only on the checkpoint.
        float checkPoint = 0.03f * Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        checkPoint = Mathf.Min(checkPoint, 0.99f);
        return $"免疫{(checkPoint * 100).ToString("0.#")}%普攻伤害";
    }

    public override int GetBuffId() {
        return 71;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No71PlacementBuff buff = new No71PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
