/*
 * Buff processor for CastSkillProcessorData that keeps the inherited chaining loop unchanged.
 */
using UnityEngine;

public class CastSkillBuffProcessor : BaseBuffProcessor<CastSkillProcessorData>
{
}
