using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// War mode: ready, matchmaking, the race against the two AI balls, the match result, the rematch, the
// app in the background; the AIPlayer's rules and the tier record across a restart. Through the Game scene.
public class WarTests
{
    static UIControl UI => UIControl._instance;
    static AIPlayer AI(int i) => UIControl._instance.AIPlayers[i];
    /// <summary>
    /// Indexed by place - 1.
    /// </summary>
    static readonly string[] PlacePoints = { "对战第一名+30积分", "对战第二名-10积分", "对战第三名-20积分" };

    // A later start of the day (the first one shows the daily reward), on a save with these coins and this tier record.
    static void Lobby(int coins, int tier = 0, int stars = 0, int score = 0)
    {
        Game.Start();
        GameData._instance.SetInt("Coin", coins);
        GameData._instance.SetInt("MyLevelIndex", tier);
        // Tier names sit one entry on in _LevelInfo: tier 0 reads entry 1.
        GameData._instance.SetString("MyLevelName", ConfigList._instance.LevelConfig._LevelInfo[tier + 1].Name);
        GameData._instance.SetInt("MyLevelScore", score);
        GameData._instance.SetInt("MyLevelStartNum", stars);
        GameData._instance.SetInt("wargameTimes", 1); // past the first war game, whose result shows the tier
        // The restart loads the values just saved.
        Game.Restart();
    }

    static void Until(Func<bool> done, float seconds)
    {
        // Steps at most seconds / FrameTime frames and stops early once done. The final assert
        // makes a timeout fail.
        for (int i = 0; i < seconds / Engine.FrameTime && !done(); i++) Engine.Step();
        Assert.True(done());
    }

    static void ToRace(string entry = "startRankBtn")
    {
        Game.Do("click MatchBtn", "click " + entry);
        Until(() => UI.isGame, 20);
    }

    // Races to the result; `place` (1-3), if given, is the player's place by speed when the race ends.
    static void Race(int place = 0, string entry = "startRankBtn")
    {
        ToRace(entry);
        Until(() => UI.isEnd && !UI.isGame, 120);
        // Set after the race ends, before scoring. Against AI speeds of 30 and 20, 40 places
        // first, 25 second and 10 third.
        if (place > 0) Speeds(new[] { 40f, 25f, 10f }[place - 1]);
        // A non-empty reward text marks the scoring as done.
        Until(() => RunDlg._instance.myRewardText.text != "", 3);
        Engine.Run(1);
    }

    static void Speeds(float mine)
    {
        Player._instance.MySpeed = mine;
        AI(0).AISpeed = 30;
        AI(1).AISpeed = 20;
    }

    /// <summary>
    /// The name of the dialog that is showing.
    /// </summary>
    static string Shown() => UI.dlgList[(int)UI.GetDlgId()].name;

    [Fact]
    public void ReadyShowsTheTierLadderAndStartRankBtnPaysTheEntry()
    {
        Lobby(1000);
        Game.Do("click MatchBtn");
        Assert.StartsWith("readyDlg: myName=", Game.Show());
        Assert.Equal("新手", Host.Find<Text>("myLevel").text);
        ReadyDlg ready = Host.Find<ReadyDlg>("readyDlg");
        // Seven tiers, 0 to 6, the same range opponents are clamped to below.
        Assert.Equal(7, ready._levelInfo.childCount);
        Game.Closed("leftBtn"); // the lowest tier
        Game.Do("click rightBtn", "wait 1");
        // One step right slides the ladder 400 to the left. The 1 of tolerance allows for the
        // tween.
        Assert.Equal(-400f, ready._levelInfo.localPosition.x, 1f);
        Game.Do("click leftBtn", "wait 1");
        Assert.Equal(0f, ready._levelInfo.localPosition.x, 1f);

        Game.Do("click startRankBtn");
        Assert.Equal("matchDlg", Shown());
        // The entry costs 200, 1000 - 200 = 800, and the save takes it at once.
        Assert.Equal(800, UserData._instance.CoinNum);
        Assert.Equal(800, GameData._instance.GetInt("Coin"));
    }

