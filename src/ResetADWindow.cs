/// <summary>
/// An empty UIBase subclass with no members of its own.
/// </summary>
public class ResetADWindow : UIBase
{
   
}
