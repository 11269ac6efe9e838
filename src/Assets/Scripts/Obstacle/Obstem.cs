/*
 * Pooled obstacle or pickup unit created by ObstacleControl.CreateObs, which passes motion values
 * to Info before activating it. Each time the unit is enabled it replays its Idle animation and
 * turns its listed trigger colliders back on; HideCollider turns them off. restore sends it back
 * through the pool base and resets its scale. PlaySound plays an effect only when the player is
 * near and Player._instance.des is false.
 */
using JalveTia.Pool;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class Obstem : Pooled_BehaviorUnit
{
    [Header("道具归属类型")]
    public _propType _prop;

    [HideInInspector]
    public float moveSpeed;
    [HideInInspector]
    public float moveDistance;
    [HideInInspector]
    public float Timer;
    [HideInInspector]
    public float moveDownSpeed;

    Animator animator;

    bool isCutDown;

    [Header("弹簧拳的Idle动画播放")]
    public Animation anima;
    [Header("弹簧拳上的触发器")]
    public List<Transform> triigers;

    private void OnEnable()
    {
        if (anima != null)
        {
            anima.Play("Idle");
        }
        // Runs on every activation, so a unit whose triggers were turned off by HideCollider comes
        // back from the pool with working triggers; each non-null entry must carry a BoxCollider.
        foreach(var item in triigers)
        {
            if (item != null)
            {
                item.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    public void HideCollider()
    {
        foreach (var item in triigers)
        {
            if (item != null)
            {
                item.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    protected override void OnInitFirst()
    {
        animator = GetComponent<Animator>();
    }

    protected override void OnInitSecond()
    {
    }

    // Update is called once per frame
    protected override void OnUpdate()
    {
        // Units whose prefab has no Animator skip the rest of the update.
        if (animator == null)
        {
            return;
        }
        // isCutDown follows Player._instance.des, changing only on frames where the two differ.
        if (Player._instance.des && !isCutDown)
        {
            isCutDown = true;
        }
        else if (!Player._instance.des && isCutDown)
        {
            isCutDown = false;
        }
    }

    public override void restore()
    {
        base.restore();
        // Resets scale after the base restore so the next use starts at 1,1,1.
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void Info(float speed,float distance,float timer,float downSpeed)
    {
        moveSpeed = speed;
        moveDistance = distance;
        Timer = timer;
        moveDownSpeed = downSpeed;
    }

    public void PlaySound()
    {
        if (Player._instance.des)
        {
            return;
        }
        // Plays only within 30 world units of the player.
        if (Vector3.Distance(transform.position,Player._instance.transform.position)<=30)
        {
            AudioManager.Instance.PlayAudioEffect("chuizi");
        }
    }
}
