// The game's start. It does the engine's part: loads the scenes built in Scenes.cs, runs frames,
// moves the ball as the physics engine would and hands over its collisions, and uses the mouse and
// the buttons as a player would. It prints the HUD after each step; Debug.Log and the stand-ins
// print the rest.
using System;
using System.Linq;
using Assets._GameAssets.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float FrameLength = 1f / 60f;

    public static void Main()
    {
        Scenes.Launch();
        Run(3.2f);
        Hud("after the splash");

        var level = UnityEngine.Object.FindObjectOfType<LevelManager>();
        Drag(700f, 400f);
        Run(0.2f);
        Console.WriteLine("tower turned to " + level.transform.eulerAngles + ", CompleteLevelRotatingRight " + PlayerPrefs.GetInt("CompleteLevelRotatingRight"));

        Hit(Piece(level, 0, "Board"));
        Hud("bounced on the first board");
        for (int i = 0; i < 3; i++)
        {
            Hit(Piece(level, i, "Hole"));
            Hud("fell through the hole of floor " + i);
        }
        Hit(Piece(level, 3, "Board"));
        Hud("the fireball smashed floor 3, now at " + level.transform.GetChild(3).position);
        Hit(level.transform.GetChild(4).Find("BlueCube").gameObject);
        Hud("caught the blue cube");
        Hit(Piece(level, 4, "Hole"));
        Hit(level.transform.GetChild(5).gameObject);
        Hud("reached LevelEnd");
        Run(1.2f);

        level = UnityEngine.Object.FindObjectOfType<LevelManager>();
        Hud("LevelRandom loaded");
        Console.WriteLine("pools left: easy " + level.EasyFloors.Count + ", medium " + level.MediumFloors.Count + ", hard " + level.HardFloors.Count);
        foreach (var floor in level.transform.Cast<Transform>().Where(f => f.position.y < 50f).OrderByDescending(f => f.position.y))
        {
            Console.WriteLine("  " + floor.name + " at " + floor.position);
        }

        Hit(GameObject.FindGameObjectsWithTag("Red").Where(r => r.transform.position.y < 50f).OrderByDescending(r => r.transform.position.y).First());
        Hud("hit a red piece");
        level.ContinueLevel();
        Hud("continued after the rewarded ad");
        Run(1.1f);
        Hud("play resumed");
        level.MainMenuButtonsShowHide();
        Run(0.5f);
        Hud("pause menu open at " + ((RectTransform)level.MainMenuButtons.transform).anchoredPosition.y);
        level.MainMenuButtonsShowHide();
        Run(0.5f);
        Hud("pause menu closed");
        level.SoundSwitch.GetComponent<Button>().onClick.Invoke();
        Console.WriteLine("sound button: AudioState " + PlayerPrefs.GetInt("AudioState") + ", volume " + AudioListener.volume + ", sprite " + level.SoundSwitch.sprite.name);
        for (int i = 0; i < 4; i++)
        {
            Run(15.5f);
            Hud("waited");
        }
    }

    public static void Run(float seconds)
    {
        for (int frames = (int)Math.Round(seconds / FrameLength); frames > 0; frames--)
        {
            Engine.Frame(FrameLength);
        }
    }

    /// <summary>
    /// Presses at one x, moves to the other over a frame and lets go; the release is seen on the
    /// next frame.
    /// </summary>
    public static void Drag(float fromX, float toX)
    {
        Engine.SetInput(new Vector3(fromX, 500f, 0f), true);
        Engine.Frame(FrameLength);
        Engine.SetInput(new Vector3(toX, 500f, 0f), true);
        Engine.Frame(FrameLength);
        Engine.SetInput(new Vector3(toX, 500f, 0f), false);
    }

    static GameObject Piece(LevelManager level, int floor, string name)
    {
        return level.transform.GetChild(floor).Find("Ring").Find(name).gameObject;
    }

    /// <summary>
    /// The ball falls onto the piece, the physics engine reports the collision, and play goes on.
    /// </summary>
    public static void Hit(GameObject piece, float seconds = 0.3f)
    {
        var ball = GameObject.FindGameObjectWithTag("Player");
        ball.transform.position = piece.transform.position + new Vector3(0f, 0.3f, 0f);
        ball.SendMessage("OnTriggerEnter", piece.GetComponent<Collider>());
        Run(seconds);
    }

    static void Hud(string step)
    {
        var level = UnityEngine.Object.FindObjectOfType<LevelManager>();
        Console.WriteLine("== " + step + " | " + SceneManager.GetActiveScene().name
            + " | level " + level.LevelNumberLabelHUD.text + " | score " + level.ScoreLabelHUD.text
            + " | best " + level.CurrentBestScoreLabel.text + " | time " + level.TimerLabelHUD.text
            + " | overlay " + (level.OverlayMenu.activeSelf ? level.OverlayMenuLabel.text : "hidden"));
    }
}
