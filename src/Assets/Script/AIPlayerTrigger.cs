/*
 * Steers and animates one AI racing ball. Update does nothing until UIControl reports a game in
 * progress, or while the ball is flagged dead. Otherwise it spins the visible ball and plays out
 * any fall that was triggered. If there is no fall, it lets Slide pick a lane from the obstacles
 * in AIPlayer.TriggerList, then runs whichever per-frame slide, hop and springboard motions are
 * flagged. Trigger callbacks set those flags, count batteries and same-coloured eggs, hand out a
 * random held item, and kill or shield the ball. UseProp, UseFeidie and LayEggs are public entry
 * points that spend what was collected. Every movement step advances a fixed amount per frame, and
 * much of the state lives in public fields of the referenced AIPlayer.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Every GameObject and Transform reference below is used without null checks, so Start and Update
/// need them all assigned before play. AIPlayer must also be set, since nearly every method reads
/// or writes its flags.
/// </summary>
public class AIPlayerTrigger : MonoBehaviour
{
    /// <summary>
    /// Set only by the finish trigger and cleared in Start. Finishing also flags the ball dead, so
    /// Update stops moving it.
    /// </summary>
    [Header("AI是否完赛")]
    public bool isFnish;
    /// <summary>
    /// Raised by each dianchi trigger and held at 12 for ball ID 8 or 15 for any other ball.
    /// UseFeidie fires at that same limit and then zeroes the count, so the counter saturates
    /// exactly where the big move becomes available.
    /// </summary>
    [Header("获得的电池个数")]
    public int dianchiNum;
    [Header("AI球上面的气泡动画")]
    public GameObject _qipao;//AI球上面的气泡动画
    /// <summary>
    /// Holds at most one item. A new prop pickup overwrites whatever is held. UseProp resets it to
    /// NO only once the item is actually deployed, so a blocked use leaves it held for a later
    /// call.
    /// </summary>
    [Header("AI球得到的道具")]
    public PropType _AIprop;//AI球身上现有的道具
    [Header("AI球踩到泥巴时球上面的泥巴罩子")]
    public GameObject AINiba_qiu;
    [Header("AI球释放大招时显示飞碟")]
    public Animator AIFeidie;//AI大招飞碟
    /// <summary>
    /// Raised by touching a ball on the same layer as AIPlayer.ballType, and spent one at a time by
    /// LayEggs.
    /// </summary>
    [Header("AI球捡到的同颜色的蛋的个数")]
    public int EggNum;
    [Header("球球父节点")]
    public AIPlayer AIPlayer;
    /// <summary>
    /// Set by an "off" prop trigger and cleared by an "open" one. While set, Slide skips its idle
    /// behaviour when no obstacle is listed, boost pads are ignored, and UseFeidie, LayEggs and the
    /// mud, bubble and slingshot items do nothing.
    /// </summary>
    [Header("AI在跳板路段触发停止加速、随机左右跳动")]
    public bool isOff = false;
    /// <summary>
    /// Tracks WarMode springboard sections between the inTiaoban and outTiaoban triggers. Leaving
    /// one while the big move is active forces AIPlayer.bigTimer to 5.
    /// </summary>
    [Header("是否进入跳板路段")]
    public bool isInTiaoban = false;
    /// <summary>
    /// Set only in WarMode by the endPos trigger. UseFeidie refuses to launch once it is true.
    /// </summary>
    [Header("是否进入结束路段")]
    public bool isInEndpos = false;
    /// <summary>
    /// isTiaobanJump and isTiaobanDown are the rise and fall phases of a springboard launch.
    /// TiaobanJump hands over to TiaobanDown when its speed runs out, and TiaobanDown clears both
    /// on landing. While either is set, Slide starts no new hop and UseFeidie, LayEggs and the
    /// gated items refuse to run.
    /// </summary>
    [Header("是否经过跳板起跳")]
    public bool isTiaobanJump = false;
    [Header("是否经过跳板下降")]
    public bool isTiaobanDown = false;
    /// <summary>
    /// jump and down are the two phases of an ordinary hop. Slide sets jump only when neither is
    /// set, Jump switches to down at the peak, and Down clears both on landing.
    /// </summary>
    [Header("是否上升")]
    public bool jump;
    [Header("是否下降")]
    public bool down;
    /// <summary>
    /// Set by the endJump trigger, which also triples AIPlayer.moveSpeed. It stops only the random
    /// drift Slide makes on an empty track, not dodges around listed obstacles.
    /// </summary>
    [Header("在终点冲刺阶段只能左右移动无法跳跃")]
    public bool isEndPos;
    /// <summary>
    /// Local rest position captured once in Start. Both landing paths snap the whole local position
    /// back to it, so any local x or z offset this transform picks up during an arc or fall is
    /// discarded on landing. Lane changes are made on _slideControlObj instead.
    /// </summary>
    private Vector3 startV3;
    /// <summary>
    /// Set by an alivedown trigger. Update then drops the ball along its own down-and-forward
    /// diagonal, gaining 0.05 speed per frame, until local y reaches AIPlayer.jumpV3.y minus 10.
    /// All other movement is skipped meanwhile.
    /// </summary>
    [Header("碰到下降路段球掉落到下降路段上")]
    public bool aliveDown;
    [Header("碰到下降路段球掉落到下降路段上下降的速度")]
    public float aliveDownSpeed;
    /// <summary>
    /// Set by a deathdown trigger. The same diagonal fall gains 0.1 speed per frame and ends at
    /// local y -10, with the ball flagged dead and ReliveAI started.
    /// </summary>
    [Header("碰到空路段下降死亡")]
    public bool deathDown;
    [Header("碰到空的路段下降的速度")]
    public float deathDownSpeed;
    [Header("炸裂特效")]
    public GameObject ballBoom;//炸裂特效
    [Header("拖尾")]
    public GameObject tailObj;//拖尾
    [Header("加速拖尾特效")]
    public GameObject jiasuEffect;//加速拖尾特效
    /// <summary>
    /// Slide never sets both slideLeft and slideRight, because it checks both before setting
    /// either. Left and Right each clear their own flag when the slide ends.
    /// </summary>
    [Header("是否左滑")]
    public bool slideLeft;
    [Header("是否右滑")]
    public bool slideRight;
    [Header("控制左右移动的父物体")]
    public Transform _slideControlObj;
    [Header("控制旋转的子物体")]
    public Transform _rotateControlBall;//控制旋转的子物体
    /// <summary>
    /// Current springboard speed, reset from shezhiTiaobanSpeed in Start and after each landing.
    /// With the defaults 0.375 and step 0.0125, the rise lasts about 30 frames and climbs about
    /// 0.0125 × (29 + 28 + … + 1) ≈ 5.44 units along the ball's up axis.
    /// </summary>
    [Header("跳板实时跳跃速度")]
    public float tiaobanSpeed = 0.375f;
    [Header("设置跳板跳跃速度")]
    public float shezhiTiaobanSpeed = 0.375f;//设置跳板跳跃初始速度
    [Header("跳板跳跃步长")]
    public float tiaobanStep = 0.0125f;//跳板跳跃步长
    /// <summary>
    /// Accumulates seconds spent with no obstacle listed. After 3 seconds, each frame has an even
    /// chance to request a boost through AIPlayer.isClickOnce and zero the timer. Nothing resets it
    /// when obstacles appear, so it resumes from where it stopped.
    /// </summary>
    [Header("在前方没有障碍物时加速计时器")]
    public float addTimer;//在前方没有障碍物时加速计时器
    /// <summary>
    /// With ShezhiJumpSpeed 0.75 and jumpStep 0.05, a hop rises for about 15 frames, moving 0.70,
    /// 0.65, … 0.05 units, roughly 5.25 units in all. It then falls with the speed growing by the
    /// same step.
    /// </summary>
    [Header("设置跳跃速度")]
    public float ShezhiJumpSpeed = 0.75f;
    [Header("跳跃的速度")]
    public float jumpSpeed = 0.75f;
    [Header("跳跃的步长")]
    public float jumpStep = 0.05f;
    /// <summary>
    /// Slide speeds are per frame. With 0.46 and step 0.25, a slide moves 0.46 units, then 0.21,
    /// and ends on the second frame when the speed falls to -0.04, unless a lane limit or the
    /// centre snap ends it first.
    /// </summary>
    [Header("设置左右滑动速度")]
    public float ShezhiSlideSpeed = 0.46f;
    [Header("左右滑动的实时速度")]
    public float slideSpeed = 0.46f;
    [Header("左右滑动的步长")]
    public float slideStep = 0.25f;
    [Header("向正前方检测障碍物的距离")]
    public float distance=15;
    /// <summary>
    /// Scratch random value shared by Slide and the prop pickup; it carries no meaning between
    /// calls.
    /// </summary>
    private int roll;
    /// <summary>
    /// The springboard trigger most recently entered, stored by both autojump branches.
    /// </summary>
    public Transform tiaodianTransf;

    // Start is called before the first frame update
    void Start()
    {
        // Restores the flags and per-frame speeds to their configured values and hides the effect
        // objects. startV3 is taken here, so the transform must already sit at its rest position
        // when Start runs.
        isFnish = false;
        isOff = false;
        isEndPos = false;
        tiaobanSpeed = shezhiTiaobanSpeed;
        slideSpeed = ShezhiSlideSpeed;
        jumpSpeed = ShezhiJumpSpeed;
        startV3 = transform.localPosition;
        ballBoom.SetActive(false);
        jiasuEffect.SetActive(false);
        AINiba_qiu.SetActive(false);
        _qipao.SetActive(false);
    }

    void OnEnable()
    {
    }
    /// <summary>
    /// Stops every coroutine started on this component. That includes ReliveAI revivals, the
    /// player's LoadEnd started at the finish, and pending AnimListener restore callbacks.
    /// </summary>
    private void OnDisable()
    {

        StopAllCoroutines();
    }
    /// <summary>
    /// Picks a lateral move each frame from the ball's own world x and the x of listed obstacles.
    /// It treats x ≤ -3.8 as the left lane, x ≤ 0.2 as the middle and anything else as the right.
    /// It only sets slideLeft or slideRight, plus jump so the lane change happens in a hop; Left,
    /// Right and Jump do the moving. No lane change starts while either slide flag is already set.
    /// </summary>
    private void Slide()
    {
        // A ball carrying a bubble makes no decisions at all, not even the idle boost.
        if (AIPlayer.isGetQipao)
        {
            return;
        }
        // The list is read as ordered: with two or more entries, only the last two are examined.
        var obstacles = AIPlayer.TriggerList;
        if (obstacles.Count == 0)
        {
            if (isOff)
            {
                return;
            }
            addTimer += Time.deltaTime;
            if (addTimer >= 3.0f)
            {
                // Past 3 seconds this rolls every frame, so a boost usually follows within a few
                // frames. The timer stays above 3 until a 0 comes up. isClickOnce is the same flag
                // that boost pads and speedUp triggers set.
                roll = Random.Range(0, 2);
                if (roll == 0)
                {
                    addTimer = 0.0f;
                    AIPlayer.isClickOnce = true;
                }
            }
            // Random drift: Random.Range(0, 100) gives 0–99. Each frame, 0 or 1 (2%) starts a left
            // slide and 2 or 3 (2%) a right slide, never during a springboard arc or the final
            // sprint.
            if (!isTiaobanJump && !isTiaobanDown)
            {
                roll = Random.Range(0, 100);
                if (roll <= 1)
                {
                    if (!slideLeft)
                    {
                        if (!slideRight)
                        {
                            if (!isEndPos)
                            {
                                slideLeft = true;
                                if (!down && !jump)
                                {
                                    jump = true;
                                }
                            }
                        }
                    }
                }
                else if (roll <= 3)
                {
                    if (!slideLeft)
                    {
                        if (!slideRight)
                        {
                            if (!isEndPos)
                            {
                                slideRight = true;
                                if (!down && !jump)
                                {
                                    jump = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (obstacles.Count == 1)
        {
            // One obstacle, ball in the left lane: only an obstacle also in the left lane triggers
            // a move, to the right.
            if (transform.position.x <= -3.8f)
            {
                if (obstacles[0].position.x <= -3.8f)
                {
                    if (!slideLeft)
                    {
                        if (!slideRight)
                        {
                            slideRight = true;
                            if (!down && !jump)
                            {
                                if (!isTiaobanJump && !isTiaobanDown)
                                {
                                    jump = true;
                                }
                            }
                        }
                    }
                }
            }
            else if (transform.position.x <= 0.2f)
            {
                // Ball in the middle: it stays if the obstacle is on the left or right, and picks
                // left or right with equal odds if the obstacle is straight ahead.
                if (obstacles[0].position.x <= -3.8f)
                {
                    return; ;
                }
                else if (obstacles[0].position.x <= 0.2f)
                {
                    roll = Random.Range(0, 2);
                    if (roll == 0)
                    {
                        if (!slideLeft)
                        {
                            if (!slideRight)
                            {
                                slideLeft = true;
                                if (!down && !jump)
                                {
                                    if (!isTiaobanJump && !isTiaobanDown)
                                    {
                                        jump = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!slideLeft)
                        {
                            if (!slideRight)
                            {
                                slideRight = true;
                                if (!down && !jump)
                                {
                                    if (!isTiaobanJump && !isTiaobanDown)
                                    {
                                        jump = true;
                                    }
                                }
                            }
                        }
                    }

                }
            }
            else
            {
                // Ball on the right: only an obstacle also on the right (x > 0.2) sends it left.
                if (obstacles[0].position.x <= -3.8f)
                {
                    return;
                }
                else if (obstacles[0].position.x <= 0.2f)
                {
                    return; ;
                }
                else
                {
                    if (!slideLeft)
                    {
                        if (!slideRight)
                        {
                            slideLeft = true;
                            if (!down && !jump)
                            {
                                if (!isTiaobanJump && !isTiaobanDown)
                                {
                                    jump = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (obstacles.Count > 1)
        {
            // farthest and nextFarthest are simply the last and second-to-last list entries, so
            // the decisions below follow whatever order AIPlayer keeps in TriggerList.
            Transform farthest = obstacles[obstacles.Count - 1];
            Transform nextFarthest = obstacles[obstacles.Count - 2];
            if (transform.position.x <= -3.8f)
            {
                // From the left lane, the ball moves right when either of the last two entries is
                // in the left lane, and stays otherwise.
                if (farthest.position.x <= -3.8f || nextFarthest.position.x <= -3.8f)
                {
                    if (!slideLeft)
                    {
                        if (!slideRight)
                        {
                            slideRight = true;
                            if (!down && !jump)
                            {
                                if (!isTiaobanJump && !isTiaobanDown)
                                {
                                    jump = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            else if (transform.position.x <= 0.2f)
            {
                // From the middle lane, the pair is classified by lane. Example: last entry at x =
                // -4 and the other at x = 0 blocks left and middle, so the ball slides right. Last
                // at -4 and other at 4 leaves only the middle open, so it stays.
                if (farthest.position.x <= -3.8f)
                {
                    if (nextFarthest.position.x <= -3.8f)
                    {
                        return;
                    }
                    else if (nextFarthest.position.x <= 0.2f)
                    {
                        if (!slideLeft)
                        {
                            if (!slideRight)
                            {
                                slideRight = true;
                                if (!down && !jump)
                                {
                                    if (!isTiaobanJump && !isTiaobanDown)
                                    {
                                        jump = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else if (farthest.position.x <= 0.2f)
                {
                    // Last entry in the middle: the ball moves away from the other entry's side,
                    // or picks a side at random when both are in the middle.
                    if (nextFarthest.position.x <= -3.8f)
                    {
                        if (!slideLeft)
                        {
                            if (!slideRight)
                            {
                                slideRight = true;
                                if (!down && !jump)
                                {
                                    if (!isTiaobanJump && !isTiaobanDown)
                                    {
                                        jump = true;
                                    }
                                }
                            }
                        }
                    }
                    else if (nextFarthest.position.x <= 0.2f)
                    {
                        roll = Random.Range(0, 2);
                        if (roll == 0)
                        {
                            if (!slideLeft)
                            {
                                if (!slideRight)
                                {
                                    slideLeft = true;
                                    if (!down && !jump)
                                    {
                                        if (!isTiaobanJump && !isTiaobanDown)
                                        {
                                            jump = true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!slideLeft)
                            {
                                if (!slideRight)
                                {
                                    slideRight = true;
                                    if (!down && !jump)
                                    {
                                        if (!isTiaobanJump && !isTiaobanDown)
                                        {
                                            jump = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!slideLeft)
                        {
                            if (!slideRight)
                            {
                                slideLeft = true;
                                if (!down && !jump)
                                {
                                    if (!isTiaobanJump && !isTiaobanDown)
                                    {
                                        jump = true;
                                    }
                                }
                            }
                        }
                    }

                }
                else
                {
                    // Last entry on the right: a middle-lane partner sends the ball left, away
                    // from both. A left or right partner leaves the middle open, and the ball
                    // stays.
                    if (nextFarthest.position.x <= -3.8f)
                    {
                        return;
                    }
                    else if (nextFarthest.position.x <= 0.2f)
                    {
                        if (!slideLeft)
                        {
                            if (!slideRight)
                            {
                                slideLeft = true;
                                if (!down && !jump)
                                {
                                    if (!isTiaobanJump && !isTiaobanDown)
                                    {
                                        jump = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else
            {
                // From the right lane, the test uses x ≥ 3.8 rather than the 0.2 lane boundary, so
                // an entry between 0.2 and 3.8 does not make the ball move. Example: entries at 4
                // and 0 send it left; entries at 2 and 0 do not.
                if (farthest.position.x >= 3.8f || nextFarthest.position.x >= 3.8f)
                {
                    if (!slideLeft)
                    {
                        if (!slideRight)
                        {
                            slideLeft = true;
                            if (!down && !jump)
                            {
                                if (!isTiaobanJump && !isTiaobanDown)
                                {
                                    jump = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
        }

    }
    void Update()
    {
        // Nothing runs before UIControl starts the game or while the ball is dead. Either fall
        // mode takes over the whole frame. Otherwise the lane decision runs first, so a newly
        // chosen slide and hop start moving in the same frame.
        if (!UIControl._instance.isGame)
        {
            return;
        }
        if (AIPlayer.des)
        {
            return;
        }
        // Turns the visible child 10 degrees per frame about its x axis.
        _rotateControlBall.Rotate(new Vector3(1, 0, 0) * 10f);
        if (aliveDown)
        {
            aliveDownSpeed += 0.05f;
            transform.Translate(new Vector3(0, -1, 1) * aliveDownSpeed);
            // Example: with jumpV3.y at 0, the ball stops at local y -10. The position is clamped
            // there because the last step can overshoot.
            if (transform.localPosition.y <= AIPlayer.jumpV3.y - 10f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, AIPlayer.jumpV3.y - 10f, transform.localPosition.z);
                aliveDownSpeed = 0;
                aliveDown = false;
            }
            return;
        }
        if (deathDown)
        {
            deathDownSpeed += 0.1f;
            transform.Translate(new Vector3(0, -1, 1) * deathDownSpeed);
            // The ball is hidden and flagged dead rather than destroyed. AIPlayer.ReliveAI runs as
            // a coroutine on this component, so disabling this component stops it.
            if (transform.localPosition.y <= -10f)
            {
                tailObj.SetActive(false);
                AIPlayer.des = true;
                deathDownSpeed = 0;
                deathDown = false;
                StartCoroutine(AIPlayer.ReliveAI());
                _rotateControlBall.gameObject.SetActive(false);
                AIPlayer.zhaozi.SetActive(false);
            }
            return;
        }
        Slide();//选择左右移动时跳跃
        if (slideLeft)//左移
        {
            Left();
        }
        if (slideRight)//右移
        {
            Right();
        }
        // The phases hand off by flag within the same frame. When Jump sets down at the peak, Down
        // runs immediately after it, and TiaobanJump handing over to TiaobanDown behaves the same
        // way.
        if (jump)//跳跃
        {
            Jump();
        }
        if (down)//下跳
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
    /// Launches the big move only when every check passes: the ball is alive; it is outside every
    /// hop, big-jump, drop and springboard state; it is not already using the move, not in an off
    /// zone and not past the WarMode end marker; and it holds 12 batteries for ball ID 8 or 15
    /// otherwise. Launching spends all batteries, sets AIPlayer.isUse, records AIPlayer's local
    /// position in currentV3, shows the saucer and hides the trail. A call that fails any check
    /// changes nothing.
    /// </summary>
    public void UseFeidie()
    {
        if (AIPlayer.des)
        {//球死了
            return;
        }
        if (!jump)//不是上升
        {
            if (!down)//不是下降
            {
                if (!AIPlayer.isDaJumpDown)
                {
                    if (!AIPlayer.isDaJumpUp)
                    {
                        if (!AIPlayer.isDown1)
                        {
                            if (!AIPlayer.isDown0)
                            {
                                if (!isTiaobanJump && !isTiaobanDown)
                                {
                                    if (!AIPlayer.isUse)
                                    {
                                        if (!isOff)
                                        {
                                            if (!isInEndpos)
                                            {
                                                // Each threshold matches the cap OnTriggerEnter
                                                // applies for the same ball ID, so the move unlocks
                                                // exactly when the counter is full.
                                                if (AIPlayer.AIreallyBallID == 8)
                                                {//如果是天使
                                                    if (dianchiNum >= 12)
                                                    {
                                                        dianchiNum = 0;
                                                        AIPlayer.isUse = true;
                                                        AIPlayer.currentV3 = AIPlayer.transform.localPosition;
                                                        AIFeidie.gameObject.SetActive(true);
                                                        tailObj.SetActive(false);
                                                    }
                                                }
                                                else
                                                {//不是天使
                                                    if (dianchiNum >= 15)
                                                    {
                                                        dianchiNum = 0;
                                                        AIPlayer.isUse = true;
                                                        AIPlayer.currentV3 = AIPlayer.transform.localPosition;
                                                        AIFeidie.gameObject.SetActive(true);
                                                        tailObj.SetActive(false);
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Drops one collected egg under the same grounded checks as UseFeidie, except that the end
    /// marker does not block it. The egg is an obstacle of the ball's own colour, tagged as
    /// AI-owned, detached from the ball and registered in UserData's obstacle list. With no eggs,
    /// nothing happens.
    /// </summary>
    public void LayEggs()
    {
        if (AIPlayer.des)
        {//球死了
            return;
        }
        if (!jump)//不是上升
        {
            if (!down)//不是下降
            {
                if (!AIPlayer.isDaJumpDown)
                {
                    if (!AIPlayer.isDaJumpUp)
                    {
                        if (!AIPlayer.isDown1)
                        {
                            if (!AIPlayer.isDown0)
                            {
                                if (!isTiaobanJump && !isTiaobanDown)
                                {
                                    if (!AIPlayer.isUse)
                                    {
                                        if (!isOff)
                                        {
                                            if (EggNum >= 1)
                                            {//如果你有蛋
                                                EggNum--;
                                                // The colour layer becomes an ObstacleType by its
                                                // offset from greenBall, which holds only while the
                                                // ball layers and the matching ObstacleType members
                                                // are in the same order. Example: ballType equal to
                                                // Layer.greenBall gives ObstacleType.greenBall; one
                                                // layer higher gives the next enum member.
                                                var egg = ObstacleControl._instance.CreateObs(transform, (ObstacleType)(AIPlayer.ballType - Layer.greenBall + (int)ObstacleType.greenBall), 0, 0, 0, 0);
                                                egg._prop = _propType.AI;
                                                // Detaching first makes localPosition a world
                                                // position, so the next line puts the egg 0.8 lower
                                                // in y and 2 lower in world z than where it spawned.
                                                egg.transform.parent = null;
                                                egg.transform.localPosition = new Vector3(egg.transform.localPosition.x, egg.transform.localPosition.y - 0.8f, egg.transform.localPosition.z - 2);
                                                UserData._instance.obsList.Add(egg);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Spends the held item. Mud, bubble and slingshot need the same grounded, idle state as
    /// LayEggs plus no slide in progress; if any check fails they stay held for a later call. Ink
    /// and shield act at once and are always consumed.
    /// </summary>
    public void UseProp()
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }
        if (AIPlayer.des)
        {//球死了
            return;
        }
        switch (_AIprop)
        {
            case PropType.NO:
                break;
            case PropType.Niba:
                if (!AIPlayer.des)
                {
                    if (!jump)//不是上升
                    {
                        if (!down)//不是下降
                        {
                            if (!AIPlayer.isDaJumpDown)
                            {
                                if (!AIPlayer.isDaJumpUp)
                                {
                                    if (!AIPlayer.isDown1)
                                    {
                                        if (!AIPlayer.isDown0)
                                        {
                                            if (!isTiaobanJump && !isTiaobanDown)
                                            {
                                                if (!AIPlayer.isUse)
                                                {
                                                    if (!slideLeft)
                                                    {
                                                        if (!slideRight)
                                                        {
                                                            if (!isOff)
                                                            {
                                                                var obsNiba = ObstacleControl._instance.CreateObs(transform, ObstacleType.niba, 0, 0, 0, 0);
                                                                obsNiba._prop = _propType.AI;
                                                                obsNiba.transform.parent = null;
                                                                Vector3 posV3 = new Vector3(0, 0, 0);
                                                                // Where the mud lands depends on the local z order
                                                                // against the player. If the AI's z is larger, the
                                                                // mud goes in the player's lane at the player's z
                                                                // plus 5, choosing x -4, 0 or 4 from the sign of the
                                                                // player's slide offset; a player mid-slide at x =
                                                                // -1.3 gets mud at x = -4. Otherwise it drops 2
                                                                // lower in z than its spawn point, as eggs do.
                                                                if (AIPlayer.transform.localPosition.z > Player._instance.transform.localPosition.z)
                                                                {//泥巴在AI上方排列则放置一个
                                                                    if (Player._instance.player._slideControlObj.transform.localPosition.x < 0)
                                                                    {
                                                                        posV3 = new Vector3(-4, obsNiba.transform.localPosition.y - 0.8f, Player._instance.transform.localPosition.z + 5);
                                                                    }
                                                                    else if (Player._instance.player._slideControlObj.transform.localPosition.x == 0)
                                                                    {
                                                                        posV3 = new Vector3(0, obsNiba.transform.localPosition.y - 0.8f, Player._instance.transform.localPosition.z + 5);
                                                                    }
                                                                    else
                                                                    {
                                                                        posV3 = new Vector3(4, obsNiba.transform.localPosition.y - 0.8f, Player._instance.transform.localPosition.z + 5);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    posV3 = new Vector3(obsNiba.transform.localPosition.x, obsNiba.transform.localPosition.y - 0.8f, obsNiba.transform.localPosition.z - 2);
                                                                }
                                                                obsNiba.transform.localPosition = posV3;
                                                                UserData._instance.obsList.Add(obsNiba);
                                                                _AIprop = PropType.NO;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            case PropType.Moshui:
                // Ink needs no grounded check. It is consumed even when the AI's local z is not
                // below the player's, in which case it has no effect.
                if (AIPlayer.transform.localPosition.z < Player._instance.transform.localPosition.z)
                {//AI球在玩家前面
                    Player._instance.isGetMoshui = true;
                }
                _AIprop = PropType.NO;
                break;
            case PropType.Qipao:
                if (!AIPlayer.des)
                {
                    if (!jump)//不是上升
                    {
                        if (!down)//不是下降
                        {
                            if (!AIPlayer.isDaJumpDown)
                            {
                                if (!AIPlayer.isDaJumpUp)
                                {
                                    if (!AIPlayer.isDown1)
                                    {
                                        if (!AIPlayer.isDown0)
                                        {
                                            if (!isTiaobanJump && !isTiaobanDown)
                                            {
                                                if (!AIPlayer.isUse)
                                                {
                                                    if (!slideLeft)
                                                    {
                                                        if (!slideRight)
                                                        {
                                                            if (!isOff)
                                                            {
                                                                // The bubble is placed on the centre line at x = 0.
                                                                // It goes at the player's world z plus 20 when the
                                                                // AI's local z is lower than the player's, and
                                                                // otherwise at the AI's own world z plus 220.
                                                                if (AIPlayer.transform.localPosition.z < Player._instance.transform.localPosition.z)
                                                                {//AI球在玩家前面
                                                                    var obsQipao = ObstacleControl._instance.CreateObs(transform, ObstacleType.qipao, 0, 0, 0, 0);
                                                                    obsQipao.transform.position = new Vector3(0, 0, Player._instance.transform.position.z + 20);
                                                                    obsQipao._prop = _propType.AI;
                                                                    obsQipao.transform.parent = null;
                                                                }
                                                                else
                                                                {//玩家在AI球前面
                                                                    var obsQipao = ObstacleControl._instance.CreateObs(transform, ObstacleType.qipao, 0, 0, 0, 0);
                                                                    obsQipao.transform.position = new Vector3(0, 0, transform.position.z + 220);
                                                                    obsQipao._prop = _propType.AI;
                                                                    obsQipao.transform.parent = null;
                                                                }
                                                                _AIprop = PropType.NO;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            case PropType.Huzhao:
                // The shield works by lowering AIPlayer._timer, since the collision handlers treat
                // any value of 5 or less as protected. Ball ID 7 with a timer already below zero
                // is pushed to -1000, further below that limit; every other case restarts at 0.
                if (AIPlayer.AIreallyBallID == 7)
                {//7天狗护盾不消失
                    if (AIPlayer._timer < 0)
                    {
                        AIPlayer._timer = -1000;
                    }
                    else
                    {
                        AIPlayer._timer = 0;
                    }
                }
                else
                {
                    AIPlayer._timer = 0;
                }
                _AIprop = PropType.NO;
                break;
            case PropType.Dangong:
                if (!AIPlayer.des)
                {
                    if (!jump)//不是上升
                    {
                        if (!down)//不是下降
                        {
                            if (!AIPlayer.isDaJumpDown)
                            {
                                if (!AIPlayer.isDaJumpUp)
                                {
                                    if (!AIPlayer.isDown1)
                                    {
                                        if (!AIPlayer.isDown0)
                                        {
                                            if (!isTiaobanJump && !isTiaobanDown)
                                            {
                                                if (!AIPlayer.isUse)
                                                {
                                                    if (!slideLeft)
                                                    {
                                                        if (!slideRight)
                                                        {
                                                            if (!isOff)
                                                            {
                                                                // The slingshot goes 0.8 lower in y and 4 lower in
                                                                // world z than its spawn point, twice as far back as
                                                                // an egg.
                                                                var obsDangong = ObstacleControl._instance.CreateObs(transform, ObstacleType.dangong, 0, 0, 0, 0);
                                                                obsDangong._prop = _propType.AI;
                                                                obsDangong.transform.parent = null;
                                                                obsDangong.transform.localPosition = new Vector3(obsDangong.transform.localPosition.x, obsDangong.transform.localPosition.y - 0.8f, obsDangong.transform.localPosition.z - 4);
                                                                UserData._instance.obsList.Add(obsDangong);
                                                                _AIprop = PropType.NO;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Repeats the animated-prop and slingshot reactions of OnTriggerEnter for every physics step
    /// the ball stays inside such a trigger. Each reaction hides the prop's collider and has
    /// UserData.AnimListener call the prop's restore() once the named animation ends.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == Layer.prop)
        {
            if (other.gameObject.tag == ("playAnima"))
            {
                // The Animation sits on the trigger's parent and the Obstem on that object's
                // parent, so the prop hierarchy must keep that shape.
                var anima = other.transform.parent.GetComponent<Animation>();
                anima.transform.parent.GetComponent<Obstem>().HideCollider();
                anima.Play("attack1");
                StartCoroutine(UserData._instance.AnimListener(anima, "attack1", () =>
                {
                    anima.transform.parent.GetComponent<Obstem>().restore();
                }));
            }
        }
        if (other.gameObject.layer == Layer.prop)
        {
            if (other.gameObject.tag == ("dangong"))
            {
                // The owner tag is read two levels up. A slingshot laid by the player
                // (_propType.My) sets AIPlayer.isGetProp.
                Obstem obstem = other.transform.parent.parent.GetComponent<Obstem>();
                if (obstem._prop == _propType.My)
                {
                    AIPlayer.isGetProp = true;
                }
                var anima = other.transform.parent.GetComponent<Animation>();
                anima.transform.parent.GetComponent<Obstem>().HideCollider();
                anima.Play("attack2");
                StartCoroutine(UserData._instance.AnimListener(anima, "attack2", () =>
                {
                    anima.transform.parent.GetComponent<Obstem>().restore();
                }));
                // A _timer of 5 or less means the shield is up: the hit just pushes it to 6,
                // ending the protection. Otherwise the ball is flagged as hit by the slingshot,
                // and its boost and slow-down flags are cleared.
                if (AIPlayer._timer <= 5)
                {//立刻死
                    AIPlayer._timer = 6;
                }
                else
                {
                    AIPlayer.isDangong = true;
                    AIPlayer.isClickOnce = false;
                    AIPlayer.isSpeedUp = false;
                    AIPlayer.isSpeedDown = false;
                    AIPlayer.isSpeedDownOver = false;
                }

            }
        }
    }
    /// <summary>
    /// Obstacle hits while shielded are absorbed on entry without touching _timer. The shield is
    /// only used up here, when the ball leaves the obstacle, by pushing _timer above 5.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == Layer.obstacle)
        {
            if (AIPlayer._timer <= 5)
            {//立刻死
                AIPlayer._timer = 6;
            }
        }
    }
    /// <summary>
    /// Dispatches on the other collider's layer and tag through independent ifs rather than a
    /// chain, so every matching branch runs. A few shielded-hit branches return early and skip
    /// everything after them. Nothing happens while AIPlayer.des is set, which covers both death
    /// and finishing.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (AIPlayer.des)
        {
            return;
        }
        // Springboard-section and end markers only affect the big move in WarMode.
        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            if (other.gameObject.layer == Layer.prop)
            {
                if (other.tag == "inTiaoban")
                {
                    isInTiaoban = true;
                    // Example: entering a springboard section with the big move active and
                    // bigTimer at 3 restarts it at 0; at 4.5 it is set to 5.
                    if (AIPlayer.isUse && AIPlayer.bigTimer < 4)
                    {
                        AIPlayer.bigTimer = 0;
                    }
                    else if (AIPlayer.isUse && AIPlayer.bigTimer >= 4)
                    {
                        AIPlayer.bigTimer = 5;
                    }
                }
            }
            if (other.gameObject.layer == Layer.prop)
            {
                if (other.tag == "outTiaoban")
                {
                    if (AIPlayer.isUse)
                    {
                        if (isInTiaoban)
                        {
                            AIPlayer.bigTimer = 5;
                        }
                    }
                    isInTiaoban = false;
                }
            }
            if (other.gameObject.layer == Layer.prop)
            {
                if (other.tag == "endPos")
                {
                    isInEndpos = true;
                    if (AIPlayer.isUse)
                    {
                        AIPlayer.bigTimer = 5;
                    }
                }
            }
        }
        if (other.gameObject.layer == Layer.prop)
        {
            // A bubble is shown on the ball and sets AIPlayer.isGetQipao, which freezes Slide's
            // decisions. The bubble obstacle's restore() is then called.
            if (other.tag == ("qipao"))
            {
                _qipao.SetActive(true);
                AIPlayer.isGetQipao = true;
                Obstem obstem = other.transform.parent.GetComponent<Obstem>();
                obstem.restore();
            }
        }
        if (other.gameObject.layer == Layer.prop)
        {
            if (other.tag == ("dianchi"))
            {
                // Ball ID 8 caps at 12 batteries and every other ball at 15, matching the launch
                // thresholds in UseFeidie.
                if (AIPlayer.AIreallyBallID == 8)
                {
                    if (dianchiNum >= 12)
                    {
                        dianchiNum = 12;
                    }
                    else
                    {
                        dianchiNum++;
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
                        dianchiNum++;
                    }
                }
            }
        }
        if (other.gameObject.layer == Layer.prop)
        {
            if (other.tag == ("off"))
            {
                isOff = true;
            }
        }
        if (other.gameObject.layer == Layer.prop)
        {
            if (other.tag == ("open"))
            {
                isOff = false;
            }
        }
        // Mud marks the ball as slowed, cancels any pending or active boost and restarts
        // AIPlayer._timer1, then calls the mud's restore(). Mud the player laid also sets
        // AIPlayer.isGetProp.
        if (other.gameObject.layer == Layer.niba)
        {
            Obstem obstem = other.transform.parent.GetComponent<Obstem>();
            if (obstem._prop == _propType.My)
            {
                AIPlayer.isGetProp = true;
            }
            AINiba_qiu.SetActive(true);
            AIPlayer.isSpeedDown = true;
            AIPlayer.isClickOnce = false;
            AIPlayer.isSpeedUp = false;
            AIPlayer._timer1 = 0.0f;
            obstem.restore();
        }
        // Boost pads are ignored inside off zones, and the early return skips the remaining
        // checks, none of which test this layer. Otherwise a pad requests a boost, clears
        // slow-down state and restarts AIPlayer._timer2.
        if (other.gameObject.layer == Layer.jiasudai)
        {
            if (isOff)
            {
                return;
            }
            AIPlayer.isClickOnce = true;
            AIPlayer.isSpeedDown = false;
            AIPlayer.isSpeedDownOver = false;
            AIPlayer._timer2 = 0.0f;
        }
        if (other.gameObject.layer == Layer.prop)
        {
            if (other.gameObject.tag == ("playAnima"))
            {
                var anima = other.transform.parent.GetComponent<Animation>();
                anima.transform.parent.GetComponent<Obstem>().HideCollider();
                anima.Play("attack1");
                StartCoroutine(UserData._instance.AnimListener(anima, "attack1", () =>
                {
                    anima.transform.parent.GetComponent<Obstem>().restore();
                }));
            }
        }
        if (other.gameObject.layer == Layer.prop)
        {
            if (other.gameObject.tag == ("dangong"))
            {
                Obstem obstem = other.transform.parent.parent.GetComponent<Obstem>();
                if (obstem._prop == _propType.My)
                {
                    AIPlayer.isGetProp = true;
                }
                var anima = other.transform.parent.GetComponent<Animation>();
                anima.transform.parent.GetComponent<Obstem>().HideCollider();
                anima.Play("attack2");
                StartCoroutine(UserData._instance.AnimListener(anima, "attack2", () =>
                {
                    anima.transform.parent.GetComponent<Obstem>().restore();
                }));
                // Same shield rule as in OnTriggerStay, but a shielded hit here returns at once.
                if (AIPlayer._timer <= 5)
                {//立刻死
                    AIPlayer._timer = 6;
                    return;
                }
                else
                {
                    AIPlayer.isDangong = true;
                    AIPlayer.isClickOnce = false;
                    AIPlayer.isSpeedUp = false;
                    AIPlayer.isSpeedDown = false;
                    AIPlayer.isSpeedDownOver = false;
                }

            }
        }
        if (other.gameObject.layer == Layer.prop)
        {
            // A prop box replaces any held item. Random.Range(0, 100) yields 0–99: a bubble takes
            // 21 values (0–20), ink, mud and shield 20 each, and the slingshot the remaining 19
            // (81–99). AIPlayer.randomNum is separately set to 0 or 1.
            if (other.gameObject.tag == ("prop"))
            {//如果碰到道具触发器
                AIPlayer.randomNum = Random.Range(0, 2);
                roll = Random.Range(0, 100);
                if (roll <= 20)
                {
                    _AIprop = PropType.Qipao;
                }
                else if (roll <= 40)
                {
                    _AIprop = PropType.Moshui;
                }
                else if (roll <= 60)
                {
                    _AIprop = PropType.Niba;
                }
                else if (roll <= 80)
                {
                    _AIprop = PropType.Huzhao;
                }
                else
                {
                    _AIprop = PropType.Dangong;
                }
            }
        }
        // Final sprint: triples the base speed and blocks random drift in Slide, while obstacle
        // dodging carries on.
        if (other.gameObject.layer == Layer.endJump)
        {
            isEndPos = true;
            AIPlayer.moveSpeed = AIPlayer.startSpeed * 3;
            jiasuEffect.SetActive(true);
        }
        // Both autojump blocks run for the same trigger. The first starts the springboard rise
        // from local y 0 and sets AIPlayer.tTimer to 0.1. The second plays launch effect 0 and the
        // springboard's tiaoban animation.
        if (other.gameObject.layer == Layer.autojump)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            isTiaobanDown = false;
            isTiaobanJump = true;
            tiaodianTransf = other.gameObject.transform;
            AIPlayer.tTimer = 0.1f;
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
            other.gameObject.GetComponent<Animator>().SetTrigger("move");
        }
        if (other.gameObject.layer == Layer.coin)
        {
            EffectControl._instance.CreateOne(transform, 1);
            other.gameObject.GetComponent<Obstem>().restore();
        }
        // Coloured balls share one rule, repeated for yellow, red and green. A ball on the AI's
        // own colour layer is collected as an egg. Any other colour kills the ball unless the
        // shield absorbs the hit. ballType is compared directly with the layer number.
        if (other.gameObject.layer == Layer.yellowBall)
        {
            if (other.gameObject.layer == AIPlayer.ballType)
            {
                EggNum++;
                EffectControl._instance.CreateOne(transform, 1);
                other.gameObject.GetComponent<Obstem>().restore();
            }
            else
            {
                Obstem obstem = other.GetComponent<Obstem>();
                if (obstem._prop == _propType.My)
                {
                    AIPlayer.isGetProp = true;
                }
                if (AIPlayer._timer <= 5)
                {//立刻死
                    AIPlayer._timer = 6;
                    return;
                }
                else
                {
                    // Death leaves the object in place. It is flagged dead, the trail and boost
                    // effects give way to the explosion, the hit ball is restored, and ReliveAI
                    // starts on this component.
                    AIPlayer.des = true;
                    tailObj.SetActive(false);
                    jiasuEffect.SetActive(false);
                    ballBoom.SetActive(true);
                    other.gameObject.GetComponent<Obstem>().restore();
                    StartCoroutine(AIPlayer.ReliveAI());
                    _rotateControlBall.gameObject.SetActive(false);
                    AIPlayer.zhaozi.SetActive(false);
                }

            }
        }
        if (other.gameObject.layer == Layer.redBall)
        {
            if (other.gameObject.layer == AIPlayer.ballType)
            {//碰到的球和自己的颜色一样
                EggNum++;
                EffectControl._instance.CreateOne(transform, 1);
                other.gameObject.GetComponent<Obstem>().restore();
            }
            else
            {
                Obstem obstem = other.GetComponent<Obstem>();
                if (obstem._prop == _propType.My)
                {
                    AIPlayer.isGetProp = true;
                }
                if (AIPlayer._timer <= 5)
                {//立刻死
                    AIPlayer._timer = 6;
                    return;
                }
                else
                {
                    AIPlayer.des = true;
                    tailObj.SetActive(false);
                    jiasuEffect.SetActive(false);
                    ballBoom.SetActive(true);
                    other.gameObject.GetComponent<Obstem>().restore();
                    StartCoroutine(AIPlayer.ReliveAI());
                    _rotateControlBall.gameObject.SetActive(false);
                    AIPlayer.zhaozi.SetActive(false);
                }

            }
        }
        if (other.gameObject.layer == Layer.greenBall)
        {
            if (other.gameObject.layer == AIPlayer.ballType)
            {//碰到的球和自己的颜色一样
                EggNum++;
                EffectControl._instance.CreateOne(transform, 1);
                other.gameObject.GetComponent<Obstem>().restore();
            }
            else
            {
                Obstem obstem = other.GetComponent<Obstem>();
                if (obstem._prop == _propType.My)
                {
                    AIPlayer.isGetProp = true;
                }
                if (AIPlayer._timer <= 5)
                {//立刻死
                    AIPlayer._timer = 6;
                    return;
                }
                else
                {
                    AIPlayer.des = true;
                    tailObj.SetActive(false);
                    jiasuEffect.SetActive(false);
                    ballBoom.SetActive(true);
                    other.gameObject.GetComponent<Obstem>().restore();
                    StartCoroutine(AIPlayer.ReliveAI());
                    _rotateControlBall.gameObject.SetActive(false);
                    AIPlayer.zhaozi.SetActive(false);
                }

            }
        }
        // Crossing the finish flags the ball dead, which stops Update and further OnTriggerEnter
        // handling. Whichever finisher first finds UIControl.isEnd false starts the player's
        // LoadEnd, and that coroutine runs on this AI's component.
        if (other.gameObject.layer == Layer.end)
        {
            isFnish = true;
            AIPlayer.des = true;
            AIPlayer.isAIEnd = true;
            AIPlayer.zhaozi.SetActive(false);
            jiasuEffect.SetActive(false);
            if (!UIControl._instance.isEnd)
            {
                UIControl._instance.isEnd = true;
                StartCoroutine(Player._instance.player.LoadEnd());
            }
        }
        // An obstacle hit while _timer is 5 or less is ignored here and settled in OnTriggerExit.
        // Otherwise the ball dies as with a wrong-coloured ball, and the saucer is also hidden.
        if (other.gameObject.layer == Layer.obstacle)
        {//撞到障碍物
            if (AIPlayer._timer <= 5)
            {//立刻死
                return;
            }
            AIPlayer.des = true;
            tailObj.SetActive(false);
            jiasuEffect.SetActive(false);
            ballBoom.SetActive(true);
            AIFeidie.gameObject.SetActive(false);
            StartCoroutine(AIPlayer.ReliveAI());
            _rotateControlBall.gameObject.SetActive(false);
            AIPlayer.zhaozi.SetActive(false);


        }
        // The falls themselves run in Update, which gives them the whole frame until they finish.
        if (other.gameObject.layer == Layer.alivedown)
        {
            aliveDown = true;
        }
        if (other.gameObject.layer == Layer.deathdown)
        {
            deathDown = true;
        }
        // Sports balls pick a long or short animation depending on whether AIPlayer.moveSpeed
        // exceeds its startSpeed.
        if (other.gameObject.layer == Layer.basketball)
        {//篮球
            AIPlayer.isCollidBall = true;
            if (AIPlayer.moveSpeed > AIPlayer.startSpeed)
            {//加速状态
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("basketball");
            }
            else
            {//匀速状态
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("basketballShort");
            }
        }
        if (other.gameObject.layer == Layer.football)
        {//足球
            AIPlayer.isCollidBall = true;
            if (AIPlayer.moveSpeed > AIPlayer.startSpeed)
            {//加速状态
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("football");
            }
            else
            {//匀速状态
                other.gameObject.GetComponentInParent<Animator>().SetTrigger("footballShort");
            }
        }
        if (other.gameObject.layer == Layer.jiguangdeng)
        {//激光灯
            other.gameObject.GetComponent<Animator>().SetTrigger("jiguang");
        }
        // Big-jump entry and exit triggers each re-roll colours through MaterialControl before
        // flagging AIPlayer. Those flags also block UseFeidie, LayEggs and the gated items.
        if (other.gameObject.layer == Layer.dajumpUp)
        {
            MaterialControl._instance.RandomColor();
            AIPlayer.isDaJumpUp = true;
        }
        if (other.gameObject.layer == Layer.dajumpDown)
        {
            MaterialControl._instance.RandomColor();
            AIPlayer.isDaJumpDown = true;
        }
        if (other.gameObject.layer == Layer.speedUp)
        {
            AIPlayer.isClickOnce = true;
        }
    }
    /// <summary>
    /// Moves the lateral control object left by the current speed, then slows it by slideStep. The
    /// slide ends and the speed resets when the speed runs out, when the object reaches x = -4
    /// (clamped there), or when it lands within 0.5 of the centre (snapped to exactly 0). The clamp
    /// and snap set the whole local position, so any y or z offset of the control object is zeroed
    /// too.
    /// </summary>
    private void Left()
    {
        if (AIPlayer.des)
        {
            return;
        }
        _slideControlObj.transform.Translate(Vector3.left * slideSpeed);
        slideSpeed -= slideStep;
        if (slideSpeed <= 0)
        {
            slideSpeed = ShezhiSlideSpeed;//重置速度
            slideLeft = false;//关闭左滑
        }
        if (_slideControlObj.transform.localPosition.x <= -4)
        {
            _slideControlObj.transform.localPosition = new Vector3(-4, 0, 0);
            slideSpeed = ShezhiSlideSpeed;//重置速度
            slideLeft = false;//关闭左滑
        }
        else if (_slideControlObj.transform.localPosition.x >= -0.5f)
        {
            if (_slideControlObj.transform.localPosition.x <= 0.5f)
            {
                _slideControlObj.transform.localPosition = new Vector3(0, 0, 0);
                slideSpeed = ShezhiSlideSpeed;//重置速度
                slideLeft = false;//关闭左滑
            }
        }
    }
    /// <summary>
    /// Mirror of Left with the limit at x = 4. The centre snap is the same, so a slide that ends
    /// within 0.5 of the middle stops on exactly 0.
    /// </summary>
    private void Right()
    {
        if (AIPlayer.des)
        {
            return;
        }
        _slideControlObj.transform.Translate(Vector3.right * slideSpeed);
        slideSpeed -= slideStep;
        if (slideSpeed <= 0)
        {
            slideSpeed = ShezhiSlideSpeed;//重置速度
            slideRight = false;//关闭右滑
        }
        if (_slideControlObj.transform.localPosition.x >= 4)
        {
            _slideControlObj.transform.localPosition = new Vector3(4, 0, 0);
            slideSpeed = ShezhiSlideSpeed;//重置速度
            slideRight = false;//关闭右滑
        }
        else if (_slideControlObj.transform.localPosition.x >= -0.5f)
        {
            if (_slideControlObj.transform.localPosition.x <= 0.5f)
            {
                _slideControlObj.transform.localPosition = new Vector3(0, 0, 0);
                slideSpeed = ShezhiSlideSpeed;//重置速度
                slideRight = false;//关闭右滑
            }
        }
    }
    /// <summary>
    /// Rise phase of a springboard launch. The speed is reduced before moving, so the first step is
    /// already one step below shezhiTiaobanSpeed, and reaching zero hands over to TiaobanDown.
    /// </summary>
    private void TiaobanJump()
    {
        if (AIPlayer.des)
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
    /// Fall phase: the speed grows by the same step each frame until local y reaches 0. The ball
    /// then snaps to startV3, AIPlayer.tTimer returns to 0 and the speed is reset for the next
    /// launch. The snap also corrects the last step's overshoot below 0.
    /// </summary>
    private void TiaobanDown()
    {
        if (AIPlayer.des)
        {
            return;
        }
        tiaobanSpeed += tiaobanStep;
        transform.Translate(Vector3.down * tiaobanSpeed);
        if (transform.localPosition.y <= 0)
        {
            transform.localPosition = startV3;
            AIPlayer.tTimer = 0;
            tiaobanSpeed = shezhiTiaobanSpeed;
            isTiaobanJump = false;
            isTiaobanDown = false;
        }
    }
    /// <summary>
    /// Rise phase of an ordinary hop, built like TiaobanJump but with the jump speeds. At the peak
    /// it switches to down.
    /// </summary>
    private void Jump()
    {
        if (AIPlayer.des)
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
    /// Fall phase: lands once local y is at or below 0.1 rather than 0. It then snaps to startV3
    /// and restores jumpSpeed, so the next hop starts at full speed.
    /// </summary>
    private void Down()
    {
        if (AIPlayer.des)
        {
            return;
        }
        jumpSpeed += jumpStep;
        transform.Translate(Vector3.down * jumpSpeed);
        if (transform.localPosition.y <= 0.1f)
        {
            transform.localPosition = startV3;
            jumpSpeed = ShezhiJumpSpeed;
            jump = false;
            down = false;
        }
    }
}
