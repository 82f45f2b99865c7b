using System;

/// <summary>
/// What a buff does. Bit flags: PositiveBuff or Debuff combined with one effect kind.
/// </summary>
[Flags]
public enum BuffEffectType
{
    PositiveBuff = 1 << 0,
    Debuff = 1 << 1,
    Dizzy = 1 << 2,
    CounterAttack = 1 << 3,
    Invincible = 1 << 4,
    Suck = 1 << 5,
    Wound = 1 << 6,
    Silent = 1 << 7,
    ContinueCure = 1 << 8,
    Burn = 1 << 9,
    IncraseAttackPower = 1 << 10,
    DecreaseAttackPower = 1 << 11,
    DecreaseGetDemage = 1 << 12,
    AddGetDemage = 1 << 13,
    DoubleAttack = 1 << 14,
    AttackBurn = 1 << 15,
    ThunderChain = 1 << 16,
    CureChain = 1 << 17,
    RecoverEnery = 1 << 18,
    IgnoreDemage = 1 << 19,
}
