/*
 * Maps named constants to resource paths and loads those assets through one shared manager that
 * caches by path. ResourceConst holds path strings for hit effects, buff visuals, block breaks,
 * magic circles and other prefabs. ResourceManager passes such strings to Resources.Load and
 * stores each result in a per-type dictionary keyed by the path, so a given path is loaded at most
 * once per cache. Init should run only after the EquipmentManager and GemstoneManager singletons
 * have their configs, because preloading walks both config lists. LoadEffect returns a new
 * instance; icons, enemies, skills and audio come back as the shared loaded asset, and map
 * textures are not cached at all.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds only compile-time string constants; nothing is loaded until a path is handed to a
/// ResourceManager method. Values are relative to a Resources folder and carry no file extension,
/// which is the form Resources.Load expects.
/// </summary>
public class ResourceConst
{
    #region 技能
    #region 水技能
    #region 水行攻击
    /// <summary>
    /// The nested regions below only group constants for reading; the string value alone decides
    /// which asset a loader fetches and which cache entry it uses.
    /// </summary>
    public const string WATER_LOW_HIT_EFFECT = "SkillEffect/HitEffect/WaterLowHit";
    public const string WATER_LOW_HIT_CRI_EFFECT = "SkillEffect/HitEffect/WaterLowHitCri";
    public const string FIRE_LOW_HIT_EFFECT = "SkillEffect/HitEffect/FireLow";


    #endregion

    #region 水火攻击

    public const string WATER_FIRE_HIT_EFFECT = "SkillEffect/HitEffect/WaterFire";
    public const string WATER_FIRE_SPUTTERING_EFFECT = "SkillEffect/HitEffect/WaterFireSputtering";

    #endregion

    #region 守护攻击

    public const string WATER_DEFENSE_HIT_EFFECT = "SkillEffect/HitEffect/WaterDefense";
    public const string WATER_DEFENSE_CURE_EFFECT = "SkillEffect/HitEffect/WaterDefenseCure";

    #endregion

    #region 水行复合攻击

    public const string FIRE_WATER_HIT_EFFECT = "SkillEffect/HitEffect/FireWater";

    #endregion


    #endregion

    #region 土行攻击

    public const string STONE_LOW_HIT_EFFECT = "SkillEffect/HitEffect/StoneLow";

    #endregion

    #region 土行攻击

    public const string STONE_MIDDLE_HIT_EFFECT = "SkillEffect/HitEffect/StoneMiddle";

    #endregion

    #region 土行攻击

    public const string STONE_HIGH_HIT_EFFECT = "SkillEffect/HitEffect/StoneHigh";

    #endregion

    #region 土行守护攻击

    public const string STONE_DEFENSE_HIT_EFFECT = "SkillEffect/HitEffect/StoneDefense";

    #endregion

    #region 土行复合攻击

    public const string FIRE_STONE_HIT_EFFECT = "SkillEffect/HitEffect/FireStone";
    public const string WATER_STONE_HIT_EFFECT = "SkillEffect/HitEffect/WaterStone";

    #endregion

    #region 治疗技能
    public const string HEAL_ONE_UNIT_EFFECT = "SkillEffect/HealOneUnitSkill";
    public const string HEAL_EVERY_ONE_EFFECT = "SkillEffect/HealEveryOneSkill";
    #endregion

    #region 守护技能
    public const string DEFENSE_MIDDLE_HIT_EFFECT = "SkillEffect/HitEffect/DefenseMiddle";
    public const string DEFENSE_FIRE_HIT_EFFECT = "SkillEffect/HitEffect/DefenseFire";

    #endregion

    #region 火行复合攻击
    public const string FINAL_SKILL_HIT_EFFECT = "SkillEffect/HitEffect/FinalSkill";
    #endregion

    #endregion

    #region Buff
    #region 基础Buff

    public const string ADD_DEMAGE_BUFF_EFFECT = "SkillEffect/BuffEffect/AddDemage";

    public const string INVINCIBLE_BUFF_EFFECT = "SkillEffect/BuffEffect/Invincible";

    public const string DECREASE_DEMAGE_BUFF_EFFECT = "SkillEffect/BuffEffect/DecreaseDemage";

    public const string COUNTER_ATTACK_BUFF_EFFECT = "SkillEffect/BuffEffect/CounterAttack";

    public const string BURN_EFFECT = "SkillEffect/BuffEffect/Burn";


    public const string DIZZY_EFFECT = "SkillEffect/BuffEffect/Dizzy";

    public const string DECREASE_SPEED_EFFECT = "SkillEffect/BuffEffect/DecreaseSpeed";

    public const string SUCK_EFFECT = "SkillEffect/BuffEffect/Suck";
    #endregion


    #endregion

    #region Block
    public const string BLOCK_BREAK = "Block/BlockBreak";

    public const string BLOCK_BREAK_BLUE = "Block/BlockBreakBlue";

    public const string BLOCK_BREAK_GREEN = "Block/BlockBreakGreen";

    public const string BLOCK_BREAK_RED = "Block/BlockBreakRed";

    public const string BLOCK_BREAK_YELLOW = "Block/BlockBreakYellow";
    #endregion

    #region Enemy
    public const string ENEMY_DEAD = "Character/EnemyDead";
    #endregion

    #region MagicCircle
    /// <summary>
    /// These five trigger paths are the only effects Preload warms up, so the first LoadEffect for
    /// any of them finds the prefab already cached and goes straight to Instantiate.
    /// </summary>
    public const string WATER_SKILL_TRIGGER = "MagicCircle/WaterSkillTrigger";

    public const string STONE_SKILL_TRIGGER = "MagicCircle/StoneSkillTrigger";

    public const string FIRE_SKILL_TRIGGER = "MagicCircle/FIRESkillTrigger";

    public const string DEFENSE_SKILL_TRIGGER = "MagicCircle/DefenseSkillTrigger";
    public const string FINAL_SKILL_TRIGGER = "MagicCircle/FinalSkillTrigger";
    #endregion

    #region SPUM
    public const string CAT_WALL_SKILL = "SPUM/SPUM_Units/CatWall";
    #endregion
    #region BuffEffect
    /// <summary>
    /// Several NO constants share one path; for example NO01_BUFF_EFFECT and NO08_BUFF_EFFECT are
    /// both BuffEffect/AddPower. Because every cache keys on the path string, all names with the
    /// same value resolve to one cache entry and one load.
    /// </summary>
    public const string NO01_BUFF_EFFECT = "BuffEffect/AddPower";
    public const string NO02_BUFF_EFFECT = "BuffEffect/AddSpeed";
    public const string NO03_BUFF_EFFECT = "BuffEffect/AddMP";
    public const string NO04_BUFF_EFFECT = "BuffEffect/AddHP";
    public const string NO05_BUFF_EFFECT = "BuffEffect/AddMagicPower";
    public const string NO06_BUFF_EFFECT = "BuffEffect/yanwu";
    public const string NO07_BUFF_EFFECT = "BuffEffect/baoji";

    public const string NO08_BUFF_EFFECT = "BuffEffect/AddPower";
    public const string NO09_BUFF_EFFECT = "BuffEffect/AddSpeed";
    public const string NO10_BUFF_EFFECT = "BuffEffect/AddMP";
    public const string NO11_BUFF_EFFECT = "BuffEffect/AddHP";
    public const string NO12_BUFF_EFFECT = "BuffEffect/AddMagicPower";
    public const string NO13_BUFF_EFFECT = "BuffEffect/yanwu";
    public const string NO14_BUFF_EFFECT = "BuffEffect/baoji";

    public const string NO15_BUFF_EFFECT = "BuffEffect/AddPowerTime";
    public const string NO16_BUFF_EFFECT = "BuffEffect/AddSpeedTime";
    public const string NO17_BUFF_EFFECT = "BuffEffect/AddMP";
    public const string NO18_BUFF_EFFECT = "BuffEffect/AddHP";
    public const string NO19_BUFF_EFFECT = "BuffEffect/AddMagicPowerTime";
    public const string NO20_BUFF_EFFECT = "BuffEffect/yanwu";
    public const string NO21_BUFF_EFFECT = "BuffEffect/baojiTime";

    public const string NO22_BUFF_EFFECT = "BuffEffect/AddOnceHeal";
    public const string NO23_BUFF_EFFECT = "BuffEffect/AddOnceMP";

    public const string NO31_BUFF_EFFECT = "BuffEffect/AddOnceHeal";
    public const string NO32_BUFF_EFFECT = "BuffEffect/AddOnceMP";

    public const string NO40_BUFF_EFFECT = "BuffEffect/mianyi";
    public const string NO41_BUFF_EFFECT = "BuffEffect/AddExtraPowerTime";
    public const string NO42_BUFF_EFFECT = "BuffEffect/mianyi";
    public const string NO43_BUFF_EFFECT = "BuffEffect/AddExtraPowerTime";
    public const string NO44_BUFF_EFFECT = "BuffEffect/fanshe";
    public const string NO45_BUFF_EFFECT = "BuffEffect/AddOnceHeal";
    public const string NO46_BUFF_EFFECT = "BuffEffect/AddOnceMP";

    public const string NO54_BUFF_EFFECT = "BuffEffect/AddOnceMP";

    public const string NO61_BUFF_EFFECT = "BuffEffect/AddOnceHeal";
    public const string NO62_BUFF_EFFECT = "BuffEffect/AddOnceMP";

    public const string NO70_BUFF_EFFECT = "BuffEffect/jianshe";
    public const string NO71_BUFF_EFFECT = "BuffEffect/mianyipugong";
    public const string NO72_BUFF_EFFECT = "BuffEffect/mianyimofa";
    public const string NO73_BUFF_EFFECT = "BuffEffect/fanshe";
    public const string NO74_BUFF_EFFECT = "BuffEffect/AddOnceHeal";
    public const string NO75_BUFF_EFFECT = "BuffEffect/No75BuffEffect";
    public const string NO76_BUFF_EFFECT = "BuffEffect/AddMP";
    public const string NO77_BUFF_EFFECT = "BuffEffect/AddExtraPowerTime";
    public const string NO78_BUFF_EFFECT = "BuffEffect/mianyi";

    #endregion

    #region V2Effect

    #region HitEffect
    /// <summary>
    /// Paths under SkillEffect/V2 differ from the SkillEffect/HitEffect and SkillEffect/BuffEffect
    /// sets above, so a V2 constant and an older one never share a cache entry even when their
    /// names are alike.
    /// </summary>
    public const string FIRE_BALL_EFFECT_V2 = "SkillEffect/V2/FireBallHit";//火球击中效果
    public const string ASSASSINATE_EFFECT_V2 = "SkillEffect/V2/Assassinate";//刺杀击中效果
    public const string LEAP_ATTACK_EFFECT_V2 = "SkillEffect/V2/LeapAttack";//跳跃攻击击中
    public const string THUNDER_EFFECT_V2 = "SkillEffect/V2/Thunder";//雷电
    public const string THUNDER_EFFECT2_V2 = "SkillEffect/V2/Thunder2";//雷电
    public const string DIZZY_BUFF_EFFECT_V2 = "SkillEffect/V2/DizzyBuffEffect";//眩晕
    public const string PURIFY_EFFECT_V2 = "SkillEffect/V2/Purify";//净化
    public const string COUNTER_ATTACK_BUFF_EFFECT_V2 = "SkillEffect/V2/CounterAttackBuffEffect";//反击变身
    public const string INVINCIBLE_BUFF_EFFECT_V2 = "SkillEffect/V2/Invincible";//无敌时光盾
    public const string INVINCIBLE_ONCE_BUFF_EFFECT_V2 = "SkillEffect/V2/InvincibleOnce";//无敌单次
    #endregion
    public const string SUCK_BUFF_EFFECT_V2 = "SkillEffect/V2/SuckBuffEffect";//吸血光环
    public const string WOUND_BUFF_EFFECT_V2 = "SkillEffect/V2/WoundBuffEffect";//受伤光环
    public const string SILENT_BUFF_EFFECT_V2 = "SkillEffect/V2/SlientBuffEffect";//禁魔
    public const string CURE_EFFECT_V2 = "SkillEffect/V2/Cure";//治疗
    public const string ENERGY_EFFECT_V2 = "SkillEffect/V2/Energy";//能量
    public const string CONTINUE_CURE_EFFECT_V2 = "SkillEffect/V2/ContinueCureBuffEffect";//每回合治疗光环
    public const string BURN_BUFF_EFFECT_V2 = "SkillEffect/V2/BurnBuffEffect";//燃烧效果

    public const string INCREASE_ATTACK_POWER_BUFF_EFFECT_V2 = "SkillEffect/V2/IncreaseAttackPowerBuffEffect";//提升攻击力
    public const string DECREASE_GET_DEMAGE_BUFF_EFFECT_V2 = "SkillEffect/V2/DecreaseGetDemageBuffEffect";//减少迎面伤害
    public const string DECREASE_ATTACK_POWER_BUFF_EFFECT_V2 = "SkillEffect/V2/DecreaseAttackPowerBuffEffect";//减少攻击力
    public const string INCREASE_GET_DEMAGE_BUFF_EFFECT_V2 = "SkillEffect/V2/IncreaseGetDemageBuffEffect";//增加受到伤害
    public const string RUIN_EFFECT_V2 = "SkillEffect/V2/Ruin";//消除效果
    #endregion
}
/// <summary>
/// The private constructor and the static instance mean every caller shares the same caches. The
/// dictionaries are never cleared in this class, so anything loaded stays referenced for the life
/// of the singleton.
/// </summary>
public class ResourceManager
{
    /// <summary>
    /// Created eagerly during static initialization, so the constructor runs, and the map table is
    /// filled, before Instance first returns.
    /// </summary>
    private static ResourceManager instance = new ResourceManager();
    public static ResourceManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ResourceManager();
            }
            return instance;
        }
    }
    /// <summary>
    /// 存储资源图片
    /// </summary>
    private Dictionary<string, Texture2D> cachedResourceDic = new Dictionary<string, Texture2D>();

    /// <summary>
    /// 存储地图对应的路径
    /// </summary>
    private Dictionary<MapType, string> mapResourcePathDic = new Dictionary<MapType, string>();
    /// <summary>
    /// 存储加载过的特效预制体
    /// </summary>
    private Dictionary<string, GameObject> cachedEffectDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// 存储加载过的敌人
    /// </summary>
    private Dictionary<string, GameObject> cachedEnemyDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// 存储加载过的技能
    /// </summary>
    private Dictionary<string, SkillMono> cachedSkillDic = new Dictionary<string, SkillMono>();
    /// <summary>
    /// 缓存当前加载过的所有音频
    /// </summary>
    private Dictionary<string, AudioClip> cachedAudioClip = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each MapType may appear only once in this table.
    /// Any MapType value not added here makes LoadMap return null.
    /// </summary>
    private ResourceManager()
    {
        //各个地图全局路径
        mapResourcePathDic.Add(MapType.Field, "Background/Field");
        mapResourcePathDic.Add(MapType.Desert, "Background/Desert");
        mapResourcePathDic.Add(MapType.SnowMountain, "Background/Snow_Mountain");
        mapResourcePathDic.Add(MapType.Cave, "Background/Cave");
        mapResourcePathDic.Add(MapType.LavaCave, "Background/Lava_Cave");
        mapResourcePathDic.Add(MapType.Field_Special, "Background/Field_Special");
        mapResourcePathDic.Add(MapType.Desert_Special, "Background/Desert_Special");
        mapResourcePathDic.Add(MapType.SnowMountain_Special, "Background/Snow_Mountain_Special");
        mapResourcePathDic.Add(MapType.Cave_Special, "Background/Cave_Special");
        mapResourcePathDic.Add(MapType.LavaCave_Special, "Background/Lava_Cave_Special");
        mapResourcePathDic.Add(MapType.SkeletonKing, "Background/SkeletonKing");
    }

    /// <summary>
    /// Call this only once the equipment and gemstone managers are ready, since Preload reads their
    /// configs directly. A second call repeats lookups but loads nothing new, because every preload
    /// path checks ContainsKey first.
    /// </summary>
    public void Init()
    {
        Preload();
    }

    private void Preload()
    {
        //提前加载特效预制体，避免卡顿
        PreloadEffect(ResourceConst.WATER_SKILL_TRIGGER);
        PreloadEffect(ResourceConst.STONE_SKILL_TRIGGER);
        PreloadEffect(ResourceConst.FIRE_SKILL_TRIGGER);
        PreloadEffect(ResourceConst.DEFENSE_SKILL_TRIGGER);
        PreloadEffect(ResourceConst.FINAL_SKILL_TRIGGER);

        //预加载游戏部分图片
        //预加载装备图片
        for (int i = 0; i < SingletonMono<EquipmentManager>.Instance.equipmentConfig.equipmentDatas.Count; i++)
        {
            // Index loop over equipmentDatas; an empty list preloads no icons. Two items that
            // share one equipTexture path cost a single load, because LoadIcon returns the cached
            // texture the second time.
            EquipmentData equipData = SingletonMono<EquipmentManager>.Instance.equipmentConfig.equipmentDatas[i];
            LoadIcon(equipData.equipTexture);
        }
        //预加载宝石图片
        for (int i = 0; i < SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Count; i++)
        {
            // Same pattern for gemstones. A gemstone texture path that matches an equipment
            // texture path reuses the entry already in cachedResourceDic.
            GemstoneData gemstoneData = SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas[i];
            LoadIcon(gemstoneData.gemstoneTexture);
        }
    }

    /// <summary>
    /// Fills the same cache as LoadEffect but neither instantiates nor returns anything. The prefab
    /// waits in cachedEffectDic for a later LoadEffect call on the same path.
    /// </summary>
    private void PreloadEffect(string path)
    {
        GameObject obj = null;
        if (!cachedEffectDic.ContainsKey(path))
        {
            obj = Resources.Load<GameObject>(path);
            cachedEffectDic.Add(path, obj);
        }
    }

    /// <summary>
    /// 加载图标
    /// </summary>
    /// <param name="path">路径</param>
    /// <returns></returns>
    public Texture2D LoadIcon(string path)
    {
        // Check-then-load: a hit returns the stored Texture2D; a miss loads it and adds it, so,
        // for example, two icons with the same path receive the same Texture2D object.
        if (cachedResourceDic.ContainsKey(path))
        {
            return cachedResourceDic[path];
        }
        Texture2D tex= Resources.Load<Texture2D>(path);
        cachedResourceDic.Add(path, tex);
        return tex;
    }

    /// <summary>
    /// 加载地图
    /// </summary>
    /// <param name="mapType"></param>
    /// <returns></returns>
    public Texture2D LoadMap(MapType mapType)
    {
        // Unlike the other loaders, this one keeps no cache and calls Resources.Load on every
        // request. An unlisted MapType returns null, so callers must handle a missing background.
        if (mapResourcePathDic.ContainsKey(mapType))
        {
            return Resources.Load<Texture2D>(mapResourcePathDic[mapType]);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 加载特效
    /// </summary>
    /// <param name="path"></param>
    /// <param name="position"></param>
    /// <param name="rotation"></param>
    /// <returns></returns>
    public GameObject LoadEffect(string path, Vector3 position, Quaternion rotation)
    {
        Debug.LogError("EffectPath:"+path);
        GameObject obj = null;
        // The cache holds the prefab asset itself, shared with PreloadEffect. The scene only ever
        // receives the copy made by Instantiate below, so changing a returned effect does not
        // touch the cached prefab.
        if (cachedEffectDic.ContainsKey(path))
        {
            obj = cachedEffectDic[path];
        }
        else
        {
            obj = Resources.Load<GameObject>(path);
            cachedEffectDic.Add(path, obj);
        }
        // Each call creates a new scene object at the given position and rotation; removing it
        // later is up to the caller.
        return GameObject.Instantiate(obj, position, rotation);
    }
    /// <summary>
    /// 加载敌人
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public GameObject LoadEnemy(string path)
    {
        GameObject obj = null;
        // Returns the prefab asset, not an instance, so callers must Instantiate it themselves.
        // Editing the returned object would change the shared object that every later caller
        // receives.
        if (cachedEnemyDic.ContainsKey(path))
        {
            obj = cachedEnemyDic[path];
        }
        else
        {
            obj = Resources.Load<GameObject>(path);
            cachedEnemyDic.Add(path, obj);
        }
        return obj;
    }

    /// <summary>
    /// 加载技能
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public SkillMono LoadSKill(string path)
    {
        SkillMono obj = null;
        // Resources.Load<SkillMono> fetches the SkillMono component on the prefab at that path.
        // The cached component reference is handed unchanged to every caller of the same path.
        if (cachedSkillDic.ContainsKey(path))
        {
            obj = cachedSkillDic[path];
        }
        else
        {
            obj = Resources.Load<SkillMono>(path);
            cachedSkillDic.Add(path, obj);
        }
        return obj;
    }
    /// <summary>
    /// 加载音频
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public AudioClip LoadAudio(string path)
    {
        AudioClip obj = null;
        // One AudioClip is kept per path. Repeated requests for a sound return the same clip
        // without reloading it.
        if (cachedAudioClip.ContainsKey(path))
        {
            obj = cachedAudioClip[path];
        }
        else
        {
            obj = Resources.Load<AudioClip>(path);
            cachedAudioClip.Add(path, obj);
        }
        return obj;
    }

    public void UnloadAsset()
    {
        // The singleton's dictionaries still reference every cached asset, so those assets are not
        // freed here. Only assets that nothing references anymore are released.
        Resources.UnloadUnusedAssets();
    }



}
