/// <summary>
/// Generic state with enter, ongoing and exit hooks and a typed reference.
/// </summary>
public interface IState<T>
{
    T StateReference{ get; set; }
    void OnStateEnter();
    void OnStateBreathe();
    void OnStateExit();
}
