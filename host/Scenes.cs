// The two scenes as the host builds them: the objects that hold the game's components. Fields
// left empty get the stand-in's blank wiring; ScriptableObject configs load from
// Resources/Configs/<type name>; objects that carry data (unit lists, toasts) load as prefabs.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void BuildEntry()
    {
        Services();
        var entry = Add<Entry>("Entry");
        entry.progressText.gameObject.SetActive(false);
        entry.progressSlider.gameObject.SetActive(false);
    }

    public static void BuildPlaceMent()
    {
        Services();
        var managers = new GameObject("Managers").transform;
        Add<EquipmentManager>("EquipmentManager", managers);
        Add<GemstoneManager>("GemstoneManager", managers);
        Add<EquipmentColumnManager>("EquipmentColumnManager", managers);
        Add<ExperienceManager>("ExperienceManager", managers);
        Add<RewardManager>("RewardManager", managers);
        Add<GameCopyManager>("GameCopyManager", managers);
        Add<SkillManager>("SkillManager", managers);
        Prefab("Prefabs/PanelPlacementSkillManager", managers);
        Add<InputKeyManager>("InputKeyManager", managers);
        Add<HttpManager>("HttpManager", managers);
        Add<AdvertisementManager>("AdvertisementManager", managers);
        Add<CdkManager>("CdkManager", managers);
        Prefab("Prefabs/UnitManager", managers);

        var battle = new GameObject("Battle").transform;
        var players = Add<PlayerSpawner>("PlayerSpawner", battle);
        // Heroes go left of the container: with side -1 the five points sit at local x = -2, -3,
        // -4, -5, -6, in that list order.
        players.playerSpawnPositionList = Positions(players.playerSpawnContainer, 5, -1f);
        var enemies = Add<EnemySpawner>("EnemySpawner", battle);
        // Ten enemy points mirror the heroes on the right, at local x = 2 up to 11, each turned
        // 180 degrees about Y so they face the heroes.
        enemies.enemySpawnPosition = Positions(enemies.enemySpawnContainer, 10, 1f).ToArray();
        Add<GameControl>("GameControl");

        var canvas = new GameObject("Canvas").transform;
        Prefab("Prefabs/BattleUI", canvas);
        Add<TopMenuUI>("TopMenuUI", canvas);
        var tabs = Add<BottomMenuUI>("BottomMenuUI", canvas);
        // One shared ToggleGroup makes the bottom tabs exclusive, so switching one tab on switches
        // the others off; only toggles already under BottomMenuUI when this line runs join the
        // group.
        var group = tabs.gameObject.AddComponent<ToggleGroup>();
        foreach (Toggle tab in tabs.GetComponentsInChildren<Toggle>()) tab.group = group;
        Prefab("Prefabs/DpsPanel", canvas);
        Add<UIManager>("UIManager", canvas);
    }

    /// <summary>What both scenes hold: the clock, the toasts and the dialog canvas.</summary>
    static void Services()
    {
        Add<TimerManager>("TimerManager");
        Add<TapLoginManager>("TapLoginManager");
        Add<DialogManager>("DialogCanvas");
        Prefab("Prefabs/ToastManager", null);
    }

    /// <summary>Spawn points in a row from the middle of the field outwards; enemies (side 1) face the heroes.</summary>
    static List<Transform> Positions(Transform container, int count, float side)
    {
        var list = new List<Transform>();
        for (int i = 0; i < count; i++)
        {
            var pos = new GameObject("Position" + i).transform;
            pos.SetParent(container, false);
            // Index 0 stands nearest the middle and each next point one unit further out; the
            // first point starts 2 units from the container's origin.
            pos.localPosition = new Vector3(side * (2 + i), 0, 0);
            if (side > 0) pos.localRotation = Quaternion.Euler(0, 180, 0);
            list.Add(pos);
        }
        return list;
    }

    static GameObject Prefab(string path, Transform parent)
    {
        var prefab = Resources.Load<GameObject>(path);
        var go = Object.Instantiate(prefab, parent);
        // Instantiate names the copy with a "(Clone)" suffix; putting back the prefab's own name
        // keeps the paths that Commands.Find matches by name working.
        go.name = prefab.name;
        return go;
    }

    /// <summary>
    /// A null parent leaves the new object at the scene root, where Commands.Find starts its path
    /// search.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        // The object stays inactive while the component is added and its configs are filled, so
        // Awake and OnEnable run only at the SetActive(true) below, after every empty config field
        // has been set.
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        T component = go.AddComponent<T>();
        LoadConfigs(component);
        go.SetActive(true);
        return component;
    }

    /// <summary>Sets each empty ScriptableObject field from Resources/Configs/&lt;type name&gt;, as the scene would.</summary>
    static void LoadConfigs(Component component)
    {
        // Walks from the component's own type up through its base classes and stops before
        // MonoBehaviour; DeclaredOnly reads each class's own fields, private ones included, once
        // per level. A field that already holds a value is kept, and a config with no matching
        // resource stays null.
        for (var t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (typeof(ScriptableObject).IsAssignableFrom(f.FieldType) && f.GetValue(component) == null)
                    f.SetValue(component, Resources.Load("Configs/" + f.FieldType.Name, f.FieldType));
    }
}
