// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredLong (CodeStage.AntiCheat.ObscuredTypes): a plain
// long holder, no obfuscation; serialized as a plain number.
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    [JsonConverter(typeof(ObscuredNumberConverter))]
    public struct ObscuredLong : IEquatable<ObscuredLong>
    {
        /// <summary>
        /// The toolkit's type keeps the long encrypted and can report tampering; here it sits
        /// unencrypted, watched by nothing.
        /// </summary>
        [SerializeField] long value;

        ObscuredLong(long value) { this.value = value; }

        public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
        public static implicit operator long(ObscuredLong value) { return value.value; }

        public static ObscuredLong operator ++(ObscuredLong input) { return new ObscuredLong(input.value + 1); }
        public static ObscuredLong operator --(ObscuredLong input) { return new ObscuredLong(input.value - 1); }

        public bool Equals(ObscuredLong other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredLong o && Equals(o); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }
}
