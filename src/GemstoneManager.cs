using UnityEngine;

/// <summary>
/// Scene singleton that holds the gemstone config asset read by Gemstone.
/// </summary>
public class GemstoneManager : SingletonMono<GemstoneManager>
{
    public GemstoneConfig gemstoneConfig;

}
