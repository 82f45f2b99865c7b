/// <summary>
/// Gem set colour. GemstoneBuffManager casts the first gem's id to this enum, so the values
/// follow the gem ids; Non means no set.
/// </summary>
public enum GemstoneBuffEnum
{
    Non = 0,
    Red = 1,    //红 buff 13
    Orange = 2, //橙 buff 14
    Yellow = 3, //黄 buff 15
    Green = 4,  //绿 buff 16
    Blue = 5,   //蓝 buff 17
    Brown = 6,  //棕 buff 18
    Purple = 7, //紫 buff 19
}
