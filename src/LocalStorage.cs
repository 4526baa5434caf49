/*
 * Thin wrapper over PlayerPrefs. GetString and GetInt return defaultValue when the key is absent.
 * SetString, SetInt and DeleteKey each follow the change with PlayerPrefs.Save, so the value is
 * written to storage before the call returns.
 */
using UnityEngine;

/// <summary>Small values kept on the device between runs (PlayerPrefs, saved at each change).</summary>
public static class LocalStorage
{
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
    }
}
