// The host's part of the game: builds each scene in plain C#, as Unity would load it from its scene file
// (shared/scenes.md), and registers the builders with the engine stand-in under the names the scripts load.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Register must run before any scene is built. Each time GameScene is built, Game assigns a new
/// Prefabs array, and both the Stronger links and the spawner read it.
/// </summary>
public static class Scenes
{
    /// <summary> The spawner's pieces, index element * 7 + shape. </summary>
    public static GameObject[] Prefabs;

    /// <summary>
    /// Shapes is kept in the same order as Squares, since i % 7 picks both a piece's name letter
    /// and its squares. Each row of Squares holds four x, y pairs and includes (0, 0), the root's
    /// own square.
    /// </summary>
    static readonly string[] Shapes = { "I", "O", "T", "S", "Z", "J", "L" };

    /// <summary> Each shape's four squares, x and y from the root. </summary>
    static readonly int[][] Squares =
    {
        new[] { -1, 0, 0, 0, 1, 0, 2, 0 },
        new[] { 0, 0, 1, 0, 0, 1, 1, 1 },
        new[] { -1, 0, 0, 0, 1, 0, 0, 1 },
        new[] { -1, 0, 0, 0, 0, 1, 1, 1 },
        new[] { -1, 1, 0, 1, 0, 0, 1, 0 },
        new[] { -1, 1, -1, 0, 0, 0, 1, 0 },
        new[] { -1, 0, 0, 0, 1, 0, 1, 1 },
    };

    /// <summary> The element that beats each one: Water beats Fire, Fire Wind, Wind Ground, Ground Water. </summary>
    static readonly int[] Stronger = { 2, 0, 3, 1 };

