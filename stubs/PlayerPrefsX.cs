// Stand-in for the PlayerPrefsX script: each string array is kept across runs in one file per key
// in the working folder, one entry a line.
using System.IO;

public static class PlayerPrefsX
{
    public static string[] GetStringArray(string key)
    {
        return File.Exists(key + ".txt") ? File.ReadAllLines(key + ".txt") : new string[0];
    }

    public static void SetStringArray(string key, string[] values)
    {
        File.WriteAllLines(key + ".txt", values);
    }
}
