/*
 * Buff processor for DemageProcessorData that keeps the inherited chaining loop unchanged.
 */
using UnityEngine;

public class CauseDemageBuffProcessor: BaseBuffProcessor<DemageProcessorData>
{
}