    /// <summary>
    /// This only stores builders under their scene names, and nothing is built until the engine
    /// runs one. The two text scenes put their scene controller on the label's own object.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["opening"] = Opening;
        Engine.Scenes["DemoScene"] = Demo;
        Engine.Scenes["TextScene1"] = () => Label("Story", "四つの元素のブロックが、井戸に降りそそぐ。").gameObject.AddComponent<SceneControllerto2>();
        Engine.Scenes["TextScene2"] = () => Label("Rules", "←→ 移動 ↓ 加速 ↑ 落とす Rotate 回転。水は火に、火は風に、風は土に、土は水に勝つ。時間内に積み上げよう。").gameObject.AddComponent<SceneControllertogame>();
        Engine.Scenes["DifficultySettingScene"] = Settings;
        Engine.Scenes["GameScene"] = Game;
        // The label starts with null text, and the stub Text prints only changes, so nothing shows
        // until a script sets the text.
        Engine.Scenes["WinScene"] = () => Label("Time", null).gameObject.AddComponent<time>();
        Engine.Scenes["LoseScene"] = Lose;
    }

    /// <summary>
    /// The stub Transform keeps world positions, and setting a parent does not move the object, so
    /// x and y are world coordinates even for a child.
    /// </summary>
    static GameObject Make(string name, float x = 0f, float y = 0f, Transform parent = null)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y);
        return o;
    }

    static RectTransform Rect(string name, float width, float height, Transform parent = null, float y = 0f)
    {
        // Only the vertical anchored position is set and x stays 0, so UI rows are placed by y
        // alone.
        var rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        rect.parent = parent;
        rect.sizeDelta = new Vector2(width, height);
        rect.anchoredPosition = new Vector2(0f, y);
        return rect;
    }

    /// <summary> Adds a component and sets its serialized fields: name, value, name, value... </summary>
    static T Add<T>(GameObject o, params object[] fields) where T : Component, new()
    {
        // The component is attached before its fields are set, so if AddComponent wakes it at once
        // (when Engine.awake is set), its Awake sees default values. The fields must come in
        // pairs, and an odd count fails on fields[i + 1].
        var c = o.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) Engine.Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    static Text Label(string name, string text, GameObject o = null)
    {
        // When o is given, name is unused; the level rows rely on this to put their text on the
        // row's own object.
        var label = (o ?? UI(name)).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary> A UI object: it has a RectTransform. </summary>
    static GameObject UI(string name) => Rect(name, 160f, 30f).gameObject;

    static GameObject Box(string name, float x, float y, float width, float height, Transform parent = null, bool trigger = false)
    {
        var o = Make(name, x, y, parent);
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return o;
    }

    /// <summary>
    /// Wraps a lambda as a UnityEvent so that Add can store it in a serialized event field.
    /// </summary>
    static UnityEvent Event(Action call)
    {
        var e = new UnityEvent();
        e.AddListener(call);
        return e;
    }

    static void Opening()
    {
        Label("Title", "QGJ9");
        var press = Make("PressStart");
        press.AddComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        press.AddComponent<ImageBlinker>();
        var controller = Make("Controller");
        controller.AddComponent<SceneControllerto1>();
        controller.AddComponent<SceneController>();
        var scenes = controller.AddComponent<SceneManagement>();
        // The timer starts itself and switches to DemoScene after 30 seconds, through the
        // SceneManagement captured here.
        Add<Timer>(controller, "m_TimerSeconds", 30f, "StartOnAwake", true, "OnTimePassed", Event(() => scenes.ChangeScene("DemoScene")));
    }

    static void Demo()
    {
        var video = Make("Video");
        video.AddComponent<VideoPlayer>().length = 10f;
        var scenes = video.AddComponent<SceneManagement>();
        // When the 10-second video ends, the handler goes back to the opening, so the two scenes
        // can alternate.
        Add<VideoPlaybackFinishedHandler>(video, "playbackFinished", Event(() => scenes.ChangeScene("opening")));
        video.AddComponent<Demoscene>();
    }

    static void Settings()
    {
        var levels = DifficultyTemplate.Instance.Levels;
        var events = Make("EventSystem").AddComponent<EventSystem>();
        var list = Rect("Levels", 200f, 80f);
        var scroll = list.gameObject.AddComponent<ScrollRect>();
        Add<ScrollSelectionTrack>(list.gameObject, "eventSystemComponent", events);
        // Content and scrollbar must both be in place before the scrollbar value is set, because
        // the stub setter reads both. Value 1 gives offset (1 - 1) * (120 - 80) = 0, the top of
        // the list.
        scroll.content = Rect("Content", 200f, 120f, list);
        scroll.verticalScrollbar = Make("Scrollbar").AddComponent<Scrollbar>();
        scroll.verticalScrollbar.value = 1f;
        for (int i = 0; i < levels.Length; i++)
        {
            // Rows are 40 high and centred at -20, -60 and -100 for levels 1 to 3, which fills the
            // 120-high content.
            var level = Rect("Level" + (i + 1), 200f, 40f, scroll.content, -20f - 40f * i).gameObject;
            Label(null, levels[i].Name, level);
            var button = level.AddComponent<Button>();
            // Listeners run in the order they were added, so the chosen difficulty is stored
            // before ChangeScene leaves for GameScene.
            button.onClick.AddListener(Add<DifficultyButton>(level, "difficulty", i).SetDifficulty);
            button.onClick.AddListener(Add<SceneManagement>(level, "SceneName", "GameScene").ChangeScene);
            // The keyboard selection starts on the first level row.
            if (i == 0) events.firstSelectedGameObject = level;
        }
        Add<StatusUpdater>(Make("Status"), "TimeValue", Label("TimeValue", null), "BlockValue", Label("BlockValue", null), "eventSystem", events);

        var updater = UI("Settings").AddComponent<SettingUpdater>();
        var dropdown = UI("Level").AddComponent<Dropdown>();
        dropdown.gameObject.AddComponent<DropBoxSideSelect>();
        dropdown.options.AddRange(levels.Select(level => level.Name));
        // On each choice, SetDifficulty runs before Refresh because it was added first.
        dropdown.onValueChanged.AddListener(updater.SetDifficulty);
        dropdown.onValueChanged.AddListener(value => updater.Refresh());
        UI("Load").AddComponent<Button>().onClick.AddListener(updater.Refresh);
        var marker = UI("ShowMarker").AddComponent<Toggle>();
        marker.onValueChanged.AddListener(updater.SetShowMarker);
        Engine.Set(updater, "ShowMarker", marker);
        Engine.Set(updater, "FallSpeedInput", Slider("FallSpeed", 1f, 5f, false, updater.SetFallSpeed));
        Engine.Set(updater, "TimeInput", Slider("Time", 30f, 300f, true, updater.SetTimeCount));
        Engine.Set(updater, "BlockInput", Slider("Blocks", 10f, 200f, true, updater.SetBlockCount));
        var reset = UI("Default").AddComponent<Button>();
        reset.onClick.AddListener(updater.SetDefault);
        reset.onClick.AddListener(updater.Refresh);
        UI("Keys").AddComponent<SceneManagement>();
    }

    static Slider Slider(string name, float min, float max, bool whole, Action<float> set)
    {
        var slider = UI(name).AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        slider.wholeNumbers = whole;
        // The value is set before any listener is attached, so the starting minimum reaches
        // neither the updater nor the label; the label instead gets the minimum's text when it is
        // created.
        slider.value = min;
        slider.onValueChanged.AddListener(set);
        // Every later change also rewrites the slider's own text label.
        slider.onValueChanged.AddListener(Label(name + "Text", min.ToString()).gameObject.AddComponent<FloatingPointSettableText>().SetFloat);
        return slider;
    }

    static void Game()
    {
        // The walls' inner faces are at x -5.5 and 4.5 and the floor's top is at y -8.5. That
        // leaves ten one-unit columns, the same range that Well reads.
        Box("LeftWall", -6f, 5.5f, 1f, 29f);
        Box("RightWall", 5f, 5.5f, 1f, 29f);
        Box("Floor", -0.5f, -9f, 12f, 1f);
        var controller = Add<BlockMoverController>(Make("BlockMoverController"), "HorizontalAxis", "Horizontal", "VerticalAxis", "Vertical", "RotateButton", "Rotate");
        // The trigger spans x -5.4 to 4.4 and y -8.5 to 7.5, so it stays off the walls and covers
        // the well up to 7.5.
        var counter = Box("Counter", -0.5f, -0.5f, 9.8f, 16f, null, true);
        var gauge = Rect("Gauge", 20f, 300f).gameObject.AddComponent<SizePercentageControl>();
        Add<ScoreGauge>(counter, "percentageControl", gauge);
        Label("Score", null).gameObject.AddComponent<scoretext>().col2D = counter.GetComponent<Collider2D>();
        Label("Timer", null).gameObject.AddComponent<TimerScript>();
        var rules = Make("Rules");
        rules.AddComponent<ClearChecker>();
        rules.AddComponent<SceneManagement>();
        var marker = Make("Marker");
        Add<MarkerActivate>(marker, "spriteMask", marker.AddComponent<SpriteMask>());

        // 28 is 4 elements times 7 shapes, matching the index rule element * 7 + shape.
        Prefabs = new GameObject[28];
        for (int i = 0; i < Prefabs.Length; i++)
        {
            // For example, i = 15 gives element 15 / 7 = 2 and shape 15 % 7 = 1, which is "O".
            var element = (BlockData.BlockTypes)(i / 7);
            var root = Prefabs[i] = Make(element + Shapes[i % 7]);
            root.AddComponent<Rigidbody2D>();
            Add<BlockMover>(root, "controller", controller);
            root.AddComponent<BoxGroundCheck>();
            root.AddComponent<AudioSource>();
            for (int s = 0; s < 8; s += 2)
            {
                // The root is at the origin while it is built, so these world coordinates are also
                // each square's offset from the root.
                var square = Box("Square", Squares[i % 7][s], Squares[i % 7][s + 1], 1f, 1f, root.transform);
                square.tag = element.ToString();
                Add<BlockData>(square, "blockType", element);
                // The checker is 1.2 wide, reaching 0.1 past each edge, so it overlaps the squares
                // beside it. A 1-wide box would only touch them, and touching edges do not count
                // in the stub physics.
                Box("Checker", Squares[i % 7][s], Squares[i % 7][s + 1], 1.2f, 1.2f, square.transform, true).AddComponent<BlockDeleteChecker>();
            }
            Engine.Prefab(root);
        }
        // A second pass is needed because a piece's stronger element may be built later: element
        // 0, shown as F in Well, points at indices 14 to 20.
        for (int i = 0; i < Prefabs.Length; i++)
        {
            for (int s = 0; s < 4; s++)
            {
                Prefabs[i].transform.GetChild(s).GetChild(0).GetComponent<BlockDeleteChecker>().Stronger = Prefabs[Stronger[i / 7] * 7].transform.GetChild(0).gameObject;
            }
        }
        // The spawner sits at (0, 9) above the well, and the preview point at (9, 5) is outside
        // the ten columns. The block counter goes on the counter trigger's object.
        Add<BlockInstantiate>(Make("Spawner", 0f, 9f), "Blocks", Prefabs, "NextBlockPoint", Make("Next", 9f, 5f).transform, "blockCounter", counter.AddComponent<blockcounter>());
    }

    static void Lose()
    {
        Label("Message", "GAME OVER");
        Make("Return").AddComponent<scenetoopening>();
        Box("Floor", 0f, -5f, 12f, 1f);
        var squares = Make("Squares");
        squares.AddComponent<ParentRemover>();
        // This places four squares at x -3, -1, 1 and 3, at heights 0 to 3, above a floor whose
        // top is at -4.5.
        for (int i = 0; i < 4; i++) Box("Square" + i, 2f * i - 3f, i, 1f, 1f, squares.transform);
    }

    /// <summary> The well, a row a line, top row first: . empty, F Fire, W Wind, ~ Water, # Ground. </summary>
    public static string Well()
    {
        // The grid is 19 rows by 10 columns: row 0 is y = 10 and row 18 is y = -8, the lowest
        // centre a square can have resting on the floor.
        var rows = Enumerable.Range(0, 19).Select(row => new StringBuilder("..........")).ToArray();
        foreach (var square in Engine.Objects.Select(o => o.GetComponent<BlockData>()).Where(b => b != null))
        {
            // Positions are rounded to cells. A square at (-5, -8) lands in column 0, row 18,
            // while one near the preview point at x 9 gives column 14 and is skipped by the range
            // check.
            int x = (int)MathF.Round(square.transform.position.x) + 5, y = 10 - (int)MathF.Round(square.transform.position.y);
            // The BlockType index picks the letter, so 0 gives F, 1 W, 2 ~ and 3 #.
            if (x >= 0 && x < 10 && y >= 0 && y < rows.Length) rows[y][x] = "FW~#"[(int)square.BlockType];
        }
        // The trailing newline keeps successive grids printed by Program apart.
        return string.Join("\n", rows.Select(row => row.ToString())) + "\n";
    }
}
