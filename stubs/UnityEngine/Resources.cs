// Stand-in for UnityEngine.Resources: reads Resources/<path>.json from the output folder.
// A ScriptableObject is filled by JsonUtility's rules; a GameObject prefab file names its
// components (by type name), their field values and its children, and loads as an inactive asset;
// art types with no file give a blank placeholder named by the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Root, path + ".json");
            bool exists = File.Exists(file);
            bool prefabKind = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object);
            string key = (prefabKind ? "prefab:" : type.FullName + ":") + path;
            if (!cache.TryGetValue(key, out Object asset) || asset == null)
            {
                asset = null;
                if (prefabKind && exists) asset = PrefabLoader.Load(JObject.Parse(File.ReadAllText(file)), Path.GetFileName(path));
                else if (typeof(ScriptableObject).IsAssignableFrom(type) && exists)
                {
                    var so = ScriptableObject.CreateInstance(type);
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                    so.name = Path.GetFileName(path);
                    asset = so;
                }
                else if (type == typeof(TextAsset) && exists) asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                else if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(AudioClip) || type == typeof(Material))
                {
                    asset = (Object)Activator.CreateInstance(type, true);
                    asset.name = path;
                }
                if (asset == null) return null;
                cache[key] = asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.json").OrderBy(f => f)
                .Select(f => Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/')))
                .Where(a => a != null).ToArray();
        }

        /// <summary>
        /// The asset is loaded at once and the request is already done when returned, whereas
        /// Unity's request finishes on a later frame.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest(Load<T>(path)); }
        /// <summary>
        /// This finishes at once and frees nothing, unlike Unity, which unloads assets that nothing
        /// references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new ResourceRequest(null); }
        /// <summary>
        /// An empty body: the asset stays cached and loaded, whereas Unity unloads it from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; }
        internal ResourceRequest(Object asset) { this.asset = asset; Complete(); }
    }

    /// <summary>
    /// Builds a prefab from its JSON: {"name", "active", "tag", "components": [{"type", "enabled", "fields": {...}}],
    /// "children": [...]}. Object fields take "@path" (within the prefab) or a Resources path.
    /// </summary>
    internal static class PrefabLoader
    {
        internal static GameObject Load(JObject json, string name)
        {
            var pending = new List<KeyValuePair<Component, JObject>>();
            GameObject root = Build(json, name, pending);
            GameObject previous = ObjectReferenceConverter.prefabRoot;
            ObjectReferenceConverter.prefabRoot = root;
            try
            {
                foreach (var pair in pending)
                {
                    Component c = pair.Key;
                    if (pair.Value != null)
                        foreach (var prop in pair.Value)
                        {
                            var f = SerializedFields.Of(c.GetType()).FirstOrDefault(x => x.Name == prop.Key);
                            if (f == null) { Debug.LogError("Prefab field not found: " + c.GetType().Name + "." + prop.Key); continue; }
                            f.SetValue(c, JsonUtility.Convert(prop.Value, f.FieldType));
                        }
                }
                foreach (var pair in pending) SceneWiring.Wire(pair.Key);
            }
            finally { ObjectReferenceConverter.prefabRoot = previous; }
            return root;
        }

        static GameObject Build(JObject json, string name, List<KeyValuePair<Component, JObject>> pending)
        {
            var go = new GameObject((string)json["name"] ?? name, true);
            go.activeSelfValue = (bool?)json["active"] ?? true;
            if (json["tag"] != null) go.tag = (string)json["tag"];
            if (json["components"] is JArray components)
                foreach (JObject cj in components)
                {
                    string typeName = (string)cj["type"];
                    Type type = TypeByName.Find(typeName);
                    if (type == null) { Debug.LogError("Prefab component type not found: " + typeName); continue; }
                    Component c = go.AddComponentRaw(type);
                    if (c is Behaviour b && cj["enabled"] != null) b.enabledSilently((bool)cj["enabled"]);
                    pending.Add(new KeyValuePair<Component, JObject>(c, cj["fields"] as JObject));
                }
            if (json["children"] is JArray children)
                foreach (JObject child in children)
                    Build(child, "GameObject", pending).transform.SetParent(go.transform, false);
            return go;
        }
    }

    internal static class TypeByName
    {
        static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();

        internal static Type Find(string name)
        {
            if (cache.TryGetValue(name, out Type t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch { continue; }
                t = types.FirstOrDefault(x => x.FullName == name) ?? types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                if (t != null) break;
            }
            return cache[name] = t;
        }
    }
}
