using System;
using System.Linq;
using com.cloud.sdk.controls;
using UnityEngine;
using Xunit;

// Level mode: the ball runs the road built from the level's pieces (coins and pick-ups in the middle
// lane, obstacles in the side lanes at 60 and 190 of each piece of 300; the first piece starts at z 20) and meets them
// through the triggers.
public class LevelTests
{
    static Player Ball => Player._instance;
    static float Z => Ball.transform.localPosition.z;
    static float X => Ball.player._slideControlObj.localPosition.x;
    static CheckpointRunDlg Hud => CheckpointRunDlg._instance;
    static DlgId Shown => UIControl._instance.GetDlgId();

    // The lobby of a save that has reached `level`, then "StartPointBtn"; the seed settles the pieces and the trial offer.
    static void StartLevel(int level, int seed)
    {
        Game.Start();
        // The daily reward is taken and its box closed first, because the lobby's level button is
        // only reached from there.
        Game.Do("click GetReward", "wait 1", "click CloseBtn", "wait 1");
        GameData._instance.SetInt("currentPointID", level);
        GameData._instance.SetInt("MaxPointID", level);
        GameData._instance.SetInt("GameTimes", 2);
        UnityEngine.Random.InitState(seed);
        Game.Do("click StartPointBtn");
    }

    // The pass condition closed, the 3-2-1 countdown, and the first half second of the run, in which keys are not read.
    static void Run() => Game.Do("click CloseCondition", "wait 3.7");

    [Fact]
    public void StartingALevelBuildsItsPiecesAndTheBallRunsAfterTheCountdownWithTheChosenProp()
    {
        StartLevel(1, 3);
        var roads = RoadControl._instance.createRoadList.Select(r => r.name).ToList();
        // Eight pieces: the first and last hold no level pieces, and the six between come from
        // level 1.
        Assert.Equal(8, roads.Count);
        Assert.All(roads.Skip(1).Take(6), name => Assert.StartsWith("road_1_", name));
        Assert.Equal(DlgId.checkpointRunDlg, Shown);
        Assert.True(Hud.TrySkinUI.activeSelf);
        Game.Closed("CloseCondition"); // hidden under the offer

        Game.Do("click WatchTryBtn", "wait 0.1");
        // The video trial puts ball 10 on for the run.
        Assert.Equal(10, UserData._instance.reallyBallID);
        Assert.False(Hud.TrySkinUI.activeSelf);
        Assert.Contains("condition=60秒内到达终点", Game.Show());
        Game.Do("click HuzhaoBtn", "click GetFeidieBtn", "wait 0.1");
        Assert.False(Ball.isChooseHuzhao);
        Assert.True(Ball.isChooseFeidie);
        // One event and one video for the trial and one of each for Feidie. The shield click adds
        // no call and leaves no shield chosen.
        Assert.Equal(new[] { "trackStatistics event_8", "showAd Video 1", "trackStatistics event_1", "showAd Video 1" }, SDKController.Calls);

        // At 2.9 s the countdown still holds the ball dead at z 0. At 3.4 s it has started.
        Game.Do("click CloseCondition", "wait 2.9");
        Assert.True(Ball.des);
        Assert.Equal(0f, Z);
        Game.Do("wait 0.5");
        Assert.False(Ball.des);
        Assert.True(Hud.PauseBtn.activeSelf);
        Assert.True(Ball.isUse);
        // With Feidie the speed is 72, three times the plain 24 seen with no prop.
        Assert.Equal(72f, Ball.moveSpeed);
        // The prop bought by video leaves the stored Feidie count at 0.
        Assert.Equal(0, GameData._instance.GetInt("Feidie"));
    }

