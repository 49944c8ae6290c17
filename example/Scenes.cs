// The engine's part: builds the game's three scenes in code from its real classes, with every field
// and child their code reads, as a scene file would hold them. Art is a blank placeholder.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets._GameAssets.Scripts;
using Assets._GameAssets.Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Starts the game afresh: the build list filled and TitleScene loaded.
    /// </summary>
    public static void Launch()
    {
        Engine.Launch(("TitleScene", BuildTitle), ("Level1", BuildLevel1), ("LevelRandom", BuildLevelRandom));
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Make<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Fills a [SerializeField] private field, as Unity's scene loader does.
    /// </summary>
    public static void Serialize(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void BuildTitle()
    {
        var services = Make("GameManager");
        // First, so that the sign-in service is active before the others report to it.
        services.AddComponent<PlayGamesScript>();
        var levelPrefab = Make("Level1Prefab", services.transform);
        Level1Floors(levelPrefab.transform);
        levelPrefab.SetActive(false);
        services.AddComponent<GameManager>().LevelsPrefabs = new[] { levelPrefab };
        services.AddComponent<AdManager>();
        services.AddComponent<AchievementsControler>();
        services.AddComponent<UIScript>().PointsText = Make<Text>("PointsText", services.transform);
        services.AddComponent<GPG_Manager>();
        services.AddComponent<ManagerScript>();
    }

    static void BuildLevel1()
    {
        Level1Floors(BuildLevel().transform);
    }

    static void BuildLevelRandom()
    {
        var manager = BuildLevel();
        manager.NumberOfRandomFloors = 10;
        // The pools wait out of sight until PrepareRandomLevel stacks its picks.
        for (int i = 0; i < 16; i++)
        {
            var floor = Floor("Random" + i, manager.transform, i % 2 == 1, 100f);
            (i < 10 ? manager.EasyFloors : i < 14 ? manager.MediumFloors : manager.HardFloors).Add(floor);
        }
        Piece("BlueCube", manager.EasyFloors[3].transform, "BlueCube", "cube", 0f, -1.2f);
        manager.LevelEnd = Piece("LevelEnd", manager.transform, "LevelEnd", "end", 0f, 0f, 100f);
    }

    /// <summary>
    /// Level1's floors, top first, the blue cube on the fifth and LevelEnd last.
    /// </summary>
    static void Level1Floors(Transform level)
    {
        for (int i = 0; i < 5; i++)
        {
            var floor = Floor("Floor" + i, level, false, 0f);
            if (i == 4)
            {
                Piece("BlueCube", floor.transform, "BlueCube", "cube", 0f, -1.2f);
            }
        }
        Piece("LevelEnd", level, "LevelEnd", "end", 0f, 0f);
    }

    /// <summary>
    /// A floor holds a ring of pieces: the Board sits two levels below the floor, and the ring is
    /// the parent of the FloorHole and the Red piece.
    /// </summary>
    static GameObject Floor(string name, Transform level, bool red325, float y)
    {
        var floor = Make(name, level, "Untagged", 0f, y);
        var ring = Make("Ring", floor.transform);
        Piece("Board", ring.transform, "Board", "board", 1.2f, 0f);
        Piece("Hole", ring.transform, "FloorHole", "hole", -1.2f, 0f);
        Piece("Red", ring.transform, "Red", red325 ? "red325o" : "red", 0f, 1.2f);
        return floor;
    }

    static GameObject Piece(string name, Transform parent, string tag, string mesh, float x, float z, float y = 0f)
    {
        var piece = Make(name, parent, tag, x, y, z);
        piece.AddComponent<Collider>().bounds = new Bounds(Vector3.zero, new Vector3(1f, 0.2f, 1f));
        piece.AddComponent<MeshFilter>().mesh = new Mesh { name = mesh };
        return piece;
    }

    /// <summary>
    /// A break effect: BreakingGlass over pieces with a MeshRenderer and a Rigidbody.
    /// </summary>
    static GameObject Shards(string name, string tag, Material material)
    {
        var shards = Make(name, null, tag, 0f, 25f);
        for (int i = 0; i < 4; i++)
        {
            var piece = Make("Shard" + i, shards.transform, "Untagged", i % 2 == 0 ? 0.5f : -0.5f, 0f, i < 2 ? 0.5f : -0.5f);
            piece.AddComponent<MeshRenderer>().material = material;
            piece.AddComponent<Rigidbody>();
        }
        shards.AddComponent<BreakingGlass>();
        return shards;
    }

    /// <summary>
    /// What both level scenes hold; the floors are the returned level object's children.
    /// </summary>
    static LevelManager BuildLevel()
    {
        // The camera and the audio sources ride on the camera centre, which follows the ball.
        var center = Make("CameraCenter", null, "Untagged", 0f, 1f);
        var camera = Make("Main Camera", center.transform, "MainCamera", 0f, 3f, -8f);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>().CameraCenter = center;
        var audio = Make<AudioManager>("AudioSources", center.transform);
        audio.SoundEffectsAudioSources = new List<AudioSource>();
        audio.SoundsOnly = new List<AudioSource>();
        // One source per SoundTypes member, then Music, then the shared one-shot source at 11.
        foreach (var sound in System.Enum.GetNames(typeof(SoundTypes)).Concat(new[] { "Music", "OneShot" }))
        {
            var source = Make<AudioSource>(sound, audio.transform);
            source.clip = new AudioClip { name = sound };
            audio.SoundEffectsAudioSources.Add(source);
        }

        var gem = new Material(Shader.Find("Standard"));
        var gem2 = new Material(Shader.Find("Standard"));
        var ball = Make("Ball", null, "Player", 0f, 1f);
        var sphere = Make("SphereMesh", ball.transform);
        sphere.AddComponent<MeshRenderer>().bounds = new Bounds(Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<AudioSource>();
        var controller = ball.AddComponent<BallController>();
        controller.JumpForce = 6f;
        controller.BrokenFloorPointsGain = 10;
        controller.BreakDecals = new[] { Make("BreakDecal", null, "Untagged", 0f, 20f) };
        controller.SizeOfBreakDecalsPool = 3;
        controller.BrokenCubes = new[] { Shards("BrokenCube", "Untagged", gem2) };
        controller.BallTransformMesh = sphere.transform;
        controller.BallSquashingSize = new Vector3(1.3f, 0.7f, 1.3f);
        controller.FireBallMaterial = new Material(Shader.Find("Standard"));
        for (int i = 0; i < 3; i++)
        {
            Shards("BrokenGlass", "BrokenGlass", gem);
        }

        // Made after the ball, so the ball has started before StoreChecker may pause it.
        var level = Make("Level");
        controller.Level = level;
        var manager = level.AddComponent<LevelManager>();
        level.AddComponent<GameControls>().RotateSpeed = 300f;
        level.AddComponent<StoreChecker>();
        level.AddComponent<StoreManager>();
        var ui = level.AddComponent<UIManager>();
        manager.Ball = ball;
        manager.CameraTarget = center;
        manager.EasyFloors = new List<GameObject>();
        manager.MediumFloors = new List<GameObject>();
        manager.HardFloors = new List<GameObject>();
        foreach (var sprite in typeof(LevelManager).GetFields().Where(f => f.FieldType == typeof(Sprite)))
        {
            sprite.SetValue(manager, new Sprite { name = sprite.Name });
        }

        var canvas = Make("Canvas");
        var hud = Make("HUD", canvas.transform);
        manager.HUD = hud;
        manager.LevelFinishedLabelHUD = Make<Text>("LevelFinishedLabel", hud.transform);
        manager.TimerLabelHUD = Make<Text>("TimerLabel", hud.transform);
        manager.TimerLabelHUD.text = "60";
        manager.TimerProgressHUD = Make<Image>("TimerProgress", hud.transform);
        manager.LevelNumberLabelHUD = Make<Text>("LevelNumberLabel", hud.transform);
        manager.ScoreLabelHUD = Make<Text>("ScoreLabel", hud.transform);
        manager.MainMenuButton = Make<Image>("MainMenuButton", hud.transform);
        manager.RestartButton = Make("RestartButton", hud.transform);

        // The pause menu starts closed: where and how small closing leaves it.
        var menu = new GameObject("MainMenuButtons", typeof(RectTransform));
        menu.transform.SetParent(canvas.transform);
        ((RectTransform)menu.transform).anchoredPosition = new Vector2(0f, 125f);
        menu.transform.localScale = Vector3.zero;
        menu.SetActive(false);
        manager.MainMenuButtons = menu;
        manager.SoundSwitch = Make<Image>("SoundSwitch", menu.transform);
        manager.LeaderBoardsSwitch = Make<Image>("LeaderBoardsSwitch", menu.transform);
        manager.ADSSwitch = Make<Image>("ADSSwitch", menu.transform);
        manager.LeaderBoard = Make<Image>("LeaderBoard", menu.transform);
        Serialize(ui, "Sound", manager.SoundSwitch.gameObject.AddComponent<Button>());
        Serialize(ui, "Ads", manager.ADSSwitch.gameObject.AddComponent<Button>());
        Serialize(ui, "Leaderboard", manager.LeaderBoard.gameObject.AddComponent<Button>());
        Serialize(ui, "Achivement", Make<Button>("AchievementsButton", menu.transform));

        var overlay = Make("OverlayMenu", canvas.transform);
        manager.OverlayMenu = overlay;
        manager.OverlayMenuLabel = Make<Text>("OverlayMenuLabel", overlay.transform);
        manager.CurrentLevelReached = Make<Text>("CurrentLevelReached", overlay.transform);
        manager.CurrentBestScoreLabel = Make<Text>("CurrentBestScoreLabel", overlay.transform);
        Make("DonateMoneyPanel", canvas.transform, "DonateMoney");

        var gradient = Make<GradientBackground>("Background", canvas.transform);
        gradient.img = gradient.gameObject.AddComponent<RawImage>();
        gradient.ColorSets = new[] { new Color(0.1f, 0.2f, 0.5f), new Color(0.5f, 0.8f, 1f), new Color(0.4f, 0.1f, 0.3f), new Color(1f, 0.6f, 0.4f) };
        gradient.GemMaterial = gem;
        gradient.GemMaterial2 = gem2;
        gradient.GlassCubeMaps = new[] { new Cubemap { name = "Glass0" }, new Cubemap { name = "Glass1" } };
        Make<Text>("FPSText", canvas.transform).gameObject.AddComponent<FPSText>();
        Make<RotateObject>("Spinner", null).RotateSpeedY = 45f;
        var rotateUtil = Make<LevelRotateUtil>("LevelRotateUtil", null);
        rotateUtil.LevelsToRotate = new[] { level };
        rotateUtil.RotateLevelButton = Make("RotateLevelButton", canvas.transform);

        var toast = Make("Toast", canvas.transform);
        var screenshots = Make<ScreenshotController>("ScreenshotController", null);
        Serialize(screenshots, "_showToast", true);
        Serialize(screenshots, "_canvasGroup", toast.AddComponent<CanvasGroup>());
        Serialize(screenshots, "_bgImage", toast.AddComponent<Image>());
        Serialize(screenshots, "_toastText", Make<Text>("ToastText", toast.transform));
        Serialize(screenshots, "nameOfImageStartsWith", "Screenshot");
        return manager;
    }
}
