using System;
using System.IO;
using CommonFramework.Runtime;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's host, scenes and prefabs, with its log captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter output = Console.Out, errors = Console.Error;
    protected readonly StringWriter Log = new StringWriter(), Errors = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Log);
        Console.SetError(Errors);
        EventCenter.ClearEvents();
        Host.Start();
    }

    public void Dispose()
    {
        Console.SetOut(output);
        Console.SetError(errors);
        Assert.DoesNotContain("Exception", Errors.ToString());
    }

    /// <summary>Runs the commands; false once the example has ended.</summary>
    protected static bool Play(params string[] lines)
    {
        foreach (var line in lines)
            if (!Host.Execute(line)) return false;
        return true;
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static Player Player => MonoSingleton<UnitManager>.Instance.Player;
    protected static TheGameManager Game => MonoSingleton<TheGameManager>.Instance;
    protected static string DialogText => Find("Text")?.GetComponent<TMP_Text>().text;
    protected static string Sprite(string name) => Find(name).GetComponent<UnityEngine.UI.Image>().sprite?.name;
    protected static bool Playing(string music) => Find(music + "(Clone)")?.GetComponent<AudioSource>().isPlaying == true;

    /// <summary>Space after each typed line, until the dialog box closes or shows the given line.</summary>
    protected static void Dialog(string until = null)
    {
        for (int i = 0; i < 2000 && Find("BackImage") != null && (until == null || DialogText != until); i++) Play("press Space");
    }

    protected static void StartGame()
    {
        Play("click StartButton", "wait 1.5");
        Dialog();
    }

    /// <summary>Walks onto the door a short walk ahead (+z) and opens it.</summary>
    protected static void Door() => Play("hold W 0.5", "press J", "wait 1.5");

    protected static void ToLevel5()
    {
        StartGame();
        Door();
        Dialog();
    }

    protected static void ToHome()
    {
        ToLevel5();
        Door();
    }

    protected static void ToLevel6()
    {
        ToHome();
        Dialog();
        Door();
    }

    protected static void ToBattle()
    {
        ToLevel5();
        Play("hold D 1", "press J", "wait 1.5");
    }
}
