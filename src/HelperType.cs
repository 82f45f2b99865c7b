/// <summary>
/// Which screen's help page HelperDialog shows.
/// </summary>
public enum HelperType
{
    Battle,
    Character,
    Map,
    Package,
    BuildEquip,
}
