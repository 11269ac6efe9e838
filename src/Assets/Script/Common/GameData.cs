/*
 * Stores save data in PlayerPrefs under string keys; each getter returns its default when the key
 * is absent, and bools are kept as the ints 1 and 0.
 */
using UnityEngine;

/// <summary>
/// 存档：数据都保存在PlayerPrefs中（bool存为0/1），重启游戏后仍在
/// </summary>
public class GameData
{
    public static GameData _instance = new GameData();

    public int GetInt(string key, int def = 0)
    {
        return PlayerPrefs.GetInt(key, def);
    }

    public float GetFloat(string key, float def)
    {
        return PlayerPrefs.GetFloat(key, def);
    }

    public string GetString(string key, string def = "")
    {
        return PlayerPrefs.GetString(key, def);
    }

    public bool GetBool(string key, bool def = false)
    {
        // Only a stored 1 reads as true; 0, 2 or any other int reads as false, and a bool key read
        // with GetInt gives 0 or 1.
        return PlayerPrefs.GetInt(key, def ? 1 : 0) == 1;
    }

    public void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
