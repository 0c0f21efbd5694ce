// Stand-in for PlayerPrefsX, the outside script that keeps arrays in PlayerPrefs; no registry serves it.
// An int array is kept as one string of comma-separated numbers.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetIntArray(string key, int[] intArray)
    {
        PlayerPrefs.SetString(key, string.Join(",", intArray));
    }

    public static int[] GetIntArray(string key)
    {
        string value = PlayerPrefs.GetString(key);
        return value == "" ? new int[0] : Array.ConvertAll(value.Split(','), int.Parse);
    }
}
