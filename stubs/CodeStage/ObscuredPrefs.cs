// Stand-in for the CodeStage Anti-Cheat ObscuredPrefs: values kept plainly through PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
    }
}