    // A shield (here by video) takes one hit: from z 140 in the left lane the obstacle at 210 is taken, the one at 380 kills
    [Fact]
    public void AShieldSavesOneHit()
    {
        StartLevel(1, 1);
        Game.Do("click GetHuzhaoBtn", "wait 0.1");
        Run();
        Game.Do("wait 5", "press A", "wait 4");
        Assert.Equal(-4f, X);
        Assert.False(Ball.des);
        // The run went on past the first hit, which the shield took.
        Assert.True(Ball._timer > 5);
        Game.Do("wait 7");
        Assert.True(Ball.des);
    }

    // Lane changes stop at the outer lanes
    [Fact]
    public void KeysAndSwipesChangeLaneUpToTheOuterLanesAndHoldingWSpeedsUp()
    {
        StartLevel(1, 1);
        Run();
        Game.Do("press A", "wait 0.3");
        Assert.Equal(-4f, X);
        // A second A in the left lane stays at -4.
        Game.Do("press A", "wait 0.3");
        Assert.Equal(-4f, X);
        Game.Do("press D", "wait 0.3", "press D", "wait 0.3");
        Assert.Equal(4f, X);
        Game.Do("press D", "wait 0.3");
        Assert.Equal(4f, X);
        // One swipe moves one lane: from 4 back to the middle.
        Game.Do("swipe left", "wait 0.3");
        Assert.Equal(0f, X);

        Assert.Equal(24f, Ball.moveSpeed);
        // Holding W doubles the speed (24 to 48), and it drops back once W is released.
        Game.Do("hold W 0.5");
        Assert.Equal(48f, Ball.moveSpeed);
        Game.Do("wait 0.5");
        Assert.Equal(24f, Ball.moveSpeed);
        Assert.NotEqual("00:00", Hud.gameTime.text);
        // The percentage is the whole part of Z / Distance × 100, for example z 300 of 1820 shows
        // "16%".
        Assert.Equal((int)(Z / Hud.Distance * 100) + "%", Hud.pointSliderT.text);
        Assert.False(Ball.des);
        // the clock counts game time in sixtieths of a second, shown in hundredths that never go back
        for (int i = 0; i < 120; i++)
        {
            float last = Hud.elapsedSeconds;
            Engine.Step();
            Assert.True(Hud.elapsedSeconds >= last);
            // The shown seconds lag the true timer / 60 by at most one hundredth. The extra 0.0001
            // leaves room for float rounding.
            Assert.InRange(Hud.timer / 60 - Hud.elapsedSeconds, -0.0001f, 0.0101f);
        }
    }

    // Pieces road_1_2 (speed belt at 145) then road_1_1 (mud at 445); coins at 50, 110, 180, 240, 350, 410. A coin's
    // effect comes from EffectControl's pool, goes back after 2 s and is taken again by the next coin.
    [Fact]
    public void TheBallPicksUpCoinsAndMeetsTheSpeedBeltAndTheMud()
    {
        StartLevel(1, 2);
        Run();
        Game.Do("wait 1");
        // After 1 s only one coin has been met, so the pool holds one effect.
        GameObject effect = Assert.Single(EffectControl._instance.createEffectList);
        Assert.Equal(("coinEffect(Clone)", true), (effect.name, effect.activeSelf));
        Game.Do("wait 2");
        Assert.False(effect.activeSelf);
        Game.Do("wait 2");
        Assert.Equal(2, Ball.GetCoinNum);
        // The second coin came after the first effect went back, so it reused that same object and
        // the pool did not grow.
        Assert.Equal(new[] { effect }, EffectControl._instance.createEffectList);
        Assert.True(effect.activeSelf);
        Assert.Equal(72f, Ball.moveSpeed);
        Game.Do("wait 9.5");
        // Just past the mud at 445 the speed has fallen to 12 and the mud ball shows.
        Assert.InRange(Z, 445, 455);
        Assert.Equal(12f, Ball.moveSpeed);
        Assert.True(Ball.player.Niba_qiu.activeSelf);
        Assert.Equal(6, Ball.GetCoinNum);
        Assert.False(Ball.des);
        Assert.Contains("coinText=6", Game.Show());
    }

