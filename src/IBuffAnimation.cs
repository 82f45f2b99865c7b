/// <summary>
/// The effect shown while a buff type is active on a unit.
/// </summary>
public interface IBuffAnimation
{
    void StartAnimation(ControlBase controlBase);

    void ProcessAnimation();

    void StopAnimation();
}
