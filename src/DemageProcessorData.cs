/// <summary>
/// A damage event that buffs edit in place. caster deals the damage and effecter receives it.
/// isCounter marks reflected hits so that No73PlacementBuff does not reflect them again.
/// </summary>
public class DemageProcessorData {
    public int skillId;
    public float demage;
    public ControlBase caster;
    public ControlBase effecter;
    public bool isCounter;
    public float immediateHpPercentaage;
    public float immediateEnergy;
    public DemageProcessorData(int skillId, float demage, ControlBase caster, ControlBase effecter, bool isCounter = false) {
        this.skillId = skillId;
        this.demage = demage;
        this.caster = caster;
        this.effecter = effecter;
        this.isCounter = isCounter;
    }
}
