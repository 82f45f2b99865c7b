// Stand-in for UnityEngine.JsonUtility, built on Newtonsoft.Json with Unity's field rules:
// public and [SerializeField] fields only, no properties, lists replaced rather than appended,
// missing members keep their current values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            NullValueHandling = NullValueHandling.Include,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            // A primitive or an array passed directly comes out as a JSON value or array here;
            // Unity serializes only an object's fields and gives {} for those.
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(ScriptableObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + "'.");
            object o = SerializedFields.Create(type);
            JsonConvert.PopulateObject(json, o, Settings);
            return o;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings);
        }

        /// <summary>A prefab field's value: object references (alone or in a list) resolve by path.</summary>
        internal static object Convert(JToken token, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type) && token.Type == JTokenType.String)
                return ObjectReferenceConverter.Resolve((string)token, type);
            Type element = SerializedFields.ElementType(type);
            if (element != null && typeof(Object).IsAssignableFrom(element) && token is JArray array)
            {
                Array items = Array.CreateInstance(element, array.Count);
                for (int i = 0; i < array.Count; i++) items.SetValue(Convert(array[i], element), i);
                if (type.IsArray) return items;
                var list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            return token.ToObject(type, JsonSerializer.Create(Settings));
        }
    }

    internal class UnityContractResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            return SerializedFields.Of(objectType).Cast<MemberInfo>().ToList();
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty p = base.CreateProperty(member, memberSerialization);
            p.Readable = true;
            p.Writable = true;
            if (typeof(Object).IsAssignableFrom(p.PropertyType)) p.Converter = ObjectReferenceConverter.Instance;
            Type element = SerializedFields.ElementType(p.PropertyType);
            if (element != null && typeof(Object).IsAssignableFrom(element)) p.ItemConverter = ObjectReferenceConverter.Instance;
            return p;
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            JsonObjectContract c = base.CreateObjectContract(objectType);
            c.MemberSerialization = MemberSerialization.Fields;
            if (c.DefaultCreator == null && !objectType.IsAbstract)
                c.DefaultCreator = () => SerializedFields.Create(objectType);
            return c;
        }
    }

    /// <summary>
    /// Object references in data: written as null; read from a string, "@path" within the prefab being
    /// loaded, otherwise a Resources path.
    /// </summary>
    internal class ObjectReferenceConverter : JsonConverter
    {
        internal static readonly ObjectReferenceConverter Instance = new ObjectReferenceConverter();
        [ThreadStatic] internal static GameObject prefabRoot;

        public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

        /// <summary>
        /// References are written as null here; Unity's JsonUtility writes them as an instance ID.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { writer.WriteNull(); }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken token = JToken.Load(reader);
            if (token.Type != JTokenType.String) return existingValue;
            return Resolve((string)token, objectType);
        }

        internal static Object Resolve(string reference, Type type)
        {
            if (reference.StartsWith("@") && prefabRoot != null)
            {
                Transform t = reference.Length == 1 ? prefabRoot.transform : prefabRoot.transform.Find(reference.Substring(1));
                if (t == null) { Debug.LogError("Prefab reference not found: " + reference); return null; }
                if (type == typeof(GameObject)) return t.gameObject;
                if (type == typeof(Transform) || type == typeof(RectTransform)) return t;
                return t.gameObject.GetComponent(type);
            }
            return Resources.Load(reference, type);
        }
    }
}
