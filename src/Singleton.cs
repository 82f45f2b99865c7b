/// <summary>
/// Holds one shared T, built on the first Instance read; Lazy makes that creation thread-safe.
/// </summary>
public abstract class Singleton<T> where T : class, new()
{

  private static readonly System.Lazy<T> instance = new System.Lazy<T>(() => System.Activator.CreateInstance<T>());
  public static T Instance
  {
    get { return instance.Value; }
  }

  protected Singleton()
  {
  }
}
