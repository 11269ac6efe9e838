/*
 * Moves an AI opponent down the track each frame while UIControl._instance.isGame is set, but only
 * after StartPlayerGame or ReliveAI has cleared des. Update runs a fixed chain of timed states
 * (prop camera, ink, bubble stop, shield, boost, mud, slingshot, big jumps, special move,
 * springboard, bounce), each of which changes moveSpeed or the position. Only then does it compute
 * one step and translate. It shares many flags and counters with the AIPlayerTrigger in AIplayer,
 * which raises them and reads TriggerList, rebuilt every frame by CheckObstacle. Init,
 * StartPlayerGame and ReliveAI all run ResetAI first and then set the start, race or respawn
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 匹配到的AI信息
/// </summary>
[Serializable]
public class AIInfo
{
    [Header("AI球的皮肤下标")] public int _BallID;
    [Header("AI名字下标")] public int _IDIndex;
    [Header("AI段位下标")] public int _LevelIndex;
    [Header("AI头像下标")] public int _TouxiangIndex;
}

public class AIPlayer : MonoBehaviour
{
    [Header("AI的名字下标")] public int AIPlayerID;

    [Header("AI的头像下标")] public int AITouxiangID;

    [Header("AI球的皮肤下标")] public int AIreallyBallID;

    [Header("AI的段位下标")] public int _dIndex;

    [Header("匹配到的AI信息")] public AIInfo _AIInfo = new AIInfo();

    [Header("AI球的材质")] public Material ballMaterial;

    /// <summary>
    /// CheckObstacle treats a coloured-ball layer as deadly only when it differs from this value.
    /// </summary>
    [Header("输入球的类型")] public int ballType = Layer.redBall;

    [Header("AI是否接受再战")] public bool isAgain;

    [HideInInspector] [Header("AI邀请或者回复的显示")]
    public GameObject AI_reply;

    [HideInInspector] [Header("AI的邀请或者回复内容")] public Text AI_replyText;

    [Header("被玩家道具击中时显示的AI镜头")] public GameObject AICamera;

    /// <summary>
    /// Counts how long AICamera has been shown; it is hidden again at 3 seconds.
    /// </summary>
    [Header("AI镜头显示计时器")] public float cameraTimer;

    [Header("向前移动的实时速度")] public float moveSpeed = 24;

    [Header("AI是否到达终点并停止计时")] public bool isAIEnd = false;

    /// <summary>
    /// Grows only while the AI has not finished and UIControl._instance.isStart is false.
    /// </summary>
    [Header("AI到达终点所消耗的时间")] public float AIUseTimes = 0;

    [Header("AI的速度")] public float AISpeed = 0;

    [Header("是否使用了大招")] public bool isUse = false;

    [Header("大招飞跃时间计时器")] public float bigTimer = 0;

    [Header("是否接受到玩家发射的气泡")] public bool isGetQipao;

    [Header("接收到气泡攻击时停止前进计时器")] public float stopTimer = 0f;

    [Header("是否接受到玩家发射的墨水")] public bool isGetMoshui;

    [Header("墨水遮挡视线计时器")] public float moshuiTimer = 0f;

    [Header("是否被玩家的道具击中")] public bool isGetProp;

    /// <summary>
    /// A held prop is used once propTimer reaches randomNum + 1 seconds, so 2 gives 3 seconds.
    /// </summary>
    [Header("拾取道具后延迟使用的秒数(随机)")] public int randomNum;

    [Header("拾取道具后计时器")] public float propTimer;

    [Header("是否碰到了弹弓")] public bool isDangong;

    [Header("触发弹弓后退计时器")] public float backTimer;

    [Header("球")] public AIPlayerTrigger AIplayer;

    [Header("正前方的障碍物")] public List<Transform> TriggerList = new List<Transform>();

    [Header("无敌护罩")] public GameObject zhaozi;

    /// <summary>
    /// Shield timer: zhaozi is shown while it is 5 or less. Setting it to 0 gives a 5-second
    /// shield, and ball 7's -1000 keeps the shield on for about 1005 seconds.
    /// </summary>
    [Header("无敌时间计时器")] public float _timer;

    [Header("存储开始的位置")] public Vector3 startV3;

    [Header("通过的最远目标点(可在距离已通过的最近距离点位置复活)")] public List<Transform> relivePos = new List<Transform>();

    [Header("记录已通过的最近复活点")] public Vector3 nearPos;

    [Header("是否已经加速")] public bool isSpeedUp;

    [Header("是否踩到泥巴而减速")] public bool isSpeedDown;

    [Header("是否已经减速")] public bool isSpeedDownOver;

    [Header("加速时长计时器")] public float _timer1;

    [Header("减速时长计时器")] public float _timer2;

    /// <summary>
    /// While true and not yet boosted, moveSpeed climbs each frame. Nothing in Update sets it back
    /// to true, so the AI gets one boost per StartPlayerGame or Init.
    /// </summary>
    [Header("是否加速")] public bool isClickOnce;

    [Header("是否往上大跳")] public bool isDaJumpUp = false;

    [Header("是否向上大跳之后开始下落")] public bool isDown0 = false;

    [Header("是否往下大跳")] public bool isDaJumpDown = false;

    [Header("是否向下大跳之后开始下落")] public bool isDown1 = false;

    [Header("保存每次大跳之后的位置")] public Vector3 jumpV3;

    [Header("是否碰撞到篮球或足球，碰到要反弹一下")] public bool isCollidBall = false;

    [Header("碰撞反弹计时器")] public float cTimer = 0;

    [Header("跳板跳跃计时")] public float tTimer = 0;
    /// <summary>
    /// Height base for the special move, which climbs to currentV3.y + 10 and descends back to
    /// currentV3.y.
    /// </summary>
    public Vector3 currentV3;

    [Header("保存最初的速度")] public float startSpeed;

    [Header("步长")] private float step;

    /// <summary>
    /// Starts true, so nothing moves until StartPlayerGame or ReliveAI clears it.
    /// </summary>
    [Header("是否已经死亡")] public bool des = true;

    /// <summary>
    /// Decreased by DaJumpStep each frame while rising. With 0.72 and 0.02 the rise lasts about 36
    /// frames and gains roughly 12.6 units before the fall starts.
    /// </summary>
    [Header("大跳速度")] public float DaJumpSpeed = 0.72f;

    [Header("大跳步长")] public float DaJumpStep = 0.02f;

    [Header("大跳之间高度差")] public float differ = 5f;

    void Start()
    {
        // startSpeed and startV3 are captured once here. The reset methods restore moveSpeed and
        // nearPos from them.
        AIUseTimes = 0;
        AISpeed = 0;
        isAIEnd = false;
        startSpeed = moveSpeed;
        startV3 = AIplayer.transform.localPosition;
        jumpV3 = transform.localPosition;
        nearPos = startV3;
        zhaozi.SetActive(false);
        AICamera.SetActive(false);
        isClickOnce = true;
        isSpeedDown = false;
        isSpeedDownOver = false;
    }

    void Update()
    {
        // Outside a game even the race time and the prop camera stop.
        if (!UIControl._instance.isGame)
        {
            return;
        }

        if (!isAIEnd)
        {
            if (!UIControl._instance.isStart)
            {
                AIUseTimes += Time.deltaTime;
            }
        }

        // Truncates z / time to tenths. For example, z 125.37 after 10 s gives 125, and 125 / 10 +
        // 5 * 0.1 gives 12.5. Zero time gives 0 instead of a division by zero.
        int speedTenths = AIUseTimes > 0 ? (int) (transform.localPosition.z / AIUseTimes * 10f) : 0;
        AISpeed = speedTenths / 10 + (speedTenths % 10) * 0.1f;

        //被玩家的道具击中,显示AI镜头
        if (isGetProp)
        {
            AICamera.SetActive(true);
            cameraTimer += Time.deltaTime;
            if (cameraTimer >= 3)
            {
                cameraTimer = 0;
                isGetProp = false;
                AICamera.SetActive(false);
            }
        }

        // The race time and the prop camera above still run while des is true.
        if (des)
        {
            return;
        }

        if (isGetMoshui)
        {
            if (_timer <= 5)
            {//护罩挡住墨水
                // Raising the timer past 5 also ends the shield, so the shield stops exactly one
                // ink hit.
                _timer = 6;
                isGetMoshui = false;
            }
            else
            {//墨水遮住视线,看不到前方的障碍物
                moshuiTimer += Time.deltaTime;
                if (moshuiTimer >= 2)
                {
                    moshuiTimer = 0;
                    isGetMoshui = false;
                }
            }
        }

        // Holds the ball for 2 s, then restores startSpeed, which drops any boost speed it had.
        if (isGetQipao)
        {
            moveSpeed = 0;
            stopTimer += Time.deltaTime;
            if (stopTimer >= 2)
            {
                moveSpeed = startSpeed;
                stopTimer = 0;
                isGetQipao = false;
                AIplayer._qipao.SetActive(false);
            }
        }

        _timer += Time.deltaTime;
        if (_timer <= 5)
        {
            zhaozi.SetActive(true);
        }
        else
        {
            zhaozi.SetActive(false);
        }

        // nearPos ends as the last entry in list order whose z the ball has reached. With entries
        // in ascending z, that is the farthest point passed.
        for (int i = 0; i < relivePos.Count; i++)
        {
            if (AIplayer.transform.position.z >= relivePos[i].position.z)
            {
                nearPos = relivePos[i].position;
            }
        }

        CheckObstacle();

        //像玩家按下按钮一样使用道具、下蛋、飞碟
        if (AIplayer._AIprop != PropType.NO)
        {
            propTimer += Time.deltaTime;
            // propTimer resets only once _AIprop is back to NO, so UseProp is called every frame
            // until the prop is gone.
            if (propTimer >= randomNum + 1)
            {
                AIplayer.UseProp();
            }
        }
        else
        {
            propTimer = 0;
        }

        // Drops eggs only when the player is behind the AI.
        if (AIplayer.EggNum >= 1 && Player._instance.transform.localPosition.z < transform.localPosition.z)
        {//玩家在AI后面
            AIplayer.LayEggs();
        }

        // Ball 8 needs 12 dianchiNum before UseFeidie; every other ball needs 15.
        if (AIreallyBallID == 8)
        {
            if (AIplayer.dianchiNum >= 12)
            {
                AIplayer.UseFeidie();
            }
        }
        else
        {
            if (AIplayer.dianchiNum >= 15)
            {
                AIplayer.UseFeidie();
            }
        }

        // Holds top speed for 1.5 s. Mud resets _timer1 every frame, which extends the hold.
        if (isSpeedUp)
        {
            if (!isSpeedDown)
            {
                AIplayer.tailObj.SetActive(false);
                AIplayer.jiasuEffect.SetActive(true);
                _timer1 += Time.deltaTime;
                if (_timer1 >= 1.5f)
                {//松开加速
                    isClickOnce = false;
                    _timer1 = 0;
                }
            }
        }

        if (!isSpeedUp)
        {
            if (isClickOnce)
            {
                // Adds 5 per frame up to 2 times startSpeed, or 2.5 times for ball 9. With
                // startSpeed 24 that is 29, 34, 39, 44, then 49, capped to 48 on the fifth frame.
                moveSpeed += 5;
                if (AIreallyBallID == 9)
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

        if (isSpeedUp)
        {
            if (!isClickOnce)
            {
                // Takes off 5 per frame until it is back at startSpeed, for example 48 down to 24
                // in five frames.
                moveSpeed -= 5;
                if (moveSpeed <= startSpeed)
                {
                    moveSpeed = startSpeed;
                    AIplayer.tailObj.SetActive(true);
                    isSpeedUp = false;
                    AIplayer.jiasuEffect.SetActive(false);
                    _timer1 = 0;
                }
            }
        }

        if (isSpeedDown)
        {
            _timer1 = 0;
            AIplayer.jiasuEffect.SetActive(false);
            AIplayer.tailObj.SetActive(true);
            // The guard halves the speed only once per mud hit. After 1 s startSpeed comes back,
            // whatever the speed was before.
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
                AIplayer.AINiba_qiu.SetActive(false);
            }
        }

        if (isDangong)
        {
            _timer1 = 0;
            AIplayer.jiasuEffect.SetActive(false);
            AIplayer.tailObj.SetActive(true);
            // Moves the ball backward for 0.5 s. With startSpeed 24 that is -48 units per second,
            // about 24 units back.
            moveSpeed = -2 * startSpeed;
            backTimer += Time.deltaTime;
            if (backTimer >= 0.5f)
            {
                isDangong = false;
                moveSpeed = startSpeed;
                backTimer = 0;
            }
        }

        // Computed after every speed change above, so this frame's movement uses the final
        // moveSpeed.
        step = moveSpeed * Time.deltaTime;
        //往上大跳
        if (isDaJumpUp)
        {
            DaJumpSpeed -= DaJumpStep;
            if (DaJumpSpeed <= 0)
            {
                DaJumpSpeed = 0;
                isDaJumpUp = false;
                isDown0 = true;
            }

            // Each jump phase moves forward by step on its own, because the plain forward
            // Translate below is skipped during jumps.
            transform.Translate(0, DaJumpSpeed, step);
        }

        if (isDown0)
        {
            DaJumpSpeed += DaJumpStep;
            transform.Translate(0, -DaJumpSpeed, step);
            if (transform.localPosition.y <= jumpV3.y + differ)
            {
                isDown0 = false;
                isDaJumpUp = false;
                DaJumpSpeed = 0.72f;
                // The ball is snapped exactly onto the new level and that level becomes the base,
                // so each up-jump raises the base by differ (5) regardless of float drift.
                transform.localPosition = new Vector3(transform.localPosition.x, jumpV3.y + differ,
                    transform.localPosition.z);
                jumpV3 = transform.localPosition;
            }
        }

        //往下大跳
        if (isDaJumpDown)
        {
            DaJumpSpeed -= DaJumpStep;
            if (DaJumpSpeed <= 0)
            {
                DaJumpSpeed = 0;
                isDaJumpDown = false;
                isDown1 = true;
            }

            // The down-jump rises the same way, then falls until it reaches jumpV3.y - differ.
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
            }
        }

        //使用大招
        if (isUse)
        {
            AIplayer.AIFeidie.gameObject.SetActive(true);
            AIplayer.tailObj.SetActive(false);
            // Overwriting _timer each frame keeps the shield on during the move. Because it
            // restarts from 4 afterwards, the shield lasts about one more second once the move
            // ends.
            if (AIreallyBallID == 7)
            {
                _timer = -1000;
            }
            else
            {
                _timer = 4;
            }

            bigTimer += Time.deltaTime;
            // For the first 5 s the ball goes at 3 times startSpeed and climbs 1 unit per frame up
            // to currentV3.y + 10. The "doudong" trigger fires every frame from 4 s. After 5 s the
            // ball drops 0.5 units per frame back to currentV3.y.
            if (bigTimer < 5)
            {
                if (bigTimer >= 4)
                {
                    AIplayer.AIFeidie.SetTrigger("doudong");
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
                moveSpeed = startSpeed;
                if (transform.localPosition.y <= currentV3.y)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, currentV3.y,
                        transform.localPosition.z);
                    AIplayer.AIFeidie.gameObject.SetActive(false);
                    AIplayer.tailObj.SetActive(true);
                    isUse = false;
                    bigTimer = 0;
                }
                else
                {
                    transform.localPosition = new Vector3(transform.localPosition.x,
                        transform.localPosition.y - 0.5f,
                        transform.localPosition.z);
                    zhaozi.SetActive(false);
                    zhaozi.SetActive(true);
                }
            }
        }

        // The only normal forward move. Jumps, bounces and springboard flags do their own z
        // movement instead.
        if (!isDaJumpUp && !isDaJumpDown && !isDown0 && !isDown1 && !isCollidBall && !AIplayer.isTiaobanDown &&
            !AIplayer.isTiaobanJump)
        {
            transform.Translate(Vector3.forward * step);
        }

        if (AIplayer.isTiaobanJump || AIplayer.isTiaobanDown)
        {
            tTimer += Time.deltaTime * 5 / 3;
            Vector3 temV3 = new Vector3(AIplayer.tiaodianTransf.position.x, AIplayer.tiaodianTransf.position.y,
                AIplayer.tiaodianTransf.position.z + 24);
            // On a springboard, local z moves toward a point 24 beyond tiaodianTransf by at most
            // 0.71 units per frame, whatever moveSpeed is.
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

            // Bounces back by step each frame for about 0.1 s.
            transform.Translate(-Vector3.forward * step);
        }
    }

    /// <summary>
    /// 检测球正前方distance以内的障碍物,由近到远存入TriggerList,供AIPlayerTrigger选择左右移动
    /// </summary>
    void CheckObstacle()
    {
        // Cleared each frame. While ink blinds the AI, the list stays empty, so nothing ahead is
        // reported for those 2 s.
        TriggerList.Clear();
        if (isGetMoshui)
        {//被墨水遮住视线
            return;
        }

        float z = AIplayer.transform.position.z;
        foreach (var obs in ObstacleControl._instance.createObsList)
        {
            if (!obs.activeInHierarchy)
            {
                continue;
            }

            float d = obs.transform.position.z - z;
            // Keeps obstacles strictly ahead of the ball's world z and within AIplayer.distance,
            // measured from the obstacle's root position.
            if (d <= 0 || d > AIplayer.distance)
            {
                continue;
            }

            foreach (var c in obs.GetComponentsInChildren<Collider>())
            {
                int layer = c.gameObject.layer;
                // With ballType redBall, green and yellow colliders count and red ones do not. The
                // break adds each root once even if several children match.
                if (layer == Layer.obstacle ||
                    ((layer == Layer.greenBall || layer == Layer.redBall || layer == Layer.yellowBall) && layer != ballType))
                {//撞到会死
                    TriggerList.Add(obs.transform);
                    break;
                }
            }
        }

        // Ascending z puts the nearest obstacle at index 0.
        TriggerList.Sort((a, b) => a.position.z.CompareTo(b.position.z));
    }

    /// <summary>
    /// 开始、复活时重置AI球的状态
    /// </summary>
    void ResetAI()
    {
        // Clears the transient states shared by all three entry points. _timer, des, moveSpeed,
        // isClickOnce and isGetProp are left for the callers to set.
        isDangong = false;
        isUse = false;
        isGetMoshui = false;
        isGetQipao = false;
        isCollidBall = false;
        stopTimer = 0;
        moshuiTimer = 0;
        backTimer = 0;
        bigTimer = 0;
        cTimer = 0;
        tTimer = 0;
        _timer1 = 0;
        _timer2 = 0;
        isSpeedUp = false;
        isSpeedDown = false;
        isSpeedDownOver = false;
        isDaJumpUp = false;
        isDaJumpDown = false;
        isDown0 = false;
        isDown1 = false;
        DaJumpSpeed = 0.72f;
        TriggerList.Clear();
        AIplayer.AINiba_qiu.SetActive(false);
        AIplayer._qipao.SetActive(false);
        AIplayer.AIFeidie.gameObject.SetActive(false);
        AIplayer.jiasuEffect.SetActive(false);
        AIplayer.ballBoom.SetActive(false);
        AIplayer._rotateControlBall.gameObject.SetActive(true);
        // The inner ball goes back to its parent's origin, and the trigger's speeds are restored
        // from their Shezhi values.
        AIplayer.transform.localPosition = new Vector3(0, 0, 0);
        AIplayer.aliveDownSpeed = 0;
        AIplayer.deathDownSpeed = 0;
        AIplayer.aliveDown = false;
        AIplayer.deathDown = false;
        AIplayer.jump = false;
        AIplayer.down = false;
        AIplayer.isEndPos = false;
        AIplayer.isOff = false;
        AIplayer.isInTiaoban = false;
        AIplayer.isInEndpos = false;
        AIplayer.isTiaobanJump = false;
        AIplayer.isTiaobanDown = false;
        AIplayer.tiaobanSpeed = AIplayer.shezhiTiaobanSpeed;
        AIplayer.slideLeft = false;
        AIplayer.slideRight = false;
        AIplayer.addTimer = 0;
        AIplayer.jumpSpeed = AIplayer.ShezhiJumpSpeed;
        AIplayer.slideSpeed = AIplayer.ShezhiSlideSpeed;
    }

    public void Init()
    {
        ResetAI();
        // The list is replaced by a new empty one, so respawn points set in the Inspector are
        // dropped.
        relivePos = new List<Transform>();
        zhaozi.SetActive(false);
        AICamera.SetActive(false);
        isGetProp = false;
        cameraTimer = 0;
        propTimer = 0;
        if (AIreallyBallID == 7)
        {
            _timer = -1000f;
        }
        else
        {
            _timer = 0f;
        }

        AIUseTimes = 0f;
        AISpeed = 0f;
        isAIEnd = false;
        isClickOnce = true;
        transform.localPosition = new Vector3(0f, 0f, 0f);
        jumpV3 = transform.localPosition;
        AIplayer.EggNum = 0;
        AIplayer.dianchiNum = 0;
        AIplayer._AIprop = PropType.NO;
        AIplayer.isFnish = false;
        // des is not cleared here, so the AI stays in place until StartPlayerGame.
        AIplayer.gameObject.SetActive(true);
        AIplayer.tailObj.SetActive(false);
        AIplayer._slideControlObj.localPosition = new Vector3(0f, 0f, 0f);
    }

    public void StartPlayerGame()
    {
        ResetAI();
        AIplayer._AIprop = PropType.NO;
        AIplayer.EggNum = 0;
        AIplayer.dianchiNum = 0;
        AIplayer.isFnish = false;
        transform.localPosition = new Vector3(0, 0, 0);
        jumpV3 = transform.localPosition;
        nearPos = startV3;
        AIplayer._slideControlObj.transform.localPosition = new Vector3(0, 0, 0);
        AIplayer.tailObj.SetActive(true);
        AIplayer.gameObject.SetActive(true);
        // The skin is picked by AIreallyBallID from UserData._instance.ballTexture, so the index
        // must be inside that array.
        ballMaterial.mainTexture = UserData._instance.ballTexture[AIreallyBallID];
        des = false;
        if (AIreallyBallID == 7)
        {
            _timer = -1000;
        }
        else
        {
            _timer = 0;
        }

        moveSpeed = startSpeed;
        isClickOnce = true;
    }

    /// <summary>
    /// AI死亡后在已通过的最近复活点复活
    /// </summary>
    public IEnumerator ReliveAI()
    {
        // Waits 1.5 s after death before respawning.
        yield return new WaitForSeconds(1.5f);
        ResetAI();
        // Height and z go on this transform and x on the slide control object, so the ball
        // reappears above nearPos.
        transform.localPosition = new Vector3(0, nearPos.y + 0.85f, nearPos.z);
        AIplayer._slideControlObj.localPosition = new Vector3(nearPos.x, 0, 0);
        jumpV3 = transform.localPosition;
        AIplayer.tailObj.SetActive(true);
        // Every ball, including ball 7, gets only the normal 5-second shield after a respawn.
        _timer = 0;
        moveSpeed = startSpeed;
        // Being false means no boost follows a respawn.
        isClickOnce = false;
        des = false;
    }
}
