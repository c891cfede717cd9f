/*
 * Static wrappers that store and read integer and string values in PlayerPrefs by key.
 */
using UnityEngine;

public class AltarOpenDataClass {

    public static void SeveDataInfo_int(string Key, int Value){
        PlayerPrefs.SetInt(Key, Value);
    }

    public static int GetDataInfo_int(string Key){
       return PlayerPrefs.GetInt(Key);
    }

    public static void SeveDataInfo_string(string Key, string Value) {
        // Skips the write only when the value is null and the key is null or empty; any other
        // combination reaches PlayerPrefs.
        if (Value == null && (Key == null || Key == string.Empty)) 
            return;
        PlayerPrefs.SetString(Key, Value);
    }

    public static string GetDataInfo_string(string Key) {
        return PlayerPrefs.GetString(Key);
    }
}
