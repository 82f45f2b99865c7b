/*
 * Gives each MonoBehaviour type T one shared component: Instance returns the cached one, else
 * searches the scene, else creates a GameObject named after T holding a new one.
 */
using UnityEngine;

public abstract class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
  private static T instance;
  public static T Instance
  {
    get
    {
      // Unity's null check also treats a destroyed component as null.
      if (instance == null)
      {
        instance = (T)FindObjectOfType(typeof(T));

        if (instance == null)
        {
          lock (lockObj)
          {
            if (instance == null)
            {
              var singletonObject = new GameObject();
              instance = singletonObject.AddComponent<T>();
              singletonObject.name = "(Singleton) " + typeof(T).Name;
            }
          }

        }
      }
      return instance;
    }
  }
  private static object lockObj = new object();
}