    // In the left lane the start shield takes the obstacle at 80, the one at 210 kills; the relive point before it is 170
    [Fact]
    public void AHitGoesToReliveAndAVideoContinuesFromTheLastRelivePoint()
    {
        StartLevel(1, 1);
        Run();
        Game.Do("wait 1", "press A", "wait 7");
        Assert.True(Ball.des);
        Assert.Contains("getVibrations 100 True", SDKController.Calls); // the hit vibrates through the SDK
        Assert.Equal(DlgId.checkpointRunDlg, Shown);
        Game.Do("wait 1.5");
        Assert.Equal(DlgId.reliveDlg, Shown);
        Assert.Contains("disToEnd=本关已完成11%", Game.Show());
        Game.Closed("AgainBtn"); // the tutorial's restart, not a level's

        Game.Do("click ReliveBtn", "wait 0.1");
        Assert.Equal(DlgId.checkpointRunDlg, Shown);
        // The video relive puts the ball back at the relive point 170, in the middle lane.
        Assert.Equal((170f, 0f), (Z, X));
        Game.Do("wait 3.2");
        Assert.False(Ball.des);
        Assert.True(Z > 170);
    }

    // The second hit ends the run in the result; a death does not unlock the next level
    [Fact]
    public void ASecondHitAfterTheReliveEndsTheRunWithoutUnlocking()
    {
        StartLevel(1, 1);
        Run();
        // First hit, video relive, its countdown, a second left-lane hit, then time for the result
        // to open.
        Game.Do("press A", "wait 9.5", "click ReliveBtn", "wait 3.7", "press A", "wait 12");
        Assert.Equal(DlgId.resultDlg, Shown);
        Assert.Contains("currentUseTimes=本局游戏在", Game.Show());
        Assert.Equal(1, GameData._instance.GetInt("MaxPointID"));
        Assert.Equal(1, GameData._instance.GetInt("currentPointID"));
        // A death saves no time for the level, so point_1 keeps its default 0.
        Assert.Equal(0f, GameData._instance.GetFloat("point_1", 0));
    }

    // The relive countdown ends in the result too; its slot multiplies the coins of the run by video
    [Fact]
    public void TheReliveCountdownEndsInTheResultWhoseSlotMultipliesTheCoins()
    {
        StartLevel(1, 1);
        Run();
        Game.Do("wait 1", "press A", "wait 8.5");
        Assert.Equal(DlgId.reliveDlg, Shown);
        Game.Do("wait 5");
        Assert.Equal(DlgId.resultDlg, Shown);
        int coins = Ball.GetCoinNum;
        Assert.True(coins > 0);

        Game.Do("click LabaBtn", "click RandomBtn", "wait 2", "click GetRandomBtn", "wait 1", "click CloseBtn", "wait 1");
        int times = ResultDlg._instance.beishu;
        Assert.InRange(times, 2, 6);
        // 50 is the daily reward. The run's coins are credited multiplied by the slot's result.
        Assert.Equal(50 + coins * times, UserData._instance.CoinNum);
        Assert.Equal(DlgId.mainDlg, Shown);
    }

