/*
 * Shows a reward ball: on enable it can swap in the trial skin texture, then resets the ball
 * holder to startPos. Each frame the ball spins while the holder eases toward endPos using
 * unscaled time, so the motion still runs when Time.timeScale is 0. Once the holder arrives, the
 * object drifts forward and the holder sways left and right around endPos on a sine wave.
 * OnDisable resets the same state so the next enable starts clean.
 */
using UnityEngine;
using DG.Tweening;

public class NewRewardShow : MonoBehaviour
{
    public Material showBallM;
    public Transform showBall;
    public Transform showParent;
    public Transform startPos;
    public Transform endPos;

    float radian;
    float time;
    bool isMoveIn = true;

    /// <summary>
    /// radian grows by speed / 100 per frame and sways by up to dis on each side of endPos.x.
    /// </summary>
    float speed = 7;
    float dis = 2.5f;

    void OnEnable()
    {
        if (UserData._instance.isTrySkin)
        {
            // Changes the shared material, so every renderer using showBallM shows the trial
            // texture.
            showBallM.mainTexture = UserData._instance.ballTexture[UserData._instance.tryId];
        }
        transform.localPosition = Vector3.zero;
        showParent.localPosition = startPos.localPosition;
        isMoveIn = true;
        radian = 0;
        time = 0;
    }

    void OnDisable()
    {
        transform.localPosition = Vector3.zero;
        showParent.localPosition = startPos.localPosition;
        isMoveIn = true;
        radian = 0;
        time = 0;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        showBall.Rotate(new Vector3(1, 0, 0) * 5);
        if (isMoveIn)
        {
            // time grows by unscaled seconds and Lerp clamps it to 1, so each frame covers a
            // growing share of the remaining gap and the holder reaches endPos within about one
            // second.
            float t = time += Time.unscaledDeltaTime;
            showParent.localPosition = new Vector3(Mathf.Lerp(showParent.localPosition.x, endPos.localPosition.x, t), Mathf.Lerp(showParent.localPosition.y, endPos.localPosition.y, t), Mathf.Lerp(showParent.localPosition.z, endPos.localPosition.z, t));
            // Snaps exactly onto endPos once within 0.1 units and switches to the sway phase.
            if (Vector3.Distance(showParent.localPosition, endPos.localPosition) <= 0.1f)
            {
                Debug.LogError("移动结束...");
                isMoveIn = false;
                showParent.localPosition = endPos.localPosition;
            }
        }
        else
        {
            // Moves this object forward along its own axis at 10 units per second.
            transform.Translate(Vector3.forward * 10 * Time.unscaledDeltaTime);
            float mMax = endPos.localPosition.x + dis;
            float mMin = endPos.localPosition.x - dis;
            radian += speed / 100;
            var x = Mathf.Sin(radian) * dis ;
            // x = sin(radian) * 2.5, so the holder swings within ±2.5 of endPos.x; with speed 7,
            // radian grows by 0.07 per frame, one full swing takes about 90 frames, and the else
            // branch is the one that runs.
            if (speed <= 0)
            {
                showParent.transform.localPosition = new Vector3(endPos.localPosition.x - x, showParent.transform.localPosition.y, showParent.transform.localPosition.z);
            }
            else
            {
                showParent.transform.localPosition = new Vector3(endPos.localPosition.x + x, showParent.transform.localPosition.y, showParent.transform.localPosition.z);
            }
        }
    }
}
