/// <summary>
/// Passes a cure value and a second value, which is 0 by default, to the target's TakeCure inside a
/// CureProcessorData.
/// </summary>
public class CureUtil
{
    public static void TakeCure(ControlBase effecter, float value, float percentageValue = 0)
    {
        effecter.TakeCure(new CureProcessorData(value, percentageValue));
    }
}
