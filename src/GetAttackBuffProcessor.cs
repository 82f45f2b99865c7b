using UnityEngine;
/// <summary>
/// 收到伤害处理器
/// </summary>
public class GetAttackBuffProcessor : BaseBuffProcessor<DemageProcessorData>
{

    
}
