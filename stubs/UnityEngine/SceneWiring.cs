// Blank scene wiring: stands in for the scene and prefab wiring that is not written. A serialized
// field that holds no reference gets a blank one when its component is created: a child
// GameObject named after the field with a component of the field's type (or the ancestor's
// component where an ancestor already carries that type), a blank GameObject, Sprite, Texture2D,
// AudioClip or Material; serialized lists, arrays and plain classes start empty.
using System;
using System.Reflection;

namespace UnityEngine
{
    internal static class SceneWiring
    {
        internal static void Wire(Component c)
        {
            foreach (FieldInfo f in SerializedFields.Of(c.GetType()))
            {
                if (f.GetCustomAttribute<HideInInspector>() != null) continue;
                object value = f.GetValue(c);
                if (value is Object o ? o : value != null) continue;
                object blank = Blank(c, f.FieldType, f.Name);
                if (blank != null) f.SetValue(c, blank);
            }
        }

        static object Blank(Component owner, Type t, string name)
        {
            if (t == typeof(GameObject)) return Child(owner, name).gameObject;
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.IsAbstract || t.IsInterface) return null;
                if (!typeof(Transform).IsAssignableFrom(t))
                    for (Transform a = owner.transform; a != null; a = a.parent)
                    {
                        Component found = a.gameObject.GetComponent(t);
                        if (found != null) return found;
                    }
                Transform child = Child(owner, name);
                return child.gameObject.AddComponent(t);
            }
            if (t == typeof(Sprite) || t == typeof(Texture2D) || t == typeof(Texture) || t == typeof(AudioClip) || t == typeof(Material))
            {
                var asset = (Object)Activator.CreateInstance(t, true);
                asset.name = name;
                return asset;
            }
            if (typeof(Object).IsAssignableFrom(t)) return null;
            return SerializedFields.NewPlain(t, 0);
        }

        static Transform Child(Component owner, string name)
        {
            var go = new GameObject(name, owner.gameObject.isAsset);
            go.transform.SetParent(owner.transform, false);
            return go.transform;
        }
    }
}
