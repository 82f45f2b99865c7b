/*
 * Holds one instance of each of seven dungeon modes, keyed by GameCopyEnum, along with a display
 * name for each, and routes stage lifecycle calls to whichever mode is current. Init must run
 * first: it builds both dictionaries once and selects Normal. Methods that forward to the current
 * copy log an error and return a default when none is set. Methods that take an enum index
 * gameCopyDic directly. The Experience and Gemstone copies call back into this manager to switch
 * to Normal and raise OnSpecialGameCopyEndOrFail when a run finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameCopyManager : SingletonMono<GameCopyManager>
{
    /// <summary>
    /// Raised by the Experience and Gemstone copies right after they switch back to Normal, on both
    /// the end and the failure of a run.
    /// </summary>
    public Action OnSpecialGameCopyEndOrFail;

    public NormalGameCopyConfig normalGameCopyConfig;
    public CoinGameCopyConfig coinGameCopyConfig;
    public DiamondGameCopyConfig diamondGameCopyConfig;
    /// <summary>
    /// The Experience and Gemstone copies read their enemy groups and models from their matching
    /// config field here.
    /// </summary>
    public ExperienceGameCopyConfig experienceGameCopyConfig;
    public EquipmentGameCopyConfig equipmentGameCopyConfig;
    public GemstoneGameCopyConfig gemstoneGameCopyConfig;
    public SkeletonKingGameCopyConfig skeletonKingGameCopyConfig;
    

    private Dictionary<GameCopyEnum, IGameCopy> gameCopyDic;
    /// <summary>
    /// currentEnum and currentGameCopy are set together, only in ChangeGameCopy.
    /// </summary>
    private GameCopyEnum currentEnum;
    private IGameCopy currentGameCopy;
    private Dictionary<GameCopyEnum, string> gameCopyNameDic = new Dictionary<GameCopyEnum, string>();

    public void Init()
    {
        // This guard keeps repeated Init calls from adding the same keys twice, which
        // Dictionary.Add would reject with an exception. Each copy's constructor, and with it the
        // daily refill check, runs once here.
        if (gameCopyDic == null)
        {
            gameCopyDic = new Dictionary<GameCopyEnum, IGameCopy>();
            gameCopyDic.Add(GameCopyEnum.Normal, new NormalGameCopy());
            gameCopyNameDic.Add(GameCopyEnum.Normal, "世界主线");
            
            gameCopyDic.Add(GameCopyEnum.Coin, new CoinGameCopy());
            gameCopyNameDic.Add(GameCopyEnum.Coin, "金币副本");
            
            gameCopyDic.Add(GameCopyEnum.Diamond, new DiamondGameCopy());
            gameCopyNameDic.Add(GameCopyEnum.Diamond, "钻石副本");
            
            gameCopyDic.Add(GameCopyEnum.Experience, new ExperienceGameCopy());
            gameCopyNameDic.Add(GameCopyEnum.Experience, "经验副本");
            
            gameCopyDic.Add(GameCopyEnum.Equipment, new EquipmentGameCopy());
            gameCopyNameDic.Add(GameCopyEnum.Equipment, "装备副本");
            
            gameCopyDic.Add(GameCopyEnum.Gemstone, new GemstoneGameCopy());
            gameCopyNameDic.Add(GameCopyEnum.Gemstone, "宝石副本");
            
            gameCopyDic.Add(GameCopyEnum.SkeletonKing, new SkeletonKingGameCopy());
            gameCopyNameDic.Add(GameCopyEnum.SkeletonKing, "骷髅王");
        }

        // Every Init call, first or repeated, leaves Normal as the current copy.
        ChangeGameCopy(GameCopyEnum.Normal);
    }

    public void Release()
    {
    }

    //关卡对象生成
    public StageInfo GenerateStageInfo(int level)
    {
        // currentGameCopy is null only before Init, because ChangeGameCopy always assigns an
        // instance built there.
        if (currentGameCopy == null)
        {
            Debug.LogError("GenerateStageInfo Error Current StageInfo is NULL!!");
            return null;
        }

        return currentGameCopy.GenerateStageInfo(level);
    }

    //关卡类型怪物刷新方式
    public void CreateStageEnemy()
    {
        if (currentGameCopy == null)
        {
            Debug.LogError("CreateStageEnemy Error Current StageInfo is NULL!!");
            return;
        }

        currentGameCopy.CreateStageEnemy();
    }

    public void StageEnd()
    {
        if (currentGameCopy == null)
        {
            Debug.LogError("StageEnd Error Current StageInfo is NULL!!");
            return;
        }

        currentGameCopy.StageEnd();
    }

    public void StageFail()
    {
        if (currentGameCopy == null)
        {
            Debug.LogError("StageFail Error Current StageInfo is NULL!!");
            return;
        }

        currentGameCopy.StageFail();
    }

    public void MakeStageEndDecision()
    {
        if (currentGameCopy == null)
        {
            Debug.LogError("MakeStageEndDecision Error Current StageInfo is NULL!!");
            return;
        }

        currentGameCopy.MakeStageEndDecision();
    }

    public void MakeStageFailDecision()
    {
        if (currentGameCopy == null)
        {
            Debug.LogError("MakeStageFailDecision Error Current StageInfo is NULL!!");
            return;
        }

        currentGameCopy.MakeStageFailDecision();
    }

    public bool UserChangeGameCopy()
    {
        if (currentGameCopy == null)
        {
            Debug.LogError("UserChangeGameCopy Error Current StageInfo is NULL!!");
            return false;
        }

        return currentGameCopy.OnUserChangeGameCopy();
    }

    public void GenerateReward(int stage, int wave)
    {
        if (currentGameCopy == null)
        {
            Debug.LogError("UserChangeGameCopy Error Current StageInfo is NULL!!");
            return;
        }

        currentGameCopy.GenerateReward(stage, wave);
    }

    public void GenerateOfflineReward(int stage, int wave, int count)
    {
        // Offline rewards always go to the normal mode, whatever copy is current. autoSave is
        // false for every roll but the last; for example, count 3 gives false, false, true. A
        // count of 0 grants nothing but still saves the user.
        for (int i = 0; i < count; i++)
        {
            if (i == count - 1)
            {
                gameCopyDic[GameCopyEnum.Normal].GenerateReward(stage, wave);
            }
            else
            {
                gameCopyDic[GameCopyEnum.Normal].GenerateReward(stage, wave, false);
            }
        }

        Singleton<UserManager>.Instance.Save();
    }

    public string GetGameCopyTexture(GameCopyEnum gameCopyEnum)
    {
        return gameCopyDic[gameCopyEnum].GetGameCopyTexture();
    }

    public void ChangeGameCopy(GameCopyEnum gameCopyEnum)
    {
        // Entering any mode other than Normal marks the PassGameCopy daily mission at selection,
        // before the run is played. Switching back to Normal marks nothing.
        if (gameCopyEnum != GameCopyEnum.Normal)
        {
            Singleton<DailyMissionManager>.Instance.MarkDailyMission(DailyMissionEnum.PassGameCopy);
        }

        currentEnum = gameCopyEnum;
        // An enum value that Init did not register throws KeyNotFoundException here.
        currentGameCopy = gameCopyDic[gameCopyEnum];
    }

    public GameCopyEnum GetCurrentGameCopyEnum()
    {
        return currentEnum;
    }

    public string GetGameCopyNameStr(GameCopyEnum gameCopyEnum)
    {
        return gameCopyNameDic[gameCopyEnum];
    }

    /// <summary>
    /// Rest counts and tickets are addressed by enum rather than by the current copy, so they can
    /// be read or changed while another mode is active.
    /// </summary>
    public int GetRestCount(GameCopyEnum gameCopyEnum)
    {
        return gameCopyDic[gameCopyEnum].GetRestCount();
    }

    public void WaveClear()
    {
        if (currentGameCopy == null)
        {
            Debug.LogError("WaveClear Error Current StageInfo is NULL!!");
            return;
        }

        currentGameCopy.WaveClear();
    }

    public string GetDescribeStr()
    {
        if (currentGameCopy == null)
        {
            Debug.LogError("GetDescribeStr Error Current StageInfo is NULL!!");
            // Fallback title used when no copy is current.
            return "英雄大冒险";
        }


        return currentGameCopy.GetGameCopyWaveDescribe();
    }

    /// <summary>
    /// The result can be null from this guard or from the current copy itself; Experience and
    /// Gemstone return null before their first successful GenerateStageInfo.
    /// </summary>
    public GameCopyTotalReward GetTotalGameCopyReward()
    {
        if (currentGameCopy == null)
        {
            Debug.LogError("GetTotalGameCopyReward Error Current StageInfo is NULL!!");
            return null;
        }

        return currentGameCopy.GetTotalReward();
    }

    public EnemyModelConfig GetEnemyModelConfig(int enemyId)
    {
        if (currentGameCopy == null)
        {
            Debug.LogError("GetTotalGameCopyReward Error Current StageInfo is NULL!!");
            return null;
        }

        return currentGameCopy.GetEnemyModelConfig(enemyId);
    }

    public int GetTicketCount(GameCopyEnum gameCopyEnum)
    {
        return gameCopyDic[gameCopyEnum].GetTicketCount();
    }

    public void SetTicketCount(GameCopyEnum gameCopyEnum,int count)
    {
        gameCopyDic[gameCopyEnum].SetTicketCount(count);
    }
}
