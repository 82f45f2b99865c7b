/*
 * Serializable per-gem record, where id -1 means no gem and CompositeLevel -1 means unset.
 */
using UnityEngine;

[System.Serializable]
public class GemstoneInfo
{
    public int id = -1;
    public string gemstoneName;

    public EquipmentLevelEnum level;

    public int count;

    public int CompositeLevel = -1;

    public int compositeLevel
    {
        get
        {
            // The first read replaces the unset -1 with the base level. Clone copies the raw
            // field, so an unset value stays -1.
            if (CompositeLevel == -1)
            {
                CompositeLevel = (int)level;
            }
            return CompositeLevel;
        }
        set
        {
            CompositeLevel = value;
        }
    }

    public GemstoneInfo Clone()
    {
        return new GemstoneInfo()
        {
            id = id,
            gemstoneName = gemstoneName,
            level = level,
            count = count,
            CompositeLevel = CompositeLevel,
        };
    }
}
