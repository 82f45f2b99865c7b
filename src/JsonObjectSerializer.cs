/*
 * Wraps Json.NET behind one shared instance created on first access. Serialize applies camelCase
 * names, while Deserialize uses Json.NET defaults, which match names case-insensitively. So
 * camelCase JSON still fills fields such as Avatar.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

public class JsonObjectSerializer
{
    private static JsonObjectSerializer instance;

    // 单例
    public static JsonObjectSerializer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new JsonObjectSerializer();
            }
            return instance;
        }
    }

    private readonly JsonSerializerSettings settings = new JsonSerializerSettings()
    {
        ContractResolver = new CamelCasePropertyNamesContractResolver()
    };

    // 反序列化json对象
    public T Deserialize<T>(string content)
    {
        // 实现反序列化string输出string
        if (typeof(T) == typeof(string))
            return (T)(object)content;

        try
        {
            // 调用json.net实现反序列化json->class
            return JsonConvert.DeserializeObject<T>(content);
        }
        catch (Exception)
        {
            // Any parse error becomes default(T), which is null for classes and is treated by
            // callers as a failed parse.
            return default(T);
        }
    }

    // 序列化json对象
    public string Serialize<T>(T obj)
    {
        // 调用json.net实现序列化class->json
        return JsonConvert.SerializeObject(obj, settings);
    }
}
