// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): values
// kept through UnityEngine.PlayerPrefs under a prefixed key, in plain form (no encryption).
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        const string KeyPrefix = "ObscuredPrefs.";

        public static bool HasKey(string key) { return PlayerPrefs.HasKey(KeyPrefix + key); }

        public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(KeyPrefix + key, defaultValue); }

        public static void SetString(string key, string value) { PlayerPrefs.SetString(KeyPrefix + key, value); }
    }
}
