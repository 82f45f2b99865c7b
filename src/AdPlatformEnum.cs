/// <summary>
/// Ad platform, stored in PlayerPrefs as int and read from the remote ad config.
/// </summary>
public enum AdPlatformEnum
{
    Zijie = 0,
    Mix = 1,
}
