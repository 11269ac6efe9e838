/*
 * Drives the Game scene's lobby through Game's typed commands and reads the result from the Show
 * text, saved GameData keys, SDKController.Calls and the dialogs' own fields. Lobby brings a fresh
 * save to the lobby with the day's reward taken, and DieInLevel1 goes from there to a level-1
 * result. Server points Net._Instance.url at a loopback port and starts GameServer there only when
 * asked; the tests call it after Lobby. Post plays the part of other devices by sending JSON
 * straight to that server. Game.Settle gives replies that arrive off the frame loop time to land.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lobby (daily reward, settings, avatar, nickname, rankings, level choice, tips, exit), the sound
// through the settings, and the ranking server (started in-process) as SetDlg and RankingsDlg reach it through Net.
public class LobbyTests
{
    // The Game scene with the day's reward taken, the lobby on screen.
    static void Lobby()
    {
        Game.Start();
        // GetReward opens the day's box and CloseBtn credits it and returns to the lobby; the
        // one-second waits run frames between the clicks.
        Game.Do("click GetReward", "wait 1", "click CloseBtn", "wait 1");
    }

    // A level-1 run to its result: a death in the left lane, the relive skipped. On a new save this is the second
    // game (the first start counts one), whose result opens SetTip.
    static void DieInLevel1()
    {
        // With both keys at 1, StartPointBtn starts level 1 instead of level 0, the tutorial,
        // which a new save chooses.
        GameData._instance.SetInt("currentPointID", 1);
        GameData._instance.SetInt("MaxPointID", 1);
        UnityEngine.Random.InitState(1); // no trial-skin offer over the pass condition
        // Closes the pass condition, lets 3.7 s cover the countdown and the unread first half
        // second, and moves to the left lane, where an obstacle kills. The 9.5 s wait reaches the
        // relive dialog, and SkipBtn declines it, which opens the result.
        Game.Do("click StartPointBtn", "click CloseCondition", "wait 3.7", "press A", "wait 9.5", "click SkipBtn", "wait 0.2");
    }

    // The game pointed at a free loopback port: with `serve`, the ranking server listens there.
    static GameServer Server(bool serve, out string url)
    {
        // FreePort releases the port before returning, so when serve is false the game's requests
        // meet a closed port; the no-server tests rely on this.
        int port = Game.FreePort();
        url = "http://127.0.0.1:" + port + "/";
        // Set on the running Net, so only requests made after this call go to the test port.
        Net._Instance.url = url;
        return serve ? GameServer.Start(port) : null;
    }

    // Another device's request, straight to the server.
    static string Post(string url, string data) =>
        new HttpClient().PostAsync(url, new StringContent("{\"data\":" + data + "}", Encoding.UTF8)).Result.Content.ReadAsStringAsync().Result;

    /// <summary>
    /// Uploads sent under this ID count as this device's own, which is how the tests read back its
    /// avatar, nickname and rank from the server.
    /// </summary>
    static string MyDevice => GameData._instance.GetString("deviceID");

    /// <summary>
    /// Joins every Text under the parent in hierarchy order, so a ranking row of rank, name and
    /// score reads as 1,Cid,38`S. A row without a name leaves an empty field, as in 2,,40`S.
    /// </summary>
    static string Texts(Transform parent) => string.Join(",", parent.gameObject.GetComponentsInChildren<Text>().Select(t => t.text));

    [Fact]
    public void DailyRewardOpensTheDaysBoxAndItsCloseCreditsTheCoins()
    {
        Game.Start();
        Assert.StartsWith("rewardDlg:", Game.Show());
        Game.Do("click GetReward", "wait 1");
        // The exact text pins the state before CloseBtn: OpenBoxTip sits over mainDlg and the
        // coins still read 0, so the reward is only credited on close.
        Assert.Equal("mainDlg: btnShowT=教学关卡, currentPointT=教学关\nOpenBoxTip: RewardT=金币50\ncoins=0 fragments=0\n", Game.Show());
        Game.Do("click CloseBtn", "wait 1");
        Assert.Equal(50, UserData._instance.CoinNum);
        Assert.Equal(50, GameData._instance.GetInt("Coin"));
        // Going back to the reward dialog shows GetReward gone and the coins unchanged, so the
        // same day's reward cannot be taken twice.
        Game.Do("toggle RewardBtn");
        Game.Closed("GetReward"); // taken: the button is gone
        Assert.Equal(50, UserData._instance.CoinNum);
    }

    // UserData.CheckLastLogIn: no date or an earlier day -> 1 (the calendar), today -> 0 (the lobby).
    [Fact]
    public void CalendarShowsTheLobbyAgainTheSameDayAndMovesOnTheNextDay()
    {
        Game.Start();
        // Game.Start has already recorded today's login, so a second check on the same day returns
        // 0.
        Assert.Equal(0, UserData._instance.CheckLastLogIn());
        Game.Restart();
        Assert.StartsWith("mainDlg:", Game.Show());

        // Both branches of the rule are checked: a missing date, then yesterday's date written as
        // yyyyMMdd.
        PlayerPrefs.DeleteKey("LastLogIn");
        Assert.Equal(1, UserData._instance.CheckLastLogIn());
        GameData._instance.SetString("LastLogIn", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
        Assert.Equal(1, UserData._instance.CheckLastLogIn());
        // With six days counted and yesterday's box taken, the restart opens the calendar on the
        // seventh day, current[6], whose box holds 5 skin fragments; closing it raises logInNum to
        // 7.
        GameData._instance.SetInt("logInNum", 6);
        GameData._instance.SetInt("getReward", 1); // yesterday's was taken
        Game.Restart();
        Assert.StartsWith("rewardDlg:", Game.Show());
        // Leaving for the settings and coming back without claiming must not mark the day as
        // taken.
        Game.Do("toggle SetBtn", "toggle RewardBtn"); // left unclaimed and back: the new day's is still there
        Assert.True(Host.Find<RewardDlg>("rewardDlg").current[6].activeSelf);
        Game.Do("click GetReward", "wait 1");
        Assert.Contains("OpenBoxTip: RewardT=皮肤碎片5", Game.Show());
        Game.Do("click CloseBtn", "wait 1");
        Assert.Equal(5, GameData._instance.GetInt("Skin"));
        Assert.Equal(7, GameData._instance.GetInt("logInNum"));
        Game.Do("toggle RewardBtn");
        Game.Closed("GetReward");
    }

    [Fact]
    public void VideoTriplesTheBox()
    {
        Game.Start();
        // WatchForBtn instead of CloseBtn records a rewarded video in the SDK calls and turns the
        // box's 50 coins into 150.
        Game.Do("click GetReward", "wait 1", "click WatchForBtn", "wait 1");
        Assert.Contains("showAd Video 1", com.cloud.sdk.controls.SDKController.Calls);
        Assert.Contains("OpenBoxTip: RewardT=金币150", Game.Show());
        Game.Do("click CloseBtn", "wait 1");
        Assert.Equal(150, GameData._instance.GetInt("Coin"));
    }

    // A click's clip by name on a pooled audio item; the items go back to the pool after 5 s and are taken
    // again; the countdown's voices.
    [Fact]
    public void SettingsSaveMusicSoundAndShockAndMuteTheAudio()
    {
        Lobby();
        AudioSource music = AudioManager.Instance.GetComponents<AudioSource>()[0];
        // Lists only active objects with an AudioItem, so items returned to the pool (inactive)
        // drop out.
        AudioItem[] Effects() => Engine.Active().Select(g => g.GetComponent<AudioItem>()).Where(a => a != null).ToArray();
        Game.Do("toggle SetBtn");
        AudioItem[] pooled = Effects();
        // Only the SetBtn click's item is playing, and its clip is named Btn.
        Assert.Equal("Btn", Assert.Single(pooled, a => a.audioSource.isPlaying).audioSource.clip.name);
        // After 5.5 s every item is back in the pool, so none are active.
        Game.Do("wait 5.5");
        Assert.Empty(Effects());

        Game.Do("click BgmBtnOff", "click SoundBtnOff", "click ShockBtnOff");
        Assert.Equal((1, 1, 1), (GameData._instance.GetInt("Music"), GameData._instance.GetInt("Sound"), GameData._instance.GetInt("Shock")));
        Assert.False(music.isPlaying);
        // Three clicks leave two active items, and both are reused from the same pool rather than
        // newly created.
        AudioItem[] taken = Effects(); // the clicks before the sound went off
        Assert.Equal(2, taken.Length);
        Assert.All(taken, a => Assert.Contains(a, pooled));
        Game.Do("click BgmBtnOn", "click SoundBtnOn");
        // Still two: neither click plays while sound is off. ShockBtnOn, the first click after
        // sound is back, takes a third item.
        Assert.Equal(2, Effects().Length);
        Assert.True(music.isPlaying);
        Game.Do("click ShockBtnOn");
        Assert.Equal(3, Effects().Length);
        // 0 means on and 1 means off for all three keys.
        Assert.Equal((0, 0, 0), (GameData._instance.GetInt("Music"), GameData._instance.GetInt("Sound"), GameData._instance.GetInt("Shock")));

        // the 3-2-1 countdown's voices, played by its clip's events
        Game.Do("click StartWarBtn", "click StartPointBtn"); // the tutorial: no pass condition, the countdown starts
        var voices = new List<string>();
        // Each newly playing VO_ clip is added once, so over 200 frames the list records the order
        // in which the countdown starts them.
        for (int i = 0; i < 200; i++, Engine.Step())
            voices.AddRange(Effects().Select(a => a.audioSource).Where(a => a.isPlaying && a.clip.name.StartsWith("VO_") && !voices.Contains(a.clip.name)).Select(a => a.clip.name));
        Assert.Equal(new[] { "VO_3", "VO_2", "VO_Go" }, voices);
    }

    [Fact]
    public void AvatarIsSavedAndUploaded()
    {
        Lobby();
        using GameServer server = Server(true, out string url);
        // Selecting CheckTouxiang3 saves avatar 3 and marks it; Settle gives the upload a second
        // to reach the server.
        Game.Do("toggle SetBtn", "click CheckTouxiang3");
        Assert.Equal(3, GameData._instance.GetInt("TouxiangID"));
        Assert.True(Host.Find<SetDlg>("setDlg").checkImage[3].activeSelf);
        Game.Settle();
        // A score upload under this device's ID puts it into the type 1 list. A top-1 query from
        // another device then reads back the avatar the server holds for it.
        Post(url, "{\"rpc\":104,\"deviceID\":\"" + MyDevice + "\",\"type\":1,\"score\":40}");
        Assert.Contains("\"avatarID\":3", Post(url, "{\"rpc\":105,\"deviceID\":\"x\",\"type\":1,\"rankStart\":0,\"rankCount\":1}"));
    }

    // SetDlg, then SetTip (which the result dialog opens after the second game), rename on the server.
    [Fact]
    public void NicknameIsChangedOnTheServer()
    {
        Lobby();
        using GameServer server = Server(true, out string url);
        Game.Do("toggle SetBtn", "type InputField Ann", "click UploadNameBtn");
        // The tip opens only when the server's reply arrives off the frame loop, so Settle polls
        // for it.
        Game.Settle(() => Host.Find<SetDlg>("setDlg").Tip.activeSelf);
        Assert.Contains("tipMsg=修改成功！", Game.Show());
        Assert.Equal("Ann", GameData._instance.GetString("PlayerID"));

        Game.Do("click StartWarBtn");
        DieInLevel1();
        Assert.Contains("SetTip: ", Game.Show());
        Game.Do("type InputField Bea", "click UploadNameBtn");
        Game.Settle(() => GameData._instance.GetString("PlayerID") == "Bea");
        Assert.Contains("SetTip: tipMsg=修改成功！", Game.Show());
        Post(url, "{\"rpc\":104,\"deviceID\":\"" + MyDevice + "\",\"type\":1,\"score\":40}");
        // The server returns the newer name, so SetTip's rename replaced the one SetDlg sent.
        Assert.Contains("\"nickName\":\"Bea\"", Post(url, "{\"rpc\":105,\"deviceID\":\"x\",\"type\":1,\"rankStart\":0,\"rankCount\":1}"));
    }

    [Fact]
    public void NicknameEmptyOrTooLongIsRefusedAndWithNoServerTheOldOneStays()
    {
        Lobby();
        Server(false, out _);
        string old = GameData._instance.GetString("PlayerID");
        // An empty name and a ten-letter one are refused with tips before any request; nine
        // letters pass the check, so nine is the longest accepted.
        Game.Do("toggle SetBtn", "type InputField", "click UploadNameBtn");
        Assert.Contains("tipMsg=昵称不能为空!", Game.Show());
        Game.Do("click CloseBtn", "type InputField abcdefghij", "click UploadNameBtn");
        Assert.Contains("tipMsg=昵称过长!", Game.Show());
        Game.Do("click CloseBtn", "type InputField abcdefghi", "click UploadNameBtn");
        // With nothing listening the request fails: no tip opens and PlayerID keeps its old value.
        Game.Settle();
        Assert.DoesNotContain("tipMsg", Game.Show());
        Assert.Equal(old, GameData._instance.GetString("PlayerID"));
    }

    // Both lists come from what other devices uploaded; my rank from my own upload (the request carries my deviceID).
    [Fact]
    public void RankingsFillBothListsFromTheServerAndSwitchTabs()
    {
        Lobby();
        using GameServer server = Server(true, out string url);
        // Bob and Cid register a name and avatar (rpc 100) and upload a level time (type 1) and a
        // tier record (type 0). This device uploads only a time, under no name.
        Post(url, "{\"rpc\":100,\"deviceID\":\"bob\",\"nickName\":\"Bob\",\"avatarID\":2}");
        Post(url, "{\"rpc\":104,\"deviceID\":\"bob\",\"type\":1,\"score\":42.5}");
        Post(url, "{\"rpc\":104,\"deviceID\":\"bob\",\"type\":0,\"level\":2,\"starsNum\":3,\"score\":120}");
        Post(url, "{\"rpc\":100,\"deviceID\":\"cid\",\"nickName\":\"Cid\",\"avatarID\":5}");
        Post(url, "{\"rpc\":104,\"deviceID\":\"cid\",\"type\":1,\"score\":38}");
        Post(url, "{\"rpc\":104,\"deviceID\":\"cid\",\"type\":0,\"level\":1,\"starsNum\":1,\"score\":50}");
        Post(url, "{\"rpc\":104,\"deviceID\":\"" + MyDevice + "\",\"type\":1,\"score\":40}");
        // Level 1 is chosen in the lobby, with a local best of 40 s matching this device's upload.
        GameData._instance.SetInt("currentPointID", 1);
        GameData._instance.SetFloat("point_1", 40f);

        Game.Do("toggle RankingBtn");
        RankingsDlg rankings = RankingsDlg._instance;
        // Expects three rows of level times and two of tiers, because this device has no tier
        // record.
        Game.Settle(() => rankings.pointRankParent.childCount == 3 && rankings.warRankParent.childCount == 2);
        // Times run lowest first, and this device is second at 40 s with an empty name.
        Assert.Equal("1,Cid,38`S,2,,40`S,3,Bob,42.5`S", Texts(rankings.pointRankParent));
        // The rank is also saved under pointrankIndex_1, which the no-server test reads back.
        Assert.Equal((2, "2"), (GameData._instance.GetInt("pointrankIndex_1"), rankings.myPointRankT.text));
        Assert.Equal(("关卡(1)排行", "40`S"), (rankings._currentPointT.text, rankings.myPointScore.text));
        Assert.False(rankings.warRankView.activeSelf);

        Game.Do("click warRankBtn");
        // Tier rows read rank, name, tier and stars; Bob's level 2 record ranks above Cid's level
        // 1.
        Assert.Equal("1,Bob,白银,3,2,Cid,青铜,1", Texts(rankings.warRankParent));
        Assert.False(rankings.pointRankView.activeSelf);
        Game.Do("click pointRankBtn");
        Assert.True(rankings.pointRankView.activeSelf);
        Assert.False(rankings.warRankView.activeSelf);

        // reopened after a third device's tier record: the longer war list is shown in full
        Game.Do("toggle SetBtn");
        // dan uploads only a tier record, at level 3, which puts it first despite one star.
        // Reopening the dialog fetches the lists again.
        Post(url, "{\"rpc\":104,\"deviceID\":\"dan\",\"type\":0,\"level\":3,\"starsNum\":1,\"score\":10}");
        Game.Do("toggle RankingBtn");
        Game.Settle(() => rankings.warRankParent.childCount == 3);
        Game.Do("click warRankBtn");
        Assert.Equal("1,,黄金,1,2,Bob,白银,3,3,Cid,青铜,1", Texts(rankings.warRankParent));
    }

    [Fact]
    public void WithNoServerRankingsAndResultKeepTheLocalData()
    {
        Lobby();
        Server(false, out _);
        // The local best and saved rank are what the result and rankings show when no reply comes.
        GameData._instance.SetFloat("point_1", 45.5f);
        GameData._instance.SetInt("pointrankIndex_1", 7);
        DieInLevel1();
        Game.Settle();
        string result = Game.Show();
        Assert.Contains("resultDlg: ", result);
        Assert.Contains("currentPointText=第1关, currentUseTimes=本局游戏在", result);
        Assert.Contains("currentPointTimes=45.5`S\n", result); // the last text shown: no ranking names, scores or rank

        Game.Do("click GetBtn", "toggle RankingBtn");
        Game.Settle();
        RankingsDlg rankings = RankingsDlg._instance;
        // The rank and score come from the saved keys, the tier rank reads 500+, and no rows are
        // built.
        Assert.Equal(("7", "45.5`S", "500+"), (rankings.myPointRankT.text, rankings.myPointScore.text, rankings.myWarRankT.text));
        Assert.Equal(0, rankings.pointRankParent.childCount + rankings.warRankParent.childCount);
        Assert.Equal(7, GameData._instance.GetInt("pointrankIndex_1"));
    }

    [Fact]
    public void DraggingThePagerChoosesALevelAndALockedOneSnapsBack()
    {
        Lobby();
        // Only level 1 is unlocked, so the pager can move one page on from the tutorial.
        GameData._instance.SetInt("MaxPointID", 1);
        GameData._instance.SetFloat("point_1", 45.5f);
        ScrollRect pager = Host.Find<ScrollRect>("PointScroll");
        // Dragging left chooses level 1 and shows its best time; RankingBtn1 is not on screen
        // there.
        Game.Do("drag PointScroll left", "wait 1");
        Assert.Equal(1, GameData._instance.GetInt("currentPointID"));
        Assert.Equal("mainDlg: currentPointTimes=最佳纪录：45.5秒, btnShowT=地狱模式, currentPointT=第1关\ncoins=50 fragments=0\n", Game.Show());
        Game.Closed("RankingBtn1");

        // A second drag left would reach the locked level 2: the pager snaps back to level 1's
        // place, near 0.2, and the choice stays 1.
        Game.Do("drag PointScroll left", "wait 1");
        Assert.Equal(1, GameData._instance.GetInt("currentPointID"));
        Assert.InRange(pager.horizontalNormalizedPosition, 0.19f, 0.21f);
        Assert.Contains("currentPointT=第1关", Game.Show());

        // Dragging right returns to level 0, the tutorial, where RankingBtn1 is back; Host.Find
        // throws if it is not.
        Game.Do("drag PointScroll right", "wait 1");
        Assert.Equal(0, GameData._instance.GetInt("currentPointID"));
        Assert.StartsWith("mainDlg: btnShowT=教学关卡, currentPointT=教学关\n", Game.Show());
        Host.Find<Button>("RankingBtn1");
    }

    [Fact]
    public void LockedFeatureAndInfoTipsOpenAndClose()
    {
        Lobby();
        // NoRankTip's text depends on MaxPointID: on a new save it asks for the tutorial to be
        // passed, and at 1 it asks for a level to be chosen.
        Game.Do("click RankingBtn1");
        Assert.Contains("NoRankTip: norankT=通过教学关即可\n查看排行", Game.Show());
        Game.Do("click ReturnBtn");
        GameData._instance.SetInt("MaxPointID", 1);
        Game.Do("click RankingBtn1");
        Assert.Contains("NoRankTip: norankT=选择对应关卡即可\n查看排行", Game.Show());
        Game.Do("click ReturnBtn", "click NoMatchBtn");
        Assert.Contains("NoMatchTip:", Game.Show());
        Game.Do("click ReturnBtn", "click MatchBtn", "click ruleBtn");
        Assert.Contains("RuleTip:", Game.Show());
        Game.Do("click CloseBtn", "click scoreBtn");
        Assert.Contains("ScoreTip:", Game.Show());
        Game.Do("click CloseBtn");
        // Once every tip is closed, no name in the Show text contains Tip.
        Assert.DoesNotContain("Tip", Game.Show());
    }

    [Fact]
    public void BackKeyAsksBeforeExitingButNotDuringARun()
    {
        Lobby();
        // The back command acts as the device's back key, which in the lobby opens ExitTip.
        Game.Do("back");
        Assert.Contains("ExitTip:", Game.Show());
        Game.Do("click ReturnBtn");
        Assert.DoesNotContain("ExitTip:", Game.Show());
        // During a level, back opens no ExitTip.
        Game.Do("click StartPointBtn", "back");
        Assert.DoesNotContain("ExitTip:", Game.Show());

        // Lobby starts again on a fresh save, which also clears the recorded SDK calls.
        Lobby();
        Game.Do("back", "click ExitBtn");
        // ExitBtn both asks the engine to quit and calls the SDK's exit.
        Assert.True(Engine.quitRequested);
        Assert.Contains("doExit", com.cloud.sdk.controls.SDKController.Calls);
    }
}