    [Fact]
    public void TooFewCoinsShowCoinTipAVideoEntersFreeAndReturnGoesBack()
    {
        // 150 is below the 200 entry.
        Lobby(150);
        Game.Do("click MatchBtn", "click startRankBtn");
        Assert.Equal("readyDlg", Shown());
        Assert.True(Host.Find<CoinTip>("CoinTip") != null);
        Assert.Equal(150, UserData._instance.CoinNum);

        Game.Do("click returnBtn");
        Assert.Equal("mainDlg", Shown());
        Assert.False(AI(0).gameObject.activeSelf || AI(1).gameObject.activeSelf);

        // The video entry takes no coins, so the balance stays 150.
        Game.Do("click StartWarBtn", "click WatchStartBtn", "wait 0.1");
        Assert.Contains("showAd Video 1", com.cloud.sdk.controls.SDKController.Calls);
        Assert.Equal("matchDlg", Shown());
        Assert.Equal(150, UserData._instance.CoinNum);
    }

    [Fact]
    public void MatchmakingPicksTwoNamedOpponentsCountsDownBuildsTheWarTrackAndOpensTheRace()
    {
        Lobby(1000);
        Game.Do("click MatchBtn", "click startRankBtn");
        var names = ConfigList._instance.RankingNameConfig._RankingNameInfo.Select(n => n.Name).ToList();
        string ai1 = Host.Find<Text>("AI1Name").text, ai2 = Host.Find<Text>("AI2Name").text;
        Assert.Contains(ai1, names);
        Assert.Contains(ai2, names);
        Assert.NotEqual(ai1, ai2);
        Image count = Host.Find<Image>("NumImage");
        Assert.Equal("num0", count.sprite.name);
        // The countdown sprite moves on once a second, from num0 to num1.
        Game.Do("wait 1.05");
        Assert.Equal("num1", count.sprite.name);
        // road_pvp names carry more after their eight letters, so they are cut to 8. The rest are
        // cut at '(' before Unity's clone suffix. The track is one start piece, six road_pvp
        // pieces and one end piece.
        Assert.Equal(new[] { "road_start_pvp", "road_pvp", "road_pvp", "road_pvp", "road_pvp", "road_pvp", "road_pvp", "road_end" },
            RoadControl._instance.createRoadList.Select(r => r.name.Substring(0, r.name.StartsWith("road_pvp") ? 8 : r.name.IndexOf('('))));

        // The rest of the countdown takes up to 11 s before runDlg.
        Until(() => Shown() == "runDlg", 11);
        Assert.Equal(ai1, Host.Find<Text>("AI1Name").text);
        Assert.Equal(ai2, Host.Find<Text>("AI2Name").text);
    }

    [Fact]
    public void OpponentsAreWithinOneTierOfThePlayer()
    {
        foreach (int tier in new[] { 0, 3, 6 })
            for (int i = 0; i < 4; i++)
            {
                // Four tries per tier because opponents are random. Tiers 0 and 6 check the clamp
                // at both ends.
                Lobby(1000, tier);
                Game.Do("click MatchBtn", "click startRankBtn");
                foreach (AIPlayer ai in UI.AIPlayers) Assert.InRange(ai._AIInfo._LevelIndex, Math.Max(0, tier - 1), Math.Min(6, tier + 1));
            }
    }

    // The AIPlayers started by UIControl.StartGame run forward and get a speed.
    [Fact]
    public void RaceRunsThePlayerAndBothAIsToTheEndAndScoresThePlaceBySpeed()
    {
        Lobby(1000, tier: 2, stars: 2, score: 20);
        UnityEngine.Random.InitState(7); // a race in which an AI's lane change comes with a jump at the line
        ToRace();
        Engine.Run(5);
        Assert.Equal("runDlg", Shown());
        foreach (AIPlayer ai in UI.AIPlayers)
        {
            Assert.True(ai.gameObject.activeInHierarchy);
            Assert.True(ai.transform.localPosition.z > 60 && ai.AISpeed > 10);
        }
        Assert.True(RunDlg._instance.MyValue.sliderValue > 0);
        Game.Closed("ReturnBtn", "BgmBtnOff"); // the pause menu's
        // The distance text is the whole-metre z gap to AI 1.
        Assert.Equal((int)(AI(0).transform.localPosition.z - Player._instance.transform.localPosition.z) + "米", RunDlg._instance.toAI1distance.text);

        Until(() => UI.isEnd && !UI.isGame, 120);
        float line = Host.Find<BoxCollider>("endLine").transform.position.z;
        Assert.All(UI.AIPlayers, ai => Assert.True(ai.isAIEnd || ai.AIplayer.transform.position.z < line)); // none jumps over the line
        Until(() => RunDlg._instance.myRewardText.text != "", 3);
        Engine.Run(1);
        // Place is 1 plus the number of faster AIs.
        int place = 1 + UI.AIPlayers.Count(ai => ai.AISpeed > Player._instance.MySpeed);
        Assert.Equal(PlacePoints[place - 1], RunDlg._instance.myRewardText.text);
        UserData my = UserData._instance;
        // The sign of lastScore must match the direction the tier moved from (2, 2, 20).
        // ValueTuple compares level, then stars, then score.
        Assert.Equal(Math.Sign(Player._instance.lastScore), (my.currentLevel, my.currentStarNum, my.currentScore).CompareTo((2, 2, 20)));
    }

