/// <summary>
/// Describes one skill cast; ThunderChainBuff reads only skillId from it.
/// </summary>
public class CastSkillProcessorData {
    public int skillId;
    public float immediateHpPercentage;
    public float immediateEnergy;

    public CastSkillProcessorData(int skillId) {
        this.skillId = skillId;
    }
}
