// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): a plain
// int holder, no obfuscation; serialized as a plain number.
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    [JsonConverter(typeof(ObscuredNumberConverter))]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        /// <summary>
        /// The toolkit keeps the value encrypted and can report tampering; here it sits unencrypted
        /// and nothing detects changes.
        /// </summary>
        [SerializeField] int value;

        ObscuredInt(int value) { this.value = value; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.value; }

        public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input.value + 1); }
        public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input.value - 1); }

        public bool Equals(ObscuredInt other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }
}
