using System;
using System.IO;
using UnityEngine;
using Xunit;

// The skins kept under two names (the "Player{id}" bool and RoleInfo.Have) agree and survive a restart.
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
}
