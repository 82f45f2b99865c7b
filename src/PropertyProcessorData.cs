/// <summary>
/// Mutable stat bundle passed through continuous buffs, which change its fields in place. The No76
/// to No78 buffs add to energyRecoveryPercentage, getDemageIncrease and demageReduce. No75 assigns
/// the attack and magic attack percentages, and silence sets isSilent and clears isCasting.
/// </summary>
public class PropertyProcessorData{
    public float hp;
    public float maxHp;
    public float vitPercentage;
    public float agiPercentage;
    public float lukPercentage;
    public float intPercentage;
    public float strPercentage;
    public float hpPercentage;
    public float armorPercentage;
    public float sunderArmorPercentage;
    public float magicArmorPercentage;
    public float sunderMagicArmorPercentage;
    public float cureAdditionPercentage;
    public float criticalHoldOutPercentage;
    public float attackPercentage;
    public float attackFixValue;
    public float attackSpeedPercentage;
    public float energyRecoveryPercentage;
    public float magicAttackPercentage;
    public float magicAttackFixValue;
    public float fleePercentage;
    public float criticalPercentage;
    public float immediateHpPercentage;
    public float immediateEnergy;
    public float demageReduce;
    public float getDemageIncrease;
    public bool isDizzy;
    public bool isSilent;
    public bool isInvincible;
    /// <summary>
    /// SilentPlacementBuff forces this to false whatever value earlier processing set.
    /// </summary>
    public bool isCasting;
}
