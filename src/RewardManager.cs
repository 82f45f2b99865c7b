/*
 * Turns game events and config entries into player rewards such as coins, diamonds, experience,
 * pieces, equipment, gemstones and tickets. Wave clears are forwarded to the game copy manager
 * once, or twice while the double reward date lies ahead. Amounts come from stage formulas or
 * random rolls and are added to balances held by the user manager. Equipment and gemstones go to
 * the decomposition setting first. Items it claims gather in the save lists, and only the rest
 * reach the bag and fire the pickup events. Daily mission entries resolve through GetReward.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class RewardManager : SingletonMono<RewardManager>
{
  /// <summary>
  /// Caps offline time at 480 minutes. Every offline method clamps its input to this before
  /// counting kills.
  /// </summary>
  private const int GET_OFFLINE_MINUTES = 480;

  /// <summary>
  /// Holds the per-quality drop rates plus the online, sign-in, lottery, shop and offline settings
  /// read below.
  /// </summary>
  public RewardConfig rewardConfig;
  /// <summary>
  /// Its free and ad reward lists are replaced wholesale by InitBattlePassData.
  /// </summary>
  public BattlePassConfig battlePassConfig;

  /// <summary>
  /// Supplies the fixed RewardData handed to GetReward for each daily mission type.
  /// </summary>
  public DailyMissionRewardConfig dailyMissionRewardConfig;

  private const float EXP_PARAM_PER_STAGE = 1f;
  private const float COIN_PARAM_PER_STAGE = 0.15f;
  /// <summary>
  /// Collects equipment the decomposition setting claims on creation. The whole list is passed to
  /// DecomposeEquipmentPrice whenever a save is requested, including after drops that produce
  /// nothing.
  /// </summary>
  public List<EquipmentInfo> saveEquipmentInfos=new List<EquipmentInfo>();
  /// <summary>
  /// Gemstone counterpart of saveEquipmentInfos, passed to DecomposeGemstone.
  /// </summary>
  public List<GemstoneInfo> saveGemstoneInfos = new List<GemstoneInfo>();

  /// <summary>
  /// Raised only for equipment that is kept and added to the bag, not for items claimed by
  /// auto-decomposition.
  /// </summary>
  public System.Action<EquipmentInfo> onGetEquipReward;
  /// <summary>
  /// Raised only for gemstones that are added to the bag.
  /// </summary>
  public System.Action<GemstoneInfo> onGetGemstoneReward;
  /// <summary>
  /// Raised after each of the four ticket grants.
  /// </summary>
  public System.Action onGetTicket;
  public void Start()
  {
    // Subscribes to wave clears so each cleared wave produces stage rewards. It must stay paired
    // with the removal in OnDestroy.
    SingletonMono<EnemySpawner>.Instance.onWaveClear += GenerateRewardCheckDouble;
  }
  public void OnDestroy()
  {
    SingletonMono<EnemySpawner>.Instance.onWaveClear -= GenerateRewardCheckDouble;
  }

  /// <summary>
  /// Runs on every wave clear. While the double reward window is open, the game copy reward is
  /// generated an extra time, giving two separate rolls rather than one doubled amount.
  /// </summary>
  private void GenerateRewardCheckDouble(int stage, int wave)
  {
    if (isDoubleReward())
    {
      SingletonMono<GameCopyManager>.Instance.GenerateReward(stage, wave);
    }
    SingletonMono<GameCopyManager>.Instance.GenerateReward(stage, wave);
  }
  private bool isDoubleReward()
  {
    // Compares against local time, so the window stays open until the stored date passes. A date
    // not in the future yields a single reward.
    return Singleton<UserManager>.Instance.GetDoubleRewardDate() > System.DateTime.Now;
  }
  /// <summary>
  /// 怪物死亡后金币奖励
  /// </summary>
  /// <param name="stage"></param>
  /// <param name="wave"></param>
  /// <param name="autoSave"></param>
  /// <returns></returns>
  public long GenerateCoinReward(int stage, int wave, bool autoSave = true)
  {
    // Coins depend only on stage through the shared formula. The amount is added onto the current
    // balance and returned so callers can display it.
    long currentCoinReward=CaculateCoinByStage(stage);
    long baseValue = Singleton<UserManager>.Instance.GetUserCoin();
    Singleton<UserManager>.Instance.SetUserCoin(currentCoinReward + baseValue, autoSave);
    return currentCoinReward;
  }

  /// <summary>
  /// 怪物死亡后钻石奖励
  /// </summary>
  /// <param name="stage"></param>
  /// <param name="wave"></param>
  /// <param name="autoSave"></param>
  /// <returns></returns>
  public long GenerateDiamondReward(int stage, int wave, bool autoSave = true)
  {
    // Random.Range with int arguments excludes the upper bound, so 1 to 9 diamonds are granted
    // regardless of stage.
    long currentCoinReward=Random.Range(1, 10);
    long baseValue = Singleton<UserManager>.Instance.GetUserDiamond();
    Singleton<UserManager>.Instance.SetUserDiamond(baseValue + currentCoinReward, autoSave);
    return currentCoinReward;
  }
  /// <summary>
  /// 怪物死亡后经验奖励
  /// </summary>
  /// <param name="stage"></param>
  /// <param name="wave"></param>
  /// <param name="autoSave"></param>
  /// <returns></returns>
  public long GenerateExperienceReward(int stage, int wave, bool autoSave = true)
  {
    // Every placed player receives the full amount, not a share. The list is written back after
    // the loop so the applied experience is stored in one set call.
    long currentExperienceReward=CaculateExpByStage(stage);

    List<PlacementPlayerControlInfo> placementPlayerControlInfos = Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo();
    for (int i = 0; i < placementPlayerControlInfos.Count; i++)
    {
      PlacementPlayerControlInfo placementPlayerControlInfo = placementPlayerControlInfos[i];
      SingletonMono<ExperienceManager>.Instance.ApplyExperience(placementPlayerControlInfo, currentExperienceReward);
    }
    Singleton<UserManager>.Instance.SetPlacementPlayerControlInfo(placementPlayerControlInfos, autoSave);
    
    return currentExperienceReward;
  }
  /// <summary>
  /// 怪物死亡后装备碎片奖励
  /// </summary>
  /// <param name="stage"></param>
  /// <param name="wave"></param>
  /// <returns></returns>
  public long GenerateEquipmentPieceReward(int stage, int wave)
  {
    // Same 1 to 9 roll as diamonds; this setter takes no save flag.
    long currentCoinReward=Random.Range(1, 10);
    long baseValue = Singleton<UserManager>.Instance.GetEquipmentPiece();
    Singleton<UserManager>.Instance.SetEquipmentPiece(baseValue + currentCoinReward);
    return currentCoinReward;
  }
  /// <summary>
  /// 怪物死亡后宝石碎片奖励
  /// </summary>
  /// <param name="stage"></param>
  /// <param name="wave"></param>
  /// <returns></returns>
  public long GenerateGemstonePieceReward(int stage, int wave)
  {
    // Same 1 to 9 roll, added to the gemstone piece balance.
    long currentCoinReward=Random.Range(1, 10);
    long baseValue = Singleton<UserManager>.Instance.GetGemstonePiece();
    Singleton<UserManager>.Instance.SetGemstonePiece(baseValue + currentCoinReward);
    return currentCoinReward;
  }


  /// <summary>
  /// 怪物死亡后装备奖励(应该是低概率掉落)
  /// </summary>
  /// <param name="stage"></param>
  /// <param name="wave"></param>
  /// <returns></returns>
  public bool GenerateEquipReward(int stage, int wave,bool autoSave=true)
  {
    // Random.Range for floats includes both ends, so value lies in [0, 1].
    float value = Random.Range(0f, 1f);
    float redLowDropRate = rewardConfig.redLowDropRate;
    // Each quality owns the band between the previous threshold and its own. Example: red 0.01 and
    // orange 0.04 give red below 0.01 and orange from 0.01 up to 0.05.
    float orangeLowDropRate = redLowDropRate + rewardConfig.orangeLowDropRate;
    // From purple on, each threshold adds its config rate to the previous threshold.
    float purpleLowDropRate = orangeLowDropRate + rewardConfig.purpleLowDropRate;
    float blueLowDropRate = purpleLowDropRate + rewardConfig.blueLowDropRate;
    float greenLowDropRate = blueLowDropRate + rewardConfig.greenLowDropRate;
    float whiteLowDropRate = greenLowDropRate + rewardConfig.whiteLowDropRate;
    // Equipment level follows the stage through the shared formula, so the first placed player's
    // level is not consulted here.
    int equipmentLevel = GameNumericalFomularUtil.CaculateEquipLevel(stage);
    // Red is tested first. If the six rates sum to less than the roll, every branch fails and the
    // method falls through to the false return with no item.
    if (value < redLowDropRate)
    {
      GenerateEquip(EquipmentLevelEnum.Red,equipmentLevel,autoSave);
      return true;
    }
    else if (value < orangeLowDropRate)
    {
      GenerateEquip(EquipmentLevelEnum.Orange,equipmentLevel,autoSave);
      return true;
    }
    else if (value < purpleLowDropRate)
    {
      GenerateEquip(EquipmentLevelEnum.Purple,equipmentLevel,autoSave);
      return true;
    }
    else if (value < blueLowDropRate)
    {
      GenerateEquip(EquipmentLevelEnum.Blue,equipmentLevel, autoSave);
      return true;
    }
    else if (value < greenLowDropRate)
    {
      GenerateEquip(EquipmentLevelEnum.Green,equipmentLevel, autoSave);
      return true;
    }
    else if (value < whiteLowDropRate)
    {
      GenerateEquip(EquipmentLevelEnum.White,equipmentLevel, autoSave);
      return true;
    }
    //结算重复的装备信息弹窗
    if(autoSave){
      Singleton<DecompositionSetting>.Instance.DecomposeEquipmentPrice(saveEquipmentInfos);
    }
    return false;
  }
  /// <summary>
  /// 怪物死亡后宝石奖励(应该是低概率掉落)
  /// </summary>
  /// <param name="stage"></param>
  /// <param name="wave"></param>
  /// <returns></returns>
  public bool GenerateGemstoneReward(int stage, int wave, bool autoSave = true)
  {
    // Uses the same rewardConfig rates as equipment, so both drops share one quality distribution.
    // Gemstones get no stage-based level.
    float value = Random.Range(0f, 1f);
    float redLowDropRate = rewardConfig.redLowDropRate;
    float orangeLowDropRate = redLowDropRate + rewardConfig.orangeLowDropRate;
    float purpleLowDropRate = orangeLowDropRate + rewardConfig.purpleLowDropRate;
    float blueLowDropRate = purpleLowDropRate + rewardConfig.blueLowDropRate;
    float greenLowDropRate = blueLowDropRate + rewardConfig.greenLowDropRate;
    float whiteLowDropRate = greenLowDropRate + rewardConfig.whiteLowDropRate;

    if (value < redLowDropRate)
    {
      GenerateGemstone(EquipmentLevelEnum.Red,autoSave);
      return true;
    }
    else if (value < orangeLowDropRate)
    {
      GenerateGemstone(EquipmentLevelEnum.Orange,autoSave);
      return true;
    }
    else if (value < purpleLowDropRate)
    {
      GenerateGemstone(EquipmentLevelEnum.Purple,autoSave);
      return true;
    }
    else if (value < blueLowDropRate)
    {
      GenerateGemstone(EquipmentLevelEnum.Blue,autoSave);
      return true;
    }
    else if (value < greenLowDropRate)
    {
      GenerateGemstone(EquipmentLevelEnum.Green,autoSave);
      return true;
    }
    else if (value < whiteLowDropRate)
    {
      GenerateGemstone(EquipmentLevelEnum.White,autoSave);
      return true;
    }
    //结算重复的宝石信息弹窗
    if(autoSave){
      Singleton<DecompositionSetting>.Instance.DecomposeGemstone(saveGemstoneInfos);
    }
    return false;
  }

  /// <summary>
  /// Grants a fixed amount. Zero returns before touching the balance or showing a toast, which
  /// keeps GetReward quiet when its multiplier is zero.
  /// </summary>
  public void GenerateCoinReward(long value)
  {
    if (value == 0)
    {
      return;
    }
    long currentCoinReward = value;
    long baseValue = Singleton<UserManager>.Instance.GetUserCoin();
    Singleton<UserManager>.Instance.SetUserCoin(currentCoinReward + baseValue, true);
    ToastManager.Instance.ShowToast("获取金币:" + currentCoinReward, 1);
  }

  /// <summary>
  /// Zero is skipped the same way as for coins.
  /// </summary>
  public void GenerateDiamondReward(long value)
  {
    if (value == 0)
    {
      return;
    }
    long currentCoinReward = value;
    long baseValue = Singleton<UserManager>.Instance.GetUserDiamond();
    Singleton<UserManager>.Instance.SetUserDiamond(baseValue + currentCoinReward, true);
    ToastManager.Instance.ShowToast("获取钻石:" + currentCoinReward, 1);
  }
  /// <summary>
  /// Zero is skipped; the piece setter takes no save flag.
  /// </summary>
  public void GenerateEquipmentPieceReward(long value)
  {
    if (value == 0)
    {
      return;
    }
    long currentCoinReward = value;
    long baseValue = Singleton<UserManager>.Instance.GetEquipmentPiece();
    Singleton<UserManager>.Instance.SetEquipmentPiece(baseValue + currentCoinReward);
    ToastManager.Instance.ShowToast("获取装备碎片:" + currentCoinReward, 1);
  }
  /// <summary>
  /// Zero is skipped; the amount is added to the gemstone piece balance.
  /// </summary>
  public void GenerateGemstonePieceReward(long value)
  {
    if (value == 0)
    {
      return;
    }
    long currentCoinReward = value;
    long baseValue = Singleton<UserManager>.Instance.GetGemstonePiece();
    Singleton<UserManager>.Instance.SetGemstonePiece(baseValue + currentCoinReward);
    ToastManager.Instance.ShowToast("获取宝石碎片:" + currentCoinReward, 1);
  }
  /// <summary>
  /// Unlike the other fixed grants there is no zero check, so a zero amount still saves the player
  /// list and shows a toast.
  /// </summary>
  public void GenerateExperienceReward(long value)
  {
    long currentExperienceReward = value;
    List<PlacementPlayerControlInfo> placementPlayerControlInfos = Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo();
    for (int i = 0; i < placementPlayerControlInfos.Count; i++)
    {
      PlacementPlayerControlInfo placementPlayerControlInfo = placementPlayerControlInfos[i];
      SingletonMono<ExperienceManager>.Instance.ApplyExperience(placementPlayerControlInfo, currentExperienceReward);
    }
    Singleton<UserManager>.Instance.SetPlacementPlayerControlInfo(placementPlayerControlInfos, true);
    ToastManager.Instance.ShowToast("获取经验值:" + currentExperienceReward, 1);
  }
  /// <summary>
  /// 装备奖励
  /// </summary>
  /// <param name="level"></param>
  public void GenerateEquip(EquipmentLevelEnum level,int equiplevel=-1,bool autoSave=true)
  {
    Debug.Log("GenerateEquip Reward " + level);
    EquipmentInfo equipmentInfo = new EquipmentInfo();
    equipmentInfo.Version = Singleton<CommonUtil>.Instance.GetVersionCode();
    // Picks uniformly among config entries of the requested quality. If none match,
    // Random.Range(0, 0) returns 0 and indexing the empty list throws.
    var list = SingletonMono<EquipmentManager>.Instance.equipmentConfig.equipmentDatas.Where(item => item.equipmentLevelEnum == level).ToList();
    int index = Random.Range(0, list.Count);
    var data = list[index];

    int placementPlayerControlLevel=-1;
    // -1 means no level was given, so the level of the first placed player is used; that list must
    // then be non-empty.
    if(equiplevel==-1){
      placementPlayerControlLevel=(int)Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo()[0].level;
    }else{
      placementPlayerControlLevel=equiplevel;
    }
    
    equipmentInfo.Id = data.Id;
    equipmentInfo.equipmentType = data.equipmentType;
    equipmentInfo.equipName = data.name;
    equipmentInfo.refineLevel = 0;
    // Levels of zero or below are raised to 1. Example: 0 gives maxLevel 1, while 12 gives 12.
    equipmentInfo.maxLevel = placementPlayerControlLevel<=0?1:placementPlayerControlLevel;
    equipmentInfo.propertyList = new List<EquipProperty>();

    // Returns before any decomposition or bag step when the entry lists no properties, so nothing
    // is granted.
    if(data.propertiesV2.Count<=0){
      Debug.LogError("装备属性为空");
      return;
    }

    // Rolls propertyCount properties, each picked independently, so the same property type can
    // appear more than once.
    for (int i = 0; i < data.propertyCount; i++)
    {
      int index2 = Random.Range(0, data.propertiesV2.Count);
      var panelPropertyEnum = data.propertiesV2[index2].panelPropertyEnum;
      var property = EquipGenerateCaculatorUtil.CaculateNewEquipProperties(
        placementPlayerControlLevel, data, panelPropertyEnum
        );
      equipmentInfo.propertyList.Add(property);
    }
    // If the decomposition setting claims the item, it is queued in saveEquipmentInfos instead of
    // the bag, and no event or toast fires.
    if(Singleton<DecompositionSetting>.Instance.AutoDecomposeEquipment(equipmentInfo)){
      saveEquipmentInfos.Add(equipmentInfo);
      if(autoSave){
        Singleton<DecompositionSetting>.Instance.DecomposeEquipmentPrice(saveEquipmentInfos);
      }
      return;
    }
    //结算所有获得过的装备的信息弹窗
    if(autoSave){
      // The pending list is settled before the new item is added, so earlier claimed items are
      // processed even when this one is kept.
      Singleton<DecompositionSetting>.Instance.DecomposeEquipmentPrice(saveEquipmentInfos);
    }
    Singleton<BagManager>.Instance.AddEquipment(equipmentInfo,autoSave);

    onGetEquipReward?.Invoke(equipmentInfo);
    ToastManager.Instance.ShowToast("获取装备:" + equipmentInfo.equipName + " 品质:"+Singleton<EquipmentLevelTransform>.Instance.EquipmentLevelName(level), 1);
  }
  /// <summary>
  /// 固定等级指定ID获取装备
  /// </summary>
  /// <param name="id"></param>
  /// <param name="equipLevel"></param>
  public void GenerateFixedEquip(int id,int equipLevel=-1, bool autoSave=true)
  {
    // FirstOrDefault gives null for an unknown id, and the member access below then throws, so ids
    // must exist in equipmentConfig.
    var data = SingletonMono<EquipmentManager>.Instance.equipmentConfig.equipmentDatas.Where(item => item.Id == id).FirstOrDefault();

    int placementPlayerControlLevel=-1;
    // Same -1 fallback to the first placed player's level as GenerateEquip.
    if(equipLevel==-1){
      placementPlayerControlLevel=(int)Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo()[0].level;
    }else{
      placementPlayerControlLevel=equipLevel;
    }

    EquipmentInfo equipmentInfo = new EquipmentInfo();
    equipmentInfo.Version = Singleton<CommonUtil>.Instance.GetVersionCode();
    equipmentInfo.Id = data.Id;
    equipmentInfo.equipmentType = data.equipmentType;
    equipmentInfo.equipName = data.name;
    equipmentInfo.refineLevel = 0;
    equipmentInfo.maxLevel = placementPlayerControlLevel<=0?1:placementPlayerControlLevel;
    equipmentInfo.propertyList = new List<EquipProperty>();

    if(data.propertiesV2.Count<=0){
      Debug.LogError("装备属性为空");
      return;
    }

    for (int i = 0; i < data.propertyCount; i++)
    {
      int index2 = Random.Range(0, data.propertiesV2.Count);
      var panelPropertyEnum = data.propertiesV2[index2].panelPropertyEnum;
      var property = EquipGenerateCaculatorUtil.CaculateNewEquipProperties(
        placementPlayerControlLevel, data, panelPropertyEnum
        );
      equipmentInfo.propertyList.Add(property);
    }
    if(Singleton<DecompositionSetting>.Instance.AutoDecomposeEquipment(equipmentInfo)){
      saveEquipmentInfos.Add(equipmentInfo);
      if(autoSave){
        Singleton<DecompositionSetting>.Instance.DecomposeEquipmentPrice(saveEquipmentInfos);
      }
      return;
    }
    //结算所有获得过的装备的信息弹窗
    if(autoSave){
      Singleton<DecompositionSetting>.Instance.DecomposeEquipmentPrice(saveEquipmentInfos);
    }
    // The bag is asked to save regardless of autoSave, unlike GenerateEquip.
    Singleton<BagManager>.Instance.AddEquipment(equipmentInfo, true);



    onGetEquipReward?.Invoke(equipmentInfo);
    // The quality shown comes from the config entry, since this method takes no quality parameter.
    ToastManager.Instance.ShowToast("获取装备:" + equipmentInfo.equipName + " 品质:"+Singleton<EquipmentLevelTransform>.Instance.EquipmentLevelName(data.equipmentLevelEnum), 1);
  }

  /// <summary>
  /// 宝石奖励
  /// </summary>
  /// <param name="level"></param>
  public void GenerateGemstone(EquipmentLevelEnum level, bool autoSave=true)
  {
    GemstoneInfo gemstoneInfo = new GemstoneInfo();
    // Any gemstone type may be picked; the requested quality is applied afterwards, so type and
    // quality are independent.
    var list = SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas;
    int index = Random.Range(0, list.Count);
    var data = list[index];
    gemstoneInfo.id = data.id;
    gemstoneInfo.level = level;
    // CompositeLevel stores the numeric value of the quality enum.
    gemstoneInfo.CompositeLevel = (int)level;


    // Claimed gemstones go to saveGemstoneInfos and skip the bag, the event and the toast.
    if(Singleton<DecompositionSetting>.Instance.AutoDecomposeGemstone(gemstoneInfo)){
      saveGemstoneInfos.Add(gemstoneInfo);
      if(autoSave){
        Singleton<DecompositionSetting>.Instance.DecomposeGemstone(saveGemstoneInfos);
      }
      return;
    }
    //结算所有获得过的宝石的信息弹窗
    if(autoSave){
      Singleton<DecompositionSetting>.Instance.DecomposeGemstone(saveGemstoneInfos);
    }
    Singleton<BagManager>.Instance.AddGemstone(gemstoneInfo,autoSave);

    onGetGemstoneReward?.Invoke(gemstoneInfo);
    ToastManager.Instance.ShowToast("获取宝石:" + data.name + " 品质:"+Singleton<EquipmentLevelTransform>.Instance.EquipmentLevelName(level), 1);
  }
  /// <summary>
  /// 指定ID宝石奖励
  /// </summary>
  /// <param name="id"></param>
  /// <param name="level"></param>
  public void GenerateFixedGemstone(int id, EquipmentLevelEnum level,bool autoSave=true)
  {
    // FirstOrDefault yields null for an unknown id, and data.id then throws.
    var data = SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Where(item => item.id == id).FirstOrDefault();
    GemstoneInfo gemstoneInfo = new GemstoneInfo();
    gemstoneInfo.id = data.id;
    gemstoneInfo.level = level;
    gemstoneInfo.CompositeLevel = (int)level;
    if(Singleton<DecompositionSetting>.Instance.AutoDecomposeGemstone(gemstoneInfo)){
      saveGemstoneInfos.Add(gemstoneInfo);
      if(autoSave){
        Singleton<DecompositionSetting>.Instance.DecomposeGemstone(saveGemstoneInfos);
      }
      return;
    }
    //结算所有获得过的宝石的信息弹窗
    if(autoSave){
      Singleton<DecompositionSetting>.Instance.DecomposeGemstone(saveGemstoneInfos);
    }
    Singleton<BagManager>.Instance.AddGemstone(gemstoneInfo,autoSave);

    onGetGemstoneReward?.Invoke(gemstoneInfo);
    ToastManager.Instance.ShowToast("获取宝石:" + data.name + " 品质:"+Singleton<EquipmentLevelTransform>.Instance.EquipmentLevelName(level), 1);
  }
  public void GenerateGameCopyTicket(GameCopyEnum gameCopyEnum)
  {
    // Read-modify-write through the game copy manager adds exactly one ticket.
    int ticketCount = SingletonMono<GameCopyManager>.Instance.GetTicketCount(gameCopyEnum);
    SingletonMono<GameCopyManager>.Instance.SetTicketCount(gameCopyEnum, ticketCount + 1);
    var nameStr = SingletonMono<GameCopyManager>.Instance.GetGameCopyNameStr(gameCopyEnum);
    onGetTicket?.Invoke();
    ToastManager.Instance.ShowToast("获取" + nameStr + "券1张", 1);
  }
  public void GenerateResetPropertyTicket()
  {
    // A missing key reads as 1, so the first grant stores 2 rather than 1.
    int ticketCount = PlayerPrefs.GetInt("FREE_PROPERTY_RESET_KEY", 1);
    PlayerPrefs.SetInt("FREE_PROPERTY_RESET_KEY", ticketCount + 1);
    onGetTicket?.Invoke();
    ToastManager.Instance.ShowToast("获取属性重置券1张", 1);
  }
  public void GenerateResetSkillTicket()
  {
    // Same default-of-1 pattern as the property reset ticket.
    int ticketCount = PlayerPrefs.GetInt("FREE_SKILL_RESET_KEY", 1);
    PlayerPrefs.SetInt("FREE_SKILL_RESET_KEY", ticketCount + 1);
    onGetTicket?.Invoke();
    ToastManager.Instance.ShowToast("获取技能重置券1张", 1);
  }
  public void GenerateFreeLotteryTicket()
  {
    // Same default-of-1 pattern as the other PlayerPrefs tickets.
    int ticketCount = PlayerPrefs.GetInt("FREE_LOTTERY_KEY", 1);
    PlayerPrefs.SetInt("FREE_LOTTERY_KEY", ticketCount + 1);
    onGetTicket?.Invoke();
    ToastManager.Instance.ShowToast("获取额外抽奖券1张", 1);
  }

  /// <summary>
  /// 固定奖励领取
  /// </summary>
  /// <param name="rewardData"></param>
  public void GetReward(RewardData rewardData, bool autoSave = true)
  {
    // Scaled amounts come from the stored stage checkpoint and from the reward's quality cast to
    // int.
    int stage = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
    int currentEquipmentLevel = GameNumericalFomularUtil.CaculateEquipLevel(stage);
    int currentRewardEquipLevel = (int)rewardData.equipmentLevel;

    long currentCoinReward = CaculateCoinByStage(stage);
    long currentExperienceReward = CaculateExpByStage(stage);

    // Each count scales with quality minus one. Example: quality value 3 gives 40 pieces, 20
    // diamonds and 20 times the stage coin amount, while quality value 1 gives zeros, which most
    // grant methods skip.
    long ResetCoinCountCount = 20 * (currentRewardEquipLevel - 1);
    long EquipmentPieceCount = 20 * (currentRewardEquipLevel - 1);
    long diamondCoinCount = 10 * (currentRewardEquipLevel - 1);


    long coinCount = 10 * (currentRewardEquipLevel - 1) * currentCoinReward;
    long expCount = 10 * (currentRewardEquipLevel - 1) * currentExperienceReward;


    GameCopyEnum gameCopyEnum = rewardData.gameCopyEnum;
    int equipOrGemstoneId = rewardData.equipOrGemstoneId;
    // Enum values without a case grant nothing.
    switch (rewardData.rewardEnum)
    {
      case RewardEnum.exp:
        {
          GenerateExperienceReward(expCount);
        }
        break;
      case RewardEnum.diamond:
        {
          GenerateDiamondReward(diamondCoinCount);
        }
        break;
      case RewardEnum.coin:
        {
          GenerateCoinReward(coinCount);
        }
        break;
      case RewardEnum.equipPieces:
        {
          GenerateEquipmentPieceReward(EquipmentPieceCount);
        }
        break;
      case RewardEnum.gemstonePieces:
        {
          // Gemstone pieces use the 20x count computed for reset coins, which equals the equipment
          // piece count.
          GenerateGemstonePieceReward(ResetCoinCountCount);
        }
        break;
      case RewardEnum.equipment:
        {
          // Random equipment uses the stage-derived level, while random gemstones take only the
          // quality.
          GenerateEquip(rewardData.equipmentLevel, currentEquipmentLevel, autoSave);
        }
        break;
      case RewardEnum.gemstone:
        {
          GenerateGemstone(rewardData.equipmentLevel, autoSave);
        }
        break;
      case RewardEnum.fixedEquipment:
        {
          GenerateFixedEquip(equipOrGemstoneId, currentEquipmentLevel, autoSave);
        }
        break;
      case RewardEnum.fixedGemstone:
        {
          GenerateFixedGemstone(equipOrGemstoneId, rewardData.equipmentLevel, autoSave);
        }
        break;
      case RewardEnum.gameCopyTicket:
        {
          GenerateGameCopyTicket(gameCopyEnum);
        }
        break;
      case RewardEnum.resetPropertyTicket:
        {
          GenerateResetPropertyTicket();
        }
        break;
      case RewardEnum.resetSkillTicket:
        {
          GenerateResetSkillTicket();
        }
        break;
      case RewardEnum.extraLotteryTicket:
        {
          GenerateFreeLotteryTicket();
        }
        break;
    }
  }

  #region 在线奖励
  /// <summary>
  /// Advances one online step and rolls a reward for it. Returns null when the next step has no
  /// config list.
  /// </summary>
  public RewardData GenerateNextReward(OnlineRewardEnum currentReward)
  {
    OnlineRewardEnum nextReward = GetNextRewardEnum(currentReward);
    return GenerateOnlineReward(nextReward);
  }

  public OnlineRewardEnum GetNextRewardEnum(OnlineRewardEnum currentReward)
  {
    // Clamps current plus one between 1 and the name count minus one. Example: with six names max
    // is 5, so 4 moves to 5, 5 stays 5, and 0 moves to 1.
    var max = System.Enum.GetNames(typeof(OnlineRewardEnum)).Length - 1;
    var current = (int)currentReward;
    var count = Mathf.Clamp(current + 1, 1, max);
    return (OnlineRewardEnum)count;
  }

  public System.DateTime GetOnlineRewardDatetime(OnlineRewardEnum onlineRewardEnum, System.DateTime dateTime)
  {
    // Maps each step to its wait time after the given moment. Any other value returns the moment
    // unchanged.
    switch (onlineRewardEnum)
    {
      case OnlineRewardEnum.min2:
        return dateTime.AddMinutes(2);
      case OnlineRewardEnum.min5:
        return dateTime.AddMinutes(5);
      case OnlineRewardEnum.min10:
        return dateTime.AddMinutes(10);
      case OnlineRewardEnum.min20:
        return dateTime.AddMinutes(20);
      case OnlineRewardEnum.min30:
        return dateTime.AddMinutes(30);
      default:
        return dateTime;
    }
  }

  private RewardData GenerateOnlineReward(OnlineRewardEnum onlineRewardEnum)
  {
    switch (onlineRewardEnum)
    {
      case OnlineRewardEnum.min2:
        return RandomOnlineRewardData(rewardConfig.min2OnlineReward);
      case OnlineRewardEnum.min5:
        return RandomOnlineRewardData(rewardConfig.min5OnlineReward);
      case OnlineRewardEnum.min10:
        return RandomOnlineRewardData(rewardConfig.min10OnlineReward);
      case OnlineRewardEnum.min20:
        return RandomOnlineRewardData(rewardConfig.min20OnlineReward);
      case OnlineRewardEnum.min30:
        return RandomOnlineRewardData(rewardConfig.min30OnlineReward);
      default:
        // Other values return null, so callers must check before using the result.
        return null;
    }
  }

  private RewardData RandomOnlineRewardData(List<RewardData> rewardDataList)
  {
    return ChooseRewardInRewardDataList(rewardDataList);
  }
  #endregion

  #region 签到奖励

  public List<RewardData> GetSigninRewardDataList(){
    return rewardConfig.signinReward;
  }
  #endregion

  #region 离线挂机

  public int GetOfflineDefeatMonsterCount(int offLineMinute){
    offLineMinute = Mathf.Min(offLineMinute, GET_OFFLINE_MINUTES);
    // Integer division: 100 minutes at 3 minutes per kill gives 33, and 600 minutes is capped to
    // 480 and gives 160. A zero setting yields no kills instead of dividing by zero.
    if(rewardConfig.offlineDefeatMosterMinutesCount!=0){
      return offLineMinute / rewardConfig.offlineDefeatMosterMinutesCount;
    }
    return 0;
  }

  //离线挂机获取金币
  public long GetOfflineCoinReward(int offLineMinute)
  {
    offLineMinute = Mathf.Min(offLineMinute, GET_OFFLINE_MINUTES);
    int stage = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
    long currentCoinReward = CaculateCoinByStage(stage);
    // Kill count times the coin amount of the saved checkpoint stage.
    return GetOfflineDefeatMonsterCount(offLineMinute) * currentCoinReward;
  }
  //离线挂机获取经验
  public long GetOfflineExpReward(int offLineMinute)
  {
    offLineMinute = Mathf.Min(offLineMinute, GET_OFFLINE_MINUTES);
    int stage = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
    long currentExpReward = CaculateExpByStage(stage);
    // Kill count times the experience amount of the saved checkpoint stage.
    return GetOfflineDefeatMonsterCount(offLineMinute) * currentExpReward;
  }
  #endregion

  #region 抽奖奖励
  public List<RewardData> GetLotteryRewardDataList(){
    return rewardConfig.lotteryReward;
  }
  #endregion

  #region 商店奖励
  public List<RewardData> GetShopRewardDataList()
  {
    return rewardConfig.shopReward;
  }

  #endregion
  public RewardData ChooseRewardInRewardDataList(List<RewardData> rewardDataList)
  {
    // Builds running sums of appearProb, then draws a point in [0, probSum] and returns the first
    // entry whose running sum reaches it. Example: weights 1 and 3 give sums 1 and 4; a draw of
    // 2.5 selects the second entry, and exactly 1 selects the first.
    float probSum = 0;
    List<float> probSumAtIndexList = new List<float>();
    for (int i = 0; i < rewardDataList.Count; i++)
    {
      RewardData reward = rewardDataList[i];
      probSum = probSum + reward.appearProb;
      probSumAtIndexList.Add(probSum);
    }

    // Float overload with both ends inclusive. An empty list leaves probSum at 0, and indexing
    // element 0 then throws.
    float targetProb = Random.Range(0, probSum);

    int targetIndex = 0;
    for (int i = 0; i < probSumAtIndexList.Count; i++)
    {
      // With <=, a draw on a boundary goes to the earlier entry. A zero-weight entry shares its
      // predecessor's sum and is never reached, unless it is first and the draw is exactly 0.
      if (targetProb <= probSumAtIndexList[i])
      {
        break;
      }
      targetIndex++;
    }
    return rewardDataList[targetIndex];
  }
  public long CaculateExpByStage(int stage)
  {
    return GameNumericalFomularUtil.CaculateExperience(stage);
  }
  public long CaculateCoinByStage(int stage)
  {
    return GameNumericalFomularUtil.CaculateCoin(stage);
  }

  #region 日常任务
  public void GetDailyMissionRewrad(DailyMissionEnum dailyMissionEnum)
  {
    // Each mission type maps to its own config entry, granted with autoSave left true; other
    // values grant nothing.
    switch (dailyMissionEnum)
    {
      case DailyMissionEnum.DefeatEnemy:
        {
          GetReward(dailyMissionRewardConfig.defeatEnemyDailyMissionReward);
        }
        break;
      case DailyMissionEnum.RefineEquip:
        {
          GetReward(dailyMissionRewardConfig.refineEquipDailyMissionReward);
        }
        break;
      case DailyMissionEnum.DecomposeEquip:
        {
          GetReward(dailyMissionRewardConfig.decomposeEquipDailyMissionReward);
        }
        break;
      case DailyMissionEnum.BuyShopItem:
        {
          GetReward(dailyMissionRewardConfig.buyShopItemDailyMissionReward);
        }
        break;
      case DailyMissionEnum.Lottery:
        {
          GetReward(dailyMissionRewardConfig.lotteryDailyMissionReward);
        }
        break;
      case DailyMissionEnum.AD:
        {
          GetReward(dailyMissionRewardConfig.seeADDailyMissionReward);
        }
        break;
      case DailyMissionEnum.PassGameCopy:
        {
          GetReward(dailyMissionRewardConfig.gameCopyMissionReward);
        }
        break;
      
      case DailyMissionEnum.RebuildEquip:
        {
          GetReward(dailyMissionRewardConfig.rebuildEquipMisssionReward);
        }
        break;
      case DailyMissionEnum.CleanEquip:
        {
          GetReward(dailyMissionRewardConfig.clearEquipMissionReward);
        }
        break;
    }
  }
  #endregion

  #region 战令
  /// <summary>
  /// Rebuilds both battle pass tracks in code, each with 300 steps at pass indexes 5, 10, up to
  /// 1500, overwriting whatever battlePassConfig held.
  /// </summary>
  public void InitBattlePassData(){
    List<BattlePassRewardData> battlePassRewardDatasFree = new List<BattlePassRewardData>();
    // Every free step is a green-quality diamond reward with zero appear probability and an empty
    // cost.
    for(int i=1;i<=300;i++){
      BattlePassRewardData battlePassRewardData = new BattlePassRewardData();
      battlePassRewardData.passIndex=i*5;
      RewardData rewardData = new RewardData();
      rewardData.Name = "钻石";
      rewardData.rewardEnum = RewardEnum.diamond;
      rewardData.equipmentLevel = EquipmentLevelEnum.Green;
      rewardData.equipOrGemstoneId = 0;
      rewardData.gameCopyEnum = GameCopyEnum.None;
      rewardData.appearProb = 0;
      rewardData.isFree = true;
      rewardData.cost = new RefineCost();
      battlePassRewardData.rewardData = rewardData;
      battlePassRewardDatasFree.Add(battlePassRewardData);
    }

    List<BattlePassRewardData> battlePassRewardDatasAd = new List<BattlePassRewardData>();
    for(int i=1;i<=300;i++){
      BattlePassRewardData battlePassRewardData = new BattlePassRewardData();
      battlePassRewardData.passIndex=i*5;
      // The ad track cycles by i mod 3: i=1 at index 5 is purple diamonds, i=2 at 10 is random red
      // equipment, i=3 at 15 is a random red gemstone, then it repeats.
      var modulo=i%3;
      RewardData rewardData = new RewardData();
      switch(modulo){
        case 1:
        rewardData.Name = "钻石";
        rewardData.rewardEnum = RewardEnum.diamond;
        rewardData.equipmentLevel = EquipmentLevelEnum.Purple;
        rewardData.equipOrGemstoneId = 0;
        rewardData.gameCopyEnum = GameCopyEnum.None;
        rewardData.appearProb = 0;
        rewardData.isFree = true;
        rewardData.cost = new RefineCost();
        break;
        case 2:
        rewardData.Name = "随机史诗装备";
        rewardData.rewardEnum = RewardEnum.equipment;
        rewardData.equipmentLevel = EquipmentLevelEnum.Red;
        rewardData.equipOrGemstoneId = 0;
        rewardData.gameCopyEnum = GameCopyEnum.None;
        rewardData.appearProb = 0;
        rewardData.isFree = true;
        rewardData.cost = new RefineCost();
        break;
        case 0:
        rewardData.Name = "随机史诗宝石";
        rewardData.rewardEnum = RewardEnum.gemstone;
        rewardData.equipmentLevel = EquipmentLevelEnum.Red;
        rewardData.equipOrGemstoneId = 0;
        rewardData.gameCopyEnum = GameCopyEnum.None;
        rewardData.appearProb = 0;
        rewardData.isFree = true;
        rewardData.cost = new RefineCost();
        break;
      }
      battlePassRewardData.rewardData = rewardData;
      battlePassRewardDatasAd.Add(battlePassRewardData);
    }

    battlePassConfig.freeReward = battlePassRewardDatasFree;
    battlePassConfig.adReward = battlePassRewardDatasAd;
  }
  #endregion
}
