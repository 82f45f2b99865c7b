/// <summary>
/// Resources folders of effect prefabs; callers append the rest of the path.
/// </summary>
public class ResourceDefine
{
    public const string SkillEffect = "SkillEffect/";
    public const string BuffEffect = "SkillEffect/BuffEffect/";
}
