/*
 * Drives the player's ball every frame and reacts to everything it touches on the track. Update
 * first checks the game state and spins the ball visual. It then runs any pending fall, reads
 * keyboard and touch input in SlideInputUpdate, and steps each motion whose flag is set (Left,
 * Right, Jump, Down, TiaobanJump, TiaobanDown), so a motion started by input or by a trigger
 * advances one step per frame until it clears its own flag. OnTriggerEnter, OnTriggerStay and
 * OnTriggerExit dispatch on layer and tag to collect coins, batteries, eggs and props, start
 * boosts and jumps, pause for tutorial steps, and kill or respawn the ball. Most of the shared
 * state lives on singletons such as Player._instance, UIControl._instance and UserData._instance,
 * and UseFeidie, UseProp, LayEggs and the end-of-run coroutines feed into Refresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerTrigger : MonoBehaviour
{
    [Header("主摄像机")]
    public Camera MainCamera;
    [Header("UI摄像机")]
    public Camera UICamera;
    [Header("画布")]
    public Transform canvas;
    [Header("关卡模式收集金币位置")]
    public Transform pointCoinPos;

    [Header("是否进入赞叹语触发")]
    public bool isInPraise;
    /// <summary>
    /// Set from the praise trigger's parent position in OnTriggerEnter and reset to zero once the
    /// praise sprite has been shown; only its z is read, to measure praiseDis.
    /// </summary>
    [Header("触发赞叹语的障碍物的位置")]
    public Vector3 obsV = new Vector3(0, 0, 0);
    /// <summary>
    /// Captured once, on the first slide after entering a praise zone, as the z gap between obsV
    /// and the player; 0 means not yet captured. When the slide lands in a lane, Left and Right
    /// pick a sprite: up to 4 gives index 0, up to 5 index 1, up to 6 index 2, up to 7 index 3, and
    /// above 7 the image keeps its previous sprite. For example, 5.3 gives index 2.
    /// </summary>
    [Header("触发赞叹语距离")]
    public float praiseDis;

    [Header("通过终点是否处于教学模式")]
    public bool isPassInTeach;
    /// <summary>
    /// These tutorial flags are set only by level-0 triggers in OnTriggerEnter. In SlideInputUpdate
    /// a left-teach step blocks right slides, a right-teach step blocks left slides, and the push
    /// and trigger steps block both directions.
    /// </summary>
    [Header("在教学阶段是否触发左滑教学")]
    public bool isLeftTeach;
    [Header("在教学阶段是否触发右滑教学")]
    public bool isRightTeach;
    [Header("在教学阶段是否触发加速教学")]
    public bool isPushTeach;
    [Header("在教学阶段是否触发长按加速进球教学")]
    public bool isTrrigerTeach;
    [Header("在教学阶段是否触发加速带教学")]
    public bool isJiasudaiTeach;
    [Header("在教学阶段触发加速带教学时只需触摸屏幕即可完成加速带教学")]
    public bool isFnishJiasudai;

    /// <summary>
    /// Set by an "off" trigger and cleared by an "open" trigger. While it is true, both
    /// hold-to-boost paths in SlideInputUpdate return at once, which also skips any input handling
    /// left for that frame.
    /// </summary>
    [Header("在跳板路段触发停止加速")]
    public bool isOff;
    [Header("是否进入跳板路段")]
    public bool isInTiaoban;
    [Header("是否进入结束路段")]
    public bool isInEndpos;
    /// <summary>
    /// Refresh reads this: false reports a death in the result text and returns before any level
    /// unlocking.
    /// </summary>
    [Header("玩家是否完赛")]
    public bool isFnish;
    [Header("是否解锁下一关")]
    public bool isOpenNext;
    [Header("球上面的气泡动画")]
    public GameObject _qipao;
    /// <summary>
    /// Holds a single prop. A new pickup overwrites whatever is held, and UseProp sets it back to
    /// PropType.NO after a successful use.
    /// </summary>
    [Header("得到的道具")]
    public PropType _prop;
    [Header("踩到泥巴时球上面的泥巴罩子")]
    public GameObject Niba_qiu;
    [Header("释放大招时显示飞碟")]
    public Animator Feidie;

    /// <summary>
    /// Capped at 12 when reallyBallID is 8 or 4 and at 15 otherwise. Once the cap is reached,
    /// Update calls UseFeidie every frame until one call succeeds and resets the count to 0.
    /// </summary>
    [Header("获得的电池个数")]
    public int dianchiNum;
    /// <summary>
    /// Kept between 0 and 3 and used directly as an index into RunDlg NumSprites, so that array
    /// needs at least four entries.
    /// </summary>
    [Header("捡到的同颜色的蛋的个数")]
    public int EggNum;

    [Header("是否经过跳板起跳")]
    public bool isTiaobanJump;
    /// <summary>
    /// Per-frame vertical step of the springboard arc. With 0.375 and a step of 0.168 the rise
    /// moves 0.207, then 0.039, then 0 on the third frame, where it flips to the descent. The
    /// descent then moves 0.168, 0.336 and so on until the height reaches 0.
    /// </summary>
    [Header("跳板实时跳跃速度")]
    public float tiaobanSpeed = 0.375f;
    [Header("设置跳板跳跃速度")]
    public float shezhiTiaobanSpeed = 0.375f; 
    [Header("跳板跳跃步长")]
    public float tiaobanStep = 0.168f;

    [Header("是否经过跳板下降")]
    public bool isTiaobanDown;
    
    [Header("是否上升")]
    public bool jump;
    /// <summary>
    /// Jump subtracts jumpStep before moving. With 0.75 and 0.05 the ball rises 0.70, 0.65 and on
    /// down to 0.05, about 5.25 units over 14 frames, before jumpSpeed reaches 0 and Down takes
    /// over, gaining 0.05 per frame on the way down.
    /// </summary>
    [Header("设置跳跃速度")]
    public float ShezhiJumpSpeed = 0.75f;
    [Header("跳跃的速度")]
    public float jumpSpeed = 0.75f;
    [Header("跳跃的步长")]
    public float jumpStep = 0.05f;

    /// <summary>
    /// Each Left or Right step moves by slideSpeed and then subtracts slideStep. With 0.46 and
    /// 0.025 that is 19 shrinking steps totalling about 4.47 units before the speed runs out,
    /// unless a lane clamp ends the slide first. Either way the live speed is reset from
    /// ShezhiSlideSpeed.
    /// </summary>
    [Header("设置的左右滑动速度")]
    public float ShezhiSlideSpeed = 0.46f;
    [Header("左右滑动的实时速度")]
    public float slideSpeed = 0.46f;
    [Header("左右滑动的步长")]
    public float slideStep = 0.025f;

    [Header("是否下降")]
    public bool down;
   
    [Header("在终点冲刺阶段只能左右移动无法跳跃")]
    public bool isEndPos;

    /// <summary>
    /// Local position recorded in Start. Down and TiaobanDown snap back to it on landing, so
    /// landing also restores the recorded x and z, not just the height.
    /// </summary>
    [Header("开始的位置")]
    Vector3 startV3;

    /// <summary>
    /// When set by an alivedown trigger, Update drops the ball down and forward until it reaches 10
    /// units below Player jumpV3.y. During the fall all input and the other motions are skipped.
    /// </summary>
    [Header("碰到下降路段球掉落到下降路段上")]
    public bool aliveDown;
    [Header("碰到下降路段球掉落到下降路段上下降的速度")]
    public float aliveDownSpeed; 
    /// <summary>
    /// When set by a deathdown trigger, the ball falls faster than in the aliveDown case until its
    /// local y reaches -10. Update then runs the death, relive and result handling exactly once.
    /// </summary>
    [Header("碰到空路段下降死亡")]
    public bool deathDown;
    [Header("碰到空的路段下降的速度")]
    public float deathDownSpeed;

    [Header("炸裂特效")]
    public GameObject ballBoom;
    [Header("拖尾")]
    public GameObject tailObj;
    [Header("加速拖尾特效")]
    public GameObject jiasuEffect;
    [Header("大跳加速线特效")]
    public GameObject xianEffect;

    [Header("是否左滑")]
    public bool slideLeft;
    [Header("是否右滑")]
    public bool slideRight;
    /// <summary>
    /// After a slide ends, isStop keeps slideLeft or slideRight set for three more Update calls,
    /// counted in sTimer. Because SlideInputUpdate only starts a slide when both flags are clear,
    /// this spaces out consecutive slides.
    /// </summary>
    public bool isStop = false;
    public int sTimer = 0;

    //以下控制滑动速度
    private float _horizChangeDistance = 20f;
    private float _vertChangeDistance = 15f;
    
    /// <summary>
    /// Measured with Time.unscaledTime, so the 0.2 s hold test still works while a tutorial trigger
    /// has set Time.timeScale to 0.
    /// </summary>
    private float _touchTime;//按下的起始时间
    private float _touchBeganPosX;//按下鼠标时所对应屏幕x坐标
    private float _touchBeganPosY;

    public bool _fingerMove;
    //end

    [Header("在长按时是否已经播放加速音效")]
    public bool isPlaying;

    /// <summary>
    /// Grows by the scaled deltaTime in Update while a run is active. Until it passes 0.5 every
    /// motion and all input are skipped, although the ball still spins. Nothing in this class
    /// resets it.
    /// </summary>
    [Header("开始前0.5S禁止滑动")]
    public float _time;


    [Header("球的旋转速度")]
    public float rotateSpeed = 20;
    [Header("控制左右移动的父物体")]
    public Transform _slideControlObj;
    [Header("控制旋转的子物体")]
    public Transform _rotateControlBall;

    [Header("结束击中靶子的特效")]
    public GameObject End;
    [Header("复活次数")]
    public int reliveTimes;

    /// <summary>
    /// Makes the checkpoint last-seconds warning fire only once.
    /// </summary>
    public bool isEndShow;
    public Transform tiaodianTransf;
    private int roll;

    void Start()
    {
        // Resets per-run counters and flags, then copies the configured speeds into their live
        // counterparts. The motion methods use up the live values during a move and restore them
        // from these settings when the move ends.
        dianchiNum = 0;
        isOff = false;
        isInEndpos = false;
        isInTiaoban = false;
        rotateSpeed = 20;
        obsV = new Vector3(0, 0, 0);
        praiseDis = 0;
        isPassInTeach = false;
        isInPraise = false;
        isPlaying = false;
        _touchTime = 0;//按下的起始时间
        reliveTimes = 0;
        jumpSpeed = ShezhiJumpSpeed;
        slideSpeed = ShezhiSlideSpeed;

        Niba_qiu.SetActive(false);
        _qipao.SetActive(false);
        Feidie.gameObject.SetActive(false);
        _prop = PropType.NO;

        tiaobanSpeed = shezhiTiaobanSpeed;
        
        startV3 = this.transform.localPosition;
        ballBoom.SetActive(false);
        // Tints the explosion particles with the chosen ball's colour, reached through
        // Player._instance.player rather than this component's own ballBoom field.
        Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[UserData._instance.chooseBallID];
        jiasuEffect.SetActive(false);
        xianEffect.SetActive(false);
        End.SetActive(false);
        _rotateControlBall.gameObject.SetActive(true);

    }
    private void OnEnable()
    {
        _fingerMove = true;
    }

    private void OnDisable()
    {
    }

    void SlideInputUpdate()
    {
        // A bubble pickup sets isGetQipao in OnTriggerEnter, and while it is set every keyboard
        // and touch input is ignored.
        if (Player._instance.isGetQipao)
        {
            return;
        }

        

        // Hold-to-boost with W is only read while the ball is on the ground and not already being
        // slowed by mud (isSpeedDown).
        if (!jump && !down)
        {
            if(Input.GetKey(KeyCode.W) && Player._instance.isPlay  && !Player._instance.isSpeedDown)
            {
                if (isOff)
                {
                    return;
                }

                if (isJiasudaiTeach)
                {
                    isFnishJiasudai = true;
                }

                // Starts the boost through Player's flags. Clearing isSpeedDown and
                // isSpeedDownOver cancels any slow-down state in progress.
                Player._instance.isClickOnce = true;
                Player._instance.isSpeedDown = false;
                Player._instance.isSpeedDownOver = false;

                // isPlaying stops the boost sound from restarting every frame. It is cleared when
                // W is released with no touches on screen, or when a touch ends.
                if (isPlaying == false)
                {
                    AudioManager.Instance.PlayAudioEffect("jiasu");
                    isPlaying = true;
                }
            }
            else

            {
                // This also runs in frames where a touch is being held; the touch block further
                // down runs later in the same frame and sets isClickOnce back to true, so a held
                // touch still boosts.
                Player._instance.isClickOnce = false;
                if (Input.touchCount == 0)
                {
                    isPlaying = false;
                }
            }
        }
        
        
        // A left slide starts only when no slide is in progress and the final sprint has not
        // begun.
        if (!slideLeft && !slideRight && Input.GetKeyDown(KeyCode.A) && Player._instance.isPlay && !isEndPos)
        {
            if (isJiasudaiTeach)
            {
                isFnishJiasudai = true;
            }
            // This return leaves the whole method, so touch handling is also skipped for the frame
            // in which a blocked key is pressed during a tutorial step.
            if (isRightTeach || isPushTeach || isTrrigerTeach)
            {
                return;
            }

            slideLeft = true;
            // Only the first slide inside a praise zone records the distance, because praiseDis
            // stays above 0 until the praise sprite has been shown.
            if (isInPraise && praiseDis <= 0)
            {
                praiseDis = Mathf.Abs(obsV.z - Player._instance.transform.position.z);
            }

            // In Feidie mode a slide also plays the matching animation on the Feidie animator.
            if (Player._instance.isUse)
            {
                Feidie.SetTrigger("left");  
            }

            //在左滑或者右滑的地方跳跃
            if (!down && !jump && !isTiaobanJump && !isTiaobanDown && !Player._instance.isUse)
            {
                // A slide also starts a hop unless the ball is already airborne, on a springboard
                // arc, or in Feidie mode.
                jump = true;
                AudioManager.Instance.PlayAudioEffect("jump");
            }
        }
        if (!slideRight && !slideLeft && Input.GetKeyDown(KeyCode.D) && Player._instance.isPlay && !isEndPos)
        {
            if (isJiasudaiTeach)
            {
                isFnishJiasudai = true;
            }
            if (isLeftTeach || isPushTeach || isTrrigerTeach)
            {
                return;
            }

            slideRight = true;
            if (isInPraise && praiseDis <= 0)
            {
                praiseDis = Mathf.Abs(obsV.z - Player._instance.transform.position.z);
            }

            if (Player._instance.isUse)
            {
                Feidie.SetTrigger("right");
            }

            //在左滑或者右滑的地方跳跃
            if (!down && !jump && !isTiaobanJump && !isTiaobanDown && !Player._instance.isUse)
            {
                jump = true;
                AudioManager.Instance.PlayAudioEffect("jump");
            }
        }

       

        // Only the first touch is read; further fingers are ignored, apart from the touchCount
        // check that resets isPlaying.
        if (Input.touchCount > 0 && Player._instance.isPlay)
        {
            Touch touch = Input.GetTouch(0);

            // A new touch records when and where it started. Any touch start also completes the
            // boost-belt tutorial step.
            if (touch.phase == TouchPhase.Began)
            {
                if (isJiasudaiTeach)
                {
                    isFnishJiasudai = true;
                }

                _touchTime = Time.unscaledTime;//按下的起始时间
                _touchBeganPosX = touch.position.x;//按下鼠标时所对应屏幕x坐标
                _touchBeganPosY = touch.position.y;
            }
            else
            {
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                {
                    Vector3 _delPos = Input.GetTouch(0).deltaPosition;

                    // deltaPosition is this frame's movement in pixels. Scaled by 0.01, the ±0.15
                    // threshold means more than 15 pixels of horizontal movement in a single
                    // frame; for example, a delta of -20 gives -0.2 and starts a left slide.
                    float delPosX = _delPos.x * 0.01f;

                    if (delPosX < -0.15f && !slideLeft && !slideRight && !isEndPos)
                    {
                        if (isRightTeach || isPushTeach || isTrrigerTeach)
                        {
                            return;
                        }
                        slideLeft = true;
                        if (isInPraise && praiseDis <= 0)
                        {
                            praiseDis = Mathf.Abs(obsV.z - Player._instance.transform.position.z);
                        }

                        if (Player._instance.isUse)
                        {
                            Feidie.SetTrigger("left");
                        }

                        //在左滑或者右滑的地方跳跃
                        if (!down && !jump && !isTiaobanJump && !isTiaobanDown && !Player._instance.isUse)
                        {
                            jump = true;
                            AudioManager.Instance.PlayAudioEffect("jump");
                        }
                    }
                    if (delPosX > 0.15f && !slideLeft && !slideRight && !isEndPos)
                    {
                        if (isLeftTeach || isPushTeach || isTrrigerTeach)
                        {
                            return;
                        }
                        slideRight = true;
                        if (isInPraise && praiseDis <= 0)
                        {
                            praiseDis = Mathf.Abs(obsV.z - Player._instance.transform.position.z);
                        }

                        if (Player._instance.isUse)
                        {
                            Feidie.SetTrigger("right");
                        }

                        //在左滑或者右滑的地方跳跃
                        if (!down && !jump && !isTiaobanJump && !isTiaobanDown && !Player._instance.isUse)
                        {
                            jump = true;
                            AudioManager.Instance.PlayAudioEffect("jump");
                        }
                    }

                    // A touch held or moved for at least 0.2 s of real time counts as
                    // hold-to-boost. Shorter touches only clear isClickOnce, so a quick swipe
                    // slides without boosting.
                    if (Time.unscaledTime - _touchTime >= 0.2f)
                    {
                        //是否按住加速键
                        if (!Player._instance.isSpeedDown)
                        {
                            if (isOff)
                            {
                                return;
                            }

                            Player._instance.isClickOnce = true;
                            Player._instance.isSpeedDown = false;
                            Player._instance.isSpeedDownOver = false;

                            if (isPlaying == false)
                            {

                                AudioManager.Instance.PlayAudioEffect("jiasu");
                                isPlaying = true;
                            }
                        }
                    }
                    else
                    {
                        Player._instance.isClickOnce = false;
                    }
                }
                else if (touch.phase == TouchPhase.Ended)//判断当前触摸状态为离开
                {
                    // Lifting the finger sets isSpeedUp on Player and stops the boost flags. How
                    // Player uses isSpeedUp is handled there.
                    Player._instance.isSpeedUp = true;
                    Player._instance.isClickOnce = false;
                    isPlaying = false;
                }
            }
        }
    }

    private void Update()
    {
        // Nothing moves and no input is read unless a run is active and the player is not dead
        // (des).
        if (!UIControl._instance.isGame)
        {
            return;
        }

        if (Player._instance.des)
        {
            return;
        }

        // The battery cap depends on the ball: 12 for reallyBallID 8 or 4, 15 for any other. At
        // the cap Feidie mode is attempted each frame, and UseFeidie itself decides whether the
        // ball is free to start it.
        if (UserData._instance.reallyBallID == 8 || UserData._instance.reallyBallID == 4)
        {
            if (dianchiNum >= 12)
            {
                UseFeidie();
            }
        }
        else
        {
            if (dianchiNum >= 15)
            {
                UseFeidie();
            }
        }

        // In checkpoint mode the last-seconds warning appears once elapsed time is within 5 of the
        // level's limit; for example, a limit of 60 shows it at 55.
        if (UIControl._instance.gameMode == GameMode.Checkpoint && isEndShow == false)
        {
            if (Player._instance.myUseTimes >= (UserData._instance.TimeLimits[UserData._instance.currentPointID] - 5))
            {
                isEndShow = true;
                UIControl._instance.lastTime.SetActive(true); 
            }
        }

        
        // The spin rate scales with moveSpeed: a moveSpeed of 24 gives 20 degrees per frame, and
        // 12 gives 10. It is applied per frame rather than scaled by deltaTime.
        rotateSpeed = (Player._instance.moveSpeed * 20) / 24f;
        _rotateControlBall.Rotate(new Vector3(1, 0, 0) * rotateSpeed);

        _time += Time.deltaTime;
        if(_time <= 0.5f)
        {
            return;
        }
        

        // Falls down and forward along the ball's own (0,-1,1) direction, gaining 0.05 per frame.
        // On landing it is clamped exactly to jumpV3.y - 10 and the speed is reset for the next
        // fall.
        if (aliveDown)
        {
            aliveDownSpeed += 0.05f;
            transform.Translate(new Vector3(0, -1, 1) * aliveDownSpeed);

            if (transform.localPosition.y <= Player._instance.jumpV3.y - 10f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, Player._instance.jumpV3.y - 10f, transform.localPosition.z);
                aliveDownSpeed = 0;
                aliveDown = false;
            }

            return;
        }

        // Same kind of fall, but gaining 0.1 per frame. Clearing deathDown inside the landing
        // branch ensures the death handling below runs only once.
        if (deathDown)
        {
            deathDownSpeed += 0.1f;
            transform.Translate(new Vector3(0, -1, 1) * deathDownSpeed);

            if (transform.localPosition.y <= -10f)
            {
                AudioManager.Instance.PlayAudioEffect("death");
                SDKTool._instan.Vibrations(100, true);
                Player._instance.des = true;

                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    RunDlg._instance.toEndDistance.gameObject.SetActive(true); //正规赛下显示目标终点距离
                }
                else
                {
                    CheckpointRunDlg._instance.timeGo.speed = 0; //关卡赛下计时器停止计时
                }

                jiasuEffect.SetActive(false);
                tailObj.SetActive(false);
                deathDownSpeed = 0;
                deathDown = false;
                _rotateControlBall.gameObject.SetActive(false);
                Player._instance.zhaozi.SetActive(false);
                Player._instance.FeidieJiasu_Xian.SetActive(false);
                Feidie.gameObject.SetActive(false);
                // WarMode respawns at Player nearPos. The outer Player object gets nearPos.y
                // lifted by 0.85 and nearPos.z, the slide holder gets the lane x, and this object
                // returns to its local origin.
                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    var nearpos = Player._instance.nearPos;
                    Player._instance.transform.localPosition = new Vector3(0, nearpos.y + 0.85f, nearpos.z);
                    Player._instance.player._slideControlObj.localPosition = new Vector3(nearpos.x, 0, 0);
                    Player._instance.player.transform.localPosition = Vector3.zero;

                    Player._instance.player._rotateControlBall.gameObject.SetActive(true);
                    Player._instance.daojishi.SetActive(true);
                }
                else
                {
                    // On the tutorial level (currentPointID 0) a death restarts the tutorial
                    // instead of offering a relive.
                    if (GameData._instance.GetInt("currentPointID", 0) == 0)
                    {
                        Debug.LogError("1111111111111");

                        CheckpointRunDlg._instance.isDeathInteach = true;

                        CheckpointRunDlg._instance.AgainTeach();
                        return;
                    }

                    // A checkpoint run allows one relive: the first death shows the relive dialog,
                    // and a later one shows the results and runs Refresh.
                    if (reliveTimes == 0)
                    {
                        UIControl._instance.ShowDlg(DlgId.reliveDlg);

                        reliveTimes += 1;
                    }
                    else
                    {
                        UIControl._instance.ShowDlg(DlgId.resultDlg);
                        Refresh();
                    }

                }
               
            }

            return;
        }
        
        // Input is read before the motion steps, so a slide or hop started this frame already
        // moves this frame.
        SlideInputUpdate();

        if (slideLeft)
        {
            Left();
        }

        if (slideRight)
        {
            Right();
        }

        if (jump)
        {
            Jump();
        }

        if (down)
        {
            Down();
        }

        if (isTiaobanJump)
        {
            TiaobanJump();
        }

        if (isTiaobanDown)
        {
            TiaobanDown();
        }  
    }

    /// <summary>
    /// Starts Feidie mode once the battery count is full. It refuses while dead, outside a run,
    /// airborne, on a springboard or big jump, already in Feidie mode, or in the end zones. A
    /// refusal leaves the count full, so Update tries again on the next frame.
    /// </summary>
    public void UseFeidie()
    {
        if (Player._instance.des || !UIControl._instance.isGame)
        {
            return;
        }


        if (jump || down || Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 || Player._instance.isDown0 || isTiaobanJump || isTiaobanDown || Player._instance.isUse || isEndPos || isInEndpos)
        {
            return;
        }

        // Refreshes the battery display before the threshold check; the same call after the reset
        // below shows the emptied count.
        RunDlg._instance.CheckDianchiNum();

        if (UserData._instance.reallyBallID == 8 || UserData._instance.reallyBallID == 4)
        {
            if (dianchiNum < 12)
            {
                return;
            }
        }
        else
        {
            if (dianchiNum < 15)
            {
                return;
            }
        }
        

        SDKTool._instan.TrackStatistics("event_11");


        // Starting Feidie mode uses up every battery, whatever the count was, as long as it met
        // the threshold.
        dianchiNum = 0;
        RunDlg._instance.CheckDianchiNum();

        AudioManager.Instance.PlayAudioEffect("feidie");

        Player._instance.isUse = true;
        // Records where the Player object was when Feidie mode began, in currentV3 on Player.
        Player._instance.currentV3 = Player._instance.transform.localPosition;
        Feidie.gameObject.SetActive(true);
        Player._instance.FeidieJiasu_Xian.SetActive(true);
        tailObj.SetActive(false);
    }

    /// <summary>
    /// Drops one collected egg behind the ball as a yellowBall obstacle marked as the player's own.
    /// It has the same airborne and busy checks as UseFeidie except the end-zone flag isInEndpos.
    /// </summary>
    public void LayEggs()
    {
        if (Player._instance.des || !UIControl._instance.isGame)
        {
            return;
        }

        if (jump || down || Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 || Player._instance.isDown0 || isTiaobanJump || isTiaobanDown || Player._instance.isUse || isEndPos)
        {
            return;
        }

        // With no eggs it only shows the empty mask. After the decrement the mask reappears when
        // the last egg has been used.
        if(EggNum < 1)
        {
            RunDlg._instance.maskImage.SetActive(true);
            return;
        }

        --EggNum;

        if (EggNum < 1)
        {
            RunDlg._instance.maskImage.SetActive(true);
        }

        RunDlg._instance.EggsNum.sprite = RunDlg._instance.NumSprites[EggNum]; //UI上显示蛋数减少

        AudioManager.Instance.PlayAudioEffect("xiadan");
        // The egg is created under this transform and then detached. Once it has no parent,
        // localPosition is its world position, so the next line moves it 0.8 down and 2 back along
        // world z.
        Obstem obs = ObstacleControl._instance.CreateObs(this.transform, ObstacleType.yellowBall, 0, 0, 0, 0);
        obs._prop = _propType.My;
        obs.transform.parent = null;

        obs.transform.localPosition = new Vector3(obs.transform.localPosition.x, obs.transform.localPosition.y - 0.8f, obs.transform.localPosition.z - 2f);

        // Adds the egg to UserData obsList alongside the other spawned props.
        UserData._instance.obsList.Add(obs);

    }

    /// <summary>
    /// Two seconds after mud is aimed at an AI, shows the missed-attack notice when that AI's
    /// AICamera object is inactive, and hides the notice when it is active.
    /// </summary>
    IEnumerator JudgeNiba(AIPlayer AI)
    {
        yield return new WaitForSeconds(2);

        if (AI.AICamera.activeInHierarchy)
        {
            RunDlg._instance.Missattack.SetActive(false);
        }
        else
        {
            RunDlg._instance.Missattack.SetActive(true);
        }
    }

    /// <summary>
    /// Spends the held prop. The two AI racers, AIPlayers[0] and [1], are ranked against the player
    /// by local z, so the list needs at least two entries. Equal z values never satisfy the strict
    /// comparisons below and fall to each chain's last branch.
    /// </summary>
    public void UseProp()
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }

        if (Player._instance.des)
        {
            return;
        }

        var a = UIControl._instance.AIPlayers[0];
        var b = UIControl._instance.AIPlayers[1];

        var mz = Player._instance.transform.localPosition.z;
        var az = a.transform.localPosition.z;
        var bz = b.transform.localPosition.z;

        switch (_prop)
        {
            // Holding no prop does nothing except reach the PropObj hide at the end.
            case PropType.NO:
                break;
            case PropType.Niba:

                // Mud, bubble and slingshot refuse while the ball is airborne, sliding or in a
                // special state. That early return keeps the prop held and its icon shown.
                if (Player._instance.des || jump || down || Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 || Player._instance.isDown0 || isTiaobanJump || isTiaobanDown || Player._instance.isUse || slideLeft || slideRight || isEndPos)
                {
                    return;
                }

                AudioManager.Instance.PlayAudioEffect("xiadan");
                Obstem obsNiba = ObstacleControl._instance.CreateObs(this.transform, ObstacleType.niba, 0, 0, 0, 0);
                obsNiba._prop = _propType.My;
                obsNiba.transform.parent = null;

                Vector3 vv3 = new Vector3(0, 0, 0);

                // Aims at the AI whose z comes next below the player's: a, when a is below the
                // player and b is either lower still or above the player. For example, mz 50, az
                // 40, bz 30 picks a, and mz 50, az 30, bz 40 picks b.
                if ((mz > az && az > bz) || (bz > mz && mz > az))
                {
                    // The mud snaps to the target's lane: a negative x gives -4, exactly 0 gives
                    // 0, and a positive x gives 4. It is placed 5 units above the target's z.
                    if(a.AIplayer._slideControlObj.transform.localPosition.x < 0)
                    {
                        vv3 = new Vector3(-4, obsNiba.transform.localPosition.y - 0.8f, a.transform.localPosition.z + 5);
                    }
                    else if(a.AIplayer._slideControlObj.transform.localPosition.x == 0)
                    {
                        vv3 = new Vector3(0, obsNiba.transform.localPosition.y - 0.8f, a.transform.localPosition.z + 5);
                    }
                    else
                    {
                        vv3 = new Vector3(4, obsNiba.transform.localPosition.y - 0.8f, a.transform.localPosition.z + 5);
                    }
                    
                    // Starts the two-second check that decides whether to show the missed-attack
                    // notice for this target.
                    StartCoroutine(JudgeNiba(a));
                }
                else if((mz > bz && bz > az) || (az > mz && mz > bz))
                {
                    if (b.AIplayer._slideControlObj.transform.localPosition.x < 0)
                    {
                        vv3 = new Vector3(-4, obsNiba.transform.localPosition.y - 0.8f, b.transform.localPosition.z + 5);
                    }
                    else if (b.AIplayer._slideControlObj.transform.localPosition.x == 0)
                    {
                        vv3 = new Vector3(0, obsNiba.transform.localPosition.y - 0.8f, b.transform.localPosition.z + 5);
                    }
                    else
                    {
                        vv3 = new Vector3(4, obsNiba.transform.localPosition.y - 0.8f, b.transform.localPosition.z + 5);
                    }
                    StartCoroutine(JudgeNiba(b));
                }
                else
                {
                    // No AI has a lower z than the player (or the values tie), so a notice is
                    // shown and the mud falls 0.8 down and 2 back from the player.
                    RunDlg._instance.NopersonAfter.SetActive(true);
                    vv3 = new Vector3(obsNiba.transform.localPosition.x, obsNiba.transform.localPosition.y - 0.8f, obsNiba.transform.localPosition.z - 2f);
                }
                obsNiba.transform.localPosition = vv3;


                UserData._instance.obsList.Add(obsNiba);

                _prop = PropType.NO; //道具使用完后变为没有道具

                break;
            // Marks the AI with the highest z among those above the player. When the player's z is
            // the highest, nobody is marked and a notice is shown. For example, mz 10, az 30, bz
            // 20 marks a, and mz 25, az 10, bz 40 marks b.
            case PropType.Moshui:
                AudioManager.Instance.PlayAudioEffect("xiadan");

                if(mz > az && az > bz)
                {
                    RunDlg._instance.NopersonBefore.SetActive(true);
                }
                else if(mz > bz && bz > az)
                {
                    RunDlg._instance.NopersonBefore.SetActive(true);
                }
                else if(az > mz && mz > bz)
                {
                    a.isGetMoshui = true;
                }
                else if(az > bz && bz > mz)
                {
                    a.isGetMoshui = true;
                }
                else if(bz > mz && mz > az)
                {
                    b.isGetMoshui = true;
                }
                else
                {
                    b.isGetMoshui = true;
                }
                

                RunDlg._instance.useMoshui.gameObject.SetActive(true);
                RunDlg._instance.useMoshui.Play("useMoshuiProp");

                // AnimListener runs the callback when the named clip finishes, which hides the
                // prop-use banner again.
                StartCoroutine(UserData._instance.AnimListener(RunDlg._instance.useMoshui, "useMoshuiProp", () =>
                {
                    RunDlg._instance.useMoshui.gameObject.SetActive(false);
                }));

                _prop = PropType.NO; //道具使用完后变为没有道具

                break;
            // Chooses a target the same way as Moshui. The bubble is placed at world x 0, y 0 and
            // 20 above the target's world z; if the player's z is the highest, it goes 220 above
            // the player instead, so a leader at z 100 gets a bubble at z 320.
            case PropType.Qipao:
                if (Player._instance.des || jump || down || Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 || Player._instance.isDown0 || isTiaobanJump || isTiaobanDown || Player._instance.isUse || slideLeft || slideRight || isEndPos)
                {
                    return;
                }

                AudioManager.Instance.PlayAudioEffect("xiadan");
                Obstem obsQipao = ObstacleControl._instance.CreateObs(this.transform, ObstacleType.qipao, 0, 0, 0, 0);
                obsQipao._prop = _propType.My;
                obsQipao.transform.parent = null;

                if (mz > az && az > bz)
                {
                    RunDlg._instance.NopersonBefore.SetActive(true);
                    obsQipao.transform.position = new Vector3(0, 0, this.transform.position.z + 220);
                }
                else if (mz > bz && bz > az)
                {
                    RunDlg._instance.NopersonBefore.SetActive(true);
                    obsQipao.transform.position = new Vector3(0, 0, this.transform.position.z + 220);
                }
                else if (az > mz && mz > bz)
                {
                    obsQipao.transform.position = new Vector3(0, 0, a.transform.position.z + 20);
                }
                else if (az > bz && bz > mz)
                {
                    obsQipao.transform.position = new Vector3(0, 0, a.transform.position.z + 20);
                }
                else if (bz > mz && mz > az)
                {
                    obsQipao.transform.position = new Vector3(0, 0, b.transform.position.z + 20);
                }
                else
                {
                    obsQipao.transform.position = new Vector3(0, 0, b.transform.position.z + 20);
                }


                UserData._instance.obsList.Add(obsQipao);

                RunDlg._instance.useQipao.gameObject.SetActive(true);
                RunDlg._instance.useQipao.Play("useQipaoProp");

                StartCoroutine(UserData._instance.AnimListener(RunDlg._instance.useQipao, "useQipaoProp", () =>
                {
                    RunDlg._instance.useQipao.gameObject.SetActive(false);
                }));

                _prop = PropType.NO; //道具使用完后变为没有道具

                break;
            // Sets Player _timer. The collision handlers in this class treat a value of 5 or less
            // as a shield that absorbs one hit and then set it to 6. For reallyBallID 7 or 3, when
            // _timer is already below 0 it becomes -1000 instead of 0.
            case PropType.Huzhao:

                if (UserData._instance.reallyBallID == 7 || UserData._instance.reallyBallID == 3)
                {
                    if (Player._instance._timer < 0)
                    {
                        Player._instance._timer = -1000f;

                        AudioManager.Instance.PlayAudioEffect("xiadan");

                        _prop = PropType.NO; //道具使用完后变为没有道具

                        break;
                    }
                }

                Player._instance._timer = 0;//获取護罩後計時重置
                AudioManager.Instance.PlayAudioEffect("xiadan");

                _prop = PropType.NO; //道具使用完后变为没有道具

                break;
            case PropType.Dangong:

                if (Player._instance.des || jump || down || Player._instance.isDaJumpDown || Player._instance.isDaJumpUp || Player._instance.isDown1 || Player._instance.isDown0 || isTiaobanJump || isTiaobanDown || Player._instance.isUse || slideLeft || slideRight || isEndPos)
                {
                    return;
                }

                AudioManager.Instance.PlayAudioEffect("xiadan");
                // The slingshot is placed 0.8 below and 4 back from the ball along world z, after
                // detaching it so that localPosition is in world space.
                Obstem obsDangong = ObstacleControl._instance.CreateObs(this.transform, ObstacleType.dangong, 0, 0, 0, 0);
                obsDangong._prop = _propType.My;
                obsDangong.transform.parent = null;

                obsDangong.transform.localPosition = new Vector3(obsDangong.transform.localPosition.x, obsDangong.transform.localPosition.y - 0.8f, obsDangong.transform.localPosition.z - 4f);


                UserData._instance.obsList.Add(obsDangong);

                _prop = PropType.NO; //道具使用完后变为没有道具

                break;
        }

        // Reached after every case that completes, including PropType.NO, but not after the early
        // returns above.
        RunDlg._instance.PropObj.SetActive(false);
    }

    /// <summary>
    /// Exit events matter only during a run, and the jiguangdeng exit resets the audio flag set on
    /// entry.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }

        if (other.gameObject.layer == Layer.jiguangdeng)
        {
            Player._instance.isPlayAudio = false;
        }

        // Leaving an obstacle while the shield value is 5 or less uses up the shield by setting
        // _timer to 6. The obstacle branch in OnTriggerEnter only plays the sound, so the shield
        // is actually spent here.
        if (other.gameObject.layer == Layer.obstacle && Player._instance._timer <= 5)
        {
            AudioManager.Instance.PlayAudioEffect("huzhaoxiaoshi");
            Player._instance._timer = 6;
        }

        if (other.gameObject.layer == Layer.jiasudai)
        {

        }
    }

    /// <summary>
    /// Runs on every physics step while the ball overlaps a trigger, so the handling below repeats
    /// for as long as the contact lasts.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }

        // Same hit reaction as the "playAnima" branch in OnTriggerEnter: the target's collider is
        // hidden while "attack1" plays, and restore is called when the clip ends.
        if (other.gameObject.layer == Layer.prop && other.gameObject.tag == "playAnima")
        {
            Debug.LogError("播放未击中动画1...");
            AudioManager.Instance.PlayAudioEffect("quanji");

            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack1");

            StartCoroutine(UserData._instance.AnimListener(anima, "attack1", () =>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
                Debug.LogError("释放弹弓...");
            }));
        }
        if (other.gameObject.layer == Layer.prop && other.gameObject.tag == "dangong")
        {
            Debug.LogError("播放击中动画2...");
            AudioManager.Instance.PlayAudioEffect("quanji");
            
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack2");

            StartCoroutine(UserData._instance.AnimListener(anima, "attack2", () =>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
                Debug.LogError("释放弹弓...");
            }));

            // A shield of 5 or less absorbs the slingshot: it is spent and the knock-back below is
            // skipped.
            if (Player._instance._timer <= 5)
            {
                AudioManager.Instance.PlayAudioEffect("huzhaoxiaoshi");
                Player._instance._timer = 6;

                return;
            }

            Debug.LogError("触发弹弓后退...");
            // Starts the knock-back through Player isDangong and clears every speed-up and
            // slow-down flag.
            Player._instance.isDangong = true;
            Player._instance.isClickOnce = false;
            Player._instance.isSpeedUp = false;
            Player._instance.isSpeedDown = false;
            Player._instance.isSpeedDownOver = false;
        }
        // Re-applies the boost and resets _timer2 on every step spent on the belt, keeping the
        // boost active for the whole contact. The boost sound plays only in OnTriggerEnter.
        if (other.gameObject.layer == Layer.jiasudai)
        {
            Player._instance.isClickOnce = true;
            Player._instance.isJiasudaiSpeedUp = true;
            Player._instance.isSpeedDown = false;
            Player._instance.isSpeedDownOver = false;
            Player._instance._timer2 = 0f;

        }
    }

    /// <summary>
    /// Each check is a separate if, so one collider can match several branches. Only the shield and
    /// matching-egg branches return early. Entry is ignored outside a run or after death.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }

        if (Player._instance.des)
        {
            return;
        }

        // In WarMode these markers adjust Player bigTimer while Feidie mode is on. Entering a
        // springboard section sets it to 0 if it was below 4 and to 5 otherwise; leaving the
        // section or reaching endPos sets it to 5.
        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            if (other.gameObject.layer == Layer.prop && other.tag == "inTiaoban")
            {
                isInTiaoban = true;
                if (Player._instance.isUse && Player._instance.bigTimer < 4)
                {
                    Player._instance.bigTimer = 0;
                }
                else if (Player._instance.isUse && Player._instance.bigTimer >= 4)
                {
                    Player._instance.bigTimer = 5;
                }
            }

            if (other.gameObject.layer == Layer.prop && other.tag == "outTiaoban")
            {
                if (Player._instance.isUse && isInTiaoban)
                {
                    Player._instance.bigTimer = 5;
                }
                isInTiaoban = false;
            }

            if (other.gameObject.layer == Layer.prop && other.tag == "endPos")
            {
                isInEndpos = true;
                if (Player._instance.isUse)
                {
                    Player._instance.bigTimer = 5;
                }
            }
        }

        // A bubble sets isGetQipao, which makes SlideInputUpdate ignore all input, and returns the
        // bubble's parent object through restore.
        if (other.gameObject.layer == Layer.prop && other.tag == "qipao")
        {
            AudioManager.Instance.PlayAudioEffect("qipao_baozhu");
            _qipao.SetActive(true);
            Player._instance.isGetQipao = true;
            other.transform.parent.GetComponent<Obstem>().restore();
        }

        // Adds one battery up to the ball's cap; for example, a ball with ID 8 already at 12 stays
        // at 12, and any other ball at 14 goes to 15.
        if (other.gameObject.layer == Layer.prop && other.tag == "dianchi")
        {
            if (UserData._instance.reallyBallID == 8 || UserData._instance.reallyBallID == 4)
            {
                if (dianchiNum >= 12)
                {
                    dianchiNum = 12;
                }
                else
                {
                    dianchiNum += 1;
                }
            }
            else
            {
                if (dianchiNum >= 15)
                {
                    dianchiNum = 15;
                }
                else
                {
                    dianchiNum += 1;
                }
            }

            AudioManager.Instance.PlayAudioEffect("dianchi");
            EffectControl._instance.CreateOne(this.transform, 2);
            other.gameObject.GetComponent<Obstem>().restore();

            RunDlg._instance.CheckDianchiNum();
        }

        if (other.gameObject.layer == Layer.prop && other.tag == "off")
        {
            isOff = true;
        }
        
        if (other.gameObject.layer == Layer.prop && other.tag == "open")
        {
            isOff = false;
        }

        // A praise zone is recorded only in checkpoint mode and only while the praise image is
        // hidden, so a zone entered during the animation is ignored.
        if (other.gameObject.layer == Layer.prop && other.tag == "praise" && UIControl._instance.gameMode == GameMode.Checkpoint && CheckpointRunDlg._instance.praise.gameObject.activeInHierarchy == false)
        {
            isInPraise = true;
            obsV = other.transform.parent.position;
        }

        // Tutorial triggers only act on level 0. Each one pauses the game with timeScale 0, shows
        // its panel and sets the flag that SlideInputUpdate uses to restrict input.
        if (GameData._instance.GetInt("currentPointID", 0) == 0)
        {
            if (other.gameObject.layer == Layer.prop && other.tag == "passTeach")
            {
                isPassInTeach = true;
                Debug.Log("通过教学、、、");
            }

            if (other.gameObject.layer == Layer.prop && other.tag == "leftTeach")
            {
                isLeftTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.LeftTeach.SetActive(true);
                Player._instance.player.isOff = false;
            }

            if(other.gameObject.layer == Layer.prop && other.tag == "rightTeach")
            {
                isRightTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.RightTeach.SetActive(true);
                Player._instance.player.isOff = false;
            }

            if(other.gameObject.layer == Layer.prop && other.tag == "pushTeach")
            {
                isPushTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.PushTeach.SetActive(true);
                Player._instance.player.isOff = false;
            }

            if(other.gameObject.layer == Layer.prop && other.tag == "trrigerTeach")
            {
                isTrrigerTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.TrrigerTeach.SetActive(true);
                Player._instance.player.isPassInTeach = true;
                Player._instance.player.isOff = false;
            }

            if (other.gameObject.layer == Layer.prop && other.tag == "jiasudaiTeach")
            {
                isJiasudaiTeach = true;
                Time.timeScale = 0;
                CheckpointRunDlg._instance.JiasudaiTeach.SetActive(true);
                Player._instance.player.isPassInTeach = true;
                Player._instance.player.isOff = false;
            }
        }

        // Mud shows the cover on the ball, switches Player to slow-down and resets _timer1, then
        // returns the mud object through restore.
        if (other.gameObject.layer == Layer.niba)
        {
            Niba_qiu.SetActive(true);
            Player._instance.isSpeedDown = true;
            Player._instance.isClickOnce = false;
            Player._instance.isSpeedUp = false;
            Player._instance._timer1 = 0;
            other.transform.parent.GetComponent<Obstem>().restore();
        }

        // Same boost as the stay handler, plus the sound, which plays once per entry.
        if (other.gameObject.layer == Layer.jiasudai)
        {
            Player._instance.isClickOnce = true;
            Player._instance.isJiasudaiSpeedUp = true;
            Player._instance.isSpeedDown = false;
            Player._instance.isSpeedDownOver = false;
            Player._instance._timer2 = 0f;
            AudioManager.Instance.PlayAudioEffect("jiasu");

        }

        // Both attack branches hide the obstacle's collider while the clip plays and call restore
        // when it ends. Only the slingshot also knocks the player back, unless the shield absorbs
        // it.
        if (other.gameObject.layer == Layer.prop && other.gameObject.tag == "playAnima")
        {
            AudioManager.Instance.PlayAudioEffect("quanji");
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack1");

            StartCoroutine(UserData._instance.AnimListener(anima, "attack1", () =>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
            }));
        }
        if (other.gameObject.layer == Layer.prop && other.gameObject.tag == "dangong")
        {
            AudioManager.Instance.PlayAudioEffect("quanji");
            Animation anima = other.transform.parent.GetComponent<Animation>();
            anima.transform.parent.GetComponent<Obstem>().HideCollider();
            anima.Play("attack2");

            StartCoroutine(UserData._instance.AnimListener(anima, "attack2", () =>
            {
                anima.transform.parent.GetComponent<Obstem>().restore();
            }));

            if (Player._instance._timer <= 5)
            {
                AudioManager.Instance.PlayAudioEffect("huzhaoxiaoshi");
                Player._instance._timer = 6;

                return;
            }

            Player._instance.isDangong = true;
            Player._instance.isClickOnce = false;
            Player._instance.isSpeedUp = false;
            Player._instance.isSpeedDown = false;
            Player._instance.isSpeedDownOver = false;
        }

        // roll is an integer from 0 to 99. 0 to 20 (21 values) gives Qipao, 21 to 40 gives Moshui,
        // 41 to 60 gives Niba, 61 to 80 gives Huzhao, and 81 to 99 (19 values) gives Dangong. The
        // prop's icon is looked up in propSprites by the enum value.
        if (other.gameObject.layer == Layer.prop && other.gameObject.tag == "prop")
        {
            roll = Random.Range(0, 100);

            if (roll <= 20)
            {
                _prop = PropType.Qipao;
                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
            else if (roll <= 40)
            {
                _prop = PropType.Moshui;
                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
            else if (roll <= 60)
            {
                _prop = PropType.Niba;
                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
            else if (roll <= 80)
            {
                _prop = PropType.Huzhao;
                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
            else
            {
                _prop = PropType.Dangong;
                RunDlg._instance.PropObj.SetActive(true);
                RunDlg._instance.propImage.sprite = RunDlg._instance.propSprites[(int)_prop];
            }
        }

        // The final sprint sets speed to three times startSpeed (for example, 8 becomes 24) and
        // sets isEndPos, which blocks further slides and Feidie.
        if (other.gameObject.layer == Layer.endJump) //终点冲刺阶段
        {
            isEndPos = true; //开始冲刺
            Player._instance.moveSpeed = Player._instance.startSpeed * 3;
            AudioManager.Instance.PlayAudioEffect("jiasu");

            jiasuEffect.SetActive(true);
            tailObj.SetActive(false);
            xianEffect.SetActive(true);
        }

        // Both autojump blocks run for the same collider. The first puts the ball back at height 0
        // and starts the springboard rise; the second spawns the effect and plays the board's
        // animation.
        if (other.gameObject.layer == Layer.autojump) //在跳板上弹跳
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            Debug.Log("触发...");
            isTiaobanDown = false;
            isTiaobanJump = true;
            tiaodianTransf = other.gameObject.transform;

            Player._instance.tTimer = 0.10f;
        }

        if (other.gameObject.layer == Layer.autojump)
        {
            isTiaobanDown = false;
            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            EffectControl._instance.CreateOne(other.gameObject.transform, 0);
            tiaodianTransf = other.gameObject.transform;

            other.gameObject.GetComponent<Animator>().SetTrigger("tiaoban");
        }

        if (other.gameObject.layer == Layer.diamond)
        {
            AudioManager.Instance.PlayAudioEffect("zuanshi");
            other.gameObject.GetComponent<Animator>().SetTrigger("move");
        }

        // In checkpoint mode coins go to Player's per-run GetCoinNum, otherwise to the saved
        // UserData CoinNum. Balls with ID 10 or 6 get double. The saved total is written in both
        // modes.
        if (other.gameObject.layer == Layer.coin)
        {
            if (UIControl._instance.gameMode == GameMode.Checkpoint)
            {
                if (UserData._instance.reallyBallID == 10 || UserData._instance.reallyBallID == 6)
                {
                    Player._instance.GetCoinNum += 2;
                }
                else
                {
                    Player._instance.GetCoinNum += 1;
                }
            }
            else
            {
                if (UserData._instance.reallyBallID == 10 || UserData._instance.reallyBallID == 6)
                {
                    UserData._instance.CoinNum += 2;
                }
                else
                {
                    UserData._instance.CoinNum += 1;
                }
            }
            GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
            AudioManager.Instance.PlayAudioEffect("coin");
            EffectControl._instance.CreateOne(this.transform, 1);
            other.gameObject.GetComponent<Obstem>().restore();
        }

        // The same branch exists for all three coloured balls. Player ballType is compared with
        // the collider's layer number, so a ball on the player's own colour layer is collected as
        // an egg (up to 3), while any other colour is a hazard.
        if (other.gameObject.layer == Layer.yellowBall)
        {
            if (other.gameObject.layer == Player._instance.ballType)
            {
                EggNum += 1;

                RunDlg._instance.maskImage.SetActive(false);

                if (EggNum > 3)
                {
                    EggNum = 3;
                }

                RunDlg._instance.EggsNum.sprite = RunDlg._instance.NumSprites[EggNum];

                AudioManager.Instance.PlayAudioEffect("coin");
                EffectControl._instance.CreateOne(this.transform, 1);
                other.gameObject.GetComponent<Obstem>().restore();

                return;
            }

            // A shield value of 5 or less absorbs the hazard: it is spent and the ball survives.
            if(Player._instance._timer <= 5) 
            {
                AudioManager.Instance.PlayAudioEffect("huzhaoxiaoshi");
                Player._instance._timer = 6;
                return;
            }

            // Death: marks the player dead, shows the explosion, hides the ball, Feidie and shield
            // visuals, shakes the camera and starts PlayBoom for the respawn or relive step.
            AudioManager.Instance.PlayAudioEffect("death");
            SDKTool._instan.Vibrations(100, true);
            Player._instance.des = true;
            RunDlg._instance.toEndDistance.gameObject.SetActive(true);

            tailObj.SetActive(false);
            jiasuEffect.SetActive(false);
            ballBoom.SetActive(true);

            StartCoroutine(PlayBoom());
            _rotateControlBall.gameObject.SetActive(false);
            Player._instance.FeidieJiasu_Xian.SetActive(false);
            Feidie.gameObject.SetActive(false);
            Player._instance.zhaozi.SetActive(false);

            CameraMove._instance.Init();
            CameraMove._instance.SetShake();
            other.gameObject.GetComponent<Obstem>().restore();
        }

        if (other.gameObject.layer == Layer.redBall)
        {
            if (other.gameObject.layer == Player._instance.ballType)
            {
                EggNum += 1;

                RunDlg._instance.maskImage.SetActive(false);

                if (EggNum > 3)
                {
                    EggNum = 3;
                }

                RunDlg._instance.EggsNum.sprite = RunDlg._instance.NumSprites[EggNum];

                AudioManager.Instance.PlayAudioEffect("coin");
                EffectControl._instance.CreateOne(this.transform, 1);
                other.gameObject.GetComponent<Obstem>().restore();

                return;
            }

            if (Player._instance._timer <= 5)
            {
                AudioManager.Instance.PlayAudioEffect("huzhaoxiaoshi");
                Player._instance._timer = 6;
                return;
            }

            AudioManager.Instance.PlayAudioEffect("death");
            SDKTool._instan.Vibrations(100, true);
            Player._instance.des = true;
            RunDlg._instance.toEndDistance.gameObject.SetActive(true);

            tailObj.SetActive(false);
            jiasuEffect.SetActive(false);
            ballBoom.SetActive(true);

            StartCoroutine(PlayBoom());
            _rotateControlBall.gameObject.SetActive(false);
            Player._instance.FeidieJiasu_Xian.SetActive(false);
            Feidie.gameObject.SetActive(false);
            Player._instance.zhaozi.SetActive(false);

            CameraMove._instance.Init();
            CameraMove._instance.SetShake();
            other.gameObject.GetComponent<Obstem>().restore();
        }

        if (other.gameObject.layer == Layer.greenBall)
        {
            if (other.gameObject.layer == Player._instance.ballType)
            {
                EggNum += 1;

                RunDlg._instance.maskImage.SetActive(false);

                if (EggNum > 3)
                {
                    EggNum = 3;
                }

                RunDlg._instance.EggsNum.sprite = RunDlg._instance.NumSprites[EggNum];

                AudioManager.Instance.PlayAudioEffect("coin");
                EffectControl._instance.CreateOne(this.transform, 1);
                other.gameObject.GetComponent<Obstem>().restore();

                return;
            }

            if (Player._instance._timer <= 5)
            {
                AudioManager.Instance.PlayAudioEffect("huzhaoxiaoshi");
                Player._instance._timer = 6;
                return;
            }

            AudioManager.Instance.PlayAudioEffect("death");
            SDKTool._instan.Vibrations(100, true);
            Player._instance.des = true;
            RunDlg._instance.toEndDistance.gameObject.SetActive(true);

            tailObj.SetActive(false);
            jiasuEffect.SetActive(false);
            ballBoom.SetActive(true);

            StartCoroutine(PlayBoom());
            _rotateControlBall.gameObject.SetActive(false);
            Player._instance.FeidieJiasu_Xian.SetActive(false);
            Feidie.gameObject.SetActive(false);
            Player._instance.zhaozi.SetActive(false);

            CameraMove._instance.Init();
            CameraMove._instance.SetShake();
            other.gameObject.GetComponent<Obstem>().restore();
        }

        // Crossing the finish marks the player done and dead, which stops Update's movement and
        // further triggers, and plays the celebration effects.
        if (other.gameObject.layer == Layer.end)
        {
            isFnish = true;
            jiasuEffect.SetActive(false);
            Player._instance.isMyEnd = true;
            Player._instance.des = true;
            Player._instance.zhaozi.SetActive(false);
            Player._instance.caidaiEffect.SetActive(true);
            Player._instance.caidaiEffect1.SetActive(true);

            AudioManager.Instance.PlayAudioEffect("caidai");

            var pointID = GameData._instance.GetInt("currentPointID", 0);
            if (UIControl._instance.gameMode == GameMode.Checkpoint)
            {
                if (pointID == 0)
                {
                    CheckpointRunDlg._instance.passTeachUI.SetActive(true);
                }
                else
                {
                    CheckpointRunDlg._instance.passTeachUI.SetActive(false);
                }
            }

            other.gameObject.GetComponent<Animator>().SetTrigger("isBack");

            Animation anima = this.GetComponent<Animation>();
            anima.Play("FlattenBall");
            End.SetActive(true);

            // Checkpoint runs go straight to the delayed result. WarMode waits for the FlattenBall
            // clip and then ranks the player by speed.
            if (UIControl._instance.gameMode == GameMode.Checkpoint)
            {
                StartCoroutine(LoadEndinpoint());
            }
            else
            {
                StartCoroutine(UserData._instance.AnimListener(anima, "FlattenBall", () =>
                {

                    End.SetActive(true);

                    var a = UIControl._instance.AIPlayers[0];
                    var b = UIControl._instance.AIPlayers[1];

                    // The player is ranked by comparing MySpeed with each AISpeed: sprite 0 when
                    // the player is at least as fast as both, 1 when between them, 2 when slowest.
                    // For example, MySpeed 10, a 12, b 8 gives sprite 1.
                    if (Player._instance.MySpeed >= a.AISpeed && a.AISpeed >= b.AISpeed)
                    {

                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[0];
                    }
                    else if (Player._instance.MySpeed >= b.AISpeed && b.AISpeed >= a.AISpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[0];
                    }
                    else if (a.AISpeed >= b.AISpeed && b.AISpeed >= Player._instance.MySpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[2];
                    }
                    else if (a.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= b.AISpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[1];
                    }
                    else if (b.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= a.AISpeed)
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[1];
                    }
                    else
                    {
                        RunDlg._instance.rankImage.sprite = RunDlg._instance.rankSprites[2];
                    }

                    RunDlg._instance.useTime.SetActive(true);

                    // isEnd makes sure only the first finisher starts the countdown.
                    if (UIControl._instance.isEnd == false)
                    {
                        UIControl._instance.isEnd = true;

                        StartCoroutine(LoadEnd());
                    }
                    anima.Stop("FlattenBall");
                }));
            }
        }

        // A shield of 5 or less only plays the sound here; OnTriggerExit spends the shield when
        // the ball leaves the obstacle.
        if (other.gameObject.layer == Layer.obstacle)
        {
            if (Player._instance._timer <= 5)
            {
                AudioManager.Instance.PlayAudioEffect("huzhaoxiaoshi");

                return;
            }

            AudioManager.Instance.PlayAudioEffect("death");
            SDKTool._instan.Vibrations(100, true);
            Debug.LogError("死亡...");
            Player._instance.des = true;

            if (UIControl._instance.gameMode == GameMode.WarMode)
            {
                RunDlg._instance.toEndDistance.gameObject.SetActive(true); //正规赛下显示目标终点距离
            }
            else
            {
                CheckpointRunDlg._instance.timeGo.speed = 0; //关卡赛下计时器停止计时
            }

            tailObj.SetActive(false);
            jiasuEffect.SetActive(false);
            ballBoom.SetActive(true);

            

            _rotateControlBall.gameObject.SetActive(false);
            Player._instance.FeidieJiasu_Xian.SetActive(false);
            Feidie.gameObject.SetActive(false);
            Player._instance.zhaozi.SetActive(false);
            CameraMove._instance.Init();
            CameraMove._instance.SetShake();

            StartCoroutine(PlayBoom());
        }

        if (other.gameObject.layer == Layer.alivedown)
        {
            aliveDown = true;
        }

        if (other.gameObject.layer == Layer.deathdown)
        {
            deathDown = true;
        }

        if (other.gameObject.layer == Layer.jiguangdeng)
        {
            Player._instance.isPlayAudio = true;

            other.gameObject.GetComponent<Animator>().SetTrigger("jiguang");
        }

        // Both big-jump triggers pick a random material colour, show the speed lines and set the
        // matching Player flag.
        if (other.gameObject.layer == Layer.dajumpUp)
        {
            MaterialControl._instance.RandomColor();
            Player._instance.isDaJumpUp = true;
            xianEffect.SetActive(true);
        }

        if (other.gameObject.layer == Layer.dajumpDown)
        {
            MaterialControl._instance.RandomColor();
            Player._instance.isDaJumpDown = true;
            xianEffect.SetActive(true);
        }

        // Hitting the basketball only pays out above the start speed; at start speed or below it
        // plays the short animation and gives nothing.
        if (other.gameObject.layer == Layer.basketball)
        {
            Player._instance.isCollidBall = true;

            if(Player._instance.moveSpeed > Player._instance.startSpeed)
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("basketball");

                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    // WarMode adds the coins straight to the saved total: 20 for ball ID 10 or 6,
                    // 10 otherwise.
                    if (UserData._instance.reallyBallID == 10 || UserData._instance.reallyBallID == 6)
                    {
                        UserData._instance.CoinNum += 20;
                    }
                    else
                    {
                        UserData._instance.CoinNum += 10;
                    }
                }
                else
                {
                 
                    // Declared outside the loop, so all coin callbacks share this one flag. While
                    // a 0.4 s pulse of the counter icon is running, coins that arrive skip
                    // starting another pulse.
                    bool isScaleCoin = false;

                    Transform targetPos = pointCoinPos;

                    // In checkpoint mode the payout is a flock of flying coins, each adding 1 to
                    // GetCoinNum when it lands, so 20 for ball ID 10 or 6 and 10 otherwise.
                    int totalNum = 10;
                    if (UserData._instance.reallyBallID == 10 || UserData._instance.reallyBallID == 6)
                    {
                        totalNum = 20;
                    }
                    else
                    {
                        totalNum = 10;
                    }
                    for(int i=0; i < totalNum; i++)
                    {
                        Obstem coin0 = ObstacleControl._instance.CreateObs(other.transform, ObstacleType.coin, 0, 0, 0, 0);
                        coin0.transform.position = other.transform.position;
                        // The coin is moved onto the UI layer and parented to the canvas. Its
                        // world position is projected to viewport coordinates through MainCamera
                        // and back to world space through UICamera, so it appears where the ball
                        // hit on screen; z is then flattened in canvas space.
                        coin0.gameObject.layer = Layer.UI;
                        coin0.transform.GetChild(0).gameObject.layer = Layer.UI;
                        coin0.transform.parent = canvas;
                        coin0.transform.localScale = new Vector3(50, 50, 50);
                        var tempPos0 = MainCamera.WorldToViewportPoint(coin0.transform.position);
                        coin0.transform.position = UICamera.ViewportToWorldPoint(tempPos0);
                        coin0.transform.localPosition = new Vector3(coin0.transform.localPosition.x, coin0.transform.localPosition.y, 0);

                        // Each coin bends through a random midpoint offset by values from -1 to 1
                        // in steps of 0.5; for example, r 0 and r1 4 subtract (-1, 1), placing the
                        // midpoint 1 to the right of and 1 below the start.
                        int r = Random.Range(0, 5);
                        int r1 = Random.Range(0, 5);

                        List<float> l = new List<float>();
                        l.Add(-1);
                        l.Add(-0.5f);
                        l.Add(0);
                        l.Add(0.5f);
                        l.Add(1);

                        List<float> rr = l;


                        // Three-point CatmullRom path, taking 1 s, from the hit point through the
                        // offset midpoint to pointCoinPos.
                        Vector3[] path = new Vector3[]{
                            coin0.transform.position,
                            coin0.transform.position - new Vector3(rr[r], rr[r1],0),
                            targetPos.position,
                        };

                        Sequence mySequence = DOTween.Sequence();
                        mySequence.Append(coin0.transform.DOScale(1, 5));
                        mySequence.Append(coin0.transform.DOScale(1, 5));
                        coin0.transform.DORotate(new Vector3(0, 180, 0), 0.5f, RotateMode.Fast).SetLoops(-1);

                        // On landing the coin goes back to the coin layer, unparented and at scale
                        // 1, before restore. It then adds one coin and plays the sound.
                        coin0.transform.DOPath(path, 1, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(() =>
                        {
                            if (!isScaleCoin)
                            {
                                isScaleCoin = true;

                                Sequence mySequence0 = DOTween.Sequence();
                                mySequence0.Append(targetPos.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f));
                                mySequence0.Append(targetPos.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f));
                                mySequence0.AppendCallback(() =>
                                {
                                    isScaleCoin = false;
                                });
                            }

                            coin0.gameObject.layer = Layer.coin;
                            coin0.transform.GetChild(0).gameObject.layer = Layer.coin;
                            coin0.transform.parent = null;
                            mySequence.Kill();
                            coin0.transform.localScale = new Vector3(1, 1, 1);

                            coin0.restore();

                            AudioManager.Instance.PlayAudioEffect("coin");
                            Player._instance.GetCoinNum += 1;
                        }).SetEase(Ease.InOutSine);
                    }                 

                    // Saves UserData CoinNum, which this checkpoint branch does not change; the
                    // flying coins add to GetCoinNum instead.
                    GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                }
            }
            else
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("basketballShort");
            }
        }

        // Mirrors the basketball branch at half the payout: 5 coins, or 10 for ball ID 10 or 6.
        if (other.gameObject.layer == Layer.football)
        {
            Player._instance.isCollidBall = true;

            if (Player._instance.moveSpeed > Player._instance.startSpeed)
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("football");

                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    if (UserData._instance.reallyBallID == 10 || UserData._instance.reallyBallID == 6)
                    {
                        UserData._instance.CoinNum += 10;
                    }
                    else
                    {
                        UserData._instance.CoinNum += 5;
                    }
                    
                }
                else
                {
                    bool isScaleCoin = false;

                    Transform targetPos = pointCoinPos;

                    int totalNum = 5;
                    if (UserData._instance.reallyBallID == 10 || UserData._instance.reallyBallID == 6)
                    {
                        totalNum = 10;
                    }
                    else
                    {
                        totalNum = 5;
                    }
                    for (int i = 0; i < totalNum; i++)
                    {
                        Obstem coin0 = ObstacleControl._instance.CreateObs(other.transform, ObstacleType.coin, 0, 0, 0, 0);
                        coin0.transform.position = other.transform.position;
                        coin0.gameObject.layer = Layer.UI;
                        coin0.transform.GetChild(0).gameObject.layer = Layer.UI;
                        coin0.transform.parent = canvas;
                        coin0.transform.localScale = new Vector3(50, 50, 50);
                        var tempPos0 = MainCamera.WorldToViewportPoint(coin0.transform.position);
                        coin0.transform.position = UICamera.ViewportToWorldPoint(tempPos0);
                        coin0.transform.localPosition = new Vector3(coin0.transform.localPosition.x, coin0.transform.localPosition.y, 0);

                        int r = Random.Range(0, 5);
                        int r1 = Random.Range(0, 5);

                        List<float> l = new List<float>();
                        l.Add(-1);
                        l.Add(-0.5f);
                        l.Add(0);
                        l.Add(0.5f);
                        l.Add(1);

                        List<float> rr = l;


                        Vector3[] path = new Vector3[]{
                            coin0.transform.position,
                            coin0.transform.position - new Vector3(rr[r], rr[r1],0),
                            targetPos.position,
                        };

                        Sequence mySequence = DOTween.Sequence();
                        mySequence.Append(coin0.transform.DOScale(1, 5));
                        mySequence.Append(coin0.transform.DOScale(1, 5));
                        coin0.transform.DORotate(new Vector3(0, 180, 0), 0.5f, RotateMode.Fast).SetLoops(-1);

                        coin0.transform.DOPath(path, 1, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(() =>
                        {
                            if (!isScaleCoin)
                            {
                                isScaleCoin = true;

                                Sequence mySequence0 = DOTween.Sequence();
                                mySequence0.Append(targetPos.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f));
                                mySequence0.Append(targetPos.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f));
                                mySequence0.AppendCallback(() =>
                                {
                                    isScaleCoin = false;
                                });
                            }

                            coin0.gameObject.layer = Layer.coin;
                            coin0.transform.GetChild(0).gameObject.layer = Layer.coin;
                            coin0.transform.parent = null;
                            mySequence.Kill();
                            coin0.transform.localScale = new Vector3(1, 1, 1);

                            coin0.restore();

                            AudioManager.Instance.PlayAudioEffect("coin");
                            Player._instance.GetCoinNum += 1;
                        }).SetEase(Ease.InOutSine);
                    }

                    GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                }
            }
            else
            {
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("footballShort");
            }
        }
    }

    /// <summary>
    /// Runs 1.5 s after a death to hide the explosion. WarMode respawns at nearPos the same way as
    /// the deathDown path in Update. Checkpoint mode restarts the tutorial on level 0, or shows one
    /// relive and then the results.
    /// </summary>
    IEnumerator PlayBoom()
    {
        Debug.LogError("111复活...");
        yield return new WaitForSeconds(1.5f);
        Debug.LogError("复活...");
        ballBoom.SetActive(false);

        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            var nearpos = Player._instance.nearPos;
            Player._instance.transform.localPosition = new Vector3(0, nearpos.y + 0.85f, nearpos.z);
            _slideControlObj.localPosition = new Vector3(nearpos.x, 0, 0);
            transform.localPosition = Vector3.zero;

            _rotateControlBall.gameObject.SetActive(true);
            Player._instance.daojishi.SetActive(true);
        }
        else
        {
            if (GameData._instance.GetInt("currentPointID", 0) == 0)
            {
                CheckpointRunDlg._instance.isDeathInteach = true;

                CheckpointRunDlg._instance.AgainTeach();
            }
            else
            {
                Debug.LogError(reliveTimes);
                if (reliveTimes == 0)
                {
                    _rotateControlBall.gameObject.SetActive(true);
                    UIControl._instance.ShowDlg(DlgId.reliveDlg);

                    reliveTimes += 1;
                }
                else
                {
                    _rotateControlBall.gameObject.SetActive(true);
                    UIControl._instance.ShowDlg(DlgId.resultDlg);
                    Refresh();
                }
            }
            
        }   
    }

    /// <summary>
    /// After the finish in checkpoint mode, waits 1.5 s, clears the effects, opens the result
    /// dialog and fills it through Refresh.
    /// </summary>
    IEnumerator LoadEndinpoint()
    {
        yield return new WaitForSeconds(1.5f);
        End.SetActive(false);
        Player._instance.caidaiEffect1.SetActive(false);
        UIControl._instance.ShowDlg(DlgId.resultDlg);
        Refresh();
    }

    /// <summary>
    /// Fills the result dialog from saved data and the run's time, saves a new best time, and
    /// advances the level. A run that did not finish returns after the death text, before any of
    /// the saving.
    /// </summary>
    public void Refresh()
    {
        ResultDlg._instance.breakRecord.SetActive(false);

        var currentMaxPointID = GameData._instance.GetInt("MaxPointID", 0);
        var currentID = GameData._instance.GetInt("currentPointID", 0);

        if (currentID == 0)
        {
            ResultDlg._instance.currentPointText.text = "教学关";
        }
        else
        {
            ResultDlg._instance.currentPointText.text = "第" + currentID + "关";
        }
        // Best times are saved per level under "point_" plus the level id. A stored 0 means no
        // record yet, which hides the best-record badge.
        var bestTimeKey = "point_" + currentID.ToString();
        float bestData = GameData._instance.GetFloat(bestTimeKey, 0);

        ResultDlg._instance.currentPointTimes.text = bestData.ToString() + "`S";

        if (bestData == 0)
        {
            ResultDlg._instance.bestRecord.SetActive(false);
        }
        else
        {
            if(currentID > 0)
            {
                ResultDlg._instance.bestRecord.SetActive(true);
            }

        }

        if (!isFnish)
        {
            ResultDlg._instance.currentUseTimes.text = "本局游戏在" + Player._instance.myUseTimes.ToString() + "秒死亡";
            return;
        }
        else
        {
            ResultDlg._instance.currentUseTimes.text = "本局游戏通关时长为" + Player._instance.myUseTimes.ToString() + "秒";

            // A finish is a new best when it beats the saved time or no time is saved. On the
            // tutorial level the time is saved, but no badges, tip or upload follow.
            if(Player._instance.myUseTimes < bestData || bestData == 0)
            {
                GameData._instance.SetFloat(bestTimeKey, Player._instance.myUseTimes);

                Debug.LogError("打破第"+ currentID+"关历史记录..."+ GameData._instance.GetFloat(bestTimeKey, 0));

                ResultDlg._instance.currentPointTimes.text = Player._instance.myUseTimes.ToString() + "秒";
                if (currentID == 0)
                {
                    ResultDlg._instance.bestRecord.SetActive(false);
                    ResultDlg._instance.breakRecord.SetActive(false);
                }
                else
                {
                    ResultDlg._instance.bestRecord.SetActive(true);
                    ResultDlg._instance.breakRecord.SetActive(true);

                    UIControl._instance.ShowTips(TipsId.NewRewardTip);

                    Net._Instance.UploadTime();
                }
            }
        }

        Debug.LogError(currentID + "------------" + currentMaxPointID);
        // Advances the level. When playing the furthest level reached, both ids go up until 5,
        // where they stay at 5; for example, max 2 and current 2 become 3 and 3, and current 5
        // stays 5. Replaying an earlier level only moves current forward, so current 1 with max 3
        // becomes 2.
        if (currentID >= currentMaxPointID)
        {
            if(currentID < 5)
            {
                isOpenNext = true;
                currentMaxPointID += 1;
                currentID += 1;

                GameData._instance.SetInt("MaxPointID", currentMaxPointID);
                GameData._instance.SetInt("currentPointID", currentID);
            }
            else
            {
                GameData._instance.SetInt("MaxPointID", 5);
                GameData._instance.SetInt("currentPointID", 5);
            }

            
        }
        else
        {
            isOpenNext = true;
            currentID += 1;
            GameData._instance.SetInt("currentPointID", currentID);
        }
    }

    /// <summary>
    /// WarMode end countdown from 5 to 0, one scaled second per step. At 0 it clears UIControl
    /// isGame, which stops Update and the trigger handlers here, and half a second later plays the
    /// result animation and runs RunDlg Refresh when it ends.
    /// </summary>
    public IEnumerator LoadEnd()
    {
        RunDlg._instance.LastTime.gameObject.SetActive(true);
        RunDlg._instance.LastTime.text = "5";

        AudioManager.Instance.PlayAudioEffect("daojishi");

        yield return new WaitForSeconds(1);
        End.SetActive(false);

        RunDlg._instance.LastTime.text = "4";

        AudioManager.Instance.PlayAudioEffect("daojishi");

        yield return new WaitForSeconds(1);
        

        RunDlg._instance.LastTime.text = "3";

        AudioManager.Instance.PlayAudioEffect("daojishi");

        yield return new WaitForSeconds(1);

        RunDlg._instance.LastTime.text = "2";

        AudioManager.Instance.PlayAudioEffect("daojishi");

        yield return new WaitForSeconds(1);

        RunDlg._instance.LastTime.text = "1";

        AudioManager.Instance.PlayAudioEffect("daojishi");

        yield return new WaitForSeconds(1);

        RunDlg._instance.LastTime.text = "0";

        AudioManager.Instance.PlayAudioEffect("daojishi");
        UIControl._instance.isGame = false;
        yield return new WaitForSeconds(0.5f);

        RunDlg._instance.LastTime.gameObject.SetActive(false); //end结束

        RunDlg._instance.useTime.SetActive(false);
        Player._instance.caidaiEffect.SetActive(false);
        RunDlg._instance.resultUI.gameObject.SetActive(true);

        RunDlg._instance.resultUI.Play("resultUI");
        StartCoroutine(UserData._instance.AnimListener(RunDlg._instance.resultUI, "resultUI", () =>
        {
            RunDlg._instance.Refresh();
        }));
    }
    //以下是控制滑动速度
    void Left()
    {
        // Runs one step of a left slide. While isStop is false the holder moves left by the
        // shrinking slideSpeed. Reaching -4, or stopping within 0.5 of the centre lane, snaps it
        // to that lane, resets the speed and starts the three-frame stop phase.
        if (Player._instance.des)
        {
            return;
        }

        if (!isStop)
        {
            _slideControlObj.transform.Translate(Vector3.left * slideSpeed);

            slideSpeed -= slideStep;
        }
        else
        {
            // The stop phase counts Update calls and clears slideLeft on the third, which is when
            // SlideInputUpdate can start a new slide.
            sTimer++;
            if (sTimer >= 3)
            {
                sTimer = 0;
                isStop = false;
                slideLeft = false;
                return;
            }
        }

        // When the speed runs out away from any lane, the slide stops where it is; no snap happens
        // unless one of the lane checks below matches.
        if (slideSpeed <= 0)
        {
            slideSpeed = ShezhiSlideSpeed;
            isStop = true;
        }

        // Clamps to the left lane at exactly -4. If a praise zone was active, this is where its
        // sprite is chosen from praiseDis and its animation is played.
        if (_slideControlObj.transform.localPosition.x <= -4)
        {
            _slideControlObj.transform.localPosition = new Vector3(-4, 0, 0);

            slideSpeed = ShezhiSlideSpeed;
            isStop = true;

            if (isInPraise)
            {
                isInPraise = false;
                if (praiseDis <= 4)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[0];
                }
                else if (praiseDis <= 5)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[1];
                }
                else if (praiseDis <= 6)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[2];
                }
                else if (praiseDis <= 7)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[3];
                }

                CheckpointRunDlg._instance.praise.gameObject.SetActive(true);

                Animation anima = CheckpointRunDlg._instance.praise.GetComponent<Animation>();
                anima.Play("praiseAnima");

                StartCoroutine(UserData._instance.AnimListener(anima, "praiseAnima", () =>
                {
                    CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                }));

                praiseDis = 0;
                obsV = new Vector3(0, 0, 0);
            }
        }
        else if (_slideControlObj.transform.localPosition.x >= -0.5f)
        {
            // Any position from -0.5 to 0.5 snaps to the centre lane at 0 and ends the move there.
            if (_slideControlObj.transform.localPosition.x <= 0.5f)
            {
                _slideControlObj.transform.localPosition = new Vector3(0, 0, 0);

                slideSpeed = ShezhiSlideSpeed;
                isStop = true;

                if (isInPraise)
                {
                    isInPraise = false;
                    Debug.LogError("距离：" + praiseDis);
                    if (praiseDis <= 4)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[0];
                    }
                    else if (praiseDis <= 5)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[1];
                    }
                    else if (praiseDis <= 6)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[2];
                    }
                    else if (praiseDis <= 7)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[3];
                    }

                    CheckpointRunDlg._instance.praise.gameObject.SetActive(true);

                    Animation anima = CheckpointRunDlg._instance.praise.GetComponent<Animation>();
                    anima.Play("praiseAnima");

                    StartCoroutine(UserData._instance.AnimListener(anima, "praiseAnima", () =>
                    {
                        CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                    }));

                    praiseDis = 0;
                    obsV = new Vector3(0, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Mirror of Left for the right side: it moves with Vector3.right and clamps at +4. It uses the
    /// same centre window and the same praise handling, and clears slideRight after the three-frame
    /// stop phase.
    /// </summary>
    void Right()
    {
        if (Player._instance.des)
        {
            return;
        }

        if (!isStop)
        {
            _slideControlObj.transform.Translate(Vector3.right * slideSpeed);
            slideSpeed -= slideStep;
        }
        else
        {
            sTimer++;
            if (sTimer >= 3)
            {
                sTimer = 0;
                isStop = false;
                slideRight = false;
                return;
            }
        }

        if (slideSpeed <= 0)
        {
            slideSpeed = ShezhiSlideSpeed;
            isStop = true;
        }

        if (_slideControlObj.transform.localPosition.x >= 4)
        {
            _slideControlObj.transform.localPosition = new Vector3(4, 0, 0);

            slideSpeed = ShezhiSlideSpeed;
            isStop = true;

            if (isInPraise)
            {
                isInPraise = false;
                Debug.LogError("距离：" + praiseDis);
                if (praiseDis <= 4)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[0];
                }
                else if (praiseDis <= 5)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[1];
                }
                else if (praiseDis <= 6)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[2];
                }
                else if (praiseDis <= 7)
                {
                    CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[3];
                }

                CheckpointRunDlg._instance.praise.gameObject.SetActive(true);

                Animation anima = CheckpointRunDlg._instance.praise.GetComponent<Animation>();
                anima.Play("praiseAnima");

                StartCoroutine(UserData._instance.AnimListener(anima, "praiseAnima", () =>
                {
                    CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                }));

                praiseDis = 0;
                obsV = new Vector3(0, 0, 0);
            }
        }
        else if (_slideControlObj.transform.localPosition.x >= -0.5f)
        {
            if (_slideControlObj.transform.localPosition.x <= 0.5f)
            {
                _slideControlObj.transform.localPosition = new Vector3(0, 0, 0);

                slideSpeed = ShezhiSlideSpeed;
                isStop = true;

                if (isInPraise)
                {
                    isInPraise = false;
                    Debug.LogError("距离：" + praiseDis);
                    if (praiseDis <= 4)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[0];
                    }
                    else if (praiseDis <= 5)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[1];
                    }
                    else if (praiseDis <= 6)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[2];
                    }
                    else if (praiseDis <= 7)
                    {
                        CheckpointRunDlg._instance.praise.sprite = UserData._instance.praiseSprites[3];
                    }

                    CheckpointRunDlg._instance.praise.gameObject.SetActive(true);

                    Animation anima = CheckpointRunDlg._instance.praise.GetComponent<Animation>();
                    anima.Play("praiseAnima");

                    StartCoroutine(UserData._instance.AnimListener(anima, "praiseAnima", () =>
                    {
                        CheckpointRunDlg._instance.praise.gameObject.SetActive(false);
                    }));

                    praiseDis = 0;
                    obsV = new Vector3(0, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Springboard rise: the speed drops by tiaobanStep before each move. When it reaches 0 the
    /// ball switches to TiaobanDown, and the move on that frame is 0.
    /// </summary>
    void TiaobanJump()
    {
        if (Player._instance.des)
        {
            return;
        }

        tiaobanSpeed -= tiaobanStep;

        if (tiaobanSpeed <= 0)
        {
            tiaobanSpeed = 0;
            isTiaobanJump = false;
            isTiaobanDown = true;
        }
        transform.Translate(Vector3.up * tiaobanSpeed);
    }

    /// <summary>
    /// Springboard descent: the speed grows each frame until local y reaches 0. The ball then snaps
    /// back to startV3, and Player tTimer and the springboard speed are reset.
    /// </summary>
    void TiaobanDown()
    {
        if (Player._instance.des)
        {
            return;
        }

        tiaobanSpeed += tiaobanStep;
        transform.Translate(Vector3.down * tiaobanSpeed);

        if (this.transform.localPosition.y <= 0)
        {
            transform.localPosition = startV3;

            Player._instance.tTimer = 0;

            tiaobanSpeed = shezhiTiaobanSpeed;
            isTiaobanJump = false;
            isTiaobanDown = false;           
        }
    }
    /// <summary>
    /// Hop rise: slows by jumpStep each frame and hands over to Down when the speed reaches 0; with
    /// the defaults that is after about 14 moving frames.
    /// </summary>
    void Jump()
    {
        if (Player._instance.des)
        {
            return;
        }

        jumpSpeed -= jumpStep;

        if (jumpSpeed <= 0)
        {
            jumpSpeed = 0;
            jump = false;
            down = true;
        }
        transform.Translate(Vector3.up * jumpSpeed);
    }

    /// <summary>
    /// Hop descent: accelerates by jumpStep each frame. Landing is detected at a local y of 0.1 or
    /// below, which then snaps the ball to startV3 and restores jumpSpeed.
    /// </summary>
    void Down()
    {
        if (Player._instance.des)
        {
            return;
        }

        jumpSpeed += jumpStep;
        transform.Translate(Vector3.down * jumpSpeed);

        if (this.transform.localPosition.y <= 0.1f)
        {
            this.transform.localPosition = startV3;

            jumpSpeed = ShezhiJumpSpeed;
            jump = false;
            down = false;
        }
    }
}
