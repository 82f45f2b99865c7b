/// <summary>
/// 持续时间增减
/// </summary>
public class ContinuousBuffProcessor : BaseBuffProcessor<PropertyProcessorData>
{
}
