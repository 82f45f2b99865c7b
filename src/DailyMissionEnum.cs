/// <summary>
/// Daily missions. DailyMissionDialog casts row indexes 0 to 8 to this enum, in this order.
/// </summary>
public enum DailyMissionEnum
{
    DefeatEnemy = 0,    //击败敌人
    RefineEquip = 1,    //强化装备
    DecomposeEquip = 2, //分解装备
    BuyShopItem = 3,    //购买物品
    Lottery = 4,        //抽奖
    AD = 5,             //观看广告
    PassGameCopy = 6,   //挑战副本
    RebuildEquip = 7,   //重铸装备
    CleanEquip = 8,     //洗练装备
}
