/*
 * Serializable wave data: an index, the wave's monster list and an integer buff list.
 */
using System.Collections.Generic;

[System.Serializable]
public class WaveInfo
{
    public int index;
    //从属怪列表
    public List<MonsterInfo> Monsters;
    public List<int> buffList;
}
