/*
 * Moves the player object forward each frame and layers timed states onto its speed before
 * translating it: speed-up ramps, a slowdown, a pushback, a stop, two-phase jumps, a timed flight
 * phase and a short knock-back. Update does nothing until UIControl reports a game, and only moves
 * once StartPlayerGame has cleared des. Start loads or creates the persisted ID and sets the
 * baseline speed and positions once; StartPlayerGame resets this class and the PlayerTrigger child
 * `player` for every run. The child holds the ball's effects and jump flags, and this class both
 * toggles those effects and reads the flags to decide whether the plain forward move happens.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts such as PlayerBoomControl reach whichever Player woke last.
    /// </summary>
    public static Player _instance;

    /// <summary>
    /// 玩家的ID
    /// </summary>
    [Header("玩家的ID")] public string PlayerID = string.Empty;

    /// <summary>
    /// 输入球的类型
    /// </summary>
    [Header("输入球的类型")] public int ballType = Layer.yellowBall;

    /// <summary>
    /// 终点结算此次得分综合
    /// </summary>
    [Header("终点结算此次得分综合")] public int myScore;

    /// <summary>
    /// 结算显示得分
    /// </summary>
    [Header("结算显示得分")] public int lastScore;

    /// <summary>
    /// 关卡模式是否选择了飞碟道具
    /// </summary>
    [Header("关卡模式是否选择了飞碟道具")] public bool isChooseFeidie;


    /// <summary>
    /// 关卡模式是否选择了护罩道具
    /// </summary>
    [Header("关卡模式是否选择了护罩道具")] public bool isChooseHuzhao;


    /// <summary>
    /// 是否正在游戏中
    /// </summary>
    [Header("是否正在游戏中")] public bool isPlay = true;


    /// <summary>
    /// 玩家邀请或者回复的显示
    /// </summary>
    [HideInInspector] [Header("玩家邀请或者回复的显示")]
    public GameObject My_reply;

    /// <summary>
    /// 玩家的邀请或者回复内容
    /// </summary>
    [HideInInspector] [Header("玩家的邀请或者回复内容")] public Text My_replyText;

    /// <summary>
    /// 玩家当前关卡获得金币的数量
    /// </summary>
    [Header("玩家当前关卡获得金币的数量")] public int GetCoinNum = 0;

    /// <summary>
    /// 玩家的头像下标
    /// </summary>
    [Header("玩家的头像下标")] public int TouxiangID;

    /// <summary>
    /// 玩家球的材质
    /// </summary>
    [Header("玩家球的材质")] public Material ballMaterial;

    /// <summary>
    /// 向前移动的实时速度
    /// </summary>
    [Header("向前移动的实时速度")] public float moveSpeed = 24;

    /// <summary>
    /// 玩家是否到达终点并停止计时
    /// </summary>
    [Header("玩家是否到达终点并停止计时")] public bool isMyEnd = false;


    /// <summary>
    /// 玩家自己到达终点锁消耗的时间
    /// </summary>
    [Header("玩家自己到达终点锁消耗的时间")] public float myUseTimes = 0;


    /// <summary>
    /// 玩家自己的速度
    /// </summary>
    [Header("玩家自己的速度")] public float MySpeed = 0;

    /// <summary>
    /// 是否使用了大招
    /// </summary>
    [Header("是否使用了大招")] public bool isUse = false;


    /// <summary>
    /// 大招飞跃时间计时器
    /// </summary>
    [Header("大招飞跃时间计时器")] public float bigTimer = 0;

    /// <summary>
    /// 是否接受到AI发射的气泡
    /// </summary>
    [Header("是否接受到AI发射的气泡")] public bool isGetQipao;

    /// <summary>
    /// 接收到AI气泡攻击时停止前进计时器
    /// </summary>
    [Header("接收到AI气泡攻击时停止前进计时器")] public float stopTimer = 0f;

    /// <summary>
    /// 是否接受到AI球发射的墨水
    /// </summary>
    [Header("是否接受到AI球发射的墨水")] public bool isGetMoshui;

    /// <summary>
    /// 接受墨水攻击的表现动画
    /// </summary>
    [Header("接受墨水攻击的表现动画")] public Animation _MoshuiAnima;

    /// <summary>
    /// 墨水攻击警告动画
    /// </summary>
    [Header("墨水攻击警告动画")] public Animation _JinggaoAnima;

    /// <summary>
    /// 是否碰到了弹弓
    /// </summary>
    [Header("是否碰到了弹弓")] public bool isDangong;

    /// <summary>
    /// 触发弹弓后退计时器
    /// </summary>
    [Header("触发弹弓后退计时器")] public float backTimer;


    public bool isPlayAudio;

    /// <summary>
    /// 对战模式下击中靶心彩带特效
    /// </summary>
    [Header("对战模式下击中靶心彩带特效")] public GameObject caidaiEffect;

    /// <summary>
    /// 关卡模式下击中靶心彩带特效
    /// </summary>
    [Header("关卡模式下击中靶心彩带特效")] public GameObject caidaiEffect1;

    /// <summary>
    /// 前进距离显示
    /// </summary>
    [Header("前进距离显示")] public Text RangeText;

    /// <summary>
    /// 不在飞碟上时加速线
    /// </summary>
    [Header("不在飞碟上时加速线")] public GameObject jiasu_Xian;

    /// <summary>
    /// 飞碟加速线
    /// </summary>
    [Header("飞碟加速线")] public GameObject FeidieJiasu_Xian;

    /// <summary>
    /// 球
    /// </summary>
    [Header("球")] public PlayerTrigger player;

    /// <summary>
    /// 无敌护罩
    /// </summary>
    [Header("无敌护罩")] public GameObject zhaozi;

    /// <summary>
    /// 无敌时间计时器
    /// </summary>
    [Header("无敌时间计时器")] public float _timer;

    /// <summary>
    /// 倒计时
    /// </summary>
    [Header("倒计时")] public GameObject daojishi;


    /// <summary>
    /// 存储开始的位置
    /// </summary>
    [Header("存储开始的位置")] public Vector3 startV3;

    /// <summary>
    /// 通过的最远目标点(可在距离已通过的最近距离点位置复活)
    /// </summary>
    [Header("通过的最远目标点(可在距离已通过的最近距离点位置复活)")] public List<Transform> relivePos = new List<Transform>();

    /// <summary>
    /// 记录已通过的最近复活点
    /// </summary>
    [Header("记录已通过的最近复活点")] public Vector3 nearPos;


    /// <summary>
    /// 是否已经加速
    /// </summary>
    [Header("是否已经加速")] public bool isSpeedUp;

    /// <summary>
    /// 是否踩到泥巴而减速
    /// </summary>
    [Header("是否踩到泥巴而减速")] public bool isSpeedDown;

    /// <summary>
    /// 是否已经减速
    /// </summary>
    [Header("是否已经减速")] public bool isSpeedDownOver;


    /// <summary>
    /// 加速时长计时器
    /// </summary>
    [Header("加速时长计时器")] public float _timer1;

    /// <summary>
    /// 减速时长计时器
    /// </summary>
    [Header("减速时长计时器")] public float _timer2;

    /// <summary>
    /// 是否加速
    /// </summary>
    [Header("是否加速")] public bool isClickOnce;

    /// <summary>
    /// 是否通过加速带加速<普通加速为2倍，加速带为3倍>
    /// </summary>
    [Header("是否通过加速带加速<普通加速为2倍，加速带为3倍>")] public bool isJiasudaiSpeedUp;


    /// <summary>
    /// 是否往上大跳
    /// </summary>
    [Header("是否往上大跳")] public bool isDaJumpUp = false;


    /// <summary>
    /// 是否向上大跳之后开始下落
    /// </summary>
    [Header("是否向上大跳之后开始下落")] public bool isDown0 = false;


    /// <summary>
    /// 是否往下大跳
    /// </summary>
    [Header("是否往下大跳")] public bool isDaJumpDown = false;


    /// <summary>
    /// 是否向下大跳之后开始下落
    /// </summary>
    [Header("是否向下大跳之后开始下落")] public bool isDown1 = false;


    /// <summary>
    /// 保存每次大跳之后的位置
    /// </summary>
    [Header("保存每次大跳之后的位置")] public Vector3 jumpV3;


    /// <summary>
    /// 是否碰撞到篮球或足球，碰到要反弹一下
    /// </summary>
    [Header("是否碰撞到篮球或足球，碰到要反弹一下")] public bool isCollidBall = false;


    /// <summary>
    /// 碰撞反弹计时器
    /// </summary>
    [Header("碰撞反弹计时器")] public float cTimer = 0;


    /// <summary>
    /// 跳板跳跃计时
    /// </summary>
    [Header("跳板跳跃计时")] public float tTimer = 0;
    /// <summary>
    /// Reference height for the flight phase in Update: the object climbs to currentV3.y + 10, then
    /// sinks back to currentV3.y before the phase ends.
    /// </summary>
    public Vector3 currentV3;


    /// <summary>
    /// 保存最初的速度
    /// </summary>
    [Header("保存最初的速度")] public float startSpeed;

    /// <summary>
    /// 步长
    /// </summary>
    [Header("步长")] private float step;


    /// <summary>
    /// 是否已经死亡
    /// </summary>
    [Header("是否已经死亡")] public bool des = true;

    /// <summary>
    /// 开始生成下一段道路时球与终点的距离
    /// </summary>
    [Header("开始生成下一段道路时球与终点的距离")] public float distance = 100;


    /// <summary>
    /// 大跳速度
    /// </summary>
    [Header("大跳速度")] public float DaJumpSpeed = 0.72f;


    /// <summary>
    /// 大跳步长
    /// </summary>
    [Header("大跳步长")] public float DaJumpStep = 0.02f;


    /// <summary>
    /// 大跳之间高度差
    /// </summary>
    [Header("大跳之间高度差")] public float differ = 5f;

    /// <summary>
    /// Registers the singleton in Awake, so it exists before any Start that reads it.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        GetCoinNum = 0;
        // GameTimes works as a first-run flag: zero means no ID has been stored yet.
        var times = GameData._instance.GetInt("GameTimes");
        if (times == 0)
        {
            Debug.LogError("游戏次数..." + GameData._instance.GetInt("GameTimes"));
            PlayerID = GameData._instance.GetString("PlayerID");
            // Builds the ID from the first six hex characters of a GUID, upper-cased. For example,
            // a GUID beginning "3f9a0c…" gives "User_3F9A0C".
            var playerId = System.Guid.NewGuid().ToString("N").Substring(0, 6);
            playerId = playerId.ToUpper();
            PlayerID = "User_" + playerId;
            GameData._instance.SetString("PlayerID", PlayerID);
            // GameTimes goes from 0 to 1, so later launches take the else branch and reuse the
            // stored ID.
            times++;
            GameData._instance.SetInt("GameTimes", times);
        }
        else
        {
            PlayerID = GameData._instance.GetString("PlayerID");
        }

        TouxiangID = GameData._instance.GetInt("TouxiangID");
        isChooseFeidie = false;
        isChooseHuzhao = false;
        _MoshuiAnima.gameObject.SetActive(false);
        _JinggaoAnima.gameObject.SetActive(false);
        isMyEnd = false;
        myUseTimes = 0;
        MySpeed = 0;
        isUse = false;
        isDangong = false;
        backTimer = 0;
        isGetMoshui = false;
        isGetQipao = false;
        stopTimer = 0;
        bigTimer = 0;
        isPlay = true;
        RangeText.text = "0";
        // startSpeed captures the inspector speed once. Every boost cap, decay floor and reset in
        // Update and StartPlayerGame is derived from it.
        startSpeed = moveSpeed;
        // The child's starting local position is the respawn point until a relivePos entry is
        // passed.
        startV3 = player.transform.localPosition;
        jumpV3 = transform.localPosition;
        nearPos = startV3;
        daojishi.SetActive(false);
        zhaozi.SetActive(false);
        jiasu_Xian.SetActive(false);
        FeidieJiasu_Xian.SetActive(false);
        caidaiEffect.SetActive(false);
        caidaiEffect1.SetActive(false);
        isClickOnce = true;
        isJiasudaiSpeedUp = false;
        isSpeedDown = false;
        isSpeedDownOver = false;
    }

    /// <summary>
    /// Plays the warning animation and decides the outcome only after it finishes. If the shield
    /// window is still open (_timer ≤ 5, which includes the -1000 long shield), the hit is absorbed
    /// and _timer jumps to 6, so Update hides the shield next frame. Otherwise the moshui animation
    /// plays and is hidden when done.
    /// </summary>
    public void LoadMoshui()
    {
        _JinggaoAnima.gameObject.SetActive(true);
        _JinggaoAnima.Play("jinggao");
        StartCoroutine(UserData._instance.AnimListener(_JinggaoAnima, "jinggao", () =>
        {
            _JinggaoAnima.gameObject.SetActive(false);
            if (_timer <= 5)
            {
                AudioManager.Instance.PlayAudioEffect("huzhaoxiaoshi");
                _timer = 6;
            }
            else
            {
                _MoshuiAnima.gameObject.SetActive(true);
                _MoshuiAnima.Play("moshui");
                StartCoroutine(UserData._instance.AnimListener(_MoshuiAnima, "moshui", () =>
                {
                    _MoshuiAnima.gameObject.SetActive(false);
                }));
            }
        }));
    }


    void Update()
    {
        // Everything, including the timer and speed readout, is frozen while UIControl is not in a
        // game.
        if (!UIControl._instance.isGame)
        {
            return;
        }

        // Three z windows (600–650, 1200–1250, 1800–1850) can trigger a colour change. RandomColor
        // runs only while toChangeColor is false and the flag is set at once, so later frames
        // inside the same window don't call it again while the flag stays true.
        if (transform.localPosition.z >= 600)
        {
            if (transform.localPosition.z <= 650)
            {
                if (!MaterialControl._instance.toChangeColor)
                {
                    MaterialControl._instance.toChangeColor = true;
                    MaterialControl._instance.RandomColor();
                }
            }
        }

        if (transform.localPosition.z >= 1200)
        {
            if (transform.localPosition.z <= 1250)
            {
                if (!MaterialControl._instance.toChangeColor)
                {
                    MaterialControl._instance.toChangeColor = true;
                    MaterialControl._instance.RandomColor();
                }
            }
        }

        if (transform.localPosition.z >= 1800)
        {
            if (transform.localPosition.z <= 1850)
            {
                if (!MaterialControl._instance.toChangeColor)
                {
                    MaterialControl._instance.toChangeColor = true;
                    MaterialControl._instance.RandomColor();
                }
            }
        }

        // Elapsed time stops once isMyEnd is set and is not advanced while isStart is true.
        // Checkpoint mode copies the dialog's clock, while other modes accumulate deltaTime
        // themselves.
        if (UIControl._instance.gameMode == GameMode.Checkpoint)
        {
            if (!isMyEnd)
            {
                if (!UIControl._instance.isStart)
                {
                    myUseTimes = CheckpointRunDlg._instance.elapsedSeconds;
                }
            }
        }
        else
        {
            if (!isMyEnd)
            {
                if (!UIControl._instance.isStart)
                {
                    myUseTimes += Time.deltaTime;
                }
            }
        }

        // Average speed is distance over time, truncated to one decimal. For example, z = 250 and
        // myUseTimes = 9 give 27.77, so speedTenths = 277 and MySpeed = 27 + 0.7 = 27.7. The guard
        // avoids dividing by zero before any time has passed.
        int speedTenths = myUseTimes > 0 ? (int) (transform.localPosition.z / myUseTimes * 10f) : 0;
        MySpeed = speedTenths / 10 + (speedTenths % 10) * 0.1f;
        // des starts true, so Start alone never moves the player; StartPlayerGame sets it to
        // false.
        if (des)
        {
            return;
        }

        // isGetMoshui is a one-shot flag: it is cleared before LoadMoshui, so the animation chain
        // starts only once per hit.
        if (isGetMoshui)
        {
            isGetMoshui = false;
            LoadMoshui();
        }

        // Holds speed at zero for 2 seconds of game time, then restores startSpeed. That discards
        // any boost that was active before the stop.
        if (isGetQipao)
        {
            moveSpeed = 0;
            stopTimer += Time.deltaTime;
            if (stopTimer >= 2)
            {
                moveSpeed = startSpeed;
                stopTimer = 0;
                isGetQipao = false;
                player._qipao.SetActive(false);
                AudioManager.Instance.PlayAudioEffect("qipao_posui");
            }
        }

        RangeText.text = ((int) transform.position.z).ToString();
        // _timer counts up every frame and the shield shows while it is ≤ 5. Starting at 0 gives 5
        // seconds, 4 gives 1 second, and -1000 keeps the shield on for about 1005 seconds.
        _timer += Time.deltaTime;
        if (_timer <= 5)
        {
            zhaozi.SetActive(true);
        }
        else
        {
            zhaozi.SetActive(false);
        }

        // Scans the list in order and keeps the last entry whose z the ball has reached. With
        // entries sorted by z, that is the farthest point passed, which PlayerBoomControl uses for
        // respawning.
        for (int i = 0; i < relivePos.Count; i++)
        {
            if (player.transform.position.z >= relivePos[i].position.z)
            {
                nearPos = relivePos[i].position;
            }
        }

        if (!des)
        {
            // While boosted and not slowed, the boost visuals replace the tail. Only the pad boost
            // has a time limit: after 1.5 s it restores startSpeed and clears isClickOnce, so the
            // click ramp below does not restart.
            if (isSpeedUp)
            {
                if (!isSpeedDown)
                {
                    jiasu_Xian.SetActive(true);
                    player.tailObj.SetActive(false);
                    player.jiasuEffect.SetActive(true);

                    if (isJiasudaiSpeedUp)
                    {
                        _timer1 += Time.deltaTime;
                        if (_timer1 >= 1.5f)
                        {
                            if (!isUse)
                            {
                                player.tailObj.SetActive(true);
                            }

                            jiasu_Xian.SetActive(false);
                            player.jiasuEffect.SetActive(false);
                            isClickOnce = false;
                            isSpeedUp = false;
                            moveSpeed = startSpeed;
                            _timer1 = 0;
                            isJiasudaiSpeedUp = false;
                        }
                    }
                }
            }

            // The pad boost adds 5 per frame up to 3× startSpeed. For example, with startSpeed 24
            // it reaches 74 after ten frames and is capped to 72.
            if (isJiasudaiSpeedUp)
            {
                moveSpeed += 5;
                if (moveSpeed >= startSpeed * 3)
                {
                    moveSpeed = startSpeed * 3;
                    isSpeedUp = true;
                }
            }

            // Click ramp: each run starts with isClickOnce true, so speed climbs 5 per frame to 2×
            // startSpeed, or 2.5× for ball IDs 9 and 5. For example, 24 passes 48 after five
            // frames and is capped at 48.
            if (!isSpeedUp)
            {
                if (isClickOnce)
                {
                    moveSpeed += 5;
                    if (UserData._instance.reallyBallID == 9 || UserData._instance.reallyBallID == 5)
                    {
                        if (moveSpeed >= startSpeed * 2.5f)
                        {
                            moveSpeed = startSpeed * 2.5f;
                            isSpeedUp = true;
                        }
                    }
                    else
                    {
                        if (moveSpeed >= startSpeed * 2)
                        {
                            moveSpeed = startSpeed * 2;
                            isSpeedUp = true;
                        }
                    }
                }
            }

            // Decay back to base runs only after isClickOnce has been cleared outside a pad boost.
            // It loses 5 per frame, and the visuals are restored when it reaches startSpeed.
            if (isSpeedUp)
            {
                if (!isClickOnce && !isJiasudaiSpeedUp)
                {
                    moveSpeed -= 5;
                    if (moveSpeed <= startSpeed)
                    {
                        moveSpeed = startSpeed;
                        player.tailObj.SetActive(true);
                        isSpeedUp = false;
                        jiasu_Xian.SetActive(false);
                        player.jiasuEffect.SetActive(false);
                        _timer1 = 0;
                    }
                }
            }

            // The halving happens once per slowdown because isSpeedDownOver latches. Without the
            // latch, speed would halve every frame; after 1 second the full base speed returns.
            if (isSpeedDown)
            {
                _timer1 = 0;
                player.jiasuEffect.SetActive(false);
                player.tailObj.SetActive(true);
                jiasu_Xian.SetActive(false);
                if (!isSpeedDownOver)
                {
                    isSpeedDownOver = true;
                    moveSpeed = moveSpeed / 2;
                }

                _timer2 += Time.deltaTime;
                if (_timer2 >= 1)
                {
                    isSpeedDown = false;
                    isSpeedDownOver = false;
                    moveSpeed = startSpeed;
                    _timer2 = 0;
                    player.Niba_qiu.SetActive(false);
                }
            }

            // A negative speed makes the forward translate move backwards. For example, with
            // startSpeed 24 it runs at -48 for 0.5 s, about 24 units back.
            if (isDangong)
            {
                _timer1 = 0;
                player.jiasuEffect.SetActive(false);
                player.tailObj.SetActive(true);
                jiasu_Xian.SetActive(false);
                moveSpeed = -2 * startSpeed;
                backTimer += Time.deltaTime;
                if (backTimer >= 0.5f)
                {
                    isDangong = false;
                    moveSpeed = startSpeed;
                    backTimer = 0;
                }
            }

            // step is fixed here from the speed at this point, so the 3× speed set in the flight
            // phase below only affects the next frame.
            step = moveSpeed * Time.deltaTime;
            //往上大跳
            if (isDaJumpUp)
            {
                jiasu_Xian.SetActive(false);
                DaJumpSpeed -= DaJumpStep;
                if (DaJumpSpeed <= 0)
                {
                    DaJumpSpeed = 0;
                    isDaJumpUp = false;
                    isDown0 = true;
                }

                transform.Translate(0, DaJumpSpeed, step);
            }

            if (isDown0)
            {
                // The fall accelerates by DaJumpStep per frame and is snapped to exactly differ
                // above the last landing height. jumpV3 then records the new level, so consecutive
                // up-jumps stack in steps of differ.
                DaJumpSpeed += DaJumpStep;
                transform.Translate(0, -DaJumpSpeed, step);
                if (transform.localPosition.y <= jumpV3.y + differ)
                {
                    isDown0 = false;
                    isDaJumpUp = false;
                    DaJumpSpeed = 0.72f;
                    transform.localPosition = new Vector3(transform.localPosition.x, jumpV3.y + differ,
                        transform.localPosition.z);
                    jumpV3 = transform.localPosition;
                    player.xianEffect.SetActive(false);
                }
            }

            //往下大跳
            if (isDaJumpDown)
            {
                jiasu_Xian.SetActive(false);
                DaJumpSpeed -= DaJumpStep;
                if (DaJumpSpeed <= 0)
                {
                    DaJumpSpeed = 0;
                    isDaJumpDown = false;
                    isDown1 = true;
                }

                transform.Translate(0, DaJumpSpeed, step);
            }

            if (isDown1)
            {
                DaJumpSpeed += DaJumpStep;
                transform.Translate(0, -DaJumpSpeed, step);
                if (transform.localPosition.y <= jumpV3.y - differ)
                {
                    isDown1 = false;
                    isDaJumpDown = false;
                    DaJumpSpeed = 0.72f;
                    transform.localPosition = new Vector3(transform.localPosition.x, jumpV3.y - differ,
                        transform.localPosition.z);
                    jumpV3 = transform.localPosition;
                    player.xianEffect.SetActive(false);
                }
            }

            //使用大招
            if (isUse)
            {
                player.Feidie.gameObject.SetActive(true);
                FeidieJiasu_Xian.SetActive(true);
                player.tailObj.SetActive(false);
                if (UserData._instance.reallyBallID == 7 || UserData._instance.reallyBallID == 3)
                {
                    _timer = -1000;
                }
                else
                {
                    _timer = 4;
                }

                bigTimer += Time.deltaTime;
                // During the first 5 s the object climbs 1 unit per frame to currentV3.y + 10 at
                // 3× speed, and the "doudong" trigger fires from 4 s on. The War-mode countdown
                // shows int(6 - bigTimer): 5 at 0.3 s and 1 at 4.9 s.
                if (bigTimer < 5)
                {
                    if (bigTimer >= 4)
                    {
                        player.Feidie.SetTrigger("doudong");
                    }

                    if (UIControl._instance.gameMode == GameMode.WarMode)
                    {
                        RunDlg._instance.daojishiText.text = ((int) (6 - bigTimer)).ToString();
                        RunDlg._instance.daojishiText.gameObject.SetActive(true);
                    }

                    moveSpeed = startSpeed * 3;
                    if (transform.localPosition.y >= currentV3.y + 10)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, currentV3.y + 10,
                            transform.localPosition.z);
                    }
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x,
                            transform.localPosition.y + 1,
                            transform.localPosition.z);
                    }
                }
                else
                {
                    if (UIControl._instance.gameMode == GameMode.WarMode)
                    {
                        RunDlg._instance.daojishiText.gameObject.SetActive(false);
                    }

                    moveSpeed = startSpeed;
                    // After 5 s it sinks 0.5 per frame, and the phase ends only when it is back at
                    // currentV3.y. bigTimer keeps growing until then, so the descent takes as long
                    // as the height requires.
                    if (transform.localPosition.y <= currentV3.y)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, currentV3.y,
                            transform.localPosition.z);
                        player.Feidie.gameObject.SetActive(false);
                        player.tailObj.SetActive(true);
                        isUse = false;
                        bigTimer = 0;
                        FeidieJiasu_Xian.SetActive(false);
                    }
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x,
                            transform.localPosition.y - 0.5f,
                            transform.localPosition.z);
                        if (UserData._instance.reallyBallID == 7 || UserData._instance.reallyBallID == 3)
                        {
                            _timer = -1000;
                        }
                        else
                        {
                            _timer = 4;
                        }

                        // Turning the shield off and on in the same frame re-triggers its
                        // activation every descent frame.
                        zhaozi.SetActive(false);
                        zhaozi.SetActive(true);

                        if (UIControl._instance.gameMode == GameMode.WarMode)
                        {
                            RunDlg._instance.CheckDianchiNum();
                        }
                    }
                }
            }

            // The plain forward move is skipped while a jump, knock-back or tiaoban flag is
            // active. Those blocks move the object themselves, and adding the forward step would
            // double the movement.
            if (!isDaJumpUp && !isDaJumpDown && !isDown0 && !isDown1 && !isCollidBall && !player.isTiaobanDown &&
                !player.isTiaobanJump)
            {
                transform.Translate(Vector3.forward * step);
            }

            // Pulls local z toward a point 24 units past the tiaodianTransf z, by at most 0.71
            // units per frame. tTimer is only accumulated here.
            if (player.isTiaobanJump || player.isTiaobanDown)
            {
                tTimer += Time.deltaTime * 5 / 3;
                Vector3 temV3 = new Vector3(player.tiaodianTransf.position.x, player.tiaodianTransf.position.y,
                    player.tiaodianTransf.position.z + 24);
                transform.localPosition = Vector3.MoveTowards(transform.localPosition,
                    new Vector3(transform.localPosition.x, transform.localPosition.y, temV3.z), 0.71f);
            }

            //碰撞反弹一下
            if (isCollidBall)
            {
                if (cTimer >= 0.1f)
                {
                    isCollidBall = false;
                    cTimer = 0;
                }
                else
                {
                    cTimer += Time.deltaTime;
                }

                transform.Translate(-Vector3.forward * step);
            }
        }
    }

    public void StartPlayerGame()
    {
        // Inventory counts drop and are persisted whenever an item was chosen. The flight itself
        // starts only in Checkpoint mode.
        if (isChooseFeidie)
        {
            UserData._instance.FeidieNum--;
            GameData._instance.SetInt("Feidie", UserData._instance.FeidieNum);
        }

        if (isChooseHuzhao)
        {
            UserData._instance.HuzhaoNum--;
            GameData._instance.SetInt("Huzhao", UserData._instance.HuzhaoNum);
        }

        GetCoinNum = 0;
        player._prop = PropType.NO;
        isGetQipao = false;
        stopTimer = 0f;
        isGetMoshui = false;
        _MoshuiAnima.gameObject.SetActive(false);
        _JinggaoAnima.gameObject.SetActive(false);
        isDangong = false;
        backTimer = 0;
        if (UIControl._instance.gameMode == GameMode.Checkpoint)
        {
            if (isChooseFeidie)
            {
                isUse = true;
            }
            else
            {
                isUse = false;
            }
        }
        else
        {
            isUse = false;
        }

        bigTimer = 0;
        tTimer = 0;
        player.Niba_qiu.SetActive(false);
        player._qipao.SetActive(false);
        player.Feidie.gameObject.SetActive(false);
        player.EggNum = 0;
        player.dianchiNum = 0;
        // The root, slide control and ball are all zeroed, so every run starts from the local
        // origin.
        transform.localPosition = new Vector3(0, 0, 0);
        player._slideControlObj.transform.localPosition = new Vector3(0, 0, 0);
        player.transform.localPosition = new Vector3(0, 0, 0);
        player.aliveDownSpeed = 0;
        player.deathDownSpeed = 0;
        player.deathDown = false;
        player.aliveDown = false;
        player.jump = false;
        player.down = false;
        player.isPlaying = false;
        player.isEndPos = false;
        player.isEndShow = false;
        player.isTiaobanDown = false;
        player.isTiaobanJump = false;
        player.rotateSpeed = 20f;
        player.obsV = new Vector3(0, 0, 0);
        player.praiseDis = 0;
        player.isInPraise = false;
        player.isPassInTeach = false;
        player.isFnish = false;
        player.isOpenNext = false;
        player.isOff = false;
        player.isInTiaoban = false;
        player.isInEndpos = false;
        player.isLeftTeach = false;
        player.isRightTeach = false;
        player.isPushTeach = false;
        player.isTrrigerTeach = false;
        player.isJiasudaiTeach = false;
        player.isFnishJiasudai = false;
        // Speeds are restored from their configured Shezhi/shezhi values, undoing any change made
        // during the previous run.
        player.tiaobanSpeed = player.shezhiTiaobanSpeed;
        player.slideLeft = false;
        player.slideRight = false;
        player.isStop = false;
        player.sTimer = 0;
        player.jumpSpeed = player.ShezhiJumpSpeed;
        player.slideSpeed = player.ShezhiSlideSpeed;
        player._time = 0;
        player.reliveTimes = 0;
        player._rotateControlBall.gameObject.SetActive(true);
        player.jiasuEffect.SetActive(false);
        player.tailObj.SetActive(true);
        player.ballBoom.SetActive(false);
        player.End.SetActive(false);
        player.gameObject.SetActive(true);
        Debug.Log("开始游戏...");
        Debug.Log(UserData._instance.reallyBallID);
        // Clearing des lets Update start moving the player from the next frame.
        des = false;
        // The shield timer is chosen per mode. A chosen huzhao (Checkpoint only) or ball ID 7 or 3
        // gives -1000, a near-permanent shield; otherwise 0 gives 5 seconds. isChooseHuzhao is
        // cleared so the next run needs a fresh choice.
        if (UIControl._instance.gameMode == GameMode.Checkpoint)
        {
            if (isChooseHuzhao)
            {
                _timer = -1000;
                isChooseHuzhao = false;
            }
            else if (UserData._instance.reallyBallID == 7 || UserData._instance.reallyBallID == 3)
            {
                _timer = -1000;
            }
            else
            {
                _timer = 0;
            }
        }
        else
        {
            if (UserData._instance.reallyBallID == 7 || UserData._instance.reallyBallID == 3)
            {
                _timer = -1000;
            }
            else
            {
                _timer = 0;
            }
        }

        _timer1 = 0;
        _timer2 = 0;
        isSpeedUp = false;
        isSpeedDown = false;
        isSpeedDownOver = false;
        // Speed is back at base with isClickOnce true, so Update's click ramp boosts the run start
        // to 2× (or 2.5×).
        moveSpeed = startSpeed;
        isClickOnce = true;
        isJiasudaiSpeedUp = false;
        AudioManager.Instance.PlayAudioEffect("jiasu");
    }
}
