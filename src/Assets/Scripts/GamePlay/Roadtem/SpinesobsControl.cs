/*
 * Slides its moveObs child back and forth along local z, between its position at enable time and a
 * point dis further on. It spins rotateObs one way on the outward leg and the other way on the
 * return.
 */
using DG.Tweening;
using UnityEngine;

public class SpinesobsControl : MonoBehaviour
{
    /// <summary>
    /// 移动障碍物子物体
    /// </summary>
    [Header("移动障碍物子物体")]
    public Transform moveObs;

    /// <summary>
    /// 旋转障碍物子物体
    /// </summary>
    [Header("旋转障碍物子物体")]
    public Transform rotateObs;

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
    public float dis = 10;

    /// <summary>
    /// 速度
    /// </summary>
    [Header("速度")]
    public float speed =3;

    void OnEnable()
    {
        dis= gameObject.GetComponent<Obstem>().moveDistance;
        dis = 10;
        speed = gameObject.GetComponent<Obstem>().moveSpeed;
        speed = 3;
        startPos = moveObs.transform.localPosition;
        endPos = new Vector3(startPos.x, startPos.y, startPos.z + dis);
    }

    private void Update()
    {
        // Both bounds are checked every frame. MoveTowards never overshoots, so reaching endPos
        // exactly sets toStart, and sitting at the start position sets toEnd, which is what begins
        // the first leg after enable.
        if (moveObs.transform.localPosition.z >= endPos.z)
        {
            toEnd = false;
            toStart = true;
        }
        if (moveObs.transform.localPosition.z <= startPos.z)
        {
            toEnd = true;
            toStart = false;
        }
        if (toEnd)
        {
            // Position moves at speed units per second, but the rotation below turns speed degrees
            // every frame with no deltaTime. With dis 10 and speed 3, each slide takes about 3.3
            // s.
            moveObs.transform.localPosition = Vector3.MoveTowards(moveObs.transform.localPosition, endPos, Time.deltaTime * speed);
            //旋转
            rotateObs.Rotate(-Vector3.left * speed);
        }
        if (toStart)
        {
            moveObs.transform.localPosition = Vector3.MoveTowards(moveObs.transform.localPosition, startPos, Time.deltaTime * speed);
            //旋转
            rotateObs.Rotate(Vector3.left * speed);
        }
    }

    void OnDisable()
    {
        moveObs.transform.localPosition = startPos;
    }
}
