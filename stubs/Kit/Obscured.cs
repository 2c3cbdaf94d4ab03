// Stand-in for CodeStage's Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): the obscured
// types hold the plain value, and ObscuredPrefs stores values as they are through PlayerPrefs
// (longs as strings, bools as ints). No encryption.
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        private readonly int m_Value;
        private ObscuredInt(int value) { m_Value = value; }
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.m_Value; }
    }

    public struct ObscuredFloat
    {
        private readonly float m_Value;
        private ObscuredFloat(float value) { m_Value = value; }
        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.m_Value; }
        public static bool operator ==(ObscuredFloat a, ObscuredFloat b) { return a.m_Value == b.m_Value; }
        public static bool operator !=(ObscuredFloat a, ObscuredFloat b) { return a.m_Value != b.m_Value; }
    }

    public struct ObscuredBool
    {
        private readonly bool m_Value;
        private ObscuredBool(bool value) { m_Value = value; }
        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.m_Value; }
        public static bool operator ==(ObscuredBool a, ObscuredBool b) { return a.m_Value == b.m_Value; }
        public static bool operator !=(ObscuredBool a, ObscuredBool b) { return a.m_Value != b.m_Value; }
    }

    public static class ObscuredPrefs
    {
        /// <summary>
        /// Keys and values reach PlayerPrefs unchanged, so PlayerPrefs.GetInt on the same key reads
        /// what SetInt stored. The real ObscuredPrefs encrypts both, so a plain PlayerPrefs read
        /// there does not see them.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static float GetFloat(string key, float defaultValue = 0f) { return PlayerPrefs.GetFloat(key, defaultValue); }
        public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
        public static bool GetBool(string key, bool defaultValue = false) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0; }
        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

        public static long GetLong(string key, long defaultValue = 0)
        {
            long v;
            return long.TryParse(PlayerPrefs.GetString(key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static void SetLong(string key, long value) { PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
        public static void Save() { PlayerPrefs.Save(); }
    }
}
