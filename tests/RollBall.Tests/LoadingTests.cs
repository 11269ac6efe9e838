/*
 * Runs the start of the app from the Loading scene on a fresh save, frame by frame, and reads what
 * it shows. Host.Main is also fed a script of commands, some with a missing argument or a bad
 * duration, to check that the host keeps going. Console input and output are swapped for that run
 * and restored in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The start, through the Loading and Game scenes as the host joins them.
public class StartTests
{
    [Fact]
    public void LoadingRisesTo99PercentThenTheGameShowsTheDailyRewardAndTheStartRoad()
    {
        Game.NewSave();
        Host.Start("Loading");
        Text percent = Host.Find<Text>("Percent");
        Slider slider = Host.Find<Slider>("Slider");
        var shown = new List<int>();
        // Stops when the scene changes, or after 600 frames, so a loader that never finishes fails
        // the assertion below instead of hanging.
        for (int i = 0; i < 600 && SceneManager.GetActiveScene().name == "Loading"; i++)
        {
            int p = int.Parse(percent.text.TrimEnd('%'));
            // Only changes are recorded, so the rising-order check below compares distinct values.
            if (shown.Count == 0 || shown[^1] != p) shown.Add(p);
            if (p == 99) Assert.True(slider.value >= 0.99f);
            Engine.Step();
        }
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.True(shown.Count > 50);
        for (int i = 1; i < shown.Count; i++) Assert.True(shown[i] > shown[i - 1]);
        Assert.Equal(99, shown[^1]);

        Engine.Step();
        Assert.StartsWith("rewardDlg:", Game.Show());
        Assert.Equal(3, RoadControl._instance.createRoadList.Count);
        Assert.True(Player._instance.relivePos.Count > 0);
    }

    [Fact]
    public void TheHostGoesOnAfterACommandWithoutItsArgumentOrWithABadDuration()
    {
        Game.NewSave();
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        var screen = new StringWriter();
        Console.SetIn(new StringReader("wait 3\nclick\nwait x\nhold W x\nwait 1\nshow\nquit\n"));
        Console.SetOut(screen);
        try { Host.Main(new string[0]); }
        finally { Console.SetIn(input); Console.SetOut(output); }
        Assert.Contains("rewardDlg:", screen.ToString());
        Assert.False(Input.GetKey(KeyCode.W));
    }
}
