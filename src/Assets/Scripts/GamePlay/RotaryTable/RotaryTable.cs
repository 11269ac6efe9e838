/*
 * Runs a wheel-style draw. Move_Marquee takes a result index, and StarMove steps a marker across
 * GoodsTransform with a delay that grows toward the end. It then reads back the slot the marker
 * stopped on and plays the Twinkle animation; when that finishes, AddPlayer grants the role.
 * operation is set from the start of a spin until the twinkle callback clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RotaryTable : MonoBehaviour
{
    public static RotaryTable Instance;
    public List<Transform> GoodsTransform;
    public Transform Marquee;
    public int Index;
    /// <summary>
    /// Starts at -1 so the first step lands on slot 0. It is never reset, so each spin continues
    /// from wherever the last one stopped.
    /// </summary>
    int Number = -1;

    public int OldNum = 0;

    public int Number_Turns = 33;
    int NumRandom = 1;

    /// <summary>
    /// 随后闪烁的动画
    /// </summary>
    [Header("随后闪烁的动画")]
    public Animation Twinkle;

    /// <summary>
    /// 是否禁止操作
    /// </summary>
    [Header("是否禁止操作")]
    public bool operation;
    private void Awake()
    {
        Instance = this;
    }
    private void OnEnable()
    {
        operation = false;
        Marquee.gameObject.SetActive(false);
    }
    void Start()
    {
        OldNum = 0;

    }
    public void Move_Marquee(int _index)
    {
        Debug.LogError("随机角色..." + _index);
        operation = true;
        _index = _index % 12;
        //用于确定抽中的属性
        Index = _index;
        // Raised by the index here and reset after the spin to 33 + (10 - result), so the step
        // count also depends on the previous result.
        Number_Turns = Number_Turns + Index;
        Debug.LogError(Number_Turns + "==========");
        StartCoroutine(StarMove(0.05f));
    }


    IEnumerator StarMove(float time)
    {
        //每次结束不会暂停在null位置，将起始设为-1，第一次转动设为Marquee位置为0，及从0开始。
        Marquee.gameObject.SetActive(true);
        // The loop makes Number_Turns + 1 steps, and later thresholds override earlier ones. With
        // Number_Turns 38, steps 0–27 wait 0.05 s, 28–32 wait 0.15 s, 33–35 wait 0.2 s and 36–38
        // wait 0.3 s.
        for (int i = 0; i <= Number_Turns; i++)
        {
            if (i >= Number_Turns - 10)
            {
                time = .15f;
            }
            if (i >= Number_Turns - 5)
            {
                time = 0.2f;
            }
            if (i >= Number_Turns - 2)
            {
                time = 0.3f;
            }
            yield return new WaitForSeconds(time);
            Number += 1;
            if (Number >= GoodsTransform.Count)
            {
                Number = 0;
            }
            Marquee.transform.position = GoodsTransform[Number].position;

        }
        // The result is the slot whose position equals the marker's; if two slots share a
        // position, the later one wins.
        for (int i = 0; i < GoodsTransform.Count; i++)
        {
            if (Marquee.transform.position == GoodsTransform[i].position)
            {
                Index = i;
            }
        }
        Debug.LogError("移动完..." + Index);



        OldNum = Index;
        Number_Turns = 33 + (10 - OldNum);
        Twinkle.Play("Twinkle");
        StartCoroutine(AnimListener(Twinkle, "Twinkle", () =>
        {
            AddPlayer(Index);
            Marquee.gameObject.SetActive(false);
            operation = false;
        }));
    }

    public void AddPlayer(int id)
    {
        // Takes 1800 coins, marks the role as owned and makes it the chosen, real and current
        // ball. It then stores all of these and refreshes the ball texture and the scroll view.
        UserData._instance.CoinNum -= 1800;

        GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
        ConfigList._instance.RoleConfig.GetInfo(id).Have = 1;
        UserData._instance.chooseBallID = id;
        UserData._instance.reallyBallID = id;
        UserData._instance.currentBallID = id;
        GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
        GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
        GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);
        TypeDlg._instance.PlayAnim(true);
        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
        ConfigList._instance.RoleConfig.SaveData();

        ScrollRectHelper._instance.CheckInfo();
    }

    public void handOnBack()
    {
    }

    IEnumerator AnimListener(Animation _ShowAnim, string animName, System.Action act = null)
    {
        // Polls once per frame while the named clip plays, then runs the callback once. If the
        // clip is not playing at the first check, the callback runs straight away.
        while (true)
        {
            if (_ShowAnim.IsPlaying(animName))
            {
                yield return null;
                continue;
            }
            act?.Invoke();
            break;
        }
    }

    public void AddPlayerBack()
    {
    }
}