    // The points: +30 first, -10 second, -20 third; +15 when the player alone has finished, -10 when not finished. The
    // first case's +45 takes 青铜 with all 3 stars past its 40 points: LevelUpTip shows 白银, the 40 left count to its 50.
    [Fact]
    public void RacePointsGoByPlaceAndFinish()
    {
        Lobby(1000, tier: 1, stars: 3, score: 35);
        ToRace();
        Ends(40, true, false, 45, "对战第一名+30积分", "完胜奖励+15积分");
        Engine.Run(1);
        Assert.Contains("LevelUpTip: levelName=白银", Game.Show());
        Assert.Equal(2, UserData._instance.currentLevel);
        Assert.Equal("白银", RunDlg._instance.myLevelText.text);
        Assert.Equal((0, 40, "40/50"), (UserData._instance.currentStarNum, UserData._instance.currentScore, RunDlg._instance.myScoreText.text));
        // -20 for third and -10 for not finishing gives -30.
        Ends(10, false, true, -30, "对战第三名-20积分", "未完成-10积分");
        // Second gives -10, with no +15 because an AI has finished too.
        Ends(25, true, true, -10, "对战第二名-10积分", null);
    }

    // A penalty past 0 takes one star once: 5 of the 30 to 0, then 25 from 白银's full 50
    [Fact]
    public void APenaltyPastZeroTakesAStarAndTheRestFromTheFullScore()
    {
        Lobby(1000, tier: 2, stars: 2, score: 5);
        ToRace();
        Ends(10, false, true, -30, "对战第三名-20积分", "未完成-10积分");
        Engine.Run(1);
        // 5 - 30 = -25, so one star goes and 50 - 25 = 25 is left.
        Assert.Equal((2, 1, 25, "25/50"), (UserData._instance.currentLevel, UserData._instance.currentStarNum, UserData._instance.currentScore, RunDlg._instance.myScoreText.text));
    }

    static void Ends(float mine, bool iFinished, bool aiFinished, int points, string place, string finish)
    {
        Speeds(mine);
        Player._instance.player.isFnish = iFinished;
        AI(0).AIplayer.isFnish = aiFinished;
        // Only AI(0)'s finish flag is set here. Refresh recomputes the result from these speeds
        // and flags.
        Player._instance.myScore = 0;
        RunDlg._instance.Refresh();
        Assert.Equal(points, Player._instance.lastScore);
        Assert.Equal(place, RunDlg._instance.myRewardText.text);
        Assert.Equal(finish != null, RunDlg._instance.isFnishText.gameObject.activeSelf);
        if (finish != null) Assert.Equal(finish, RunDlg._instance.isFnishText.text);
    }

