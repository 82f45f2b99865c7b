/// <summary>
/// Ad network whose slot ids AdvertisementConst returns.
/// </summary>
public enum AdvertisementEnum
{
    Zijie = 0,
    TengXun = 1,
}
