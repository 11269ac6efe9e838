/*
 * Drives the pre-match rank screen: when enabled it fills in the player's name, avatar, current
 * and next rank and score progress, and lays out a horizontal strip of rank entries with the
 * player's own rank at the origin. Rank entries are instantiated once into _levelInfo, kept in
 * UserData's levelItemList, and restyled by Refresh on every enable. Update keeps the arrow
 * buttons in step with the strip position and animates the 400-unit slide that an arrow click sets
 * up. onBtnLisenter also routes the rule, ad, coin-entry and return buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ReadyDlg : MonoBehaviour
{
    /// <summary>
    /// Start and OnEnable both hide this object; among the buttons handled here, only the return
    /// button shows it again.
    /// </summary>
    public GameObject ButtonObj;
    [Header("玩家ID")]
    public Text myName;
    [Header("玩家头像")]
    public Image myTouxiang;
    [Header("玩家段位头像框")]
    public Image myTouxiangImage;
    [Header("玩家当前段位文本显示")]
    public Text myLevel;
    [Header("当玩家达到最高段位时不再显示下一段位")]
    public GameObject nextInfo;
    [Header("玩家下一段位图标显示")]
    public Image nextLevelImage;
    [Header("玩家下一段位文本显示")]
    public Text nextLevel;
    [Header("玩家当前段位积分进度条")]
    public Slider myScoreSlider;
    [Header("玩家当前进度积分比例显示")]
    public Text myScore;
    /// <summary>
    /// Filled from MyLevelInfo and the next list element's score in OnEnable to drive the progress
    /// text and slider.
    /// </summary>
    private int score;
    private int maxScore;
    private int starNum;

    [Header("点击切换查看的段位信息")]
    public RectTransform _levelInfo;

    [Header("左右按钮的显示与隐藏")]
    public GameObject _leftBtn;
    public GameObject _rightBtn;

    /// <summary>
    /// Set by the arrow click and cleared by Update once the strip reaches target; while it is set,
    /// a repeat click on the same arrow is ignored.
    /// </summary>
    [Header("是否点击左滑")]
    public bool isLeft;
    [Header("是否点击右滑")]
    public bool isRight;

    /// <summary>
    /// Strip x position the current slide ends at, 400 away from where the strip was when the arrow
    /// was clicked.
    /// </summary>
    [Header("需要滑动到的目标点")]
    public Vector3 target;

    [Header("段位信息预制")]
    public LevelItem levelItem;
    private void Start()
    {
        ButtonObj.SetActive(false);
    }    

    /// <summary>
    /// 创建item
    /// </summary>
    void CreatItem()
    {
        LevelConfig config = ConfigList._instance.LevelConfig;

        // Makes one entry per config level except the last, and entry i shows _LevelInfoList
        // element i + 1, so the list's first element never gets an entry.
        for(int i=0; i < config._LevelInfo.Count - 1; i++)
        {
            LevelItem item = Instantiate(levelItem);

            item.transform.parent = _levelInfo;
            item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // Entries sit 400 apart along x; OnEnable and the arrows move the container in the
            // same 400 step, so one entry lines up with the origin.
            item.GetComponent<RectTransform>().localPosition = new Vector3(i * 400, 0, 0);
            item._levelImage.sprite = UserData._instance._LevelSprites[UserData._instance._LevelInfoList[i + 1].LevelIndex];
            item._levelName.text = UserData._instance._LevelInfoList[i + 1].Name;
            // At creation only the player's own rank lights stars, up to StartNum; Refresh
            // restyles every entry right after.
            if (i == UserData._instance.MyLevelInfo.LevelIndex)
            {
                
                for(int j = 0; j < item._levelStarList.Count; j++)
                {
                    if(j < UserData._instance.MyLevelInfo.StartNum)
                    {
                        item._levelStarList[j].SetActive(true);
                    }
                    else
                    {
                        item._levelStarList[j].SetActive(false);
                    }
                }
            }
            else
            {
                foreach(GameObject star in item._levelStarList)
                {
                    star.SetActive(false);
                }
            }
            // Stored in UserData so Refresh can reach the entries by index; list order matches the
            // x layout.
            UserData._instance.levelItemList.Add(item);
        }
    }

    /// <summary>
    /// Below the player's rank an entry gets full colour and all stars, at it full colour and
    /// StartNum stars, above it a dark blue tint and no stars. With LevelIndex 2 and StartNum 1,
    /// entries 0 and 1 are fully starred, entry 2 shows one star, entry 3 onward is tinted.
    /// </summary>
    public void Refresh()
    {
        for(int i = 0; i < UserData._instance.levelItemList.Count; i++)
        {
            LevelItem item = UserData._instance.levelItemList[i];
            if(i < UserData._instance.MyLevelInfo.LevelIndex)
            {
                item._levelImage.color = new Color(255, 255, 255, 255);
                foreach (GameObject star in item._levelStarList)
                {
                    star.SetActive(true);
                }
            }else if(i == UserData._instance.MyLevelInfo.LevelIndex)
            {
                item._levelImage.color = new Color(255, 255, 255, 255);
                for (int j = 0; j < item._levelStarList.Count; j++)
                {
                    if (j < UserData._instance.MyLevelInfo.StartNum)
                    {
                        item._levelStarList[j].SetActive(true);
                    }
                    else
                    {
                        item._levelStarList[j].SetActive(false);
                    }
                }
            }
            else
            {
                item._levelImage.color = new Color(0, 11 / 255f, 82 / 255f, 1);
                foreach (GameObject star in item._levelStarList)
                {
                    star.SetActive(false);
                }
            }
        }
    }

    //显示的时候设置显示的位置
    private void OnEnable()
    {
        // Entries are built only while the container is empty, so reopening the dialog reuses
        // them.
        if(_levelInfo.childCount < 1)
        {
            CreatItem();
        }
        Refresh();
        isLeft = false;
        isRight = false;
        // Shifts the container so the player's entry sits at x = 0: for LevelIndex 3 the strip
        // moves to -1200 and both arrows show.
        _levelInfo.localPosition = new Vector3(-(UserData._instance.MyLevelInfo.LevelIndex) * 400, 0, 0);

        // At -2400 or below the right arrow hides, at 0 or above the left arrow hides; Update
        // applies the same rule every frame.
        if(_levelInfo.localPosition.x <= -2400)
        {
            _leftBtn.SetActive(true);
            _rightBtn.SetActive(false);
        }else if(_levelInfo.localPosition.x >= 0)
        {
            _leftBtn.SetActive(false);
            _rightBtn.SetActive(true);
        }
        else
        {
            _leftBtn.SetActive(true);
            _rightBtn.SetActive(true);
        }


        ButtonObj.SetActive(false);
        //设置玩家ID值
        myName.text = GameData._instance.GetString("PlayerID", string.Empty);
        //设置玩家选择的头像
        myTouxiang.sprite = UserData._instance._touxiangSprites[GameData._instance.GetInt("TouxiangID", 0)];
        //设置玩家头像的段位图片
        myTouxiangImage.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
        //设置当前玩家段位名称
        myLevel.text = UserData._instance.MyLevelInfo.Name;
        //设置下一段位的信息
          
        if(UserData._instance.MyLevelInfo.LevelIndex >= UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex)
        {
            //设置为最高段位的图片和名称
            //设置下一段位图片
            nextLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex];

            //设置下一段位文本显示
            nextLevel.text = UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].Name;
            //下一段位信息隐藏
            nextInfo.SetActive(false);
        }
        else
        {
            //设置下一段位图片
            nextLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.MyLevelInfo.LevelIndex + 1];

            //设置下一段位文本显示
            nextLevel.text = UserData._instance._LevelInfoList[UserData._instance.MyLevelInfo.LevelIndex + 2].Name;
            //下一段位信息显示
            nextInfo.SetActive(true);

        }

        

        //获取当前的积分和星级
        starNum = UserData._instance.MyLevelInfo.StartNum;
        score = UserData._instance.MyLevelInfo.Score;
        // The target score for the current rank comes from the list element one past LevelIndex,
        // the same offset CreatItem uses between entry and list element.
        maxScore = UserData._instance._LevelInfoList[UserData._instance.MyLevelInfo.LevelIndex + 1].Score;

        myScore.text = score +"/"+ maxScore;
        // The cast keeps the ratio fractional: score 30 of 100 gives the text 30/100 and a slider
        // value of 0.3.
        myScoreSlider.value = (float)score / maxScore;
    }
    private void Update()
    {
        if (_levelInfo.localPosition.x <= -2400)
        {
            _leftBtn.SetActive(true);
            _rightBtn.SetActive(false);
        }
        else if (_levelInfo.localPosition.x >= 0)
        {
            _leftBtn.SetActive(false);
            _rightBtn.SetActive(true);
        }
        else
        {
            _leftBtn.SetActive(true);
            _rightBtn.SetActive(true);
        }

        if (isLeft)
        {
            // tTimer grows by 5/3 per second and is the Lerp factor, so each frame closes a
            // growing share of the remaining gap; once it reaches 1, about 0.6 s after the click,
            // the strip lands exactly on target.
            float t = tTimer += Time.deltaTime * 5.0f / 3.0f;
            Vector3 tv = new Vector3(target.x,_levelInfo.localPosition.y, _levelInfo.localPosition.z);
            _levelInfo.localPosition = new Vector3(Mathf.Lerp(_levelInfo.localPosition.x, tv.x, t),
                _levelInfo.localPosition.y, 
                _levelInfo.localPosition.z);

            // A left slide raises x, so reaching or passing target ends it.
            if(_levelInfo.localPosition.x >= target.x)
            {
                isLeft = false;
                t = 0f;
            }
        }
        if (isRight)
        {
            float t = tTimer += Time.deltaTime * 5.0f / 3.0f;
            Vector3 tv = new Vector3(target.x, _levelInfo.localPosition.y, _levelInfo.localPosition.z);
            _levelInfo.localPosition = new Vector3(Mathf.Lerp(_levelInfo.localPosition.x, tv.x, t),
                _levelInfo.localPosition.y,
                _levelInfo.localPosition.z);

            // A right slide lowers x and stops at or below target.
            if (_levelInfo.localPosition.x <= target.x)
            {
                isRight = false;
                t = 0f;
            }
        }
    }
    private float tTimer;

    /// <summary>
    /// Dispatches on the clicked button's GameObject name, so these strings must match the scene's
    /// object names; any other name only plays the click sound.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        switch (btn.name)
        {
            case "leftBtn":
                if (isLeft) return;
                // Restarting tTimer makes each slide begin its easing from zero.
                tTimer = 0;
                isLeft = true;
                // The left arrow moves the strip +400, bringing the previous rank entry to the
                // origin.
                target = new Vector3(_levelInfo.localPosition.x + 400, _levelInfo.localPosition.y, _levelInfo.localPosition.z);

                break;
            case "rightBtn":
                if (isRight) return;
                tTimer = 0;
                isRight = true;
                target = new Vector3(_levelInfo.localPosition.x - 400, _levelInfo.localPosition.y, _levelInfo.localPosition.z);
                break;
            case "ruleBtn":

                //显示段位规则
                UIControl._instance.ShowTips(TipsId.RuleTip);
                break;
            case "scoreBtn":
                //显示计分规则
                UIControl._instance.ShowTips(TipsId.ScoreTip);
                break;
            case "WatchStartBtn":

                SDKTool._instan.TrackStatistics("event_10");
                // The match dialog opens in the callback passed to ShowAd, so this path costs no
                // coins.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    Debug.Log("看视频开始匹配...");
                    UIControl._instance.ShowDlg(DlgId.matchDlg);
                    ButtonObj.SetActive(false);
                });
                break;
            case "startRankBtn":
                // Entry costs 200 coins; with fewer, the coin tip shows and nothing is deducted.
                // The new balance is saved under Coin before matching starts.
                if (UserData._instance.CoinNum < 200)
                {
                    Debug.LogError("金币不足，无法开始比赛...");
                    UIControl._instance.ShowTips(TipsId.CoinTip);
                    return;
                }
                UserData._instance.CoinNum -= 200;
                GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                UIControl._instance.ShowDlg(DlgId.matchDlg);
                ButtonObj.SetActive(false);
                break;
            // Resets the course behind the main screen: road objects are destroyed and the UI
            // reset, then start, checkpoint and end are created in that order, and ButtonObj is
            // shown again.
            case "returnBtn":
                //关卡位置重置
                UIControl._instance.clickTimes = 1;
                //显示开始的界面
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                //隐藏机器人
                UIControl._instance.HideAIPlayer();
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
                UserData._instance.RandomType();
                ButtonObj.SetActive(true);
                break;
            default:
                break;
        }
    }
}
