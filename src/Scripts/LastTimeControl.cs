/*
 * On-screen five-second countdown: timer counts scaled time while Player.des is false, shows 5
 * down to 1 one second at a time with one "daojishi" sound per second, and shows the time-up text
 * from 5 to 5.5 s. At that point it ends the run, shows the explosion, and opens the result dialog
 * 1.5 s later through LoadResult.
 */
using UnityEngine;
using System.Collections;

public class LastTimeControl : MonoBehaviour
{
    public UnityEngine.UI.Text lastTime;
    private bool isEnd = false;
    private float timer = 0f;
    private bool isPlay = false;
    private bool isChange = false;

    void OnEnable()
    {
        isEnd = false;
        isPlay = false;
        isChange = false;
        timer = 0f;
        // Re-enabling the object restarts the countdown from 5.
        lastTime.text = "5";
    }

    void Start()
    {

    }

    void Update()
    {
        // Returning early also stops timer, so the countdown pauses while des is set, including
        // after this script sets it at the end.
        if (Player._instance.des)
            return;

        timer += Time.deltaTime;
        if (timer <= 1)
        {
            // Seconds 1, 3 and 5 clear isPlay, while seconds 2 and 4 clear isChange. On the first
            // frame of a new second both flags are false, so the sound plays once; later frames of
            // that second keep one flag set and stay silent.
            isPlay = false;
            lastTime.text = "5";
            if (!isPlay && !isChange)
            {
                AudioManager.Instance.PlayAudioEffect("daojishi");
                isChange = true;
                isPlay = true;
            }
        }
        else if (timer <= 2)
        {
            isChange = false;

            lastTime.text = "4";
            if (!isPlay && !isChange)
            {
                AudioManager.Instance.PlayAudioEffect("daojishi");
                isChange = true;
                isPlay = true;
            }
        }
        else if (timer <= 3)
        {
            isPlay = false;
            lastTime.text = "3";
            if (!isPlay && !isChange)
            {
                AudioManager.Instance.PlayAudioEffect("daojishi");
                isChange = true;
                isPlay = true;
            }
        }
        else if (timer <= 4)
        {
            isChange = false;

            lastTime.text = "2";
            if (!isPlay && !isChange)
            {
                AudioManager.Instance.PlayAudioEffect("daojishi");
                isChange = true;
                isPlay = true;
            }
        }
        else if (timer <= 5)
        {
            isPlay = false;
            lastTime.text = "1";
            if (!isPlay && !isChange)
            {
                AudioManager.Instance.PlayAudioEffect("daojishi");
                isChange = true;
                isPlay = true;
            }
        }
        else if (timer <= 5.5f)
        {
            // Runs only while timer is between 5 and 5.5, and isEnd limits the end sequence to a
            // single run.
            lastTime.text = "时间到";
            if (!isEnd)
            {
                isEnd = true;

                if (Player._instance.des)
                {
                    UIControl._instance.ShowDlg(DlgId.resultDlg);
                    Player._instance.player.Refresh();
                    gameObject.SetActive(false);
                }
                else
                {
                    // Setting des also makes Update return early from now on, so LoadResult alone
                    // finishes the sequence.
                    Player._instance.des = true;
                    Player._instance.player._rotateControlBall.gameObject.SetActive(false);
                    Player._instance.player.ballBoom.SetActive(true);

                    StartCoroutine(LoadResult());
                }
                
            }
        }
    }

    IEnumerator LoadResult()
    {
        // Leaves the explosion visible for 1.5 s before the result dialog opens and the control
        // ball comes back.
        yield return new WaitForSeconds(1.5f);
        Player._instance.player.ballBoom.SetActive(false);

        UIControl._instance.ShowDlg(DlgId.resultDlg);
        Player._instance.player.Refresh();
        Player._instance.player._rotateControlBall.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
