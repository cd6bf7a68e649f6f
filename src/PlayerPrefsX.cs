using UnityEngine;

/// <summary>
/// Keeps a bool in PlayerPrefs as 1 or 0.
/// </summary>
public class PlayerPrefsX
{
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
