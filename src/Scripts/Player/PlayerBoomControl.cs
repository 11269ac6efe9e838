/*
 * After a burst, PlayBoom waits 1.5 seconds. In WarMode it puts the Player back at its last passed
 * respawn point and shows the countdown; in other modes it shows the revive dialog first, then the
 * result dialog. It then hides its own object, and disabling stops any pending coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBoomControl : MonoBehaviour
{
    private void OnEnable()
    {
    }

    IEnumerator PlayBoom()
    {
        yield return new WaitForSeconds(1.5f);
        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            Vector3 nearPos1 = Player._instance.nearPos;
            Player._instance.transform.localPosition = new Vector3(0, nearPos1.y + 0.85f, nearPos1.z);
            Player._instance.player._slideControlObj.localPosition = new Vector3(nearPos1.x, 0, 0);
            Player._instance.player.transform.localPosition = Vector3.zero;
            Player._instance.player.gameObject.SetActive(true);
            Player._instance.daojishi.SetActive(true);
        }
        else
        {
            // reliveTimes starts at zero each run, so only the first burst offers a revive.
            if (Player._instance.player.reliveTimes == 0)
            {
                UIControl._instance.ShowDlg(DlgId.reliveDlg);
                Player._instance.player.reliveTimes += 1;
            }
            else
            {
                UIControl._instance.ShowDlg(DlgId.resultDlg);
                Player._instance.player.Refresh();
            }
        }

        this.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    void Update()
    {
    }
}
