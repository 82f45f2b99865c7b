using UnityEngine;
/// <summary>
/// 治疗处理器
/// </summary>
public class CureBuffProcessor : BaseBuffProcessor<CureProcessorData>
{
}
