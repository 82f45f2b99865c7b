/*
 * Keeps per-quality auto-decompose switches for equipment and gemstones and converts lists of
 * items into piece currency. Init loads six flags for each kind from PlayerPrefs, indexed from
 * White at 0 to Red at 5, and must run before either auto check, because the lists are null until
 * then. The checks read these lists, not PlayerPrefs. The decompose methods sum each item's piece
 * value, add the total to the user's balance in one write and empty the caller's list.
 */
using System.Collections.Generic;
using UnityEngine;

public class DecompositionSetting : Singleton<DecompositionSetting>
{
    public List<int> EquipmentDecomposeList;
    public List<int> GemstonDecomposeList;

    public void Init()
    {
        EquipmentDecomposeList = new List<int>();
        // Indices 0 to 5 match the six quality cases in the auto checks. A missing key is written
        // as 0, so a new switch starts off and the list always holds six entries.
        for (int i = 0; i <= 5; i++)
        {
            if (PlayerPrefs.HasKey($"EquipmentDecompose{i}"))
            {
                int value = PlayerPrefs.GetInt($"EquipmentDecompose{i}");
                EquipmentDecomposeList.Add(value);
            }
            else
            {
                PlayerPrefs.SetInt($"EquipmentDecompose{i}", 0);
                EquipmentDecomposeList.Add(0);
            }
        }

        GemstonDecomposeList = new List<int>();
        for (int i = 0; i <= 5; i++)
        {
            if (PlayerPrefs.HasKey($"GemstoneDecompose{i}"))
            {
                int value = PlayerPrefs.GetInt($"GemstoneDecompose{i}");
                GemstonDecomposeList.Add(value);
            }
            else
            {
                PlayerPrefs.SetInt($"GemstoneDecompose{i}", 0);
                GemstonDecomposeList.Add(0);
            }
        }

    }

    /// <summary>
    /// Wraps the record in a temporary Equipment to read its quality. Only a stored value of
    /// exactly 1 turns auto-decompose on, and a quality outside the six cases returns false.
    /// </summary>
    public bool AutoDecomposeEquipment(EquipmentInfo equipmentInfo)
    {
        bool isOn = false;
        Equipment equipment = new Equipment();
        equipment.SetEquipmentInfo(equipmentInfo);
        switch (equipment.GetEquipmentLevelEnum())
        {
            case EquipmentLevelEnum.White:
                isOn = EquipmentDecomposeList[0] == 1 ? true : false;
                break;
            case EquipmentLevelEnum.Green:
                isOn = EquipmentDecomposeList[1] == 1 ? true : false;
                break;
            case EquipmentLevelEnum.Blue:
                isOn = EquipmentDecomposeList[2] == 1 ? true : false;
                break;
            case EquipmentLevelEnum.Purple:
                isOn = EquipmentDecomposeList[3] == 1 ? true : false;
                break;
            case EquipmentLevelEnum.Orange:
                isOn = EquipmentDecomposeList[4] == 1 ? true : false;
                break;
            case EquipmentLevelEnum.Red:
                isOn = EquipmentDecomposeList[5] == 1 ? true : false;
                break;
        }
        return isOn;
    }

    /// <summary>
    /// Adds up the shard value of every listed item, credits it in one update, and empties the
    /// caller's list. The daily mission counts only when the list held equipment.
    /// </summary>
    public void DecomposeEquipmentPrice(List<EquipmentInfo> equipmentInfos)
    {
        long sumPrice = 0;
        // The balance is read once before summing, so an empty list writes back the same balance.
        long equipPiece = Singleton<UserManager>.Instance.GetEquipmentPiece();
        for (int i = 0; i < equipmentInfos.Count; i++)
        {
            Equipment equipment = new Equipment();
            equipment.SetEquipmentInfo(equipmentInfos[i]);
            // The sum is a long. For example, two items worth 5 and 12 pieces raise a balance of
            // 100 to 117.
            sumPrice += equipment.GetDecomposePrice().equipPieces;
        }
        equipPiece += sumPrice;
        if (equipmentInfos.Count > 0)
        {
            Singleton<DailyMissionManager>.Instance.MarkDailyMission(DailyMissionEnum.DecomposeEquip);
        }
        equipmentInfos.Clear();
        Singleton<UserManager>.Instance.SetEquipmentPiece(equipPiece);
    }

    /// <summary>
    /// Follows the same flow as the equipment version but credits gemstone pieces and marks no
    /// daily mission. The caller's list is emptied here too.
    /// </summary>
    public void DecomposeGemstone(List<GemstoneInfo> gemstoneInfos)
    {
        long sumPrice = 0;
        long gemstonePiece = Singleton<UserManager>.Instance.GetGemstonePiece();
        for (int i = 0; i < gemstoneInfos.Count; i++)
        {
            Gemstone gemstone = new Gemstone();
            gemstone.SetGemstoneInfo(gemstoneInfos[i]);
            sumPrice += gemstone.GetDecomposePrice().gemstonePieces;
        }
        gemstonePiece += sumPrice;
        gemstoneInfos.Clear();
        Singleton<UserManager>.Instance.SetGemstonePiece(gemstonePiece);
    }

    /// <summary>
    /// Gemstone quality uses the same EquipmentLevelEnum and the same index mapping as equipment,
    /// but reads the gemstone switches.
    /// </summary>
    public bool AutoDecomposeGemstone(GemstoneInfo gemstoneInfo)
    {
        bool isOn = false;
        Gemstone gemstone = new Gemstone();
        gemstone.SetGemstoneInfo(gemstoneInfo);
        switch (gemstone.GetGemstoneLevelEnum())
        {
            case EquipmentLevelEnum.White:
                isOn = GemstonDecomposeList[0] == 1 ? true : false;
                break;
            case EquipmentLevelEnum.Green:
                isOn = GemstonDecomposeList[1] == 1 ? true : false;
                break;
            case EquipmentLevelEnum.Blue:
                isOn = GemstonDecomposeList[2] == 1 ? true : false;
                break;
            case EquipmentLevelEnum.Purple:
                isOn = GemstonDecomposeList[3] == 1 ? true : false;
                break;
            case EquipmentLevelEnum.Orange:
                isOn = GemstonDecomposeList[4] == 1 ? true : false;
                break;
            case EquipmentLevelEnum.Red:
                isOn = GemstonDecomposeList[5] == 1 ? true : false;
                break;
        }
        return isOn;
    }
}
