/*
 * Shows a relive prompt with the remaining time, the best time for the current checkpoint and how
 * far along the course the player got, then counts down from 5 seconds. If the countdown finishes,
 * play stops, AI players are flagged and the result dialog opens; disabling the dialog stops that
 * coroutine, so leaving through a button cancels the automatic result. The buttons restart
 * checkpoint mode on a rebuilt course, place the player back at its saved near position after a
 * video ad, or skip straight to the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReliveDlg : MonoBehaviour
{
    [Header("复活按钮")]
    public GameObject reliveBtn;
    [Header("重来按钮")]
    public GameObject againBtn;
    [Header("当前使用时间")]
    public Text currentUseTimes;
    [Header("最佳纪录")]
    public Text currentPointTimes;

    [Header("显示与终点的距离百分比")]
    public Text disToEnd;
    private float distance;

    [Header("复活倒计时显示")]
    public Text timeText;
    /// <summary>
    /// Countdown seconds; OnEnable resets it to 5 each time, whatever OnDisable left.
    /// </summary>
    private int _reliveTime = 5;
    [Header("倒计时缩放动画")]
    public Animation daojishiAnima;

    public GameObject Coin;

    private void OnEnable()
    {
        Coin.SetActive(false);
        int currentPoint = GameData._instance.GetInt("currentPointID", 0);
        float timeLimit = UserData._instance.TimeLimits[currentPoint];
        // Remaining time is this checkpoint's limit minus the time used: a limit of 60 with 42.5
        // used shows 17.5秒.
        currentUseTimes.text = (timeLimit - Player._instance.myUseTimes).ToString() + "秒";
        // On checkpoint 0 only the restart button is offered; every other checkpoint offers relive
        // instead.
        if(currentPoint == 0)
        {
            againBtn.SetActive(true);
            reliveBtn.SetActive(false);
        }
        else
        {
            againBtn.SetActive(false);
            reliveBtn.SetActive(true);
        }
        // The best time is read per checkpoint under point_ plus its index, defaulting to 0.
        string bestTimeKey = "point_" + currentPoint;
        float pointBestTime = GameData._instance.GetFloat(bestTimeKey, 0f);

        currentPointTimes.text = pointBestTime.ToString() + "`S";
        distance = RoadControl._instance.roadEndPosfList[RoadControl._instance.roadEndPosfList.Count - 1].transform.position.z;
        // Progress is the player's local z over the z of the last road end, truncated to a whole
        // percent: z 45 of 120 gives 37%.
        disToEnd.text = "本关已完成" + (((int)(Player._instance.transform.localPosition.z / distance * 100)).ToString() + "%");

        _reliveTime = 5;
        timeText.text = _reliveTime.ToString();
        StartCoroutine(LoadReliveTime());
    }

    IEnumerator LoadReliveTime()
    {
        
        // Each pass waits one second, then plays the pulse animation and sound and shows the
        // decremented value, so the number drops from 5 to 0 over five seconds.
        while (_reliveTime > 0)
        {
            yield return new WaitForSeconds(1);
            daojishiAnima.Play("CountDown2");
            AudioManager.Instance.PlayAudioEffect("relive");
            _reliveTime--;
            timeText.text = _reliveTime.ToString();
            
        }
        // When time runs out the run ends: play stops, every AI player is flagged des, the result
        // dialog opens and the player is refreshed.
        UIControl._instance.isGame = false;

        for(int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
        {
            UIControl._instance.AIPlayers[i].des = true;
        }

        UIControl._instance.ShowDlg(DlgId.resultDlg);
        Player._instance.player.Refresh();
    }

    private void OnDisable()
    {
        Coin.SetActive(true);
        _reliveTime = 10;
        // Stopping coroutines here cancels a running countdown whenever the dialog is hidden, for
        // example by a relive.
        StopAllCoroutines();
    }

    /// <summary>
    /// 按钮点击事件
    /// </summary>
    /// <param name="btn">按钮</param>
    public void onBtnLisenter(Button btn)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        switch (btn.name)
        {

            // Rebuilds the course in checkpoint mode with every toggle off, opens the checkpoint
            // run dialog and zeroes its timer fields and clock text so the run starts again at
            // 00:00.
            case "AgainBtn":
                //显示开始的界面
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                //单机模式
                for (int j = 0; j < UIControl._instance.Toggles.Count; j++)
                {
                    UIControl._instance.Toggles[j].isOn = false;
                }
                UIControl._instance.gameMode = GameMode.Checkpoint;
                //销毁所有的道路
                RoadControl._instance.DesObjAll();
                //UI进度条位置重置
                UIControl._instance.Init();
                //创建起点
                RoadControl._instance.CreateStart();
                //创建检查点
                RoadControl._instance.CreateCheckpoint();
                //创建终点
                RoadControl._instance.CreateEnd();
                UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
                CheckpointRunDlg._instance.timer = 0;
                CheckpointRunDlg._instance.wholeSeconds = 0;
                CheckpointRunDlg._instance.elapsedSeconds = 0;
                CheckpointRunDlg._instance.gameTime.text = "00:00";

                //隐藏机器人
                UIControl._instance.HideAIPlayer();
                break;
            case "ReliveBtn":
                SDKTool._instan.TrackStatistics("event_3");
                AudioManager.Instance.PlayAudioEffect("Btn");
                // Relive runs in the ad callback: the player moves to nearPos raised by 0.85, its
                // sideways offset goes to the slide control, the inner player is recentred, the
                // rolling ball re-enabled, the timer cleared and daojishi shown, then the run
                // dialog for the current mode opens.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    Debug.LogError("111111111111");
                    //恢复到上一个锚点
                    Vector3 changePreNode = Player._instance.transform.position;

                    Vector3 nearNode = Player._instance.nearPos;
                    Player._instance.transform.localPosition = new Vector3(0, nearNode.y + 0.85f, nearNode.z);
                    Player._instance.player._slideControlObj.localPosition = new Vector3(nearNode.x, 0, 0);

                    Player._instance.player.transform.localPosition = Vector3.zero;
                    //滚动物体可以使用
                    Player._instance.player._rotateControlBall.gameObject.SetActive(true);
                   
                    Player._instance._timer = 0;
                    Player._instance.daojishi.SetActive(true);
                    if (UIControl._instance.gameMode == GameMode.WarMode)
                    {
                        UIControl._instance.ShowDlg(DlgId.runDlg);
                    }
                    else
                    {
                        UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
                    }
                });
                break;
            case "SkipBtn":
                UIControl._instance.isGame = false;

                for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
                {
                    UIControl._instance.AIPlayers[i].des = true;
                }

                // Unlike the countdown ending, skipping also re-enables the rolling ball before
                // the result dialog opens.
                Player._instance.player._rotateControlBall.gameObject.SetActive(true);
                UIControl._instance.ShowDlg(DlgId.resultDlg);
                Player._instance.player.Refresh();
                break;
            default:
                break;
        }
    }


}
