using System;
using System.IO;
using UnityEngine;
using Xunit;

// The save (GameData) and the tables (ConfigList) as the shop, the wheel and the match result write them.
public class DataTests
{
    static void NewSave()
    {
        Environment.SetEnvironmentVariable("ROLLBALL_SAVE_DIR", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        Engine.Reset();
    }

    static void Restart()
    {
        Engine.Step();
        Engine.Reset();
    }

    [Fact]
    public void BoughtAndWonSkinsAgreeAndSurviveARestart()
    {
        NewSave();
        GameData._instance.SetBool("Player5", true); // TypeBallBtn.PayForCoin
        ConfigList._instance.RoleConfig.SaveData();
        Assert.Equal(1, ConfigList._instance.RoleConfig.GetInfo(5).Have); // UserData.RandomType reads Have
        ConfigList._instance.RoleConfig.GetInfo(7).Have = 1; // RotaryTable.AddPlayer
        ConfigList._instance.RoleConfig.SaveData();
        Assert.True(GameData._instance.GetBool("Player7")); // UIControl, TypeBallBtn read the bool

        Restart();
        for (int id = 0; id <= 10; id++)
        {
            bool owned = id == 0 || id == 5 || id == 7;
            Assert.Equal(owned ? 1 : 0, ConfigList._instance.RoleConfig.GetInfo(id).Have);
            Assert.Equal(owned, GameData._instance.GetBool("Player" + id));
        }

        NewSave();
        Assert.Equal(0, ConfigList._instance.RoleConfig.GetInfo(5).Have);
    }

    [Fact]
    public void PlayersTierRecordSurvivesARestart()
    {
        NewSave();
        var levels = ConfigList._instance.LevelConfig._LevelInfo;
        Assert.Equal(8, levels.Count);
        LevelInfo my = levels[0]; // UserData.MyLevelInfo
        Assert.Equal((0, 0, 0), (my.LevelIndex, my.Score, my.StartNum));

        my.LevelIndex = 2; // MatchResultDlg, after a race
        my.Name = levels[3].Name;
        my.Score = 12;
        my.StartNum = 1;
        ConfigList._instance.LevelConfig.SaveData();

        Restart();
        levels = ConfigList._instance.LevelConfig._LevelInfo;
        Assert.Equal((2, "白银", 12, 1), (levels[0].LevelIndex, levels[0].Name, levels[0].Score, levels[0].StartNum));
        Assert.Equal((2, "白银", 50, 4), (levels[3].LevelIndex, levels[3].Name, levels[3].Score, levels[3].StartNum));
    }
}
