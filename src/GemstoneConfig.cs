/*
 * Editor-creatable asset listing gemstone static data. Gemstones look entries up by id, and
 * describe is a format string.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "GemstoneConfig", menuName = "GemstoneConfig")]
public class GemstoneConfig : ScriptableObject
{
    public List<GemstoneData> gemstoneDatas;
}
    
[System.Serializable]
public class GemstoneData
{
    public int id;
    
    public string name;

    public string gemstoneTexture;

    public GemstoneEnum gemstoneEnum;

    public float valuePerLevel;

    [Multiline] 
    public string describe;
}
