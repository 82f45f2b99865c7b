/*
 * Derives per-world targets from one curve. CaculateExpectValue adds a linear part and a power
 * part, and at world splitNum the two sum to maxValue × (minRatio + maxRatio). With the shared
 * arguments that is 148503 at world 5000 and about 1.006 at world 1. The level, equipment and coin
 * formulas rescale that raw value.
 */
using UnityEngine;

public class GameNumericalFomularUtil
{
    public GameNumericalFomularUtil()
    {
    }

    private static float CaculateExpectValue(int worldIndex, float maxValue, float indexNum, int splitNum, float minRatio, float maxRatio)
    {
        float powSplitNum = Mathf.Pow(splitNum, indexNum);
        float indexRatio = Mathf.Pow(worldIndex, indexNum) / powSplitNum;
        return worldIndex * (maxValue * minRatio) / splitNum + indexRatio * (maxValue * maxRatio);
    }

    /// <summary>
    /// 相对计算 需要用1 - 1000世界的所有经验时间比例平均后进行计算， 先计算该波权重占比，然后再计算实际产出
    /// </summary>
    private static float CaculateOverallExpectValue(int worldIndex, float maxValue, float indexNum, int splitNum, float minRatio, float maxRatio, float totalCost)
    {
        float powSplitNum = Mathf.Pow(splitNum, indexNum);
        float indexRatio = Mathf.Pow(worldIndex, indexNum) / powSplitNum;
        // Same curve with maxValue fixed at 10000, divided by totalCost to get this world's share,
        // then scaled by the real maxValue.
        return ((worldIndex * (100 * 100 * minRatio) / splitNum + indexRatio * (100 * 100 * maxRatio)) / totalCost) * maxValue;
    }

    /// <summary>
    /// 角色期望等级
    /// </summary>
    public static int CaculateCharacterExpectLevel(int worldIndex)
    {
        return Mathf.CeilToInt(CaculateExpectValue(worldIndex, 148503, 1.5f, 5000, 0.02f, 0.98f) / 0.3f / 10);
    }

    /// <summary>
    /// 装备等级
    /// </summary>
    public static int CaculateEquipLevel(int worldIndex)
    {
        // World 1: floor(1.006 / 18) = 0, so equipment level 10. World 5000: floor(148503 / 18) =
        // 8250, giving 82510.
        return (Mathf.FloorToInt(CaculateExpectValue(worldIndex, 148503, 1.5f, 5000, 0.02f, 0.98f) / 18) + 1) * 10;
    }

    /// <summary>
    /// 经验值奖励
    /// </summary>
    public static long CaculateExperience(int worldIndex)
    {
        long configSample = 3681893113050;
        return (long)CaculateOverallExpectValue(worldIndex, configSample * 0.25f, 2f, 5000, 0.382f, 0.618f, 19855000) / 150;
    }

    /// <summary>
    /// 金币奖励
    /// </summary>
    public static long CaculateCoin(int worldIndex)
    {
        int characterCount = CaculateCharacterExpectLevel(worldIndex);
        float expectRawValue = CaculateExpectValue(worldIndex, 148503, 1.5f, 5000, 0.02f, 0.98f);
        // World 1: level 1 and a truncated raw value of 1 give (30 + 5 + 5) / 15, which the cast
        // turns into 2 coins.
        return (long)(((characterCount + 1) * 15f + (int)expectRawValue * 5f + (int)expectRawValue * 5f) / 15f);
    }
}
