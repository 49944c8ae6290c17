using System;
using System.IO;
using Assets._GameAssets.Scripts;
using UnityEngine;

/// <summary>
/// Starts the game as example/Program.cs does, with fresh saved values and the scenes from
/// Scenes.cs; Program's Run and Hit play it on.
/// </summary>
static class Game
{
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
        Program.Run(seconds);
        return Level;
    }

    public static LevelManager Level { get { return UnityEngine.Object.FindObjectOfType<LevelManager>(); } }
    public static BallController Ball { get { return UnityEngine.Object.FindObjectOfType<BallController>(); } }

    public static GameObject Piece(int floor, string name)
    {
        var at = Level.transform.GetChild(floor);
        return (at.Find(name) ?? at.Find("Ring").Find(name)).gameObject;
    }

    /// <summary>
    /// How many times the text was printed since the start.
    /// </summary>
    public static int Printed(string text)
    {
        return Output.ToString().Split(text).Length - 1;
    }
}
