/// <summary>
/// Weapon kind of a piece of equipment; Other for non-weapons.
/// </summary>
public enum EquipmentType
{
    Other,     //无职业
    Sword,     //单手剑 战士
    Dagger,    //匕首 刺客
    MagicWand, //法杖 法师
    Axe,       //单手斧 狂战士
    Hammer,    //战锤 圣骑士
}
