using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScenesTests : Play
{
    [Fact]
    public void TitleBlinksAndLeadsOn()
    {
        Load("opening");
        var alphas = new List<float>();
        for (int i = 0; i < 60; i++)
        {
            Run(1);
            alphas.Add(Get<Image>("PressStart").color.a);
        }
        int top = alphas.IndexOf(alphas.Max());
        Assert.True(alphas[top] >= 1f && alphas.Skip(top).Min() <= 0f);
        Run(1, "Submit");
        Assert.Equal("TextScene1", Engine.Scene);
        Load("opening");
        Run(1, "Space");
        Assert.Equal("TextScene1", Engine.Scene);
        Load("opening");
        Run(1, "LeftShift");
        Assert.Equal("DifficultySettingScene", Engine.Scene);
        Load("opening");
        Run(30 * 60 - 10);
        Assert.Equal("opening", Engine.Scene);
        Run(20);
        Assert.Equal("DemoScene", Engine.Scene);
    }

    [Fact]
    public void DemoPlaysThenReturns()
    {
        Load("DemoScene");
        Run(10 * 60 - 10);
        Assert.Equal("DemoScene", Engine.Scene);
        Run(20);
        Assert.Equal("opening", Engine.Scene);
        Load("DemoScene");
        Run(1, "Submit");
        Assert.Equal("opening", Engine.Scene);
    }

    [Theory]
    [InlineData("TextScene1", "Submit", "TextScene2")]
    [InlineData("TextScene1", "Cancel", "opening")]
    [InlineData("TextScene2", "Submit", "DifficultySettingScene")]
    [InlineData("TextScene2", "Cancel", "TextScene1")]
    public void StoryLeadsOn(string scene, string button, string next)
    {
        Load(scene);
        Run(1, button);
        Assert.Equal(next, Engine.Scene);
    }

    [Fact]
    public void WinShowsTheTimeLeft()
    {
        TimerScript.minute = 1;
        TimerScript.seconds = 5.7f;
        Load("WinScene");
        Assert.Equal("01:05", TextOf("Time"));
        Run(1, "Submit");
        Assert.Equal("opening", Engine.Scene);
    }

    [Fact]
    public void LoseTakesSubmitAfterTwoSeconds()
    {
        Load("LoseScene");
        Press("Submit");
        Assert.Equal("LoseScene", Engine.Scene);
        Run(120);
        Run(1, "Submit");
        Assert.Equal("opening", Engine.Scene);
    }

    [Fact]
    public void EscReturnsToTheTitle()
    {
        Load("GameScene");
        Run(5, "E", "S");
        Assert.Equal("GameScene", Engine.Scene);
        Run(1, "E", "S", "C");
        Assert.Equal("opening", Engine.Scene);
    }
}
