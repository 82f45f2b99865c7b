/*
 * Holds a per-stage player count asset and spawns the player's team when the game starts.
 * StartGame clears the stored list, then creates one unit per placement info from the user
 * manager. Each unit is placed at the spawn position with the same index and kept in the list that
 * GetPlayerList returns.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;


[CreateAssetMenu(fileName = "PlayerConfig")]
public class PlayerConfig : ScriptableObject
{
    public List<int> playerCountByStage;
}

public class PlayerSpawner : SingletonMono<PlayerSpawner>
{
    public PlayerConfig playerConfig;
    public Transform playerSpawnContainer;
    /// <summary>
    /// Paired with the placement infos by index. It needs at least as many entries as there are
    /// infos, or indexing throws.
    /// </summary>
    public List<Transform> playerSpawnPositionList;
    public List<ControlBase> playerList;

    void Awake()
    {
    }

    private void OnBattleVisibleChange(bool isVisible)
    {

    }

    public void StartGame()
    {
        CreatePlayer();
    }

    public List<ControlBase> GetPlayerList()
    {
        return this.playerList;
    }

    private void CreatePlayer()
    {
        if (playerList == null)
        {
            playerList = new List<ControlBase>();
        }

        // Clearing lets repeated StartGame calls start from an empty list instead of appending to
        // old entries.
        playerList.Clear();

        List<PlacementPlayerControlInfo> placementPlayerControlInfoList = Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo();

        for (int i = 0; i < placementPlayerControlInfoList.Count; i++)
        {
            PlacementPlayerControlInfo placementPlayerControlInfo = placementPlayerControlInfoList[i];
            
            Transform spawnTransform = playerSpawnPositionList[i];
            // Create runs on the template unit for this index, which instantiates its own copy and
            // registers it with the unit manager.
            var playerControl = SingletonMono<UnitManager>.Instance.GetPlayerUnit(placementPlayerControlInfo.placementControlIndex).Create(spawnTransform, PlacementControlType.Player, placementPlayerControlInfo);
            playerList.Add(playerControl);
        }
    }
}
