/*
 * Rolls equipment stats from an EquipmentData template, scaling values by a level tier of
 * ceil(level / 10): levels 1–10 give tier 1 and levels 11–20 give tier 2. Properties whose enum
 * value is 4 or less are rolled as whole numbers; values of 15 and up ignore the tier; the rest
 * are scaled floats.
 */
using System.Linq;
using UnityEngine;

public class EquipGenerateCaculatorUtil
{
    public static int CaculateBasicScore(int level, EquipmentData data)
    {
        // Expects at least one property with an enum value of 4 or less. It takes the first one
        // and truncates its minimum to an int; for example, a minimum of 12 at level 25 gives 12 ×
        // 3 = 36, and level 0 gives 0.
        int minValue = (int)data.propertiesV2.Where(item => (int)item.panelPropertyEnum <= 4).FirstOrDefault().propertyMinValue;
        int levelGear = Mathf.CeilToInt(level / 10.0f);
        return minValue * levelGear;
    }

    //根据装备等级与装备类型，算出新增属性的数

    public static EquipProperty CaculateNewEquipProperties(int level, EquipmentData data, PanelPropertyEnum panelPropertyEnum)
    {
        var curProperty = data.propertiesV2.Where(item => item.panelPropertyEnum == panelPropertyEnum).FirstOrDefault();
        //一个错误，防止出问题
        if (curProperty == null)
        {
            Debug.LogError("这个Log不可能输出");
            throw new System.Exception("CaculateNewEquipProperties出问题！");
        }


        int levelGear = Mathf.CeilToInt(level / 10.0f);
        EquipProperty resultProperty = new EquipProperty();

        resultProperty.rareLevel = curProperty.rareLevel;        //稀有度就沿用之前的
        resultProperty.panelPropertyEnum = curProperty.panelPropertyEnum;

        //获取属性                  这里不要被变量名迷惑，血量这些就沿用的默认任命的值
        float minValue = 0f;
        float maxValue = 0f;
        switch ((int)resultProperty.panelPropertyEnum)
        {
            case <= 4:
                {//默认值*等级阶数
                    minValue = curProperty.propertyMinValue * levelGear;
                    maxValue = curProperty.propertyMaxValue * levelGear;

                    // The int overload of Random.Range excludes its maximum. For example, min 5
                    // and max 8 at level 15 become 10 and 16, so the roll lands between 10 and 15.
                    resultProperty.propertyValue = UnityEngine.Random.Range((int)minValue, (int)maxValue);
                }
                break;
            case >= 15:
                {
                    //前两个值是默认值
                    minValue = curProperty.propertyMinValue;
                    maxValue = curProperty.propertyMaxValue;

                    // The float overload can return either end of the range.
                    resultProperty.propertyValue = UnityEngine.Random.Range(minValue, maxValue);
                }
                break;
            default:
                {
                    //默认值*等级阶数
                    minValue = curProperty.propertyMinValue * levelGear;
                    maxValue = curProperty.propertyMaxValue * levelGear;

                    resultProperty.propertyValue = UnityEngine.Random.Range(minValue, maxValue);
                }
                break;
        }
        // Stores the bounds actually used, scaled or not, so the result carries its own range.
        resultProperty.propertyMinValue = minValue;
        resultProperty.propertyMaxValue = maxValue;

        return resultProperty;
    }
}
