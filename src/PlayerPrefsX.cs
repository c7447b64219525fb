/*
 * Stores an int array as one comma-joined string, e.g. {1, 0, 2} as "1,0,2", and splits and parses
 * it back; an empty array round-trips as empty.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs的扩展：保存int数组
/// </summary>
public class PlayerPrefsX
{
    /// <summary>
    /// 没有保存过的key返回空数组
    /// </summary>
    public static int[] GetIntArray(string key)
    {
        string value = PlayerPrefs.GetString(key, "");
        if (value == "")
        {
            return new int[0];
        }
        return System.Array.ConvertAll(value.Split(','), int.Parse);
    }

    public static void SetIntArray(string key, int[] value)
    {
        PlayerPrefs.SetString(key, string.Join(",", value));
    }
}
