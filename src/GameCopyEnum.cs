/// <summary>
/// Game copy (dungeon) kind. None is the default of a reward that names no copy.
/// </summary>
public enum GameCopyEnum
{
    None = 0,
    Normal = 1,       //世界主线
    Coin = 2,         //金币副本
    Diamond = 3,      //钻石副本
    Experience = 4,   //经验副本
    Equipment = 5,    //装备副本
    Gemstone = 6,     //宝石副本
    SkeletonKing = 7, //骷髅王
}
