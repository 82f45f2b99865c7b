/// <summary>
/// Base for character states: OnStateBreathe forwards each tick to the subclass's StateBreathe, and
/// the enter and exit hooks do nothing by default.
/// </summary>
public abstract class BaseCharacterControState<T> : IState<T>{
    public T StateReference { get ; set ; }
    protected abstract void StateBreathe();
    
    
    public void OnStateBreathe()
    {
        StateBreathe();

    }

    public virtual void OnStateEnter()
    {
    }

    public virtual void OnStateExit()
    {
    }
}
