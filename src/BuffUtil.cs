/// <summary>
/// Wraps a buff in a BuffProcessorData and hands it to the target's TakeBuff.
/// </summary>
public class BuffUtil
{
    public static void TakeBuff(ControlBase effecter, IBuff buff)
    {
        effecter.TakeBuff(new BuffProcessorData(buff));
    }
}
