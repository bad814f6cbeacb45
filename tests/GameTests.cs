using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    static void StartGame(int level = 0)
    {
        SettingManager.Difficulty = level;
        Load("GameScene");
    }

    static GameObject Spawned(string field) => (GameObject)typeof(BlockInstantiate).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get<BlockInstantiate>("Spawner"));

    static GameObject Current => Spawned("LastSpawned");

    /// <summary> A copy of one of the spawner's pieces (index element * 7 + shape), its root at x, y. </summary>
    static GameObject Put(int prefab, float x, float y) => UnityEngine.Object.Instantiate(Scenes.Prefabs[prefab], new Vector3(x, y), Quaternion.identity);

    static List<Vector3> SquaresOf(GameObject piece) => Enumerable.Range(0, piece.transform.childCount).Select(i => piece.transform.GetChild(i).position).ToList();

    /// <summary> Where each square stands from the root, in whole cells. </summary>
    static List<(double, double)> Cells(GameObject piece) => SquaresOf(piece).Select(p => (Math.Round(p.x - piece.transform.position.x), Math.Round(p.y - piece.transform.position.y))).ToList();

    [Fact]
    public void SpawnerDealsEveryElementAndShape()
    {
        StartGame();
        var names = new List<string>();
        for (int i = 0; i < 28; i++)
        {
            var next = Spawned("NextBlock");
            Assert.Equal((9f, 5f), (next.transform.position.x, next.transform.position.y));
            Assert.Equal(0f, next.GetComponent<Rigidbody2D>().gravityScale);
            names.Add(Current.name);
            UnityEngine.Object.Destroy(Current);
            Run(2);
            Assert.Same(next, Current);
            Assert.Equal(9f, next.transform.position.y, 1);
        }
        for (int i = 0; i < 28; i += 4) Assert.Equal(4, names.Skip(i).Take(4).Select(name => name.Substring(0, name.Length - 1)).Distinct().Count());
        for (int i = 0; i < 28; i += 7) Assert.Equal(7, names.Skip(i).Take(7).Select(name => name[^1]).Distinct().Count());
    }

    [Fact]
    public void PieceFallsAtTheLevelSpeedAndMoves()
    {
        StartGame();
        var piece = Current;
        var body = piece.GetComponent<Rigidbody2D>();
        Run(60);
        Assert.Equal(-1f, body.velocity.y, 1);
        Run(60, "Vertical-");
        Assert.Equal(-2f, body.velocity.y, 1);
        float x = piece.transform.position.x;
        Run(8, "Horizontal-");
        Assert.Equal(x - 1f, piece.transform.position.x);
        Run(1, "Horizontal-");
        Assert.Equal(x - 2f, piece.transform.position.x);
        Run(60, "Horizontal-");
        Assert.Equal(-5f, SquaresOf(piece).Min(p => p.x), 3);
        Press("Vertical+");
        Assert.Equal(-8f, SquaresOf(piece).Min(p => p.y), 3);
    }

    [Fact]
    public void RotationTurnsKicksOrRefuses()
    {
        StartGame();
        var bottom = Put(0, -4f, -8f);
        var top = Put(0, -4f, -7f);
        var piece = Current;
        var cells = Cells(piece);
        Run(1, "Rotate");
        Assert.Equal(cells.Select(c => (-c.Item2, c.Item1)), Cells(piece));
        Assert.Contains("Cannot Rotate", log);
        Assert.Equal(new[] { -8f, -8f, -8f, -8f }, SquaresOf(bottom).Select(p => p.y));
        Assert.Equal((-4f, -6f), (top.transform.position.x, top.transform.position.y));
        Assert.Equal(new[] { -4f, -4f, -4f, -4f }, SquaresOf(top).Select(p => MathF.Round(p.x)));
    }

    [Fact]
    public void APieceAtRestOrDroppedLandsAndTheNextComes()
    {
        StartGame();
        var piece = Current;
        int frames = 0, still = 0;
        while (Current == piece && frames++ < 1000)
        {
            float y = piece.transform.position.y;
            Run(1, "Vertical-");
            still = piece.transform.position.y == y ? still + 1 : 0;
        }
        Assert.InRange(still, 60, 65);
        Assert.False(piece.GetComponent<BlockMover>().enabled);
        Assert.Equal(-8f, SquaresOf(piece).Min(p => p.y), 3);
        Assert.Contains("sound: " + piece.name, log);
        var dropped = Current;
        int heard = log.Count;
        Press("Vertical+");
        Assert.NotSame(dropped, Current);
        Assert.Contains("sound: " + dropped.name, log.Skip(heard));
    }

    [Fact]
    public void StrongerElementsDestroySquares()
    {
        StartGame();
        var fire = Put(1, -5f, -7f);
        var water = Put(2 * 7 + 1, -5f, -4f);
        var lower = Put(1, 3f, -7f);
        var upper = Put(1, 3f, -4f);
        Run(480);
        Assert.Equal(0, fire.transform.childCount);
        Assert.Equal(new[] { -8f, -8f, -7f, -7f }, SquaresOf(water).Select(p => MathF.Round(p.y, 3)).OrderBy(y => y));
        Assert.Equal(8, lower.transform.childCount + upper.transform.childCount);
        Assert.Contains("sound: FireO", log);
    }

    [Fact]
    public void ScoreAndGaugeFollowTheSquaresInTheWell()
    {
        StartGame();
        Assert.Equal("40", TextOf("Score"));
        Press("Vertical+");
        Assert.Equal("36", TextOf("Score"));
        Assert.Equal(300f * 4 / 40, ((RectTransform)Engine.Find("Gauge").transform).sizeDelta.y, 3);
    }

    [Fact]
    public void EnoughSquaresWin()
    {
        SettingManager.Difficulty = 5;
        SettingManager.BlockCount = 2;
        StartGame(5);
        Press("Vertical+");
        Assert.Contains("Score: 0", log);
        Assert.Equal("WinScene", Engine.Scene);
        Run(1);
        Assert.Equal("01:59", TextOf("Time"));
    }

    [Fact]
    public void TimeUpOrAPieceAboveTheTopLoses()
    {
        SettingManager.Difficulty = 6;
        SettingManager.TimeCount = 2;
        StartGame(6);
        Assert.Equal("00:01", TextOf("Timer"));
        Run(125);
        Assert.Contains("Timer: 00:00", log);
        Assert.Equal("LoseScene", Engine.Scene);

        StartGame();
        var blocker = Put(0, 0f, 7f);
        blocker.GetComponent<Rigidbody2D>().gravityScale = 0f;
        blocker.GetComponent<BlockMover>().enabled = false;
        Press("Vertical+");
        Assert.Equal("LoseScene", Engine.Scene);
    }

    [Fact]
    public void MarkerFollowsTheLevel()
    {
        StartGame(0);
        Assert.True(Get<SpriteMask>("Marker").enabled);
        StartGame(2);
        Assert.False(Get<SpriteMask>("Marker").enabled);
    }

    [Fact]
    public void LoseSceneSquaresFallApartOntoTheFloor()
    {
        Load("LoseScene");
        Run(200);
        Assert.Equal(0, Engine.Find("Squares").transform.childCount);
        for (int i = 0; i < 4; i++) Assert.Equal(-4f, Engine.Find("Square" + i).transform.position.y, 3);
    }
}
