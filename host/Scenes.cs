// The two scenes as the host builds them: the objects that hold the game's components. Fields
// left empty get the stand-in's blank wiring; ScriptableObject configs load from Resources/Configs.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    public static void BuildEntry()
    {
        var entry = new GameObject("Entry").AddComponent<Entry>();
        entry.progressText.gameObject.SetActive(false);
        entry.progressSlider.gameObject.SetActive(false);
        Add<DialogManager>("DialogCanvas");
    }

    public static void BuildPlaceMent()
    {
        Add<DialogManager>("DialogCanvas");
        Add<GameControl>("GameControl");
    }

    static T Add<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        LoadConfigs(component);
        go.SetActive(true);
        return component;
    }

    /// <summary>Sets each empty ScriptableObject field from Resources/Configs/&lt;type name&gt;, as the scene would.</summary>
    static void LoadConfigs(Component component)
    {
        for (var t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (typeof(ScriptableObject).IsAssignableFrom(f.FieldType) && f.GetValue(component) == null)
                    f.SetValue(component, Resources.Load("Configs/" + f.FieldType.Name, f.FieldType));
    }
}
