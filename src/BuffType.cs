using System;

/// <summary>
/// The events a buff reacts to. Bit flags: BuffFilter matches any shared bit.
/// </summary>
[Flags]
public enum BuffType
{
    Continuous = 1,
    AddBuff = 2,
    GetDemage = 4,
    CauseDemage = 8,
    TakeCure = 16,
    CastSkill = 32,
}
