/*
 * Stores per-difficulty game settings (time, block count, marker visibility, fall speed) in
 * PlayerPrefs, with each key made from a setting name joined to the difficulty number. The static
 * properties read and write the entry for the current Difficulty. The Get methods take an explicit
 * difficulty, and when no entry is stored yet they first write a default from DifficultyTemplate
 * or a fixed fallback, so a read never meets a missing key. Defaults are saved to PlayerPrefs
 * rather than only returned, so the first read of a difficulty persists them.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager
{

    /// <summary>
    /// Joins with no separator: "Time" and difficulty 2 give "Time2", and difficulty 12 gives
    /// "Time12".
    /// </summary>
    private static string KeyName(string name, int difficulty)
    {
        return name + difficulty.ToString();
    }

    /// <summary>
    /// Not persisted: it starts at 0 each run and picks which stored entries the properties below
    /// use.
    /// </summary>
    public static int Difficulty { get; set; }

    public static int TimeCount
    {
        get { return GetTimeCount(Difficulty); }
        set { PlayerPrefs.SetInt(KeyName("Time", Difficulty), value); }
    }

    public static int BlockCount
    {
        get { return GetBlockCount(Difficulty); }
        set { PlayerPrefs.SetInt(KeyName("Block", Difficulty), value); }
    }

    public static bool ShowMarker
    {
        // Stored as an int, so any stored value other than 1 reads as false.
        get { return GetShowMarker(Difficulty) == 1; }
        set { PlayerPrefs.SetInt(KeyName("Marker", Difficulty), value ? 1 : 0); }
    }

    public static float FallSpeed
    {
        get { return GetFallSpeed(Difficulty); }
        set { PlayerPrefs.SetFloat(KeyName("FallSpeed", Difficulty), value); }
    }

    public static void SetTimeToDefault()
    {
        SetTimeToDefault(Difficulty);
    }

    public static void SetBlocksToDefault()
    {
        SetBlocksToDefault(Difficulty);
    }

    public static void SetShowMarkerToDefault()
    {
        SetShowMarkerToDefault(Difficulty);
    }

    public static void SetFallSpeedToDefault()
    {
        SetFallSpeedToDefault(Difficulty);
    }

    public static void SetTimeToDefault(int difficulty)
    {
        // Fallback, in seconds, used only when GetLevelData returns null for this difficulty.
        int time = 120;

        DifficultyData data = DifficultyTemplate.Instance.GetLevelData(difficulty);

        if (data != null)
        {
            time = data.Time;
        }

        PlayerPrefs.SetInt(KeyName("Time", difficulty), time);
    }

    public static void SetBlocksToDefault(int difficulty)
    {
        int blocks = 70;

        DifficultyData data = DifficultyTemplate.Instance.GetLevelData(difficulty);

        if (data != null)
        {
            blocks = data.BlockCount;
        }

        PlayerPrefs.SetInt(KeyName("Block", difficulty), blocks);
    }

    public static void SetShowMarkerToDefault(int difficulty)
    {
        bool show = true;

        DifficultyData data = DifficultyTemplate.Instance.GetLevelData(difficulty);

        if (data != null)
        {
            show = data.ShowMarker;
        }

        PlayerPrefs.SetInt(KeyName("Marker", difficulty), show ? 1 : 0);
    }

    public static void SetFallSpeedToDefault(int difficulty)
    {
        float speed = 1f;

        DifficultyData data = DifficultyTemplate.Instance.GetLevelData(difficulty);

        if (data != null)
        {
            speed = data.FallSpeed;
        }

        PlayerPrefs.SetFloat(KeyName("FallSpeed", difficulty), speed);
    }

    public static int GetTimeCount(int difficulty)
    {
        string name = KeyName("Time", difficulty);

        // Because only a missing key triggers the default, any stored value, including 0, takes
        // precedence over the template.
        if (!PlayerPrefs.HasKey(name))
        {
            SetTimeToDefault(difficulty);
        }

        return PlayerPrefs.GetInt(name);
    }

    public static int GetBlockCount(int difficulty)
    {
        string name = KeyName("Block", difficulty);

        if (!PlayerPrefs.HasKey(name))
        {
            SetBlocksToDefault(difficulty);
        }

        return PlayerPrefs.GetInt(name);
    }

    public static int GetShowMarker(int difficulty)
    {
        string name = KeyName("Marker", difficulty);

        if (!PlayerPrefs.HasKey(name))
        {
            SetShowMarkerToDefault(difficulty);
        }

        return PlayerPrefs.GetInt(name);
    }

    public static float GetFallSpeed(int difficulty)
    {
        string name = KeyName("FallSpeed", difficulty);

        if (!PlayerPrefs.HasKey(name))
        {
            SetFallSpeedToDefault(difficulty);
        }

        return PlayerPrefs.GetFloat(name);
    }
}
