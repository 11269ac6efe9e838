/*
 * Drives a spike obstacle that raises its moveObs child by dis and later lowers it back, pausing
 * timer seconds before every leg. Update does nothing unless UIControl reports a game in progress.
 * toEnd and toStart pick the current leg, and isMove says whether the wait is over. Obj is shown
 * whenever a leg begins, and it is hidden once it has stayed visible for half a second while toEnd
 * is set.
 */
using DG.Tweening;
using UnityEngine;

public class SpinesControl : MonoBehaviour
{
    /// <summary>
    /// 锥形尖刺闪现的子物体
    /// </summary>
    [Header("锥形尖刺闪现的子物体")]
    public GameObject Obj;

    /// <summary>
    /// 锥形尖刺闪现一下计时器
    /// </summary>
    [Header("锥形尖刺闪现一下计时器")]
    public float _time;

    /// <summary>
    /// 移动间隔计时器
    /// </summary>
    [Header("移动间隔计时器")]
    private float moveTimer;

    /// <summary>
    /// 是否正在移动
    /// </summary>
    [Header("是否正在移动")]
    private bool isMove;

    /// <summary>
    /// 移动障碍物子物体
    /// </summary>
    [Header("移动障碍物子物体")]
    public Transform moveObs;
    
    /// <summary>
    /// 移动终点
    /// </summary>
    [Header("移动终点")]
    private Vector3 endPos;

    /// <summary>
    /// 移动起点
    /// </summary>
    [Header("移动起点")]
    public Vector3 startPos;

    /// <summary>
    /// 指向终点
    /// </summary>
    [Header("指向终点")]
    public bool toEnd;

    /// <summary>
    /// 指向起点
    /// </summary>
    [Header("指向起点")]
    public bool toStart;

    /// <summary>
    /// 移动距离
    /// </summary>
    [Header("移动距离")]
    public float dis = 1.5f;

    /// <summary>
    /// 移动的时间间隔
    /// </summary>
    [Header("移动的时间间隔")]
    public float timer=5;

    /// <summary>
    /// 速度
    /// </summary>
    [Header("速度")]
    public float speed = 30;

    /// <summary>
    /// 向下移动速度
    /// </summary>
    [Header("向下移动速度")]
    public float downSpeed = 3;

    void OnEnable()
    {
        Obj.SetActive(false);
        moveTimer = 0;
        isMove = false;
        downSpeed = gameObject.GetComponent<Obstem>().moveDownSpeed;
        downSpeed = 3;
        dis= gameObject.GetComponent<Obstem>().moveDistance;
        dis = 1.5f;
        speed = gameObject.GetComponent<Obstem>().moveSpeed;
        speed = 30;
        timer= gameObject.GetComponent<Obstem>().Timer;
        timer = 5;
        startPos = moveObs.transform.localPosition;
        // endPos sits dis above the start in local y. With dis 1.5 and speed 30 the rise takes
        // 0.05 s, and with downSpeed 3 the descent takes 0.5 s.
        endPos = new Vector3(startPos.x, startPos.y+ dis, startPos.z);
    }

    private void Update()
    {
        if (!UIControl._instance.isGame)
        {
            return;
        }
        if (toEnd&&Obj.activeInHierarchy)
        {
            if (_time >= .5f)
            {
                Obj.SetActive(false);
                _time = 0;
            }
            else
            {
                _time += Time.deltaTime;
            }
        }
        // Arrival checks run before this frame's movement, so a leg that reaches its target is
        // noticed on the next frame. Each arrival flips the direction and clears isMove, so the
        // next leg waits for the timer again.
        if (!toStart)
        {
            if (moveObs.transform.localPosition.y >= endPos.y)
            {
                moveObs.transform.localPosition = endPos;
                toEnd = false;
                toStart = true;
                isMove = false;
            }
        }
        if (!toEnd)
        {
            
            if (moveObs.transform.localPosition.y <= startPos.y)
            {
                moveObs.transform.localPosition = startPos;
                toEnd = true;
                toStart = false;
                isMove = false;
            }
        }
        if (!isMove)
        {
            // With timer 5, every leg begins 5 s after the previous one ended, so a full cycle
            // lasts about 5 + 0.05 + 5 + 0.5 seconds.
            moveTimer += Time.deltaTime;
            if (moveTimer >= timer)
            {
                moveTimer = 0;
                isMove = true;
                Obj.SetActive(true);
            }
        }
        if (toEnd&&isMove)
        {
            moveObs.transform.localPosition = Vector3.MoveTowards(moveObs.transform.localPosition, endPos, Time.deltaTime * speed);
        }
        if (toStart&&isMove)
        {
            moveObs.transform.localPosition = Vector3.MoveTowards(moveObs.transform.localPosition, startPos, Time.deltaTime * downSpeed);
        }
    }

    void OnDisable()
    {
        // Putting moveObs back at startPos means the next OnEnable reads the same start point and
        // endPos.
        moveObs.transform.localPosition = startPos;
        Obj.SetActive(false);
    }
}