    [Fact]
    public void TheFinishShowsTheTimeSavesAndUploadsTheRecordUnlocksTheNextLevelAndCreditsTheCoins()
    {
        int port = Game.FreePort();
        using var server = GameServer.Start(port);
        // The server address is set only while the run starts and finishes, and cleared in
        // `finally` so later tests never post to it.
        Environment.SetEnvironmentVariable("ROLLBALL_SERVER", "http://127.0.0.1:" + port + "/");
        try
        {
            StartLevel(1, 1);
            Run();
            // With W held the speed is 48, which reaches the end of level 1 well within its 60 s.
            Game.Do("hold W 42", "wait 2");
        }
        finally { Environment.SetEnvironmentVariable("ROLLBALL_SERVER", null); }
        // The rank comes back off the frame loop, so frames run until it is shown.
        Game.Settle(() => ResultDlg._instance.MyRank.text == "1");
        Assert.Equal(DlgId.resultDlg, Shown);
        float time = GameData._instance.GetFloat("point_1", 0);
        Assert.InRange(time, 20, 45);
        string shown = Game.Show();
        // The same saved float is shown in all three texts, so formatting it differently anywhere
        // breaks these checks.
        Assert.Contains("currentUseTimes=本局游戏通关时长为" + time + "秒", shown);
        Assert.Contains("NewRewardTip: currentPointScore=" + time + "`S", shown);
        Assert.Contains("FirstScore=" + time + "`S, MyRank=1", shown);
        Assert.Equal(2, GameData._instance.GetInt("MaxPointID"));
        Assert.Equal(2, GameData._instance.GetInt("currentPointID"));

        int coins = Ball.GetCoinNum;
        Assert.True(coins > 20);
        Game.Do("click GetBtn", "wait 1");
        Assert.Equal(DlgId.mainDlg, Shown);
        Assert.Equal(50 + coins, GameData._instance.GetInt("Coin"));
        Assert.StartsWith("road_2_", RoadControl._instance.createRoadList[1].name);
    }

    // A slower time keeps the record and shows no tip; the finish still unlocks the next level. On the way, at z 600, the
    // road's colour change has come to rest on one of its colours.
    [Fact]
    public void ASlowerFinishKeepsTheBestTime()
    {
        StartLevel(1, 1);
        // 20.5 s is below the fastest finish this run can make (at least 20 s at speed 48), so the
        // record must stay.
        GameData._instance.SetFloat("point_1", 20.5f);
        Run();
        Game.Do("hold W 42", "wait 2");
        Assert.Equal(DlgId.resultDlg, Shown);
        string shown = Game.Show();
        Assert.Contains("currentUseTimes=本局游戏通关时长为", shown);
        Assert.Contains("currentPointTimes=20.5`S", shown);
        Assert.DoesNotContain("NewRewardTip", shown);
        Assert.Equal(20.5f, GameData._instance.GetFloat("point_1", 0));
        Assert.Equal(2, GameData._instance.GetInt("MaxPointID"));
        Color road = MaterialControl._instance.roadMaterial.color;
        Assert.False(MaterialControl._instance.isChangeColor);
        // Only r, g and b are compared; alpha is left out.
        Assert.Contains(MaterialControl._instance.colorList, c => (c.r, c.g, c.b) == (road.r, road.g, road.b));
    }

    // Without speeding up the 60 s of level 1 run out before the end
    [Fact]
    public void FiveSecondsBeforeTheLimitACountdownShowsAndAtTheLimitTheRunEnds()
    {
        StartLevel(1, 1);
        Run();
        Game.Do("wait 54");
        Assert.False(UIControl._instance.lastTime.activeSelf);
        // At 54.8 s of the run, 5.2 s are left and the countdown shows 5.
        Game.Do("wait 0.8");
        Assert.True(UIControl._instance.lastTime.activeSelf);
        Assert.Equal("5", UIControl._instance.lastTime.GetComponent<LastTimeControl>().lastTime.text);
        Game.Do("wait 5");
        Assert.True(Ball.des);
        Assert.Equal(DlgId.checkpointRunDlg, Shown);
        Game.Do("wait 1.5");
        Assert.Equal(DlgId.resultDlg, Shown);
        Assert.Contains("currentUseTimes=本局游戏在", Game.Show());
        // The end of level 1 is 20 + 6 × 300 = 1820, and the run stopped short of it.
        Assert.True(Z < 1820);
        Assert.Equal(1, GameData._instance.GetInt("MaxPointID"));
    }

