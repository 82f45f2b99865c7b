/// <summary>
/// A buff on a unit; BuffBase is the common implementation.
/// </summary>
public interface IBuff
{
    int GetPriority();

    object ProcessBuffEffect(object data);

    System.Type GetAnimationType();

    IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null);

    BuffEffectType GetBuffEffectType();

    BuffType GetBuffType();

    void SetRestTime(float time);

    float GetRestTime();

    int GetBuffId();

    string GetBuffDescribe();

    void SetBuffLevel(EquipmentLevelEnum equipmentLevelEnum);

    int GetBuffLevel();
}
