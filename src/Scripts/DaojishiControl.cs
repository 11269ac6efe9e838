/*
 * Countdown overlay: on enable it plays the "daojishi" animation and passes UserData.AnimListener
 * a callback that finishes the transition and then hides this object. The path depends on state.
 * The first start of a game (UIControl.isStart) calls StartGame. A player who is not playing only
 * gets isPlay set back. Otherwise it runs a full reset of Player and its player object before the
 * countdown. The public Play…Sound methods only play voice effects, and nothing here calls them.
 */
using UnityEngine;

public class DaojishiControl : MonoBehaviour
{
    [Header("倒计时动画")]
    public Animation daojishiAnima;
    private void OnEnable()
    {
        // Started before the branch, so all three paths count down on the same animation.
        daojishiAnima.Play("daojishi");
        // The callback clears isStart, so later enables take one of the other two paths.
        if (UIControl._instance.isStart)
        {
            StartCoroutine(UserData._instance.AnimListener(daojishiAnima, "daojishi", () =>
            {
                if (UIControl._instance.gameMode == GameMode.Checkpoint)
                {
                    // Checkpoint mode hides its tips and sets timeGo's speed to 1; other modes
                    // hide only RunDlg's tips.
                    CheckpointRunDlg._instance.Tips.SetActive(false);
                    CheckpointRunDlg._instance.timeGo.speed = 1;                    
                }
                else
                    RunDlg._instance.Tips.SetActive(false);

                // The flags are cleared before StartGame so that StartGame sees the player as not
                // finished.
                Player._instance.isMyEnd = false;
                UIControl._instance.isStart = false;
                UIControl._instance.StartGame();
                // Checkpoint mode shows its pause button, while other modes keep RunDlg's pause
                // button hidden.
                if (UIControl._instance.gameMode == GameMode.Checkpoint)
                    CheckpointRunDlg._instance.PauseBtn.SetActive(true);
                else
                    RunDlg._instance.PauseBtn.SetActive(false);
                // Hides the countdown; OnDisable then stops any coroutine still running on this
                // object.
                gameObject.SetActive(false);


            }));
        }
        else if (Player._instance.isPlay == false)
        {
            // This path is taken when a game is already under way but Player.isPlay is false. The
            // countdown only restores the mode's UI and turns play back on.
            StartCoroutine(UserData._instance.AnimListener(daojishiAnima, "daojishi", () =>
            {
                // War mode hides the distance display. Checkpoint mode shows the pause button
                // again and sets timeGo's speed back to 1.
                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    RunDlg._instance.toEndDistance.gameObject.SetActive(false);
                }
                else
                {
                    CheckpointRunDlg._instance.PauseBtn.SetActive(true);
                    CheckpointRunDlg._instance.timeGo.speed = 1;

                }
                Player._instance.des = false;
                Player._instance.isPlay = true;
                gameObject.SetActive(false);

            }));
        }
        else
        {
            // Player.isPlay is already true here, so every listed flag, timer and speed on Player
            // and its player object goes back to its starting value before the countdown plays.
            Player._instance.isDangong = false;
            Player._instance.isUse = false;
            Player._instance.isGetMoshui = false;
            Player._instance.isGetQipao = false;
            Player._instance.stopTimer = 0;
            Player._instance._MoshuiAnima.gameObject.SetActive(false);
            Player._instance._JinggaoAnima.gameObject.SetActive(false);
            Player._instance.bigTimer = 0;
            Player._instance.isPlay = true;
            Player._instance.backTimer = 0;
            Player._instance._timer = 0;
            Player._instance._timer1 = 0;
            Player._instance._timer2 = 0;
            Player._instance.tTimer = 0;
            Player._instance.isSpeedUp = false;
            Player._instance.isSpeedDown = false;
            Player._instance.isSpeedDownOver = false;
            Player._instance.isClickOnce = false;
            Player._instance.isJiasudaiSpeedUp = false;
            // Speeds come from the stored start or setting values (startSpeed and the Shezhi…
            // fields), so changing those fields changes the values restored here.
            Player._instance.moveSpeed = Player._instance.startSpeed;
            Player._instance.player.isPassInTeach = false;
            // The rotate speed is reset to a fixed 20 rather than to a stored setting.
            Player._instance.player.rotateSpeed = 20f;
            Player._instance.player.obsV = new Vector3(0f, 0f, 0f);
            Player._instance.player.praiseDis = 0f;
            Player._instance.player.isInPraise = false;            

            Player._instance.player.Niba_qiu.SetActive(false);
            Player._instance.player._qipao.SetActive(false);
            Player._instance.player.Feidie.gameObject.SetActive(false);
            Player._instance.player.jiasuEffect.SetActive(false);

            // Puts the player object back at its parent's origin.
            Player._instance.player.transform.localPosition = new Vector3(0f,0f, 0f);
            Player._instance.player.aliveDownSpeed = 0f;
            Player._instance.player.deathDownSpeed = 0f;
            Player._instance.player.aliveDown = false;
            Player._instance.player.deathDown = false;
            Player._instance.player.jump = false;
            Player._instance.player.down = false;
            Player._instance.player.isEndPos = false;
            Player._instance.player.isFnish = false;
            Player._instance.player.isOpenNext = false;
            Player._instance.player.isOff = false;
            Player._instance.player.isInTiaoban = false;
            Player._instance.player.isInEndpos = false;
            Player._instance.player.isTiaobanJump = false;
            Player._instance.player.isTiaobanDown = false;
            Player._instance.player.isLeftTeach = false;
            Player._instance.player.isRightTeach = false;
            Player._instance.player.isPushTeach = false;
            Player._instance.player.isTrrigerTeach = false;
            Player._instance.player.isJiasudaiTeach = false;
            Player._instance.player.isFnishJiasudai = false;
            Player._instance.player.tiaobanSpeed = Player._instance.player.shezhiTiaobanSpeed;
            Player._instance.player.slideLeft = false;
            Player._instance.player.slideRight = false;
            Player._instance.player.isStop = false;
            Player._instance.player.sTimer = 0;
            Player._instance.player.isEndShow = false;
            Player._instance.player.jumpSpeed = Player._instance.player.ShezhiJumpSpeed;
            Player._instance.player.slideSpeed = Player._instance.player.ShezhiSlideSpeed;
            // The run dialog for the current mode is shown at once, behind the running countdown.
            if (UIControl._instance.gameMode == GameMode.WarMode)
                UIControl._instance.ShowDlg(DlgId.runDlg);
            else
                UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
            // When the countdown ends, the callback hides the explosion object, shows the control
            // ball again, and turns the tail on 0.1 s later.
            StartCoroutine(UserData._instance.AnimListener(daojishiAnima, "daojishi", () =>
            {
                if (UIControl._instance.gameMode == GameMode.WarMode)
                {
                    RunDlg._instance.toEndDistance.gameObject.SetActive(false);
                }
                else
                {
                    CheckpointRunDlg._instance.timeGo.speed = 1;
                    CheckpointRunDlg._instance.PauseBtn.SetActive(true);
                }
                Player._instance.des = false; ;
                Player._instance._timer = 0;
                Player._instance.player.ballBoom.SetActive(false);
                Player._instance.player._rotateControlBall.gameObject.SetActive(true);
                // Invoke finds the method by its name string, so renaming LoadTailing would break
                // this call silently.
                Invoke("LoadTailing", 0.1f);
                gameObject.SetActive(false);

            }));
        }
    }

    void LoadTailing()
    {
        Player._instance.player.tailObj.SetActive(true);
    }

    private void OnDisable()
    {
        // Stops AnimListener coroutines that are still pending, so hiding the overlay early
        // cancels its callback.
        StopAllCoroutines();
    }

    void Update()
    {

    }
    public void PlayThreeSound()
    {
        AudioManager.Instance.PlayAudioEffect("VO_3");
    }
    public void PlayTwoSound()
    {        
        AudioManager.Instance.PlayAudioEffect("VO_2");
    }
    public void PlayGoSound()
    {
        AudioManager.Instance.PlayAudioEffect("VO_Go");
    }
}
