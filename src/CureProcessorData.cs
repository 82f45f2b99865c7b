/// <summary>
/// A heal request passed through buffs; WoundPlacementBuff lowers value but never below zero.
/// </summary>
public class CureProcessorData {
    public float value;
    public float percentageValue;
    public float immediateEnergy;
    public CureProcessorData(float value, float percentageValue){
        this.value = value;
        this.percentageValue = percentageValue;
    }
}
