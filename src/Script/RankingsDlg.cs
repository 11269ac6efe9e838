/*
 * Drives the leaderboard dialog, which has a point-ranking tab and a war-ranking tab. On enable it
 * first fills the player's own panel from values stored in GameData and UserData. It then sends
 * two ranking requests through Net: one with type 0 and one with the current point id. Each JSON
 * reply reaches GetrankInfo, which uses the reply's type to fill either the war list (0) or the
 * point list, replaces out-of-range fields with 0, and builds or rewrites the row prefabs. The tab
 * buttons only switch which panels are visible, and the scene light is turned while the dialog is
 * open.
 */
using LitJson;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// One leaderboard row parsed from a server reply. GetrankInfo stores 0 in place of any missing or
/// out-of-range field.
/// </summary>
[System.Serializable]
public class RankData
{
    public string nickName;  //昵称
    public int avatarID; //头像对应Id
    public float score;  //任务所花费时间
    public int level; //段位
    public int starsNum; //段位星星个数
    /// <summary>
    /// War rows store the server index plus 1, while point rows store the raw zero-based index and
    /// add 1 when displayed.
    /// </summary>
    public int rankIndex; //排名
}


public class RankingsDlg : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one reached statically.
    /// </summary>
    public static RankingsDlg _instance;
    [Header("旋转展示的球")]
    public Transform myBall;
    [Header("当前关卡玩家时间纪录")]
    public Text myCurrentScore;
    [Header("玩家当前段位显示")]
    public Image myCurrentLevelImage;//当前段位框
    [Header("玩家当前段位")]
    public Text myCurrentLevelT;//当前段位等级
    [Header("玩家当前星星数量显示")]
    public List<GameObject> myCurrentStarsList;//当前段位星星框
    [Header("当前关卡玩家自己排行")]
    public Text myPointRankT;
    [Header("玩家头像")]
    public Image myPointTouxiang;
    [Header("玩家名字")]
    public Text myPointName;
    [Header("玩家分数纪录")]
    public Text myPointScore;

    [Header("对战模式玩家自己排行")]
    public Text myWarRankT;
    [Header("玩家头像")]
    public Image myWarTouxiang;
    [Header("玩家段位框")]
    public Image myRankKuang;
    [Header("玩家名字")]
    public Text myWarName;
    [Header("玩家段位显示")]
    public Image myWarLevelImage;//段位框/
    [Header("玩家段位名字")]
    public Text myWarLevelT;//段位中文名
    [Header("玩家星星数量")]
    public Text myWarStarsNum;
    [Header("当前关卡显示")]
    public Text _currentPointT;
    

    [Header("关卡排行的数据信息挂载的父节点")]
    public Transform pointRankParent;
    [Header("关卡模式排行数据信息的预制")]
    public GameObject pointRankItem;
    [Header("保存关卡模式排行信息")]
    public List<GameObject> pointItemList;

    [Header("对战排行的数据信息挂载的父节点")]
    public Transform warRankParent;
    [Header("对战模式排行数据信息的预制")]
    public GameObject warRankItem;
    [Header("保存对战模式排行信息")]
    public List<GameObject> warItemList;
    [Header("变换场景灯")]
    public Transform LightingTransf;
    //展示排行的
    [Header("关卡模式排行")]
    public GameObject pointRankObj;
    public GameObject pointRankView;
    [Header("对战模式排行")]
    public GameObject warRankObj;
    public GameObject warRankView;
  

    [Header("模式切换按钮的显示与隐藏")]
    public GameObject pointShow, pointHide;
    public GameObject warShow, warHide;


    [Header("关卡模式数据列表")]
    public List<RankData> _PointRankList = new List<RankData>();
    [Header("对战模式数据列表")]
    public List<RankData> _WarRankList = new List<RankData>();

    private void Awake()
    {
        _instance = this;

    }

    private void OnEnable()
    {
        // Runs first from stored values; the point rank label is overwritten later if the point
        // reply carries myRank.
        RefreshMyInfo();

        // Requests the first 20 entries starting at 0 with type 0, the value that GetrankInfo
        // treats as the war ranking.
        GetloadRank(0, 20, 0);
        
        {
            int id = GameData._instance.GetInt("currentPointID", 0);
            _currentPointT.text = "关卡(" + (id) + ")排行";
            // The second request passes the point id as its type; each request runs in its own
            // coroutine and its reply is handled by GetrankInfo on its own.
            GetloadRank(0, 20, id);
        }
        // This angle is set while the dialog is shown; OnDisable puts the light back to (90, 0,
        // 0).
        LightingTransf.rotation = Quaternion.Euler(new Vector3(50, -30, 0));
        // The dialog always opens on the point tab, in the same panel state that pointRankBtn
        // sets.
        pointShow.SetActive(true);
        pointHide.SetActive(false);
        warShow.SetActive(false);
        warHide.SetActive(true);
        pointRankObj.SetActive(true);
        pointRankView.SetActive(true);
        warRankObj.SetActive(false);
        warRankView.SetActive(false);
    }
    
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnDisable()
    {
        LightingTransf.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        
    }

    private void RefreshMyInfo()//刷新玩家自己信息
    {
        int id = GameData._instance.GetInt("currentPointID", 0);
        string rankId = "pointrankIndex_" + id;
        string pointId = "point_" + id;
        Debug.LogError(id + "--------------" + GameData._instance.GetInt(rankId,0));
        int index = GameData._instance.GetInt(rankId, 0);
        // Stored index ladder: 0 shows "无", 1 to 99 show the number itself, 100 to 199 show
        // "100~200", 200 to 499 show "200~500", and 500 or more shows "500+". For example, 150
        // gives "100~200". GetrankInfo repeats this ladder.
        if (index == 0)
        {
            myPointRankT.text ="无";
        }
        else if (index < 100)
        {
            myPointRankT.text = index.ToString();
        }
        else if (index < 200)
        {
            myPointRankT.text =  "100~200";
        }
        else if (index < 500)
        {
            myPointRankT.text = "200~500";
        }
        else
        {
            myPointRankT.text = "500+";
        }
        myPointName.text = GameData._instance.GetString("PlayerID");
        // The stored avatar id is used directly as an index into the sprite list, so it must be in
        // range.
        myPointTouxiang.sprite = UserData._instance._touxiangSprites[GameData._instance.GetInt("TouxiangID", 0)];
        float bestTime = GameData._instance.GetFloat(pointId, 0);
        // A best time of exactly 0 is read as no record, and both score labels show the no-record
        // text.
        if (bestTime==0)
        {
            myPointScore.text = "未通关暂无纪录";
            myCurrentScore.text= "未通关暂无纪录";
        }
        else
        {
            myPointScore.text = GameData._instance.GetFloat(pointId, 0) + "`S";
            myCurrentScore.text= GameData._instance.GetFloat(pointId, 0) + "`S";
        }

        int meindex = GameData._instance.GetInt("myrankIndex", 0);
        // An unset war rank of 0 shows "500+", unlike the point rank, where 0 shows "无".
        if (meindex==0)
        {
            myWarRankT.text = "500+";
        }
        else
        {
            myWarRankT.text = meindex.ToString();
        }
        myWarName.text = GameData._instance.GetString("PlayerID");
        myWarTouxiang.sprite = UserData._instance._touxiangSprites[GameData._instance.GetInt("TouxiangID", 0)];
        myRankKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
        myWarLevelT.text = UserData._instance.MyLevelInfo.Name;
        myWarLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.MyLevelInfo.LevelIndex];
        myWarStarsNum.text = UserData._instance.MyLevelInfo.StartNum.ToString();
        //刷新当前段位
        myCurrentLevelImage.sprite= UserData._instance._LevelSprites[UserData._instance.MyLevelInfo.LevelIndex];
        myCurrentLevelT.text = UserData._instance.MyLevelInfo.Name;
        // Slot i is on when i <= StartNum - 1. For example, StartNum 2 with three slots turns on
        // slots 0 and 1 and turns off slot 2.
        for (int i = 0; i < myCurrentStarsList.Count; i++)
        {
            if (i <= UserData._instance.MyLevelInfo.StartNum - 1)
            {
                myCurrentStarsList[i].SetActive(true);
            }
            else
            {
                myCurrentStarsList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the point rows from scratch: it destroys the old objects, then creates one prefab
    /// per entry, fills it and parents it under pointRankParent.
    /// </summary>
    private void CreatePointItem()
    {
        foreach (var item in pointItemList)
        {
            Destroy(item);
        }
        pointItemList.Clear();
        pointItemList = new List<GameObject>();
        for (int i = 0; i < _PointRankList.Count; i++)
        {
            GameObject item = Instantiate(pointRankItem);
            PointRankInfo pointItem = item.GetComponent<PointRankInfo>();
            // Adds 1 because point entries keep the server's zero-based index: raw 0 shows as "1".
            pointItem.rankT.text = (_PointRankList[i].rankIndex+1).ToString();
            pointItem.rankName.text = _PointRankList[i].nickName;
            pointItem.rankTouxiang.sprite = UserData._instance._touxiangSprites[_PointRankList[i].avatarID];
            pointItem.rankScore.text = _PointRankList[i].score+"`S";
            // Setting the parent keeps the world transform, so the local position and scale are
            // reset right after to place the row at the parent's origin at unit size.
            item.transform.parent = pointRankParent;
            item.transform.localPosition = new Vector3(0, 0, 0);
            item.transform.localScale = new Vector3(1, 1, 1);
            pointItemList.Add(item);
        }
    }

    /// <summary>
    /// Rewrites the existing rows in place, in list order, and requires _PointRankList to have at
    /// least as many entries as there are rows.
    /// </summary>
    private void RefreshPointItem()
    {
        for (int i = 0; i < pointItemList.Count; i++)
        {
            PointRankInfo pointItem = pointItemList[i].GetComponent<PointRankInfo>();
            pointItem.rankT.text = (_PointRankList[i].rankIndex + 1).ToString();
            pointItem.rankName.text = _PointRankList[i].nickName;
            pointItem.rankTouxiang.sprite = UserData._instance._touxiangSprites[_PointRankList[i].avatarID];
            pointItem.rankScore.text = _PointRankList[i].score + "`S";
        }
    }

    /// <summary>
    /// Same rebuild as for the point rows. No 1 is added to the displayed rank here, because war
    /// entries already had 1 added when parsed.
    /// </summary>
    private void CreateWarItem()
    {
        foreach (var item in warItemList)
        {
            Destroy(item);
        }
        warItemList.Clear();
        for (int i = 0; i < _WarRankList.Count; i++)
        {
            GameObject item = Instantiate(warRankItem);
            WarRankInfo warItem = item.GetComponent<WarRankInfo>();
            warItem.rankT.text = _WarRankList[i].rankIndex.ToString();
            warItem.rankName.text = _WarRankList[i].nickName;
            warItem.rankTouxiang.sprite = UserData._instance._touxiangSprites[_WarRankList[i].avatarID];
            // Frame sprites are indexed by the raw level, while the level name and level image
            // below use level + 1 into the level info list.
            warItem.rankKuang.sprite = UserData._instance._LevelTouxiangSprites[_WarRankList[i].level];
            // The parse check keeps level below _LevelInfoList.Count - 1, so level + 1 stays a
            // valid index.
            warItem.levelName.text = UserData._instance._LevelInfoList[_WarRankList[i].level+1].Name;
            warItem.levelImage.sprite = UserData._instance._LevelSprites[UserData._instance._LevelInfoList[_WarRankList[i].level+1].LevelIndex];
            warItem.starsNum.text = _WarRankList[i].starsNum.ToString();
            item.transform.parent = warRankParent;
            item.transform.localPosition = new Vector3(0, 0, 0);
            item.transform.localScale = new Vector3(1, 1, 1);
            warItemList.Add(item);
        }
    }

    /// <summary>
    /// Used only when the number of war rows already equals the number of new entries, so each row
    /// is rewritten with the entry at the same index.
    /// </summary>
    private void RefreshWarItem()
    {
        for (int i = 0; i < warItemList.Count; i++)
        {
            WarRankInfo warItem = warItemList[i].GetComponent<WarRankInfo>();
            warItem.rankT.text = _WarRankList[i].rankIndex.ToString();
            warItem.rankName.text = _WarRankList[i].nickName;
            warItem.rankTouxiang.sprite = UserData._instance._touxiangSprites[_WarRankList[i].avatarID];
            warItem.rankKuang.sprite = UserData._instance._LevelTouxiangSprites[_WarRankList[i].level];
            warItem.levelName.text = UserData._instance._LevelInfoList[_WarRankList[i].level+1].Name;
            warItem.levelImage.sprite = UserData._instance._LevelSprites[UserData._instance._LevelInfoList[_WarRankList[i].level + 1].LevelIndex];
            warItem.starsNum.text = _WarRankList[i].starsNum.ToString();
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Spins the showcase ball at 300 degrees per second around the downward axis.
        myBall.Rotate(Vector3.down * 300 * Time.deltaTime);
    }

    /// <summary>
    /// Both cases set the same eight objects, just mirrored, so exactly one tab's panels and
    /// highlight are visible.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        switch (btn.name)
        {
            
            case "pointRankBtn":
                pointShow.SetActive(true);
                pointHide.SetActive(false);
                warShow.SetActive(false);
                warHide.SetActive(true);
                pointRankObj.SetActive(true);
                pointRankView.SetActive(true);
                warRankObj.SetActive(false);
                warRankView.SetActive(false);
                break;
            case "warRankBtn":
                pointShow.SetActive(false);
                pointHide.SetActive(true);
                warShow.SetActive(true);
                warHide.SetActive(false);
                pointRankObj.SetActive(false);
                pointRankView.SetActive(false);
                warRankObj.SetActive(true);
                warRankView.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// 网络发送数据
    /// </summary>
    public void GetloadRank(int rankStart, int rankCount,int type)
    {

        // Builds the request and wraps it under a single "data" key, then LitJson turns the
        // dictionary into a JSON object holding rpc, rankStart, rankCount and type.
        WorldRankings wr = new WorldRankings();
        wr.rpc = (int)RPC.WorldRankings;
        wr.rankStart = rankStart;
        wr.rankCount = rankCount;
        wr.type = type;
        Dictionary<string, WorldRankings> rankDic = new Dictionary<string, WorldRankings>();
        rankDic.Add("data", wr);

        string msg = JsonMapper.ToJson(rankDic);

        // Net sends the message in a coroutine and hands the reply text, or "error", to
        // GetrankInfo.
        StartCoroutine(Net._Instance.Send(msg, GetrankInfo));
    }

    /// <summary>
    /// 回调方法
    /// </summary>
    public void GetrankInfo(string str)
    {
        Debug.Log("获取排行后返回来的数据.." + str);
        // On "error" the method returns at once, leaving the current rows and labels as they were.
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
            return;
        }
        // The reply must hold a "msgs" object with "type", "myRank" and "rankLists"; the type is
        // read back from the reply itself, not from the request.
        JsonData jsonData = JsonMapper.ToObject(str);
        JsonData type = jsonData["msgs"]["type"];
        JsonData meRank = jsonData["msgs"]["myRank"];
        JsonData rankList = jsonData["msgs"]["rankLists"];
        // Reply type 0 fills the war list; any other type is treated as a point ranking.
        if (int.Parse(type.ToString()) == 0)
        {
            if (rankList != null)
            {
                // An empty list returns early, so the previous rows stay on screen.
                if (rankList.Count == 0)
                {
                    return;
                }
                _WarRankList = new List<RankData>();
                for (int i = 0; i < rankList.Count; i++)
                {
                    RankData rankData = new RankData();
                    if (rankList[i]["nickName"] != null)
                    {
                        rankData.nickName = rankList[i]["nickName"].ToString();
                    }
                    else
                    {
                        rankData.nickName = string.Empty;
                    }
                    // An avatar id is kept only when it is below the sprite count; otherwise it
                    // falls back to avatar 0.
                    if (rankList[i]["avatarID"] != null && int.Parse(rankList[i]["avatarID"].ToString()) < UserData._instance._touxiangSprites.Count)
                    {
                        rankData.avatarID = int.Parse(rankList[i]["avatarID"].ToString());
                    }
                    else
                    {
                        rankData.avatarID = 0;
                    }
                    // Negative scores are replaced by 0.
                    if (rankList[i]["score"] != null && float.Parse(rankList[i]["score"].ToString()) >= 0f)
                    {
                        rankData.score = float.Parse(rankList[i]["score"].ToString());
                    }
                    else
                    {
                        rankData.score = 0;
                    }
                    // A level is kept only when it is below Count - 1, which leaves room for the
                    // level + 1 lookups in the war rows.
                    if (rankList[i]["level"] != null && int.Parse(rankList[i]["level"].ToString()) < UserData._instance._LevelInfoList.Count-1)
                    {
                        rankData.level = int.Parse(rankList[i]["level"].ToString());
                    }
                    else
                    {
                        rankData.level = 0;
                    }
                    // Star counts of 4 or more become 0.
                    if (rankList[i]["starsNum"] != null && int.Parse(rankList[i]["starsNum"].ToString()) < 4)
                    {
                        rankData.starsNum = int.Parse(rankList[i]["starsNum"].ToString());
                    }
                    else
                    {
                        rankData.starsNum = 0;
                    }
                    if (rankList[i]["rankIndex"] != null && int.Parse(rankList[i]["rankIndex"].ToString()) >= 0)
                    {
                        rankData.rankIndex = int.Parse(rankList[i]["rankIndex"].ToString())+1;//排名从0开始，所以加1
                    }
                    else
                    {
                        rankData.rankIndex = 0;
                    }
                    _WarRankList.Add(rankData);
                }

                // When the row count is unchanged the existing rows are reused; otherwise they are
                // destroyed and rebuilt.
                if (warItemList.Count != _WarRankList.Count)
                {
                    CreateWarItem();
                }
                else
                {
                    RefreshWarItem();
                }
            }
        }
        else
        {
            // myRank is zero-based, so 1 is added before it is stored under "pointrankIndex_" plus
            // the current point id. For example, 0 is stored as 1 and shows "1", and 149 becomes
            // 150 and shows "100~200". The stored value is what RefreshMyInfo shows the next time
            // the dialog opens.
            if (meRank!=null)
            {
                int id = GameData._instance.GetInt("currentPointID", 0);
                string rankId = "pointrankIndex_" + id;
                string pointId = "point_" + id;
                Debug.LogError(id + "--------------" + GameData._instance.GetInt(rankId, 0));
                int myrankindex = int.Parse(meRank.ToString())+1;
                GameData._instance.SetInt(rankId, myrankindex);
                // Reads back the value just written, so the label follows the same ladder as
                // RefreshMyInfo.
                int index = GameData._instance.GetInt(rankId, 0);
                if (index == 0)
                {
                    myPointRankT.text = "无";
                }
                else if (index < 100)
                {
                    myPointRankT.text = index.ToString();
                }
                else if (index < 200)
                {
                    myPointRankT.text = "100~200";
                }
                else if (index < 500)
                {
                    myPointRankT.text = "200~500";
                }
                else
                {
                    myPointRankT.text = "500+";
                }
            }
            else
            {
                // A missing myRank only changes the label; the stored rank index is left as it
                // was.
                myPointRankT.text = "无";
            }
            
            if (rankList != null)
            {
                if (rankList.Count == 0)
                {
                    return;
                }
                _PointRankList = new List<RankData>();
                for (int i = 0; i < rankList.Count; i++)
                {
                    RankData rankData = new RankData();
                    if (rankList[i]["nickName"] != null)
                    {
                        rankData.nickName = rankList[i]["nickName"].ToString();
                    }
                    else
                    {
                        rankData.nickName = string.Empty;
                    }
                    if (rankList[i]["avatarID"] != null && int.Parse(rankList[i]["avatarID"].ToString()) < UserData._instance._touxiangSprites.Count)
                    {
                        rankData.avatarID = int.Parse(rankList[i]["avatarID"].ToString());
                    }
                    else
                    {
                        rankData.avatarID = 0;
                    }
                    if (rankList[i]["score"] != null && float.Parse(rankList[i]["score"].ToString()) >= 0f)
                    {
                        rankData.score = float.Parse(rankList[i]["score"].ToString());
                    }
                    else
                    {
                        rankData.score = 0;
                    }
                    if (rankList[i]["level"] != null&& int.Parse(rankList[i]["level"].ToString()) < UserData._instance._LevelInfoList.Count-1)
                    {
                        rankData.level = int.Parse(rankList[i]["level"].ToString());
                    }
                    else
                    {
                        rankData.level = 0;
                    }
                    if (rankList[i]["starsNum"] != null && int.Parse(rankList[i]["starsNum"].ToString()) < 4)
                    {
                        rankData.starsNum = int.Parse(rankList[i]["starsNum"].ToString());
                    }
                    else
                    {
                        rankData.starsNum = 0;
                    }
                    if (rankList[i]["rankIndex"] != null && int.Parse(rankList[i]["rankIndex"].ToString()) >= 0)
                    {
                        // Kept zero-based here; the point rows add 1 when they display it.
                        rankData.rankIndex = int.Parse(rankList[i]["rankIndex"].ToString());
                    }
                    else
                    {
                        rankData.rankIndex = 0;
                    }
                    _PointRankList.Add(rankData);
                }
                // Point rows are always rebuilt, unlike war rows, which are reused when the count
                // matches; the refresh then writes the same entries again.
                CreatePointItem();
                RefreshPointItem();
            }
        }
    }
}
