// Stand-in for the engine's scene object list: the root objects of the loaded scene.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class SceneRegistry
    {
        static readonly List<GameObject> roots = new List<GameObject>();

        internal static void Register(GameObject go) { AddRoot(go); }
        internal static void Unregister(GameObject go) { roots.Remove(go); }
        internal static void AddRoot(GameObject go) { if (!go.isAsset && !roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static int RootIndex(GameObject go) { return roots.IndexOf(go); }

        internal static List<GameObject> RootObjects() { return new List<GameObject>(roots); }

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Walk(root)) yield return go;
        }

        static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Walk(child.gameObject)) yield return g;
        }
    }
}