    // A loss paid (never below 0 coins), and the tier record read back after a restart.
    [Fact]
    public void MatchResultShowsThePodiumTakesTheLossAndSavesAndUploadsTheTier()
    {
        // A local GameServer on a free port receives the tier upload.
        int port = Game.FreePort();
        using GameServer server = GameServer.Start(port);
        Lobby(150, tier: 2, stars: 2, score: 20);
        Net._Instance.url = "http://127.0.0.1:" + port + "/";
        // 150 coins is too few for the entry, so the race is entered by video and ends third.
        Race(place: 3, entry: "WatchStartBtn");
        Game.Do("click ToResultBtn");
        Assert.Equal("matchResultDlg", Shown());
        MatchResultDlg result = MatchResultDlg._instance;
        Assert.Equal(3, result.MyRankNum);
        Assert.Equal(RunDlg._instance.AI1Name.text, result.First_ID.text);
        Assert.Equal(RunDlg._instance.AI2Name.text, result.Second_ID.text);
        Assert.StartsWith("(我自己)", result.Third_ID.text);
        // The loss shows -200. Against 150 plus any coins picked up, paying it leaves 0 and never
        // a negative balance.
        Assert.Equal("-200", result.CoinNumT.text);
        // A loss offers no GetSuccessBtn.
        Game.Closed("GetSuccessBtn");

        Game.Do("click PayFailedBtn");
        Assert.Equal(0, UserData._instance.CoinNum);
        UserData my = UserData._instance;
        var tier = (my.currentLevel, my.currentStarNum, my.currentScore);
        Assert.NotEqual((2, 2, 20), tier);
        Assert.Equal(tier, (GameData._instance.GetInt("MyLevelIndex"), GameData._instance.GetInt("MyLevelStartNum"), GameData._instance.GetInt("MyLevelScore")));
        // The tier is saved under two sets of keys, and both must match.
        Assert.Equal(tier, (GameData._instance.GetInt("LocalLevelIndex"), GameData._instance.GetInt("LocalStarNum"), GameData._instance.GetInt("LocalScore")));
        JsonNode mine = null;
        // The upload is asynchronous, so this waits until the server lists it.
        Game.Settle(() => (mine = WarRanking(port)["rankLists"].AsArray().FirstOrDefault()) != null);
        Assert.Equal(tier, ((int)mine["level"], (int)mine["starsNum"], (int)mine["score"]));

        Game.Do("click ReturnBtn");
        Assert.Equal("mainDlg", Shown());
        Assert.False(AI(0).gameObject.activeSelf || AI(1).gameObject.activeSelf);
        Game.Restart();
        LevelInfo record = UserData._instance.MyLevelInfo;
        Assert.Equal(tier, (record.LevelIndex, record.StartNum, record.Score));
        Game.Do("click MatchBtn");
        Assert.Equal(my.currentLevelName, Host.Find<Text>("myLevel").text);
    }

    static JsonNode WarRanking(int port)
    {
        using var http = new HttpClient();
        string ask = "{\"data\":{\"rpc\":105,\"deviceID\":\"test\",\"type\":0,\"rankStart\":0,\"rankCount\":10}}";
        var answer = http.PostAsync("http://127.0.0.1:" + port + "/", new StringContent(ask, Encoding.UTF8, "application/json")).Result;
        // The ranking entries come back under "msgs".
        return JsonNode.Parse(answer.Content.ReadAsStringAsync().Result)["msgs"];
    }

    // A win, then the AIs' invitation accepted.
    [Fact]
    public void AWinPaysThreeHundredThenAnAIsInvitationIsAccepted()
    {
        Lobby(1000);
        Race(place: 1);
        Game.Do("click ToResultBtn");
        Assert.StartsWith("(我自己)", MatchResultDlg._instance.First_ID.text);
        Game.Closed("PayFailedBtn");
        int coins = UserData._instance.CoinNum; // 800 and the coins picked up on the way
        UnityEngine.Random.InitState(1); // the AIs ask again after 3 s, both
        Game.Do("click GetSuccessBtn", "wait 1");
        // A win pays 300.
        Assert.Equal(coins + 300, UserData._instance.CoinNum);

        Game.Do("wait 3");
        // The invitation stays open for 30 seconds.
        Assert.Equal("30秒\n接受挑战", MatchResultDlg._instance.acceptBtnText.text);
        Game.Do("click AcceptBtn");
        // Accepting costs 200: coins + 300 - 200 = coins + 100.
        Assert.Equal(coins + 100, UserData._instance.CoinNum);
        Assert.Equal("runDlg", Shown());
        Assert.True(AI(0).gameObject.activeSelf && AI(1).gameObject.activeSelf);
    }

    // The AIs' invitation accepted with too few coins shows CoinTip and takes nothing.
    [Fact]
    public void AnInvitationAcceptedWithTooFewCoinsShowsCoinTip()
    {
        Lobby(150);
        Race(place: 3, entry: "WatchStartBtn");
        Game.Do("click ToResultBtn");
        UnityEngine.Random.InitState(1); // the AIs ask again after 3 s, both
        // Four seconds passes the AIs' ask at 3 s.
        Game.Do("click PayFailedBtn", "wait 4", "click AcceptBtn");
        // At 0 coins the 200 can't be paid, so nothing is taken.
        Assert.Equal(0, UserData._instance.CoinNum);
        Assert.Equal("matchResultDlg", Shown());
        Assert.Contains("CoinTip", Game.Show());
    }

