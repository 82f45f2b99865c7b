/*
 * GameCopySaveDate wraps one timestamp in a class so JsonUtility can round-trip it, and
 * SkeletonKingGameCopy keeps that JSON in PlayerPrefs. GameCopyTotalReward tallies one run's
 * gains. Its constructor zeroes every counter, and each Add method raises one counter, either by
 * the given amount or by one for a whole equipment or gemstone.
 */
using System;
using UnityEngine;

[Serializable]
public class GameCopySaveDate
{
    public long saveDate;
}

public class GameCopyTotalReward
{
    public long coinGain;

    public long diamondGain;

    public long experienceGain;

    public int equipmentCount;

    public long equipmentPieceCount;

    public int gemstoneCount;

    public long gemstonePieceCount;

    public GameCopyTotalReward()
    {
        coinGain = 0;
        diamondGain = 0;
        experienceGain = 0;
        equipmentCount = 0;
        equipmentPieceCount = 0;
        gemstoneCount = 0;
        gemstonePieceCount = 0;
    }
    public void AddCoin(long data)
    {
        coinGain += data;
    }
    public void AddDiamond(long data)
    {
        diamondGain += data;
    }
    public void AddExperience(long data)
    {
        experienceGain += data;
    }
    public void AddEquipmentPiece(long data)
    {
        equipmentPieceCount += data;
    }

    public void AddEquipment()
    {
        equipmentCount++;
    }

    public void AddGemstonePiece(long data)
    {
        gemstonePieceCount += data;
    }

    public void AddGemstone()
    {
        gemstoneCount++;
    }
}
