using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Play
{
    [Fact]
    public void LevelListShowsScrollsAndStarts()
    {
        Load("DifficultySettingScene");
        Assert.Equal("180秒", TextOf("TimeValue"));
        Assert.Equal("40個", TextOf("BlockValue"));
        var levels = Get<ScrollRect>("Levels");
        Press("Vertical-", "Vertical-");
        Assert.Equal("120秒", TextOf("TimeValue"));
        Assert.Equal(0f, levels.verticalScrollbar.value);
        Assert.Equal(40f, levels.content.anchoredPosition.y);
        Press("Vertical+", "Vertical+");
        Assert.Equal(1f, levels.verticalScrollbar.value);
        Assert.Equal(0f, levels.content.anchoredPosition.y);
        Press("Vertical-", "Submit");
        Assert.Equal(1, SettingManager.Difficulty);
        Assert.Equal("GameScene", Engine.Scene);
    }

    [Fact]
    public void SettingsEditALevelAndGoBackToDefault()
    {
        Load("DifficultySettingScene");
        Press("Vertical-", "Vertical-", "Vertical-", "Horizontal-");
        Assert.Equal(0, Get<Dropdown>("Level").value);
        Press("Horizontal+");
        Assert.Equal(1, SettingManager.Difficulty);
        Assert.Equal(150f, Get<Slider>("Time").value);
        Press("Vertical-", "Vertical-", "Submit", "Vertical-", "Horizontal+", "Vertical-", "Horizontal+", "Vertical-", "Horizontal-");
        Assert.Equal(0, SettingManager.GetShowMarker(1));
        Assert.Equal(2.4f, SettingManager.GetFallSpeed(1), 3);
        Assert.Equal(151, SettingManager.GetTimeCount(1));
        Assert.Equal("151", TextOf("TimeText"));
        Assert.Equal(59, SettingManager.GetBlockCount(1));
        Press("Vertical+", "Vertical+", "Vertical+", "Vertical+", "Vertical+", "Vertical+", "Vertical+");
        Assert.Equal("151秒", TextOf("TimeValue"));
        Assert.Equal("59個", TextOf("BlockValue"));
        Press("Vertical-", "Vertical-", "Vertical-", "Vertical-", "Vertical-", "Vertical-", "Vertical-", "Vertical-", "Submit");
        Assert.Equal(1, SettingManager.GetShowMarker(1));
        Assert.Equal(2f, SettingManager.GetFallSpeed(1));
        Assert.Equal(150, SettingManager.GetTimeCount(1));
        Assert.Equal(60, SettingManager.GetBlockCount(1));
    }

    [Fact]
    public void DefaultsComeFromTheTableOrTheFallback()
    {
        Assert.Equal(new[] { 120, 80, 0 }, new[] { SettingManager.GetTimeCount(2), SettingManager.GetBlockCount(2), SettingManager.GetShowMarker(2) });
        Assert.Equal(3f, SettingManager.GetFallSpeed(2));
        Assert.Equal(new[] { 120, 70, 1 }, new[] { SettingManager.GetTimeCount(9), SettingManager.GetBlockCount(9), SettingManager.GetShowMarker(9) });
        Assert.Equal(1f, SettingManager.GetFallSpeed(9));

        var table = Path.Combine(AppContext.BaseDirectory, "Resources", "DifficultyTable.json");
        var instance = typeof(DifficultyTemplate).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
        File.Move(table, table + ".away");
        instance.SetValue(null, null);
        try
        {
            Assert.Null(DifficultyTemplate.Instance.GetLevelData(0));
            Assert.Contains("ファイル DifficultyTable がありません。", log);
        }
        finally
        {
            File.Move(table + ".away", table);
            instance.SetValue(null, null);
        }
    }
}