    [Fact]
    public void ARematchBothAIsAcceptStartsTheNextRaceWithThemForTwoHundredCoins()
    {
        Lobby(1000);
        Race(place: 2);
        Game.Do("click ToResultBtn");
        string ai1 = RunDlg._instance.AI1Name.text, ai2 = RunDlg._instance.AI2Name.text;
        int coins = UserData._instance.CoinNum;
        UnityEngine.Random.InitState(1); // both accept
        Game.Do("click AgainBtn");
        Assert.Equal("30秒\n等待接受", MatchResultDlg._instance.againBtnText.text);
        Assert.Equal("再战", Player._instance.My_replyText.text);
        Game.Do("wait 6.1");
        Assert.Equal("runDlg", Shown());
        // A rematch costs 200, taken when both AIs accept.
        Assert.Equal(coins - 200, UserData._instance.CoinNum);
        Assert.Equal((ai1, ai2), (RunDlg._instance.AI1Name.text, RunDlg._instance.AI2Name.text));
        Until(() => UI.isGame, 5);
        // 6 pieces of 3 batteries each gives 18.
        Assert.Equal(18, ObstacleControl._instance.DianchiList.Count); // this race's batteries: 6 pieces of 3, all shown
        Assert.All(ObstacleControl._instance.DianchiList, battery => Assert.True(battery.activeSelf));
    }

    [Fact]
    public void ARematchOnlyTheSecondAIAcceptsGoesOnWithItAndANewOpponent()
    {
        Lobby(1000);
        Race(place: 1);
        Game.Do("click ToResultBtn");
        string accepting = RunDlg._instance.AI2Name.text;
        UnityEngine.Random.InitState(2); // the first AI refuses, the second accepts
        Game.Do("click AgainBtn", "wait 6.1");
        Assert.Equal(("已拒绝", "再战"), (AI(0).AI_replyText.text, AI(1).AI_replyText.text));
        Assert.Equal("matchDlg", Shown());
        Assert.Equal(accepting, Host.Find<Text>("AI1Name").text);
        Until(() => Shown() == "runDlg", 11);
        Assert.Equal(accepting, Host.Find<Text>("AI1Name").text);
        Assert.NotEqual(accepting, Host.Find<Text>("AI2Name").text);
    }

    // A loss watched away keeps the old tier; a refused rematch costs nothing; RestartBtn pays a new match.
    [Fact]
    public void AWatchedLossKeepsTheTierARefusedRematchCostsNothingAndRestartPaysANewMatch()
    {
        Lobby(1000, tier: 2, stars: 2, score: 20);
        Race(place: 2);
        int coins = UserData._instance.CoinNum;
        // Watching instead of paying keeps both the tier and the coins.
        Game.Do("click ToResultBtn", "click WatchFailedBtn", "wait 0.1");
        Assert.Equal((2, 2, 20), (GameData._instance.GetInt("MyLevelIndex"), GameData._instance.GetInt("MyLevelStartNum"), GameData._instance.GetInt("MyLevelScore")));
        Assert.Equal(coins, UserData._instance.CoinNum);

        UnityEngine.Random.InitState(4); // both refuse
        Game.Do("click AgainBtn", "wait 6.1");
        Assert.Equal("对方拒绝", MatchResultDlg._instance.againBtnText.text);
        Assert.Equal(("已拒绝", "已拒绝"), (AI(0).AI_replyText.text, AI(1).AI_replyText.text));
        Assert.Equal("matchResultDlg", Shown());
        Assert.Equal(coins, UserData._instance.CoinNum);

        Game.Do("click RestartBtn");
        Assert.Equal("matchDlg", Shown());
        // RestartBtn charges a fresh 200 entry.
        Assert.Equal(coins - 200, UserData._instance.CoinNum);
    }

