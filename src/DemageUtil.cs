/// <summary>
/// Packs the skill id, damage amount, caster, target and counter flag into a DemageProcessorData,
/// then passes it to the target's TakeGetDemage.
/// </summary>
class DemageUtil
{
    public static void TakeDemage(ControlBase effecter, ControlBase caster, float demage, int skillId, bool isCounter = false)
    {
        DemageProcessorData demageProcessorData = new DemageProcessorData(skillId, demage, caster, effecter, isCounter);
        effecter.TakeGetDemage(demageProcessorData);
    }
}
