// Stand-in helper for CodeStage Anti-Cheat Toolkit's obscured numbers: JSON reads and writes them as
// plain numbers (JsonUtility and Newtonsoft alike).
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal sealed class ObscuredNumberConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) { return objectType == typeof(ObscuredInt) || objectType == typeof(ObscuredLong); }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is ObscuredInt i) writer.WriteValue((int)i);
            else writer.WriteValue((long)(ObscuredLong)value);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            long number = reader.TokenType == JsonToken.Null ? 0 : Convert.ToInt64(reader.Value);
            if (objectType == typeof(ObscuredInt)) return (ObscuredInt)(int)number;
            return (ObscuredLong)number;
        }
    }
}
