/// <summary>
/// Equipment slot.
/// </summary>
public enum EquipmentEnum
{
    Head,        //头盔
    Body,        //防具
    Shoes,       //鞋子
    Weapon,      //武器
    OffHand,     //副手
    Accessories, //饰品
}
