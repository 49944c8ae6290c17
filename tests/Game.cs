using System;
using System.IO;
using Assets._GameAssets.Scripts;
using UnityEngine;

/// <summary>
/// Plays the game as example/Program.cs does: fresh saved values, the scenes from Scenes.cs, frames
/// of 1/60 s, the ball moved onto a piece and its collision handed over.
/// </summary>
static class Game
{
    public const float FrameLength = 1f / 60f;

    public static StringWriter Output;

    /// <summary>
    /// A fresh start with the saved values given, run for the seconds given (past the splash by
    /// default).
    /// </summary>
    public static LevelManager Play(Action saved = null, float seconds = 3.2f)
    {
        PlayerPrefs.DeleteAll();
        saved?.Invoke();
        Output = new StringWriter();
        Console.SetOut(Output);
        Scenes.Launch();
        Run(seconds);
        return Level;
    }

    public static LevelManager Level { get { return UnityEngine.Object.FindObjectOfType<LevelManager>(); } }
    public static BallController Ball { get { return UnityEngine.Object.FindObjectOfType<BallController>(); } }

    public static void Run(float seconds)
    {
        for (int frames = (int)Math.Round(seconds / FrameLength); frames > 0; frames--)
        {
            Engine.Frame(FrameLength);
        }
    }

    public static GameObject Piece(int floor, string name)
    {
        var at = Level.transform.GetChild(floor);
        return (at.Find(name) ?? at.Find("Ring").Find(name)).gameObject;
    }

    public static void Hit(GameObject piece, float seconds = 0.3f)
    {
        Ball.transform.position = piece.transform.position + new Vector3(0f, 0.3f, 0f);
        Ball.gameObject.SendMessage("OnTriggerEnter", piece.GetComponent<Collider>());
        Run(seconds);
    }

    /// <summary>
    /// How many times the text was printed since the start.
    /// </summary>
    public static int Printed(string text)
    {
        return Output.ToString().Split(text).Length - 1;
    }
}
