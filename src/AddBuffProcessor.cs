/// <summary>
/// 增减属性Buff处理器
/// </summary>
public class AddBuffProcessor: BaseBuffProcessor<BuffProcessorData>
{
   
}
