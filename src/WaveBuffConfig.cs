/*
 * Serializable wrapper around a single list of integers named buffList.
 */
using System.Collections.Generic;

[System.Serializable]
public class WaveBuffConfig
{
    public List<int> buffList;
}
