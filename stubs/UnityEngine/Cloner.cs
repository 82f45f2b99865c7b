// Instantiate's copy: clones a GameObject hierarchy with its components' serialized fields;
// references into the source hierarchy point into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static GameObject CloneHierarchy(GameObject source, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = CreateTree(source, map);
            clone.name = source.name + "(Clone)";
            clone.transform.SetParent(parent, false);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform))
                    CopyFields(src, pair.Value, map);
            var behaviours = new List<MonoBehaviour>();
            Collect(clone, behaviours);
            foreach (MonoBehaviour mb in behaviours) Scheduler.Created(mb);
            return clone;
        }

        static GameObject CreateTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
            go.activeSelfValue = source.activeSelfValue;
            map[source] = go;
            Transform st = source.transform, ct = go.transform;
            ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
            if (st is RectTransform sr && ct is RectTransform cr) { cr.sizeDelta = sr.sizeDelta; cr.anchorMin = sr.anchorMin; cr.anchorMax = sr.anchorMax; cr.pivot = sr.pivot; }
            map[st] = ct;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = go.AddComponentRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).enabledSilently(b.enabled);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                GameObject childClone = CreateTree(child.gameObject, map);
                childClone.transform.SetParent(ct, false);
            }
            return go;
        }

        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            foreach (Component c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields.Of(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, 0));
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is string || type.IsPrimitive || type.IsEnum || value.GetType().IsValueType && !HasReferences(value.GetType())) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), array.GetType().GetElementType(), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && SerializedFields.ElementType(value.GetType()) is Type et)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, et, map, depth + 1));
                return copy;
            }
            // Past this depth, nested plain objects are shared with the source instead of copied,
            // so the clone and the source alias them. Unity copies nested serialized data only
            // down to its serialization depth limit.
            if (depth > 7) return value;
            object plain = SerializedFields.Create(value.GetType());
            foreach (FieldInfo f in SerializedFields.Of(value.GetType()))
                f.SetValue(plain, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
            return plain;
        }

        static bool HasReferences(Type t)
        {
            foreach (FieldInfo f in SerializedFields.Of(t))
                if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum) return true;
            return false;
        }
    }
}