    [Fact]
    public void PauseStopsTheRunGoOnCountsDownAndReturnGoesToTheLobby()
    {
        StartLevel(1, 1);
        Run();
        Game.Closed("CloseCondition", "CloseBtn");
        Game.Do("click PauseBtn");
        Game.Closed("CloseCondition", "CloseBtn");
        float z = Z;
        string time = Hud.gameTime.text;
        Game.Do("click BgmBtnOff", "wait 1");
        // Pause sets the time scale to 0, so neither z nor the clock moves, while the settings
        // still work and turn the music off.
        Assert.Equal((z, time, 0f), (Z, Hud.gameTime.text, Time.timeScale));
        Assert.True(Hud.PauseUI.activeSelf);
        Assert.Equal(1, GameData._instance.GetInt("Music"));
        Assert.False(AudioManager.Instance.GetComponent<AudioSource>().isPlaying);

        // Go on starts another 3-2-1, so the ball is still at 2.9 s and moving at 3.4 s.
        Game.Do("click GoOnBtn", "wait 2.9");
        Assert.Equal(z, Z);
        Game.Do("wait 0.5");
        Assert.True(Z > z);
        Assert.True(Hud.PauseBtn.activeSelf);

        Game.Do("click PauseBtn", "click ReturnBtn", "wait 0.1");
        Assert.Equal(DlgId.mainDlg, Shown);
        Assert.Equal(1f, Time.timeScale);
        // Returning resets the time scale to 1 and puts the ball back at z 0.
        Assert.Equal(0f, Z);
    }

    // The teach panels stop the game until the asked move; a death restarts the tutorial
    [Fact]
    public void TheTutorialWaitsForTheAskedMoveAndRestartsAfterADeath()
    {
        Game.Start();
        Game.Do("click GetReward", "wait 1", "click CloseBtn", "wait 1", "click StartTeachBtn", "wait 4.2");
        Assert.True(Hud.PushTeach.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Game.Do("hold W 0.1", "wait 1");
        Assert.True(Hud.LeftTeach.activeSelf);
        float z = Z;
        // While the left panel is up, the wrong key (D) neither moves the ball nor resumes time.
        Game.Do("press D", "wait 1");
        Assert.Equal((z, 0f, 0f), (Z, X, Time.timeScale));
        Game.Do("press A", "wait 0.5");
        Assert.False(Hud.LeftTeach.activeSelf);
        Assert.Equal((-4f, 1f), (X, Time.timeScale));

        Game.Do("wait 2", "press D", "wait 3", "hold W 0.1", "press D", "wait 3");
        Assert.True(Ball.des);
        Game.Do("wait 1.5");
        Assert.Equal(DlgId.checkpointRunDlg, Shown);
        Assert.Equal(0f, Z);
        // The countdown shows again for the restarted tutorial, with the ball at z 0.
        Assert.True(Ball.daojishi.activeSelf);
    }

    // The pool as RoadControl and ObstacleControl use it: a rebuilt road takes back the same obstacles, and lists
    // only them
    [Fact]
    public void RebuiltRoadsReuseTheirObstaclesFromThePool()
    {
        Game.Start();
        Roadtem teach = RoadControl._instance.createRoadList[1].GetComponent<Roadtem>();
        // Obstacles hang under the spawn points that are the children of obsT.
        Func<Obstem[]> spawned = () => teach.obsT.Cast<Transform>().SelectMany(point => point.Cast<Transform>()).Select(o => o.GetComponent<Obstem>()).ToArray();
        Obstem[] before = spawned();
        Assert.Equal(10, before.Length);
        Assert.All(before, o => Assert.True(o.gameObject.activeSelf));

        Game.Do("click GetReward", "wait 1", "click CloseBtn", "click StartTeachBtn");
        // Starting the tutorial rebuilds the road into the same Roadtem, which must get the same
        // ten obstacles in the same order.
        Assert.Same(teach, RoadControl._instance.createRoadList[1].GetComponent<Roadtem>());
        Assert.Equal(before, spawned());
        Assert.Equal(before, teach.obsList);
    }
}
