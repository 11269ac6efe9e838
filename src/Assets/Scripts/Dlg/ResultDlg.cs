/*
 * Drives the end-of-round result panel. On enable it resets the slot-machine reward state, copies
 * the round's coins into the labels, and uses the stored level ID to pick the tutorial or the
 * normal layout. After a short delay it requests that level's top three leaderboard entries.
 * Button clicks go through onBtnLisenter, where video-ad callbacks either grant a doubled reward
 * or roll a random multiplier that Update then shows as a scrolling strip. GetloadRank sends the
 * leaderboard request, and GetrankInfo fills the player's rank row and the top-three rows from the
 * JSON reply.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Single panel instance: Awake assigns _instance, and other scripts use it to reach this
/// component.
/// </summary>
public class ResultDlg : MonoBehaviour
{
    /// <summary>
    /// 本脚本单例
    /// </summary>
    public static ResultDlg _instance;

    /// <summary>
    /// 两个按钮的父物体
    /// </summary>
    public GameObject ButtonObj;

    /// <summary>
    /// 开始按钮
    /// </summary>
    public GameObject StartBtn;

    /// <summary>
    /// 重新开始按钮
    /// </summary>
    public GameObject RestartBtn;
 
    [Header("显示金币")]
    public GameObject Coin;

    [Header("玩家本局金币获得数量显示")]
    public Text GetCoinNumT;

    [Header("第一次翻倍按钮显示与后续显示切换")]
    public Text RandomBtnText;

    [Header("拉霸界面动画")]
    public Animator LabaAnima;

    [Header("拉霸界面金币显示")]
    public Text CoinNumT;

    [Header("拉霸翻倍奖励UI")]
    public GameObject LabaUI;

    [Header("视频随机按钮")]
    public Button RandomBtn;

    [Header("进入拉霸奖励界面未看视频前隐藏领取按钮")]
    public Button GetRandomBtn;

    /// <summary>
    /// Coins paid by GetRandomBtn. OnEnable sets it to the round's coins, and a spin replaces it
    /// with coins times beishu, e.g. 120 coins and beishu 4 give 480.
    /// </summary>
    [Header("拉霸翻倍奖励时的金币奖励数量")]
    public int BeishuCoinNum;
    
    /// <summary>
    /// Multiplier from the last spin, 0 until one is rolled; Update uses it to pick the row where
    /// the strip stops.
    /// </summary>
    [Header("结算时观看视频获得的奖励倍数")]
    public int beishu;

    /// <summary>
    /// Set only in the RandomBtn ad callback and cleared when putTimer reaches putTime, so it gates
    /// the scrolling in Update.
    /// </summary>
    [Header("是否开始摇杆")]
    public bool isPut;

    [Header("滚动的父节点")]
    public Transform _put;

    /// <summary>
    /// Counted in frames, not seconds: Update adds one to putTimer per frame, so 90 means 90 frames
    /// of scrolling at any frame rate.
    /// </summary>
    [Header("滚动的时间")]
    public int putTime = 90;          //转多久

    [Header("滚动计时器")]
    public int putTimer;

    [Header("教学关卡结算时不显示的对象")]
    public List<GameObject> toHideInteach;

    [Header("教学关卡结算时要显示的对象")]
    public List<GameObject> toShowInteach;

    [Header("教学关卡结算旋转的球")]
    public Transform ball;

    [Header("当没有记录时不显示最佳纪录")]
    public GameObject bestRecord;

    [Header("当前关卡")]
    public Text currentPointText;
    [Header("当前时间")]
    public Text currentUseTimes;
    [Header("最佳纪录")]
    public Text currentPointTimes;

    [Header("是否突破记录")]
    public GameObject breakRecord;

    /// <summary>
    /// Read in OnEnable. A value of 0 selects the tutorial layout and skips the leaderboard
    /// request; any other value keys the leaderboard, the stored best time and the stored rank.
    /// </summary>
    private int currentPointID;

    #region 关卡排行榜数据
    [Header("排行榜第一的数据信息")]
    public Image FirstT;
    public Text FirstName;
    public Text FirstScore;
    [Header("排行榜第二的数据信息")]
    public Image SecondT;
    public Text SecondName;
    public Text SecondScore;
    [Header("排行榜第三的数据信息")]
    public Image ThirdT;
    public Text ThirdName;
    public Text ThirdScore;
    [Header("玩家的排行数据信息")]
    public Text MyRank;
    public Image MyT;
    public Text MyName;
    public Text MyScore;

    /// <summary>
    /// Rebuilt on each enable and on each non-empty leaderboard reply; entries 0 to 2 feed the
    /// top-three rows.
    /// </summary>
    [Header("排行数据列表")]
    public List<RankData> _rankList = new List<RankData>();
    #endregion

    private void Awake()
    {
        _instance = this;
    }

    private void Start()
    {

    }

    /// <summary>
    /// Runs each time the panel is shown, so these resets happen before the player can press any
    /// button here.
    /// </summary>
    private void OnEnable()
    {
        //玩家选择的皮肤
        UserData._instance.reallyBallID = UserData._instance.chooseBallID;
        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];

        // Returns the strip to its top position (x 100, y 0) and re-enables both spin buttons, so
        // every round starts unrolled.
        _put.localPosition = new Vector3(100, 0, 0);
        isPut = false;
        RandomBtn.enabled = true;
        GetRandomBtn.enabled = true;
        GetRandomBtn.gameObject.SetActive(true);

        LabaUI.SetActive(false);
        Coin.SetActive(true);
        GetCoinNumT.text = "本局金币获得：" + Player._instance.GetCoinNum.ToString();
        RandomBtnText.text = "我要翻倍";
        CoinNumT.text = Player._instance.GetCoinNum.ToString();

        // Until a spin finishes, the doubled-claim button pays out only the plain round coins.
        BeishuCoinNum = Player._instance.GetCoinNum;
        beishu = 0;

        // Clears the level HUD's run timer so the next run counts from zero.
        CheckpointRunDlg._instance.timer = 0;
        CheckpointRunDlg._instance.wholeSeconds = 0;
        CheckpointRunDlg._instance.elapsedSeconds = 0f;
        ball.gameObject.SetActive(false);
        UIControl._instance.timerAnim.gameObject.SetActive(false);

        //本局结算搜集的排行数据列表
        _rankList = new List<RankData>();

        // Level 0 is treated as the tutorial: the two object lists swap visibility, and Wait sends
        // no leaderboard request for it.
        currentPointID = GameData._instance.GetInt("currentPointID", 0);
        if (currentPointID == 0)
        {
            foreach (var x in toHideInteach)
            {
                x.SetActive(false);
            }
            foreach (var x in toShowInteach)
            {
                x.SetActive(true);
            }
        }
        else
        {
            foreach (var x in toHideInteach)
            {
                x.SetActive(true);
            }
            foreach (var x in toShowInteach)
            {
                x.SetActive(false);
            }
        }

        UIControl._instance.lastTime.SetActive(false);
        UIControl._instance.isGame = false;
        ButtonObj.SetActive(false);

        StartBtn.SetActive(false);
        RestartBtn.SetActive(true);

        // The tip and the leaderboard request run 0.1 seconds after enabling, through Wait.
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.LogError(GameData._instance.GetInt("GameTimes", 0));
        // The settings tip appears only when the stored play count is exactly 2.
        if (GameData._instance.GetInt("GameTimes", 0) == 2)
        {
            UIControl._instance.ShowTips(TipsId.SetTip);
        }

        if (currentPointID > 0)
        {
            // Asks this level's board for three entries starting at rank 0; the reply arrives in
            // GetrankInfo.
            GetloadRank(0, 3, currentPointID);
        }
    }

    private void OnDisable()
    {
        // In the tutorial the rotating ball comes back when the panel closes, undoing the hide in
        // OnEnable.
        if (currentPointID == 0)
        {
            ball.gameObject.SetActive(true);
        }
        StartBtn.SetActive(true);
        RestartBtn.SetActive(false);
    }

    private void Update()
    {
        // Spins the ball about the Y axis at 300 degrees per second, scaled by frame time.
        ball.Rotate(new Vector3(0, -1, 0) * 300 * Time.deltaTime);
       
        //自定义随机摇奖滚动
        if (isPut)
        {
            // Wraps the strip back to the top once it passes y -1050, so it loops while spinning.
            if (_put.localPosition.y <= -1050)
            {
                _put.localPosition = new Vector3(100, 0, 0);
            }
            // Moves a fixed 0.2 units per frame, so the scroll speed follows the frame rate.
            _put.Translate(Vector3.down * 0.2f);
            putTimer++;
            if (putTimer >= putTime)
            {
                isPut = false;
                putTimer = 0;
                // Snaps the strip to the row of the rolled multiplier, 150 units per step below
                // the top: y = -150 × (beishu − 1), so beishu 4 stops at -450. Other values leave
                // the strip where it stopped.
                switch (beishu)
                {
                    case 2:
                        _put.localPosition = new Vector3(100, -150, 0);
                        break;
                    case 3:
                        _put.localPosition = new Vector3(100, -300, 0);
                        break;
                    case 4:
                        _put.localPosition = new Vector3(100, -450, 0);
                        break;
                    case 5:
                        _put.localPosition = new Vector3(100, -600, 0);
                        break;
                    case 6:
                        _put.localPosition = new Vector3(100, -750, 0);
                        break;
                }
                // Both buttons were disabled in the RandomBtn callback; they return only after the
                // scroll ends, so a second spin or a claim cannot cut into it.
                RandomBtn.enabled = true;
                GetRandomBtn.enabled = true;
            }
        }
    }

    #region 结算按钮点击

    /// <summary>
    /// 结算UI按钮点击响应处理
    /// </summary>
    public void onBtnLisenter(Button button)
    {
        // Dispatches on the clicked button's GameObject name, so a button renamed in the scene no
        // longer matches any case.
        switch (button.name)
        {
            //任意金币开启
            case "CoinBtn":
                AudioManager.Instance.PlayAudioEffect("Btn");
                // Opens the reward tip with a fixed 200 coins. isChangeDlg is false here, while
                // both doubled paths set it true.
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.isChangeDlg = false;
                OpenBoxTip._instance.addNum = 200;
                OpenBoxTip._instance.RewardT.text = "金币200";
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                //关闭转动的球
                ball.gameObject.SetActive(false);
                break;
            //领金币
            case "GetBtn":
                AudioManager.Instance.PlayAudioEffect("Btn");

                // Credits the plain round coins, clears every toggle and flags every AI player. It
                // then returns to the main panel and rebuilds the road in checkpoint mode;
                // DesObjAll runs before the three Create calls, so old road objects are removed
                // before the new start, checkpoint and end are made.
                UIControl._instance.AddCoinNum(Player._instance.GetCoinNum);
                for (int i = 0; i < UIControl._instance.Toggles.Count; i++)
                {
                    UIControl._instance.Toggles[i].isOn = false;
                }

                UIControl._instance.clickTimes = 1;
                for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
                {
                    UIControl._instance.AIPlayers[i].des = true;
                }
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.Init();
                UIControl._instance.gameMode = GameMode.Checkpoint;
                UserData._instance.RandomType();
                //关闭转动的球
                ball.gameObject.SetActive(false);
                break;
            //领取翻倍奖励
            case "DoubleGetBtn":
                // The reward is set up only inside the ad callback, so nothing is offered unless
                // ShowAd invokes it. The amount is twice the round coins, e.g. 150 becomes 300.
                SDKTool._instan.TrackStatistics("event_4");
                AudioManager.Instance.PlayAudioEffect("Btn");
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.isChangeDlg = true;
                    OpenBoxTip._instance.addNum = (Player._instance.GetCoinNum * 2);
                    OpenBoxTip._instance.RewardT.text = "金币X" + (Player._instance.GetCoinNum * 2).ToString();
                    OpenBoxTip._instance.Skin.SetActive(false);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(true);
                    //关闭转动的球
                    ball.gameObject.SetActive(false);
                });
                break;
            //拉霸界面打开
            case "LabaBtn":
                AudioManager.Instance.PlayAudioEffect("Btn");
                // Only opens the slot panel; the roll itself happens on RandomBtn.
                LabaUI.SetActive(true);
                RandomBtnText.text = "我要翻倍";
                break;
            //翻倍领取
            case "GetRandomBtn":
                AudioManager.Instance.PlayAudioEffect("Btn");
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.isChangeDlg = true;
                // Pays BeishuCoinNum, which is the plain round coins if no spin has finished, or
                // the multiplied value from the latest spin.
                OpenBoxTip._instance.addNum = BeishuCoinNum;
                OpenBoxTip._instance.RewardT.text = "金币X" + BeishuCoinNum.ToString();
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                //关闭转动的球
                ball.gameObject.SetActive(false);
                break;
            //翻倍拉霸领取
            case "RandomBtn":
                SDKTool._instan.TrackStatistics("event_5");
                AudioManager.Instance.PlayAudioEffect("Btn");
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    Debug.LogError("111111111111");
                    LabaAnima.SetTrigger("isLaba"); //触发动画
                    RandomBtnText.text = "再来一次"; //按钮文本变更
                    RandomBtn.enabled = false;  //关闭按钮不可滑动
                    GetRandomBtn.enabled = false;
                    GetRandomBtn.gameObject.SetActive(true);
                    Debug.LogError("点击观看视频随机翻倍奖励...");
                    // Random.Range with int bounds excludes the maximum, so m runs from 1 to 100.
                    // The branches give x2 25%, x3 40%, x4 20%, x5 10% and x6 5%; e.g. m 70 falls
                    // in the 66–85 band and gives x4.
                    int m = Random.Range(1, 101);
                    if (m <= 25)
                    {
                        beishu = 2;
                    }
                    else if (m <= 65)
                    {
                        beishu = 3;
                    }
                    else if (m <= 85)
                    {
                        beishu = 4;
                    }
                    else if (m <= 95)
                    {
                        beishu = 5;
                    }
                    else
                    {
                        beishu = 6;
                    }
                    Debug.LogError(beishu);
                    // Recomputed from the round coins rather than from the previous BeishuCoinNum,
                    // so a repeated spin replaces the multiplier instead of stacking it.
                    BeishuCoinNum = Player._instance.GetCoinNum;
                    BeishuCoinNum *= beishu;
                    // Starts the scroll; Update stops it after putTime frames and snaps it to the
                    // beishu row.
                    isPut = true;
                });
                break;
        }
    }
    #endregion

    #region 获取关卡排行榜
    /// <summary>
    /// 获取关卡排行榜数据
    /// </summary>
    /// <param name="rankStart">开始排名位置</param>
    /// <param name="rankCount">获取的排名数量</param>
    /// <param name="type">0则为世界排行榜</param>
    public void GetloadRank(int rankStart, int rankCount, int type)
    {
        // The request is wrapped under a "data" key and serialized with LitJson, then sent as a
        // coroutine on this component. Deactivating this object stops that coroutine.
        WorldRankings wordRank = new WorldRankings();
        wordRank.rpc = (int)RPC.WorldRankings;
        wordRank.rankStart = rankStart;
        wordRank.rankCount = rankCount;
        wordRank.type = type;

        Dictionary<string, WorldRankings> sendData = new Dictionary<string, WorldRankings>();
        sendData.Add("data", wordRank);

        string data = JsonMapper.ToJson(sendData);
        StartCoroutine(Net._Instance.Send(data, GetrankInfo));
    }

    /// <summary>
    /// 获取排行后返回来的数据
    /// </summary>
    /// <param name="str"></param>
    public void GetrankInfo(string str)
    {
        Debug.LogError("获取排行后返回来的数据.." + str);
        // A literal "error" reply leaves every rank label as it was.
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
        }
        else
        {
            JsonData jsonData = JsonMapper.ToObject(str);

            //转换玩家排名返回数据
            JsonData myRank = jsonData["msgs"]["myRank"];

            if (myRank != null)
            {
                string _rankIndex = "pointrankIndex_" + currentPointID.ToString();
                string Score = "point_" + currentPointID.ToString();

                //玩家自己的排名信息
                int rank = int.Parse(myRank.ToString()) + 1;
                Debug.LogError(rank);
                GameData._instance.SetInt(_rankIndex, rank);

                if (rank <= 0)
                {
                    MyRank.text = "无";
                }
                else if (rank >= 0 && rank < 100)
                {
                    MyRank.text = rank.ToString();
                }
                else if (rank >= 100 && rank < 200)
                {
                    MyRank.text = "100~200";
                }
                else if (rank >= 200 && rank < 500)
                {
                    MyRank.text = "200~500";
                }
                else
                {
                    MyRank.text = "500+";
                }
                // A stored best time of 0 for this level means it has not been cleared yet.
                if (GameData._instance.GetFloat(Score, 0f) == 0)
                {
                    MyScore.text = "未通关暂无纪录";
                }
                else
                {
                    MyScore.text = GameData._instance.GetFloat(Score, 0f).ToString() + "`S";
                }
                MyName.text = GameData._instance.GetString("PlayerID", string.Empty);
                MyT.sprite = UserData._instance._touxiangSprites[GameData._instance.GetInt("TouxiangID", 0)];
            }

            //转换关卡排行榜返回数据
            JsonData rankLists = jsonData["msgs"]["rankLists"];
            if (rankLists != null)
            {
                // The top-three labels are blanked first, so an empty list leaves them empty. The
                // three images are not reset.
                FirstName.text = SecondName.text = ThirdName.text = string.Empty;
                FirstScore.text = SecondScore.text = ThirdScore.text = string.Empty;
                if (rankLists.Count == 0)
                {
                    return;
                }
                _rankList = new List<RankData>();
                for (int i = 0; i < rankLists.Count; i++)
                {
                    // Each field falls back to 0, or an empty name, when it is missing or out of
                    // range: avatarID must be below the sprite count, level below that list's
                    // count minus one, starsNum below 4, and score and rankIndex not negative.
                    RankData rankData = new RankData();
                    if (rankLists[i]["nickName"] != null)
                    {
                        rankData.nickName = rankLists[i]["nickName"].ToString();
                    }
                    else
                    {
                        rankData.nickName = string.Empty;
                    }

                    if (rankLists[i]["avatarID"] != null && int.Parse(rankLists[i]["avatarID"].ToString()) < UserData._instance._touxiangSprites.Count)
                    {
                        rankData.avatarID = int.Parse(rankLists[i]["avatarID"].ToString());
                    }
                    else
                    {
                        rankData.avatarID = 0;
                    }

                    if (rankLists[i]["score"] != null && float.Parse(rankLists[i]["score"].ToString()) >= 0)
                    {
                        rankData.score = float.Parse(rankLists[i]["score"].ToString());
                    }
                    else
                    {
                        rankData.score = 0;
                    }

                    if (rankLists[i]["level"] != null && int.Parse(rankLists[i]["level"].ToString()) < UserData._instance._LevelInfoList.Count - 1)
                    {
                        rankData.level = int.Parse(rankLists[i]["level"].ToString());
                    }
                    else
                    {
                        rankData.level = 0;
                    }

                    if (rankLists[i]["starsNum"] != null && int.Parse(rankLists[i]["starsNum"].ToString()) < 4)
                    {
                        rankData.starsNum = int.Parse(rankLists[i]["starsNum"].ToString());
                    }
                    else
                    {
                        rankData.starsNum = 0;
                    }

                    if (rankLists[i]["rankIndex"] != null && int.Parse(rankLists[i]["rankIndex"].ToString()) >= 0)
                    {
                        rankData.rankIndex = int.Parse(rankLists[i]["rankIndex"].ToString());
                    }
                    else
                    {
                        rankData.rankIndex = 0;
                    }

                    _rankList.Add(rankData);
                }

                // At least one entry exists here, because the empty case returned above. The
                // second and third rows are filled only when the list is long enough.
                FirstT.sprite = UserData._instance._touxiangSprites[_rankList[0].avatarID];
                FirstName.text = _rankList[0].nickName;
                FirstScore.text = _rankList[0].score.ToString() + "`S";

                if (_rankList.Count > 1)
                {
                    SecondT.sprite = UserData._instance._touxiangSprites[_rankList[1].avatarID];
                    SecondName.text = _rankList[1].nickName;
                    SecondScore.text = _rankList[1].score.ToString() + "`S";
                }

                if (_rankList.Count > 2)
                {
                    ThirdT.sprite = UserData._instance._touxiangSprites[_rankList[2].avatarID];
                    ThirdName.text = _rankList[2].nickName;
                    ThirdScore.text = _rankList[2].score.ToString() + "`S";
                }
            }
        }
    }

    #endregion
}
