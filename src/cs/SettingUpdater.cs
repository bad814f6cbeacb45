/*
 * Connects UI controls to SettingManager. Refresh copies the current difficulty's stored values
 * into the toggle and sliders, and the setter methods write control values back. Every setter acts
 * on SettingManager.Difficulty, so SetDifficulty must run first for a change to land on the
 * intended difficulty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettingUpdater : MonoBehaviour
{

    [SerializeField]
    private Toggle ShowMarker;

    [SerializeField]
    private Slider FallSpeedInput;

    [SerializeField]
    private Slider TimeInput;

    [SerializeField]
    private Slider BlockInput;

    public void Refresh()
    {
        // Controls inactive in the hierarchy are skipped, so their displayed values stay as they
        // were and their settings are not read.
        if (ShowMarker.gameObject.activeInHierarchy)
        {
            ShowMarker.isOn = SettingManager.ShowMarker;
        }
        if (TimeInput.gameObject.activeInHierarchy)
        {
            TimeInput.value = SettingManager.TimeCount;
        }
        if (BlockInput.gameObject.activeInHierarchy)
        {
            BlockInput.value = SettingManager.BlockCount;
        }
        if (FallSpeedInput.gameObject.activeInHierarchy)
        {
            FallSpeedInput.value = SettingManager.FallSpeed;
        }
    }

    public void SetShowMarker(bool on)
    {
        SettingManager.ShowMarker = on;
    }

    public void SetTimeCount(string time)
    {
        // A non-numeric string throws FormatException before anything is stored.
        SettingManager.TimeCount = System.Convert.ToInt32(time);
    }

    public void SetBlockCount(string block)
    {
        SettingManager.BlockCount = System.Convert.ToInt32(block);
    }

    public void SetTimeCount(float time)
    {
        // Convert.ToInt32 rounds to the nearest integer with ties going to even, so 90.5 becomes
        // 90 and 91.5 becomes 92.
        SettingManager.TimeCount = System.Convert.ToInt32(time);
    }

    public void SetBlockCount(float block)
    {
        SettingManager.BlockCount = System.Convert.ToInt32(block);
    }

    public void SetFallSpeed(float speed)
    {
        SettingManager.FallSpeed = speed;
    }

    public void SetDifficulty(int difficulty)
    {
        SettingManager.Difficulty = difficulty;
    }

    /// <summary>
    /// Resets only the current difficulty and does not touch the controls, so Refresh is needed
    /// afterwards to show the new values.
    /// </summary>
    public void SetDefault()
    {
        SettingManager.SetShowMarkerToDefault();
        SettingManager.SetTimeToDefault();
        SettingManager.SetBlocksToDefault();
        SettingManager.SetFallSpeedToDefault();
    }
}
