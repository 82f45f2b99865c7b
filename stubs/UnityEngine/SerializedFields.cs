// Unity's serialization field rules, shared by JsonUtility, Instantiate and the blank scene wiring:
// public or [SerializeField] instance fields (base classes' too), not [NonSerialized], static or
// readonly, of a type Unity serializes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Of(Type type)
        {
            lock (cache)
            {
                if (cache.TryGetValue(type, out FieldInfo[] fields)) return fields;
                var list = new List<FieldInfo>();
                var chain = new List<Type>();
                for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                     && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(ValueType); t = t.BaseType)
                    chain.Insert(0, t);
                foreach (Type t in chain)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Auto-property backing fields are skipped here even when marked [field:
                        // SerializeField], unlike Unity, which serializes such a field.
                        if (f.IsInitOnly || f.IsNotSerialized || f.Name.Contains("k__BackingField")) continue;
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        if (!IsSerializableType(f.FieldType)) continue;
                        list.Add(f);
                    }
                return cache[type] = list.ToArray();
            }
        }

        internal static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        internal static bool IsSerializableType(Type t)
        {
            Type element = ElementType(t);
            if (element != null) return ElementType(element) == null && IsSerializableType(element);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsInterface || t.IsAbstract || t.IsPointer || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsGenericType && t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            if (t.Namespace == "System" || (t.Namespace != null && t.Namespace.StartsWith("System."))) return false;
            return t.IsSerializable || t.GetCustomAttribute<SerializableAttribute>() != null;
        }

        /// <summary>A new instance as Unity's deserializer makes it: through the parameterless constructor, or none where there is none.</summary>
        internal static object Create(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>A new value for a serializable plain type, with its lists empty and strings "" as Unity's deserializer gives them.</summary>
        internal static object NewPlain(Type t, int depth)
        {
            if (ElementType(t) != null) return t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t);
            if (t == typeof(string)) return "";
            if (t.IsValueType || typeof(Object).IsAssignableFrom(t) || depth > 7) return null;
            object o = Create(t);
            FillPlain(o, depth + 1);
            return o;
        }

        internal static void FillPlain(object o, int depth)
        {
            foreach (FieldInfo f in Of(o.GetType()))
            {
                if (f.FieldType.IsValueType || typeof(Object).IsAssignableFrom(f.FieldType) || f.GetValue(o) != null) continue;
                f.SetValue(o, NewPlain(f.FieldType, depth));
            }
        }
    }
}
