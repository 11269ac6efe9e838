/*
 * Builds each dialog and tip panel of the Game scene in code. Each builder adds the panel's script
 * under the canvas and lets Wire fill its empty Inspector fields with children named after those
 * fields. It then creates the listed buttons, whose clicks go to a handler that receives the
 * clicked Button. Buttons that should only be reachable while a sub-part is open are moved into
 * that part. The builders read the static ui, player, ai1 and ai2, so GameScene.Build must set
 * them before it runs the Dialogs and Tips lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Game场景的界面（DlgId顺序）和提示（TipsId顺序）：每个挂着自己的脚本，Inspector引用按字段名建子物体，
/// switch里的按钮名建成按钮并接到onBtnLisenter，只有Inspector按钮会调用的公开方法用以方法名命名的按钮接上
/// </summary>
public static partial class GameScene
{
    /// <summary>
    /// Build adds these results to ui.dlgList in this order, so an entry's position here is its
    /// panel's index there. Inserting or moving an entry shifts every later index.
    /// </summary>
    static readonly Func<Transform, GameObject>[] Dialogs =
    {
        MainDialog, RunDialog, ResultDialog, ReliveDialog, SetDialog, RankingsDialog,
        TypeDialog, RewardDialog, MatchDialog, MatchResultDialog, CheckpointRunDialog, ReadyDialog
    };

    /// <summary>
    /// The same rule holds for ui.tipsList. Each lambda builds a tip whose listed buttons call the
    /// tip's own onBtnLisenter. The last entry needs extra avatar and message setup, so it is a
    /// full method.
    /// </summary>
    static readonly Func<Transform, GameObject>[] Tips =
    {
        c => Panel<ExitTip>(c, "ExitTip", "ReturnBtn", "ExitBtn").gameObject,
        c => Panel<Tips2>(c, "tips2", "CloseBtn").gameObject,
        c => Panel<ScoreTip>(c, "ScoreTip", "CloseBtn").gameObject,
        c => Panel<RuleTip>(c, "RuleTip", "CloseBtn").gameObject,
        c => Panel<LevelUpTip>(c, "LevelUpTip", "CloseBtn").gameObject,
        c => Panel<OpenBoxTip>(c, "OpenBoxTip", "WatchForBtn", "CloseBtn").gameObject,
        c => Panel<NewRewardTip>(c, "NewRewardTip", "CloseBtn").gameObject,
        c => Panel<CoinTip>(c, "CoinTip", "ReturnBtn", "WatchBtn").gameObject,
        c => Panel<NoRankTip>(c, "NoRankTip", "ReturnBtn").gameObject,
        c => Panel<NoMatchTip>(c, "NoMatchTip", "ReturnBtn").gameObject,
        c => Panel<NoRandomTip>(c, "NoRandomTip", "ReturnBtn").gameObject,
        SetTipPanel,
    };

    /// <summary>
    /// Set by GameScene.Build before the Dialogs run, because several builders bind buttons to
    /// ui.onBtnLisenter.
    /// </summary>
    static UIControl ui;
    /// <summary>
    /// RunDialog and TypeDialog bind to its ball (player.player), and CheckpointRunDialog takes its
    /// countdown, so BuildPlayer must run before the dialogs.
    /// </summary>
    static Player player;
    /// <summary>
    /// MatchDialog copies their ball materials and MatchResultDialog stores both, so both AIs must
    /// be built first.
    /// </summary>
    static AIPlayer ai1, ai2;

    // 界面：脚本、Inspector引用、按钮接到它的onBtnLisenter
    static T Panel<T>(Transform canvas, string name, params string[] buttons) where T : MonoBehaviour
    {
        // Wire runs before the buttons are made. A button that is also an Inspector field is
        // therefore created by Wire under the field's name, then found and reused by Child rather
        // than duplicated.
        T panel = Wire(Add<T>(name, canvas));
        // Binds the script's own onBtnLisenter method, which takes a Button. If the script has no
        // such method, CreateDelegate throws ArgumentException and the scene build stops.
        Action<Button> handler = (Action<Button>)Delegate.CreateDelegate(typeof(Action<Button>), panel, "onBtnLisenter");
        Buttons(panel.transform, handler, buttons);
        return panel;
    }

    // 只在某块UI打开时才能点的按钮移进那块UI
    static void Into(GameObject part, Transform dlg, params string[] buttons)
    {
        // Child finds the button among dlg's direct children, or creates it. SetParent with false
        // keeps its local layout, and the listener added earlier moves with it. Host's Find only
        // sees active objects, so afterwards the button can be clicked only while part is active.
        foreach (string name in buttons) Child<Button>(dlg, name).transform.SetParent(part.transform, false);
    }

    static GameObject MainDialog(Transform canvas)
    {
        // Built without Panel, so MainDlg gets no onBtnLisenter binding; its buttons go to
        // UIControl's handler instead.
        MainDlg main = Wire(Add<MainDlg>("mainDlg", canvas));
        Buttons(main.transform, ui.onBtnLisenter, "MatchBtn", "StartPointBtn", "RankingBtn1", "NoMatchBtn");
        Buttons(main.TeachUI.transform, ui.onBtnLisenter, "StartTeachBtn"); // 第一次进入游戏的教学UI上
        // The pager starts inactive and is switched on only after its ScrollRect, point control,
        // references and indicator points all exist.
        GameObject pager = Obj("PointScroll", main.transform, false);
        pager.AddComponent<ScrollRect>();
        ScrollRectPointControl points = pager.AddComponent<ScrollRectPointControl>();
        points.sensitivity = 0.1f;
        // Assigned before Wire, so Wire sees a filled field and keeps the RankingBtn1 button
        // instead of making its own child.
        points.NoRankBtn = Child<Button>(main.transform, "RankingBtn1").gameObject; // 教学关时盖住排行按钮
        Wire(points);
        // Eight indicator points, point0 to point7, under the listItem that Wire created.
        Objs("point", points.listItem.transform, 8);
        pager.SetActive(true);
        return main.gameObject;
    }

    static GameObject RunDialog(Transform canvas)
    {
        // All eleven buttons are created on the dialog root and call RunDlg.onBtnLisenter. The
        // lines below move most of them into sub-UIs without changing their listeners.
        RunDlg run = Panel<RunDlg>(canvas, "runDlg", "ToResultBtn", "BgmBtnOff", "BgmBtnOn", "SoundBtnOff", "SoundBtnOn",
            "ShockBtnOff", "ShockBtnOn", "CloseBtn", "PauseBtn", "GoOnBtn", "ReturnBtn");
        // Five stars, star0 to star4, sit under the finish UI. The sprite lists are blank assets:
        // num0–num9, prop0–prop5 and rank0–rank2.
        run.starList = Objs("star", run.resultUI.transform, 5);
        run.NumSprites = Blanks<Sprite>("num", 10);
        run.propSprites = Blanks<Sprite>("prop", 6);
        run.rankSprites = Blanks<Sprite>("rank", 3);
        run.MainCamera = mainCamera;
        run.UIcamera = uiCamera;
        run.resultUI.AddClip("resultUI", 1f);
        // 终点结算UI：排名、段位、积分、星星和去结算按钮
        foreach (Component c in new Component[] { Child<Button>(run.transform, "ToResultBtn"), run.myRankImage, run.myLevelImage, run.myLevelText, run.myScoreSlider, run.myScoreText, run.myRewardText, run.isFnishText })
            c.transform.SetParent(run.resultUI.transform, false);
        // The sound, music and vibration switches plus continue and return live only under the
        // pause UI, so they are reachable only while paused.
        Into(run.PauseUI, run.transform, "BgmBtnOff", "BgmBtnOn", "SoundBtnOff", "SoundBtnOn", "ShockBtnOff", "ShockBtnOn", "GoOnBtn", "ReturnBtn");
        Into(run.teachUI, run.transform, "CloseBtn");
        // 对战中的文字放进各自显示、隐藏的那块UI
        run.useTimes.transform.SetParent(run.useTime.transform, false);
        run.myText.transform.SetParent(run.Myword.transform, false);
        run.AI1text.transform.SetParent(run.AI1word.transform, false);
        run.AI2text.transform.SetParent(run.AI2word.transform, false);
        // These are added and wired explicitly because Wire leaves null any component field whose
        // type comes from SceneKit's own assembly.
        run.AI1value = Wire(Add<SliderValue>("AI1value", run.transform));
        run.AI2value = Wire(Add<SliderValue>("AI2value", run.transform));
        run.MyValue = Wire(Add<SliderValue>("MyValue", run.transform));
        // 对战界面上使用道具、下蛋（两个方法都用RunDlg的道具、蛋的显示）
        Button(run.transform, "UseProp", player.player.UseProp);
        // UseProp and LayEggs call the player ball's methods directly, not a dialog handler.
        Button(run.transform, "LayEggs", player.player.LayEggs);
        return run.gameObject;
    }

    static GameObject ResultDialog(Transform canvas)
    {
        ResultDlg result = Panel<ResultDlg>(canvas, "resultDlg", "CoinBtn", "GetBtn", "DoubleGetBtn", "LabaBtn", "GetRandomBtn", "RandomBtn");
        // ResultStartBtn is added separately because it goes to UIControl's handler, while the six
        // above go to ResultDlg's.
        Buttons(result.transform, ui.onBtnLisenter, "ResultStartBtn");
        return result.gameObject;
    }

    static GameObject ReliveDialog(Transform canvas)
    {
        ReliveDlg relive = Panel<ReliveDlg>(canvas, "reliveDlg", "AgainBtn", "ReliveBtn", "SkipBtn");
        // Panel made these buttons; Child finds them again by name, so the fields point at those
        // same objects.
        relive.againBtn = Child<Button>(relive.transform, "AgainBtn").gameObject;
        relive.reliveBtn = Child<Button>(relive.transform, "ReliveBtn").gameObject;
        // A five-second clip named daojishi on the countdown animation that Wire created.
        relive.daojishiAnima.AddClip("daojishi", 5f);
        return relive.gameObject;
    }

    static GameObject SetDialog(Transform canvas)
    {
        SetDlg set = Panel<SetDlg>(canvas, "setDlg", "UploadNameBtn", "CloseBtn", "BgmBtnOff", "BgmBtnOn", "SoundBtnOff", "SoundBtnOn", "ShockBtnOff", "ShockBtnOn");
        // The message text moves under Tip, so it shows and hides with it.
        set.tipMsg.transform.SetParent(set.Tip.transform, false);
        // Appends eight check marks to set.checkImage and adds eight avatar buttons that call
        // set.CheckTouxiang with their index.
        Avatars(set.transform, set.checkImage, set.CheckTouxiang);
        return set.gameObject;
    }

    static GameObject SetTipPanel(Transform canvas)
    {
        // Same layout as SetDialog, plus a CloseTipBtn; this panel is built as the last tip.
        SetTip tip = Panel<SetTip>(canvas, "SetTip", "UploadNameBtn", "CloseTipBtn", "CloseBtn");
        tip.tipMsg.transform.SetParent(tip.Tip.transform, false);
        Avatars(tip.transform, tip.checkImage, tip.CheckTouxiang);
        return tip.gameObject;
    }

    // 头像选择：每个头像一个选中标记和一个按钮 CheckTouxiang{i}
    static void Avatars(Transform panel, List<GameObject> checks, Action<int> check)
    {
        // Eight avatars, matching the eight touxiang sprites UserData gets in BuildManagers.
        for (int i = 0; i < 8; i++)
        {
            // The copy is needed because the for loop has a single i that the lambda would
            // capture. Without it, every button would call check(8).
            int index = i;
            // Appended to the list, so checkN lands at index N only if the list started empty.
            checks.Add(Obj("check" + i, panel));
            Button(panel, "CheckTouxiang" + i, () => check(index));
        }
    }

    static GameObject RankingsDialog(Transform canvas)
    {
        RankingsDlg rankings = Panel<RankingsDlg>(canvas, "rankingsDlg", "pointRankBtn", "warRankBtn");
        rankings.myCurrentStarsList = Objs("star", rankings.transform, 5);
        // Each list parent moves into its scroll view and keeps its local layout.
        rankings.pointRankParent.SetParent(rankings.pointRankView.transform, false);
        rankings.warRankParent.SetParent(rankings.warRankView.transform, false);
        // The row templates are built under the inactive Prefabs object and stored on the dialog
        // as GameObjects.
        rankings.pointRankItem = Wire(Add<PointRankInfo>("pointRankItem", prefabs)).gameObject;
        rankings.warRankItem = Wire(Add<WarRankInfo>("warRankItem", prefabs)).gameObject;
        return rankings.gameObject;
    }

    static GameObject TypeDialog(Transform canvas)
    {
        // typeDlg is a plain object. The wheel is built under it first, and TypeDlg is added to
        // the same object afterwards.
        GameObject dlg = Obj("typeDlg", canvas);
        RotaryTable wheel = Wire(Add<RotaryTable>("RotaryTable", dlg.transform));
        // Random.Range with int bounds excludes the maximum, so this button moves the marquee to a
        // random stop from 0 to 10.
        Button(wheel.transform, "Move_Marquee", () => wheel.Move_Marquee(UnityEngine.Random.Range(0, 11)));
        TypeDlg type = Wire(dlg.AddComponent<TypeDlg>());
        type.patchT.transform.SetParent(type.Patch.transform, false);
        type.ShowPlayer.gameObject.AddComponent<Renderer>();
        type.ShowPlayer.AddClip("ShowPlayerIn", 0.5f);
        type.PlayerBall = player.player.gameObject;
        // These buttons are Wire-made fields, so their TypeDlg methods are attached directly
        // rather than through a handler switch.
        type.PayFeidieBtn.onClick.AddListener(type.PayFeidie);
        type.PayHuzhaoBtn.onClick.AddListener(type.PayHuzhao);
        type.WatchFeidieBtn.onClick.AddListener(type.WatchForFeidie);
        type.WatchHuzhaoBtn.onClick.AddListener(type.WatchForHuzhao);
        type.GetSkinBtn1.onClick.AddListener(type.WatchedForSkin);
        Button(dlg.transform, "GetFeidie", type.GetFeidie);
        Button(dlg.transform, "GetHuzhao", type.GetHuzhao);
        Button(dlg.transform, "WatchedForSkin", type.WatchedForSkin);
        // The three buttons move under NoSkinTip, so they are reachable only while that tip is
        // shown.
        foreach (Button b in new[] { type.GetSuipianBtn, type.GetSkinBtn, type.CloseTipBtn }) b.transform.SetParent(type.NoSkinTip.transform, false);

        GameObject pages = Obj("SkinScroll", dlg.transform, false);
        pages.AddComponent<ScrollRect>();
        ScrollRectHelper helper = Wire(pages.AddComponent<ScrollRectHelper>());
        // A single grid page, page0, under the helper's listItem, with one indicator point below
        // to match it.
        type.LeveList = new List<Transform> { Add<GridLayoutGroup>("page0", helper.listItem.transform).transform };
        helper.PageList = Objs("pagePoint", pages.transform, 1);
        pages.SetActive(true);

        // 每个皮肤格子共用右下方的解锁按钮，价格和蒙版在按钮上
        TypeBallBtn cell = Add<TypeBallBtn>("BallTtem", prefabs, false);
        // Set before Wire(cell), so Wire keeps the dialog's shared buttons instead of making
        // children of the cell.
        cell.payJiesuoBtn = type.PayJiesuoBtn;
        cell.SkinPayBtn = type.PaySkinBtn;
        cell.payPriceText = Add<Text>("payPriceText", type.PayJiesuoBtn.transform);
        cell.coinMengban = Obj("coinMengban", type.PayJiesuoBtn.transform);
        cell.skinMengban = Obj("skinMengban", type.PaySkinBtn.transform);
        // Wire fills the remaining fields, then the Wire-made showBall gets a Renderer.
        Wire(cell).showBall.AddComponent<Renderer>();
        Button(cell.transform, "BtnClick", cell.BtnClick);
        // The inactive cell under Prefabs becomes the dialog's template BallTtem.
        type.BallTtem = cell.gameObject;

        RandomChooseBtn random = Wire(Add<RandomChooseBtn>("RandomChooseBtn", dlg.transform));
        Button(random.transform, "RandomChoose", random.RandomChoose);
        return dlg;
    }

    static GameObject RewardDialog(Transform canvas)
    {
        RewardDlg reward = Add<RewardDlg>("rewardDlg", canvas);
        reward.GetBtn = Button(reward.transform, "GetReward", reward.GetReward).gameObject; // 领过后脚本隐藏的就是领奖按钮
        // Wire runs after GetBtn is set, so it keeps the GetReward button instead of creating a
        // separate GetBtn child.
        Wire(reward);
        // Three lists of seven markers each, named yiling0–6, current0–6 and notyet0–6, all
        // directly under the dialog root.
        reward.yiling = Objs("yiling", reward.transform, 7);
        reward.current = Objs("current", reward.transform, 7);
        reward.notyet = Objs("notyet", reward.transform, 7);
        return reward.gameObject;
    }

    static GameObject MatchDialog(Transform canvas)
    {
        // Not built through Panel, so MatchDlg gets no onBtnLisenter binding and no buttons here.
        MatchDlg match = Wire(Add<MatchDlg>("matchDlg", canvas));
        match.NumSprites = Blanks<Sprite>("num", 10);
        // Shares the AI players' own Material objects by reference, so a change seen through one
        // is seen through the other.
        match.AI1ball = ai1.ballMaterial;
        match.AI2ball = ai2.ballMaterial;
        return match.gameObject;
    }

    static GameObject MatchResultDialog(Transform canvas)
    {
        MatchResultDlg result = Panel<MatchResultDlg>(canvas, "matchResultDlg", "WatchFailedBtn", "PayFailedBtn", "WatchSuccessBtn",
            "GetSuccessBtn", "ReturnBtn", "RestartBtn", "AgainBtn", "CloseBtn", "AcceptBtn", "RefuseBtn");
        // 胜负按钮组在结算奖惩UI上；接受邀请按钮就是acceptBtn
        foreach (string name in new[] { "WatchSuccessBtn", "GetSuccessBtn" }) Child<Button>(result.transform, name).transform.SetParent(result.ButtonSuccess.transform, false);
        // The button groups then move under ResultUI, giving ResultUI, then ButtonSuccess or
        // ButtonFailed, then their buttons.
        foreach (string name in new[] { "WatchFailedBtn", "PayFailedBtn" }) Child<Button>(result.transform, name).transform.SetParent(result.ButtonFailed.transform, false);
        result.ButtonSuccess.transform.SetParent(result.ResultUI.transform, false);
        result.ButtonFailed.transform.SetParent(result.ResultUI.transform, false);
        // Stores the same AcceptBtn that Panel already wired to the handler.
        result.acceptBtn = Child<Button>(result.transform, "AcceptBtn");
        result.AI1 = ai1;
        result.AI2 = ai2;
        result.rankSprites = Blanks<Sprite>("rank", 3);
        return result.gameObject;
    }

    static GameObject CheckpointRunDialog(Transform canvas)
    {
        // Of the sixteen buttons, eight go into the pause UI, two into the skin-trial UI and
        // CloseBtn into the teach UI. The rest stay on the root.
        CheckpointRunDlg run = Panel<CheckpointRunDlg>(canvas, "checkpointRunDlg", "BgmBtnOff", "BgmBtnOn", "SoundBtnOff", "SoundBtnOn",
            "ShockBtnOff", "ShockBtnOn", "CloseBtn", "PauseBtn", "GoOnBtn", "ReturnBtn", "FeidieBtn", "HuzhaoBtn",
            "GetFeidieBtn", "GetHuzhaoBtn", "WatchTryBtn", "CloseTryBtn");
        Into(run.PauseUI, run.transform, "BgmBtnOff", "BgmBtnOn", "SoundBtnOff", "SoundBtnOn", "ShockBtnOff", "ShockBtnOn", "GoOnBtn", "ReturnBtn");
        Into(run.TrySkinUI, run.transform, "WatchTryBtn", "CloseTryBtn");
        Into(run.teachUI, run.transform, "CloseBtn");
        // Uses the Animation on the player's countdown object, which exists only because
        // BuildPlayer already called Countdown.
        run.daojishi = player.daojishi.GetComponent<Animation>();
        // CloseCondition sits inside passCondition, so it can be clicked only while that panel is
        // active.
        Button(run.passCondition.transform, "CloseCondition", run.CloseCondition);
        run.toHide = new List<GameObject> { run.passCondition }; // 试用皮肤弹出时藏起、关掉后再显示
        return run.gameObject;
    }

    // 开局、复活、暂停后的3-2-1倒计时（玩家的daojishi，关卡界面的daojishi动画）
    static GameObject Countdown(Transform canvas)
    {
        // Built inactive and handed to BuildPlayer as player.daojishi. It is not in Dialogs, so it
        // never enters ui.dlgList.
        DaojishiControl countdown = Add<DaojishiControl>("daojishi", canvas, false);
        countdown.daojishiAnima = countdown.gameObject.AddComponent<Animation>();
        // A three-second clip with events at 0, 1 and 2 seconds, each naming the method that plays
        // the three, two or go sound.
        countdown.daojishiAnima.AddClip("daojishi", 3f, false, (0f, "PlayThreeSound"), (1f, "PlayTwoSound"), (2f, "PlayGoSound"));
        return countdown.gameObject;
    }

    static GameObject ReadyDialog(Transform canvas)
    {
        ReadyDlg ready = Panel<ReadyDlg>(canvas, "readyDlg", "leftBtn", "rightBtn", "ruleBtn", "scoreBtn", "WatchStartBtn", "startRankBtn", "returnBtn");
        // The arrow buttons made by Panel are also stored as GameObjects on the dialog.
        ready._leftBtn = Child<Button>(ready.transform, "leftBtn").gameObject;
        ready._rightBtn = Child<Button>(ready.transform, "rightBtn").gameObject;
        // The level item template is a RectTransform under Prefabs carrying a LevelItem and five
        // stars, star0 to star4.
        LevelItem item = Wire(Rect("levelItem", prefabs).gameObject.AddComponent<LevelItem>());
        item._levelStarList = Objs("star", item.transform, 5);
        ready.levelItem = item;
        return ready.gameObject;
    }
}