    // The race's pick-ups: speeding in the middle lane the player takes the batteries (3 a piece, at 20-60)
    // and its yellow eggs; in the left lane another colour's egg blows the ball up and it relives on the road after the
    // countdown; at 15 batteries the UFO carries it at y 10 over the end line, which finishes the race.
    [Fact]
    public void BatteriesFlyTheUfoOverTheFinishAndAnotherColoursEggRelivesTheBall()
    {
        Lobby(1000);
        UnityEngine.Random.InitState(4); // pieces 11, 13, 12, 13, 11, 12 from z 20, each 200 long; eggs at 130 of 11 and 13
        ToRace();
        Player me = Player._instance;
        Input.Hold(KeyCode.W, true);
        Until(() => me.transform.localPosition.z > 200, 10);
        // By z 200 the first piece has given 3 batteries and one yellow egg.
        Assert.Equal((3, 1), (me.player.dianchiNum, me.player.EggNum));
        Game.Do("press A"); // the second piece's batteries are missed, its red egg hit
        Until(() => me.des, 3);
        // The second piece runs from z 220, and its egg at 130 sits at 220 + 130 = 350.
        Assert.Equal(350, me.transform.localPosition.z, 1f);
        Until(() => !me.des, 5);
        Assert.True(me.player._rotateControlBall.gameObject.activeInHierarchy);
        // The ball relives 30 back, at z 320, in the middle lane.
        Assert.Equal((0f, 320f), (me.player._slideControlObj.localPosition.x, me.transform.localPosition.z));

        Until(() => me.isUse, 30); // the last piece's second battery
        Assert.Equal(1080, me.transform.localPosition.z, 5f);
        Assert.Contains("trackStatistics event_11", com.cloud.sdk.controls.SDKController.Calls);
        Until(() => me.player.isFnish, 5);
        Input.Hold(KeyCode.W, false);
        // The UFO holds the ball at y 10 while it crosses the line.
        Assert.Equal(10f, me.transform.localPosition.y, 1f);
        Until(() => RunDlg._instance.myRewardText.text != "", 10);
        Assert.Equal("对战第一名+30积分", RunDlg._instance.myRewardText.text);
    }

    [Fact]
    public void BackgroundUnderAMinuteMovesTheRacersOnLongerEndsTheRace()
    {
        Lobby(1000);
        ToRace();
        Engine.Run(1);
        Transform[] racers = { Player._instance.transform, AI(0).transform, AI(1).transform };
        float[] before = racers.Select(r => r.localPosition.z).ToArray();
        Game.Do("pause", "resume");
        // Even an immediate pause and resume moves every racer 500 to 510 on.
        for (int i = 0; i < 3; i++) Assert.InRange(racers[i].localPosition.z - before[i], 500f, 510f);
        Assert.True(UI.isGame);

        // away 55 s, into the next clock minute: the racers still move on
        while (DateTime.Now.Second < 5) System.Threading.Thread.Sleep(100);
        before = racers.Select(r => r.localPosition.z).ToArray();
        Game.Do("pause");
        // SetTime is moved back 55 s, as if the pause had lasted that long.
        GameData._instance.SetString("SetTime", DateTime.Parse(GameData._instance.GetString("SetTime")).AddSeconds(-55).ToString("o"));
        Game.Do("resume");
        Assert.True(UI.isGame);
        Assert.True(racers[0].localPosition.z - before[0] >= 200f);

        Game.Do("pause");
        GameData._instance.SetString("SetTime", DateTime.Now.AddMinutes(-2).ToString("o")); // went away 2 minutes ago
        Game.Do("resume");
        // Two minutes away finishes the race for all three racers.
        Assert.False(UI.isGame);
        Assert.True(Player._instance.player.isFnish && AI(0).isAIEnd && AI(1).isAIEnd);
        Until(() => RunDlg._instance.myRewardText.text != "", 3);
    }

    // An AI without a shield that sees one of the war road's obstacles ahead in its lane slides out of that lane
    // and runs on past it. (The AIs steer around every road obstacle: no race reaches an AI's relive.)
    [Fact]
    public void AnAISteersOutOfTheLaneOfARoadObstacleAhead()
    {
        Lobby(1000);
        UnityEngine.Random.InitState(1); // a race whose AIs meet obstacles in their lanes
        ToRace();
        AIPlayer ai = null;
        Transform obstacle = null;
        for (int i = 0; i < 60 / Engine.FrameTime && obstacle == null; i++)
        {
            // Lanes are read before the step, so the match uses the lane the AI held when it saw
            // the obstacle.
            float[] lanes = UI.AIPlayers.Select(a => a.AIplayer.transform.position.x).ToArray();
            Engine.Step();
            for (int k = 0; k < 2 && obstacle == null; k++)
            {
                ai = AI(k);
                // A timer past 5 skips the start of the race, and a blown-up AI doesn't steer.
                if (!ai.des && ai._timer > 5)
                    obstacle = ai.TriggerList.FirstOrDefault(o => o.GetComponentInChildren<Collider>().gameObject.layer == Layer.obstacle && Mathf.Abs(o.position.x - lanes[k]) < 0.5f);
            }
        }
        Assert.NotNull(obstacle);
        Until(() => ai.AIplayer.transform.position.z > obstacle.position.z, 2);
        // Once past the obstacle's z the AI is more than 1 off its x, out of that lane.
        Assert.NotEqual(obstacle.position.x, ai.AIplayer.transform.position.x, 1f);
        Assert.False(ai.des);
    }
}
