/*
 * Keeps the prefab and icon lists assigned in the inspector, and tracks the units spawned for the
 * current stage. AddEnemyControl and AddPlayer put a unit into stageControlList and into its
 * side's list. The Remove methods take a unit out of its side list only, so RemoveAllUsedControl,
 * called from Release, still destroys it. Side lookups go by tag, and GetNearestAgainst uses them
 * to pick the closest opponent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UnitManager : SingletonMono<UnitManager>
{
    [Header("怪物图鉴")]
    [SerializeField] List<Sprite> atlasEnemyList;
    [Header("怪物生成预制体")]
    [SerializeField] List<ControlBase> placementEnemyList;
    [Header("玩家生成预制体")]
    [SerializeField] List<ControlBase> placementPlayerList;
    //当前关卡生成的所有控制器集合
    List<ControlBase> stageControlList = new List<ControlBase>();
    //当前战场怪物的集合
    List<ControlBase> currentEnemyControlList = new List<ControlBase>();
    //当前战场的战士集合
    List<ControlBase> currentPlayerControlList = new List<ControlBase>();

    public void Init()
    {

    }

    public void Release()
    {
        RemoveAllUsedControl();
    }

    //拿到怪物图标
    public Sprite GetEnemyAtlas(int index)
    {
        return atlasEnemyList[index];
    }

    //拿到怪物控制对象
    public ControlBase GetEnemyUnit(int index)
    {
        return placementEnemyList[index];
    }
    //拿到玩家单位对象
    public ControlBase GetPlayerUnit(int index)
    {
        return placementPlayerList[index];
    }

    /// <summary>
    /// Clears effects only on units still counted on a side, and does so before anything is
    /// destroyed. It then destroys the recorded units from the back, skipping entries that compare
    /// equal to null. The lists are emptied last.
    /// </summary>
    public void RemoveAllUsedControl()
    {
        //去除控制着的效果
        for (int i = 0; i < currentEnemyControlList.Count; i++)
        {
            currentEnemyControlList[i].ClearControllerEffect();
        }
        for (int i = 0; i < currentPlayerControlList.Count; i++)
        {
            currentPlayerControlList[i].ClearControllerEffect();
        }
        //销毁游戏对象
        for (int i = stageControlList.Count - 1; i >= 0; i--)
        {
            if (stageControlList[i] != null)
            {
                GameObject.DestroyImmediate(stageControlList[i].gameObject);
            }

        }
        stageControlList.Clear();
        currentEnemyControlList.Clear();
        currentPlayerControlList.Clear();
    }

    /// <summary>
    /// The unit stays in stageControlList and is still destroyed when the stage is cleared.
    /// </summary>
    public void RemoveEnemyControl(ControlBase controlBase)
    {
        currentEnemyControlList.Remove(controlBase);
    }

    public void AddEnemyControl(ControlBase controlBase)
    {
        stageControlList.Add(controlBase);
        currentEnemyControlList.Add(controlBase);
    }

    public void AddPlayer(ControlBase controlBase)
    {
        stageControlList.Add(controlBase);
        currentPlayerControlList.Add(controlBase);
    }

    public void RemovePlayer(ControlBase controlBase)
    {
        currentPlayerControlList.Remove(controlBase);
    }

    public bool HavePlayerControl()
    {
        return currentPlayerControlList.Count != 0;
    }

    /// <summary>
    /// Returns the live list, not a copy, so a caller's edits change the manager's tracking.
    /// </summary>
    public List<ControlBase> GetPlayerList()
    {
        return currentPlayerControlList;
    }

    /// <summary>
    /// Only the tags GamePlayer and GameEnemy are recognised; any other tag gives null.
    /// </summary>
    public List<ControlBase> GetTeamUnit(ControlBase controlBase)
    {
        if (controlBase.tag == "GamePlayer")
        {
            return currentPlayerControlList;
        }
        else if (controlBase.tag == "GameEnemy")
        {
            return currentEnemyControlList;
        }
        return null;
    }

    public List<ControlBase> GetAgainstUnit(ControlBase controlBase)
    {
        if (controlBase.tag == "GamePlayer")
        {
            return currentEnemyControlList;
        }
        else if (controlBase.tag == "GameEnemy")
        {
            return currentPlayerControlList;
        }
        return null;
    }

    /// <summary>
    /// Returns null for an unrecognised tag or when no opponents remain. It sorts a copy so the
    /// manager's list keeps its order. OrderBy is stable, so when two opponents are at equal
    /// distance, the earlier one in the list wins.
    /// </summary>
    public ControlBase GetNearestAgainst(ControlBase caster)
    {
        List<ControlBase> list = new List<ControlBase>();
        List<ControlBase> againstControllers = GetAgainstUnit(caster);
        if (againstControllers == null)
        {
            return null;
        }
        for (int i = 0; i < againstControllers.Count; i++)
        {
            var item = againstControllers[i];
            list.Add(item);
        }
        if (list.Count == 0)
        {
            return null;
        }
        //根据距离进行排序
        list = list.OrderBy(item => Vector3.Distance(caster.transform.position, item.transform.position)).ToList();
        //排序完选择第一个
        return list[0];
    }
}
