/// <summary>
/// Values of EquipmentInfo.Version the code names; Initial marks equipment made before the
/// version code was stored (the other calculators compare with 0).
/// </summary>
public static class Version
{
    public const int Initial = 0;
}
