/*
 * Serializable stage data: an index, a map type and the stage's list of waves.
 */
using System.Collections.Generic;

[System.Serializable]
public class StageInfo
{
    public int index;

    public MapType Map;
    //波数列表
    public List<WaveInfo> Waves;
}
