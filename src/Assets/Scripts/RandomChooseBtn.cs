/*
 * Handles the random-ball choice, where ball ID 12 marks random mode. Start and Update keep both
 * indicator objects active only while currentBallID is 12. Start also sets TypeDlg's randomBall
 * the same way. RandomChoose shows a notice and plays a sound. It then sets isRandom, sets both
 * current and chosen IDs to 12, and asks UserData to pick a random ball.
 */
using UnityEngine;

public class RandomChooseBtn : MonoBehaviour
{
    /// <summary>
    /// 当前预览随机
    /// </summary>
    [Header("当前预览随机小球显示")]
    public GameObject currentRandom;

    /// <summary>
    /// 当前选择随机
    /// </summary>
    [Header("当前选择随机小球显示")]
    public GameObject chooseRandom;



    private void Start()
    {
        if (UserData._instance.currentBallID == 12)
        {
            currentRandom.SetActive(true);
            chooseRandom.SetActive(true);
            TypeDlg._instance.randomBall.SetActive(true);
        }
        else
        {
            currentRandom.SetActive(false);
            chooseRandom.SetActive(false);
            TypeDlg._instance.randomBall.SetActive(false);
        }

    }

    /// <summary>
    /// Rechecks every frame, so the indicators follow currentBallID changes made elsewhere;
    /// randomBall is set only in Start and RandomChoose.
    /// </summary>
    private void Update()
    {
        //随机选择模式
        if (UserData._instance.currentBallID == 12)
        {
            currentRandom.SetActive(true);
            chooseRandom.SetActive(true);
        }
        else
        {
            currentRandom.SetActive(false);
            chooseRandom.SetActive(false);
        }
    }

    /// <summary>
    /// 选择随机模式
    /// </summary>
    public void RandomChoose()
    {
        TypeDlg._instance.patchT.text = "随机选择已拥有皮肤";
        TypeDlg._instance.Patch.SetActive(true);

        AudioManager.Instance.PlayAudioEffect("Btn");

        UserData._instance.isRandom = true;
        TypeDlg._instance.randomBall.SetActive(true);

        // Plays the preview animation for ID 12 before currentBallID and chooseBallID are set to
        // it.
        TypeDlg._instance.PlayAnim2(12, true);

        UserData._instance.currentBallID = 12;
        UserData._instance.chooseBallID = 12;
        currentRandom.SetActive(true);
        chooseRandom.SetActive(true);

        //重新选择随机球
        UserData._instance.RandomType();
    }
}
