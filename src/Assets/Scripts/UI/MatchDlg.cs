/*
 * Runs the pre-race matchmaking screen for the two AI opponents in UIControl's AIPlayers list. On
 * enable it keeps any opponent flagged isAgain and rolls a rank, ball, name and avatar for the
 * others. It fills the name, avatar, frame and ball slots from their _AIInfo indices and starts
 * two coroutines: one builds the road after a short delay, the other runs a fake countdown that
 * reveals the opponents one at a time and then opens runDlg. OnDisable clears both isAgain flags
 * and restores the light and the countdown display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MatchDlg : MonoBehaviour
{
    public GameObject ButtonList;
    [Header("变换场景灯")]
    public Transform LightingTransf;
    [Header("场景中AI1球材质")]
    public Material AI1ball;
    [Header("场景中AI2球材质")]
    public Material AI2ball;

    [Header("玩家自己的球的昵称")]
    public Text PlayerName;
    [Header("玩家自己的球的头像")]
    public Image PlayerTouxiang;
    [Header("玩家段位框")]
    public Image PlayerKuang;

    [Header("AI1球的昵称")]
    public Text AI1Name;
    [Header("AI1球的头像")]
    public Image AI1Touxiang;
    [Header("AI1段位框")]
    public Image AI1Kuang;

    [Header("AI2球的昵称")]
    public Text AI2Name;
    [Header("AI2球的头像")]
    public Image AI2Touxiang;
    [Header("AI2段位框")]
    public Image AI2Kuang;

    [Header("匹配中角色显示")]
    public GameObject LoadAI1;
    public GameObject LoadAI2;

    [Header("匹配成功角色显示")]
    public GameObject AIInfo1;
    public GameObject AIInfo2;

    [Header("匹配时间显示")]
    public GameObject MatchTimeShow;
    [Header("匹配成功显示")]
    public GameObject MatchSucess;
    [Header("显示数字变化")]
    public Image NumImage;
    [Header("数字变换贴图")]
    public List<Sprite> NumSprites;
    [Header("数字下标")]
    public int index;
    [Header("随机匹配时间")]
    public int matchTime;
    /// <summary>
    /// Cached from AIPlayers slots 0 and 1 in OnEnable; LoadTime reads their isAgain flags to
    /// choose its reveal sequence.
    /// </summary>
    private AIPlayer AI1;
    private AIPlayer AI2;

    private void OnEnable()
    {
        Debug.LogError(UserData._instance.CoinNum);
        // The light is turned for this screen and set back to (90, 0, 0) in OnDisable.
        LightingTransf.rotation = Quaternion.Euler(new Vector3(50, -30, 0));
        PlayerKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
        AI1 = UIControl._instance.AIPlayers[0];
        AI2 = UIControl._instance.AIPlayers[1];
        // When only the second opponent is kept, its identity moves into slot 0 and the flags
        // swap. A kept opponent then always sits in AI1 and only AI2 is rolled below, which
        // matches the two sequences LoadTime has.
        if (AI1.isAgain == false && AI2.isAgain == true)
        {
            AI1._AIInfo._BallID = AI2._AIInfo._BallID;
            AI1._AIInfo._IDIndex = AI2._AIInfo._IDIndex;
            AI1._AIInfo._LevelIndex = AI2._AIInfo._LevelIndex;
            AI1._AIInfo._TouxiangIndex = AI2._AIInfo._TouxiangIndex;
            AI1.AIPlayerID = AI2.AIPlayerID;
            AI1.AITouxiangID = AI2.AITouxiangID;
            AI1.AIreallyBallID = AI2.AIreallyBallID;
            AI1._dIndex = AI2._dIndex;
            AI1.isAgain = true;
            AI2.isAgain = false;
        }
        if (AI1.isAgain == false)
        {
            // Opponent rank stays within one step of the player's and is clamped at both ends;
            // Random.Range with ints excludes its maximum. Player rank 0 gives 0 or 1, a player at
            // the last LevelInfo rank L gets L-1 or L, and rank 3 in between gets 2, 3 or 4.
            int levelIndex = 0;
            if (UserData._instance.MyLevelInfo.LevelIndex <= 0)
            {
                levelIndex = UnityEngine.Random.Range(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.LevelIndex + 2);
            }
            else if (UserData._instance.MyLevelInfo.LevelIndex >= UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex)
            {
                levelIndex = UnityEngine.Random.Range(UserData._instance.MyLevelInfo.LevelIndex - 1, UserData._instance.MyLevelInfo.LevelIndex + 1);
            }
            else
            {
                levelIndex = UnityEngine.Random.Range(UserData._instance.MyLevelInfo.LevelIndex - 1, UserData._instance.MyLevelInfo.LevelIndex + 2);
            }
            AI1._dIndex = levelIndex;
            AI1._AIInfo._LevelIndex = levelIndex;
            int randomBallID = UnityEngine.Random.Range(0, UserData._instance.ballTexture.Count);
            // Rerolls until the ball differs from the player's saved ball, so ballTexture needs at
            // least two entries for this loop to end.
            while (randomBallID == GameData._instance.GetInt("reallyBallID"))
            {
                randomBallID = UnityEngine.Random.Range(0, UserData._instance.ballTexture.Count);
            }
            UIControl._instance.AIPlayers[0].AIreallyBallID = randomBallID;
            // The ball's burst effect takes the colour at the same index, so ballBoomColors must
            // cover every ballTexture index.
            UIControl._instance.AIPlayers[0].AIplayer.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[randomBallID];
            UIControl._instance.AIPlayers[0]._AIInfo._BallID = randomBallID;
            int randomplayerID = UnityEngine.Random.Range(0, UserData._instance._rankingNameInfoList.Count);
            // Rerolls while the picked ranking name equals the player's own ID, so an opponent
            // never shows the player's name.
            while (UserData._instance._rankingNameInfoList[randomplayerID].Name == Player._instance.PlayerID)
            {
                randomplayerID = UnityEngine.Random.Range(0, UserData._instance._rankingNameInfoList.Count);
            }
            UIControl._instance.AIPlayers[0].AIPlayerID = randomplayerID;
            UIControl._instance.AIPlayers[0]._AIInfo._IDIndex = randomplayerID;
            int randomtouxiangID = UnityEngine.Random.Range(0, UserData._instance._touxiangSprites.Count);
            // The avatar must differ from the player's current TouxiangID.
            while (randomtouxiangID == Player._instance.TouxiangID)
            {
                randomtouxiangID = UnityEngine.Random.Range(0, UserData._instance._touxiangSprites.Count);
            }
            UIControl._instance.AIPlayers[0].AITouxiangID = randomtouxiangID;
            UIControl._instance.AIPlayers[0]._AIInfo._TouxiangIndex = randomtouxiangID;
        }
        // The same rolls for the second opponent, with each loop also excluding slot 0's choice,
        // so the two opponents never share a ball, a name index or an avatar.
        if (AI2.isAgain == false)
        {
            int levelIndex = 0;
            if (UserData._instance.MyLevelInfo.LevelIndex <= 0)
            {
                levelIndex = UnityEngine.Random.Range(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.LevelIndex + 2);
            }
            else if (UserData._instance.MyLevelInfo.LevelIndex >= UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex)
            {
                levelIndex = UnityEngine.Random.Range(UserData._instance.MyLevelInfo.LevelIndex - 1, UserData._instance.MyLevelInfo.LevelIndex + 1);
            }
            else
            {
                levelIndex = UnityEngine.Random.Range(UserData._instance.MyLevelInfo.LevelIndex - 1, UserData._instance.MyLevelInfo.LevelIndex + 2);
            }
            UIControl._instance.AIPlayers[1]._dIndex = levelIndex;
            UIControl._instance.AIPlayers[1]._AIInfo._LevelIndex = levelIndex;
            int randomBallID = UnityEngine.Random.Range(0, UserData._instance.ballTexture.Count);
            while (randomBallID == GameData._instance.GetInt("reallyBallID") || randomBallID == UIControl._instance.AIPlayers[0].AIreallyBallID)
            {
                randomBallID = UnityEngine.Random.Range(0, UserData._instance.ballTexture.Count);
            }
            UIControl._instance.AIPlayers[1].AIreallyBallID = randomBallID;
            UIControl._instance.AIPlayers[1].AIplayer.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[randomBallID];
            UIControl._instance.AIPlayers[1]._AIInfo._BallID = randomBallID;
            // Refreshes the player's avatar from saved data before it is excluded here and shown
            // in PlayerTouxiang below.
            Player._instance.TouxiangID = GameData._instance.GetInt("TouxiangID");
            int randomplayerID = UnityEngine.Random.Range(0, UserData._instance._rankingNameInfoList.Count);
            while (UserData._instance._rankingNameInfoList[randomplayerID].Name == Player._instance.PlayerID || randomplayerID == UIControl._instance.AIPlayers[0].AIPlayerID)
            {
                randomplayerID = UnityEngine.Random.Range(0, UserData._instance._rankingNameInfoList.Count);
            }
            UIControl._instance.AIPlayers[1].AIPlayerID = randomplayerID;
            UIControl._instance.AIPlayers[1]._AIInfo._IDIndex = randomplayerID;
            int randomtouxiangID = UnityEngine.Random.Range(0, UserData._instance._touxiangSprites.Count);
            while (randomtouxiangID == Player._instance.TouxiangID || randomtouxiangID == UIControl._instance.AIPlayers[0].AITouxiangID)
            {
                randomtouxiangID = UnityEngine.Random.Range(0, UserData._instance._touxiangSprites.Count);
            }
            UIControl._instance.AIPlayers[1].AITouxiangID = randomtouxiangID;
            UIControl._instance.AIPlayers[1]._AIInfo._TouxiangIndex = randomtouxiangID;
        }

        // The display reads from _AIInfo rather than the rolled locals, so kept and newly rolled
        // opponents fill their slots the same way.
        PlayerName.text = GameData._instance.GetString("PlayerID");
        PlayerTouxiang.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
        AI1Name.text = UserData._instance._rankingNameInfoList[AI1._AIInfo._IDIndex].Name;
        AI1Touxiang.sprite = UserData._instance._touxiangSprites[AI1._AIInfo._TouxiangIndex];
        AI1Kuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._AIInfo._LevelIndex];
        AI1ball.mainTexture = UserData._instance.ballTexture[AI1._AIInfo._BallID];
        AI2Name.text = UserData._instance._rankingNameInfoList[AI2._AIInfo._IDIndex].Name;
        AI2Touxiang.sprite = UserData._instance._touxiangSprites[AI2._AIInfo._TouxiangIndex];
        AI2Kuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._AIInfo._LevelIndex]; 
        AI2ball.mainTexture = UserData._instance.ballTexture[AI2._AIInfo._BallID];
        LoadAI1.SetActive(true);
        LoadAI2.SetActive(true);
        AIInfo1.SetActive(false);
        AIInfo2.SetActive(false);
        MatchTimeShow.SetActive(true);
        MatchSucess.SetActive(false);
        index = 0;
        // Range with ints excludes 10, so the countdown lasts 3 to 9 seconds; index reaches
        // matchTime, so NumSprites needs at least matchTime + 1 sprites, up to 10.
        matchTime = UnityEngine.Random.Range(3, 10);
        NumImage.sprite = NumSprites[index];
        ButtonList.SetActive(false);
        // Both coroutines run side by side, so the road is built while the countdown is still on
        // screen.
        StartCoroutine(LoadRoad());

        StartCoroutine(LoadTime());
    }

    private IEnumerator LoadTime()
    {
        // Fresh match: both opponents start hidden behind their loading placeholders.
        if (AI1.isAgain == false && AI2.isAgain == false)
        {
            while (index < matchTime)
            {
                yield return new WaitForSeconds(1);
                index++;
                NumImage.sprite = NumSprites[index];
                // With matchTime 5, AI1 is revealed at 3 seconds, AI2 and the success banner at 5,
                // and runDlg opens 2 seconds later at 7.
                if (index == matchTime - 2)
                {
                    LoadAI1.SetActive(false);
                    AIInfo1.SetActive(true);
                    AudioManager.Instance.PlayAudioEffect("macth");
                }
            }
            MatchTimeShow.SetActive(false);
            MatchSucess.SetActive(true);
            LoadAI2.SetActive(false);
            AIInfo2.SetActive(true);
            AudioManager.Instance.PlayAudioEffect("matchsuccess");
            yield return new WaitForSeconds(2);
            // The run flags are set before runDlg is opened.
            UIControl._instance.isStart = true;
            UIControl._instance.isEnd = false;
            UIControl._instance.ShowDlg(DlgId.runDlg);
        }
        else if (AI1.isAgain == true && AI2.isAgain == false)
        {
            // Rematch with a kept AI1: it is shown at once, the count stops at matchTime - 2, and
            // AI2 is revealed on that last step. With matchTime 5 the reveal comes at 3 seconds
            // and the switch at 3 + 2 = 5.
            LoadAI1.SetActive(false);
            AIInfo1.SetActive(true);
            AudioManager.Instance.PlayAudioEffect("macth");
            while (index < matchTime - 2)
            {
                yield return new WaitForSeconds(1);
                index++;
                NumImage.sprite = NumSprites[index];
                if (index == matchTime - 2)
                {
                    MatchTimeShow.SetActive(false);
                    MatchSucess.SetActive(true);
                    LoadAI2.SetActive(false);
                    AIInfo2.SetActive(true);
                    AudioManager.Instance.PlayAudioEffect("matchsuccess");
                }
            }
            yield return new WaitForSeconds(2);
            UIControl._instance.isStart = true;
            UIControl._instance.isEnd = false;
            UIControl._instance.ShowDlg(DlgId.runDlg);
        }
    }

    private IEnumerator LoadRoad()
    {
        // A short wait before building; the road is then created in order: start, war mode
        // section, end.
        yield return new WaitForSeconds(0.1f);
        
        RoadControl._instance.CreateStart();
        RoadControl._instance.CreateWarMode();
        RoadControl._instance.CreateEnd();
    }

    private void OnDisable()
    {
        LightingTransf.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        // Clearing isAgain here means the next opening rolls new opponents unless the flags are
        // set again before it.
        UIControl._instance.AIPlayers[0].isAgain = false;
        UIControl._instance.AIPlayers[1].isAgain = false;
        // Stopping coroutines on close also cancels a pending switch to runDlg and any road build
        // that has not started yet.
        StopAllCoroutines();
        MatchTimeShow.SetActive(true);
        MatchSucess.SetActive(false);
        index = 0;
        NumImage.sprite = NumSprites[index];
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
