/*
 * Builds the Game scene in code under one root: cameras, manager objects, the player ball, two AI
 * balls, the network object, and the canvas with its bottom toggle bar, dialogs and tips. The root
 * stays inactive while everything is created and wired, and is switched on only at the end. Build
 * fills the static prefabs, camera, player, ai1, ai2 and ui fields that the dialog builders read,
 * so the order of its steps matters. Templates for effects, audio items and list rows sit under an
 * inactive Prefabs object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Game场景：在代码里搭出场景文件里的对象——管理器、玩家球和两个AI球、摄像机、UI（12个界面、12个提示）
/// 以及预制（路段、障碍物、特效、列表项）。没有美术资源，全部用空白占位。
/// 服务器地址来自设置 ROLLBALL_SERVER（默认 127.0.0.1 上的端口 8080）。
/// </summary>
public static partial class GameScene
{
    static Transform prefabs;
    static Camera mainCamera, uiCamera;

    public static void Build()
    {
        GameObject root = new GameObject("Game");
        // In Unity, scripts under an inactive root get no Awake or Start until it is activated, so
        // none of them runs against half-built references.
        root.SetActive(false);
        // Must exist before BuildManagers and the dialogs, which put their templates under it.
        prefabs = Obj("Prefabs", root.transform, false).transform;

        mainCamera = Add<Camera>("Main Camera", root.transform);
        mainCamera.gameObject.AddComponent<CameraMove>();
        uiCamera = Add<Camera>("UICamera", root.transform);

        // Runs after the cameras exist, because MaterialControl takes mainCamera.
        BuildManagers(root.transform);
        Transform canvas = Obj("Canvas", root.transform).transform;
        player = BuildPlayer(root.transform, canvas);
        // 登录在Player.Start生成第一个PlayerID之后
        Net net = Add<Net>("Net", root.transform);
        string server = Environment.GetEnvironmentVariable("ROLLBALL_SERVER");
        // Only a non-empty ROLLBALL_SERVER replaces Net's default url; an unset or empty value
        // keeps it.
        if (!string.IsNullOrEmpty(server)) net.url = server;
        // Parented with its local transform kept, so the camera moves with the player object.
        mainCamera.transform.SetParent(player.transform, false);
        ai1 = BuildAI(root.transform, "AI1", Layer.redBall);
        ai2 = BuildAI(root.transform, "AI2", Layer.greenBall);

        // UIControl is built after the player and both AIs, because the dialog builders below read
        // ui, player, ai1 and ai2.
        ui = Wire(Add<UIControl>("UIControl", canvas));
        ui.AIPlayers = new List<AIPlayer> { ai1, ai2 };
        ui.addCoinAnima.AddClip("AddCoinAnima", 0.5f);
        ui.addSkinAnima.AddClip("AddCoinAnima", 0.5f);
        Wire(ui.lastTime.AddComponent<LastTimeControl>());
        ToggleGroup bottom = Add<ToggleGroup>("Bottom", canvas);
        foreach (string name in new[] { "SetBtn", "TypeBtn", "RankingBtn", "RewardBtn" })
        {
            Toggle toggle = Add<Toggle>(name, bottom.transform);
            toggle.group = bottom;
            // Fires on every change, on or off. The new bool is dropped, and the handler receives
            // the toggle itself.
            toggle.onValueChanged.AddListener(on => ui.onBtnLisenter(toggle));
            ui.Toggles.Add(toggle);
        }
        Buttons(bottom.transform, ui.onBtnLisenter, "StartWarBtn"); // 底栏中间：从其他界面回大厅，大厅里再点进对战
        // Each builder runs once, and its position in Dialogs or Tips becomes the panel's index in
        // dlgList or tipsList.
        foreach (Func<Transform, GameObject> dlg in Dialogs) ui.dlgList.Add(dlg(canvas));
        foreach (Func<Transform, GameObject> tip in Tips) ui.tipsList.Add(tip(canvas));
        // Every dialog and tip starts hidden.
        foreach (GameObject panel in ui.dlgList.Concat(ui.tipsList)) panel.SetActive(false);

        root.SetActive(true);
    }

    static void BuildManagers(Transform root)
    {
        UserData user = Wire(Add<UserData>("UserData", root));
        // Six limits: 300 first, then 60 to 100 in steps of 10.
        user.TimeLimits = new List<int> { 300, 60, 70, 80, 90, 100 };
        user.wordList = new List<string> { "追上我呀！", "太慢啦~", "再见了您嘞！", "前面等你哦" };
        user.ballTexture = Blanks<Texture>("ball", 13);
        user.ballBoomColors = new List<Color>();
        // One white explosion color per ball texture, thirteen of each, so both lists stay the
        // same length.
        for (int i = 0; i < 13; i++) user.ballBoomColors.Add(Color.white);
        user._touxiangSprites = Blanks<Sprite>("touxiang", 8);
        user._LevelSprites = Blanks<Sprite>("level", 8);
        user._LevelTouxiangSprites = Blanks<Sprite>("levelKuang", 8);
        user.praiseSprites = Blanks<Sprite>("praise", 4);

        // Built inactive and completed with two AudioSources and the clip array before being
        // activated below.
        AudioManager audio = Obj("AudioManager", root, false).AddComponent<AudioManager>();
        audio.gameObject.AddComponent<AudioSource>();
        audio.gameObject.AddComponent<AudioSource>();
        List<AudioClip> clips = new List<AudioClip>();
        // Clips whose names start with BG get 60 seconds and all others 0.5 seconds; for example,
        // BG_war is 60 and coin is 0.5.
        foreach (string clip in ClipNames) clips.Add(new AudioClip { name = clip, length = clip.StartsWith("BG") ? 60f : 0.5f });
        audio.audioArray = clips.ToArray();
        audio.gameObject.SetActive(true);

        AudioManagerPool audioPool = Add<AudioManagerPool>("AudioManagerPool", root);
        // The pooled item template sits under Prefabs, and its AudioItem points at its own
        // AudioSource.
        audioPool.audioItem = Obj("audioItem", prefabs);
        audioPool.audioItem.AddComponent<AudioSource>();
        audioPool.audioItem.AddComponent<AudioItem>().audioSource = audioPool.audioItem.GetComponent<AudioSource>();

        MaterialControl material = Wire(Add<MaterialControl>("MaterialControl", root));
        material.mainCamera = mainCamera;
        material.colorList = new List<Color> { Color.red, Color.yellow, Color.white };
        material.emissionList = new List<Color> { Color.red, Color.yellow, Color.white };
        material.sceneColorList = new List<Color> { Color.black, Color.white, Color.red };
        material.defaultColor = material.emissionColor = Color.white;
        material.sceneDefaultColor = Color.black;

        Wire(Add<SDKTool>("SDKTool", root));

        EffectControl effects = Add<EffectControl>("EffectControl", root);
        foreach (string name in new[] { "tiaobanEffect", "coinEffect", "boomEffect" })
        {
            // Three effect templates go under Prefabs, added to effectList in the order
            // tiaobanEffect, coinEffect, boomEffect.
            GameObject effect = Obj(name, prefabs);
            effect.AddComponent<Effecttem>();
            effects.effectList.Add(effect);
        }

        ObstacleControl obstacles = Add<ObstacleControl>("ObstacleControl", root);
        obstacles.obsPrefabList = Obstacles();
        Roads(Add<RoadControl>("RoadControl", root));
    }

    static Player BuildPlayer(Transform root, Transform canvas)
    {
        Player player = Add<Player>("Player", root);
        PlayerTrigger ball = Ball<PlayerTrigger>(player.transform, out Transform slide, out Transform rotate);
        ball._slideControlObj = slide;
        ball._rotateControlBall = rotate;
        ball.MainCamera = mainCamera;
        ball.UICamera = uiCamera;
        ball.canvas = canvas;
        ball.ShezhiSlideSpeed = 0.6f; // 第一步要越过中间跑道±0.5的吸附范围
        ball.tiaobanStep = 0.0125f; // 跳板跳跃步长，与AIPlayerTrigger的相同
        // Wire creates ballBoom as a child object, which then gets a ParticleSystem.
        Wire(ball).ballBoom.AddComponent<ParticleSystem>();
        player.player = ball;
        // Assigned before Wire(player), so Wire leaves daojishi as this countdown object.
        player.daojishi = Countdown(canvas);
        Wire(player);
        player.ballMaterial = new Material { name = "playerBall" };
        return player;
    }

    static AIPlayer BuildAI(Transform root, string name, int ballType)
    {
        AIPlayer ai = Add<AIPlayer>(name, root);
        // The layer value passed in: Layer.redBall for AI1 and Layer.greenBall for AI2.
        ai.ballType = ballType;
        AIPlayerTrigger ball = Ball<AIPlayerTrigger>(ai.transform, out Transform slide, out Transform rotate);
        ball._slideControlObj = slide;
        ball._rotateControlBall = rotate;
        ball.AIPlayer = ai;
        ball.ShezhiSlideSpeed = ball.slideSpeed = 1.5f; // 一次左右移动换到相邻跑道（±4）
        Wire(ball).ballBoom.AddComponent<ParticleSystem>();
        ai.AIplayer = ball;
        Wire(ai);
        return ai;
    }

    // 球：控制左右移动的父物体 → 球（触发器、刚体）→ 控制旋转的子物体
    static T Ball<T>(Transform owner, out Transform slide, out Transform rotate) where T : Component
    {
        // Hierarchy is owner, then slide, then ball, then rotate; the caller stores slide and
        // rotate on the ball script.
        slide = Obj("slide", owner).transform;
        GameObject ball = Obj("ball", slide);
        // Player and AI balls all use the player layer; the AI's red or green layer is kept only
        // in ballType.
        ball.layer = Layer.player;
        ball.AddComponent<SphereCollider>();
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Animation>().AddClip("FlattenBall", 0.5f);
        rotate = Obj("rotate", ball.transform).transform;
        return ball.AddComponent<T>();
    }

    // 所有按名字播放的音效和背景音乐
    static readonly string[] ClipNames =
    {
        "Btn", "OpenBox", "VO_2", "VO_3", "VO_Go", "caidai", "chuizi", "coin", "daojishi", "death", "dianchi", "feidie",
        "getstar", "huzhaoxiaoshi", "jiasu", "jiguang", "jinqiu", "jump", "macth", "matchsuccess", "qiehuanguanqia",
        "qipao_baozhu", "qipao_posui", "quanji", "relive", "shengduan", "taxian", "xiadan", "xinjilu", "zuanshi",
        "BG06_1", "BG06_2", "BG06_3", "BG06_4", "BG_result", "BG_war", "BG02_2", "BG03_2", "BG04_2", "BG05_2"
    };
}
