// Stand-in for UnityEngine.GameObject: components, activity and hierarchy lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool dontDestroyOnLoad;
        /// <summary>True for a prefab loaded by Resources: an inactive asset outside the scene.</summary>
        internal bool isAsset;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            // Every object gets a RectTransform here, where Unity gives a plain Transform unless
            // the object is UI.
            transform = new RectTransform();
            transform.Attach(this);
            components.Add(transform);
            if (!asset) SceneRegistry.Register(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && !isAsset && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool isStatic { get; set; }
        /// <summary>
        /// Always the active scene here, even for objects kept by DontDestroyOnLoad; Unity returns
        /// the scene the object is actually in.
        /// </summary>
        public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene();

        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed) return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            bool nowActive = activeInHierarchy;
            if (wasActive != nowActive) PropagateActive(nowActive);
        }

        internal void PropagateActive(bool nowActive)
        {
            if (nowActive)
            {
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb) Scheduler.Activate(mb);
            }
            else
            {
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb) Scheduler.Deactivate(mb);
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelfValue) child.gameObject.PropagateActive(nowActive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            SceneWiring.Wire(c);
            if (c is MonoBehaviour mb) Scheduler.Created(mb);
            return c;
        }

        /// <summary>Adds a component whose fields are set by the caller (prefab loading, cloning): no wiring, no Awake yet.</summary>
        internal Component AddComponentRaw(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var result = new List<Component>();
            Collect(this, type, includeInactive, result);
            return result.ToArray();
        }
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && !go.activeSelfValue) return;
            result.AddRange(go.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
            foreach (Transform child in go.transform.children) Collect(child.gameObject, type, includeInactive, result);
        }

        /// <summary>
        /// includeInactive is ignored and inactive ancestors are searched too; by default Unity
        /// skips components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>(bool includeInactive = false) { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        /// <summary>
        /// Here too includeInactive is ignored.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            for (Transform t = transform; t != null; t = t.parent) result.AddRange(t.gameObject.GetComponents<T>());
            return result.ToArray();
        }

        /// <summary>
        /// An undefined tag simply gives false here; Unity reports an error for a tag not defined
        /// in the Tag Manager.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>
        /// The options argument is never read here; in Unity, RequireReceiver makes a method that
        /// no component has an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) Scheduler.CallByName(mb, methodName, value);
        }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true)) Scheduler.CallByName(mb, methodName, value);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in SceneRegistry.RootObjects())
                    if (root.name == parts[0] && root.activeInHierarchy)
                    {
                        Transform t = root.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return SceneRegistry.AllSceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// An undefined tag gives null here; Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return SceneRegistry.AllSceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return SceneRegistry.AllSceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) PropagateActive(false);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb) Scheduler.Destroyed(mb);
                c.destroyed = true;
            }
            if (transform.parent != null) transform.parent.children.Remove(transform);
            destroyed = true;
            SceneRegistry.Unregister(this);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
