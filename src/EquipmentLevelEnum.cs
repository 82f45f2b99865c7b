/// <summary>
/// Item quality. Values start at 1: decompose gives value², gem composition caps at 6 (Red),
/// and the decompose settings list is indexed value - 1.
/// </summary>
public enum EquipmentLevelEnum
{
    White = 1,  //普通
    Green = 2,  //高级
    Blue = 3,   //稀有
    Purple = 4, //勇者
    Orange = 5, //传说
    Red = 6,    //史诗
}
