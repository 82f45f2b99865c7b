/// <summary>
/// Plain data holders for buff parameters, with public fields and no behaviour or validation. Each
/// one pairs a restTime with an amount, a probability, or both. Buff factories in this document
/// receive such holders through the extraData of CreateBuff and cast them to one exact class, as
/// SuckPlacementBuff, WoundPlacementBuff and ThunderChainBuff do with theirs. So each factory needs
/// an instance of the specific holder it casts to.
/// </summary>
public class AttackBurnValueObject {
    public float burnValue;
    public float restTime;
    public float prob;
}

/// <summary>
/// This is the only holder here that carries a caster and a skillId besides its amount and time.
/// </summary>
public class BurnValueObject {
    public float burnValue;
    public int skillId;
    public ControlBase caster;
    public float restTime;
}

public class CastSkillRecoverEnergyValueObject {
    public float restTime;
    public float prob;
    public float energyValue;
}

public class ContinueCureValueObject {
    public float cureValue;
    public float restTime;
}

public class CounterAttackValueObject {
    public float restTime;
    public float counterAttack;
}

public class CounterWhenGetDemageValueObject {
    public float counterValue;
    public float prob;
    public float restTime;
}

public class CureChainValueObject {
    public float cureValue;
    public float restTime;
    public float prob;
}

public class DecreaseAttackPowerValueObject {
    public float restTime;
    public float decreaseValue;
}

public class DecreaseGetDemageValueObject {
    public float decreaseGetDemageValue;
    public float restTime;
}

public class DoubleAttackValueObject {
    public float prob;
    public float restTime;
}

public class IgnoreDemageValueObject {
    public float prob;
    public float restTime;
}

public class IncreaseAttackPowerValueObject {
    public float restTime;
    public float increaseValue;
}

public class IncreaseGetDemageValueObject {
    public float increaseGetDemageValue;
    public float restTime;
}
