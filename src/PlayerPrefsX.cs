/*
 * Stores booleans in PlayerPrefs as the ints 1 and 0. GetBool treats any other value, or a missing
 * key, as false; the two-argument form returns its default only when the key is missing.
 */
using UnityEngine;

public class PlayerPrefsX 
{
    public static void SetBool(string name, bool booleanValue) 
    {
        PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
    }

    public static bool GetBool(string name) 
    {
        return PlayerPrefs.GetInt(name) == 1 ? true : false;
    }

    public static bool GetBool(string name, bool defaultValue) 
    {
        if (PlayerPrefs.HasKey(name)) 
        {
            return GetBool(name);
        }
        return defaultValue;
    }
}
