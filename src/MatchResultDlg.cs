/*
 * Runs the post-race result screen. When enabled, it ranks the player against the two AI racers by
 * speed, fills the podium and the three info panels, previews the coin and score outcome, and
 * binds each racer's reply bubble to the panel for that racer's place. Button clicks are routed by
 * GameObject name to handlers that commit level data, change coins and then start the rematch
 * flow. Two coroutine chains compete for the rematch: InvitaPlayer lets the AIs invite after a
 * random delay, and the AgainBtn path lets the player invite first; isMyInvitation and
 * isAIInvitation keep only one side inviting. The countdowns in wait() and load() share waitAItime
 * and stop early through isWait. A rematch costs 200 coins and either starts the run at once when
 * both AIs agree or opens the challenge dialog when only one does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 比赛结束后的页面，显示三个玩家的名次，并进行相应的奖惩，可以邀请玩家（如果对方同意的话），可以领奖（奖励金币），可以重开（扣除金币
/// 并播放AI的内心情绪OS
/// 
/// </summary>
public class MatchResultDlg : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach this dialog through the class; it holds whichever
    /// instance ran Awake last.
    /// </summary>
    public static MatchResultDlg _instance;
    /// <summary>
    /// Deactivated on every OnEnable, and nothing in this class turns it back on.
    /// </summary>
    public GameObject ButtonObj;
    /// <summary>
    /// OnEnable assigns it from UIControl's AIPlayers[0] every time, so any value set in the
    /// inspector would be overwritten anyway.
    /// </summary>
    [HideInInspector]
    public AIPlayer AI1;
    /// <summary>
    /// Assigned from AIPlayers[1] in OnEnable; both AIs must be in that collection before the
    /// dialog is enabled, or the index access throws.
    /// </summary>
    [HideInInspector]
    public AIPlayer AI2;

    /// <summary>
    /// The reward and penalty panel is hidden at the start of OnEnable and shown only after ranks,
    /// texts and buttons are set. Whichever settle button is used hides it again.
    /// </summary>
    [Header("结算奖惩UI")]
    public GameObject ResultUI;
    /// <summary>
    /// 结算成功按钮组
    /// </summary>
    [Header("结算成功按钮组")]
    public GameObject ButtonSuccess;
    /// <summary>
    /// 结算失败按钮组
    /// </summary>
    [Header("结算失败按钮组")]
    public GameObject ButtonFailed;
    /// <summary>
    /// 玩家名次显示
    /// </summary>
    [Header("玩家名次显示")]
    public Image MyRankImage;
    /// <summary>
    /// 排名贴图数组
    /// </summary>
    [Header("排名贴图数组")]
    public List<Sprite> rankSprites;
    /// <summary>
    /// 结算金币奖惩显示
    /// </summary>
    [Header("结算金币奖惩显示")]
    public Text CoinNumT;
    /// <summary>
    /// 结算分数奖惩显示
    /// </summary>
    [Header("结算分数奖惩显示")]
    public Text ScoreNumT;
    /// <summary>
    /// 玩家名次
    /// </summary>
    [Header("玩家名次")]
    public int MyRankNum ;

    /// <summary>
    /// 邀请再战按钮
    /// </summary>
    [Header("邀请再战按钮")]
    public Button AgainBtn;
    /// <summary>
    /// 邀请再战按钮文字显示
    /// </summary>
    [Header("邀请再战按钮文字显示")]
    public Text againBtnText;
    /// <summary>
    /// 玩家是否接受AI邀请的按钮
    /// </summary>
    [Header("玩家是否接受AI邀请的按钮")]
    public Button acceptBtn;
    /// <summary>
    /// 等待玩家接受倒计时结束按钮失效且覆盖蒙板
    /// </summary>
    [Header("等待玩家接受倒计时结束按钮失效且覆盖蒙板")]
    public GameObject acceptMengban;
    /// <summary>
    /// 玩家是否接受AI邀请计时
    /// </summary>
    [Header("玩家是否接受AI邀请计时")]
    public Text acceptBtnText;

    /// <summary>
    /// 邀请再战等待AI接受计时
    /// </summary>
    [Header("邀请再战等待AI接受计时")]
    public int waitAItime = 30;
    /// <summary>
    /// Stop flag shared by the wait() and load() countdown loops. WaitAI sets it once the AIs'
    /// answers are known, so the player-side countdown ends early. OnEnable and InvitaPlayer clear
    /// it.
    /// </summary>
    bool isWait = false;


    /// <summary>
    /// 玩家是否发出邀请
    /// </summary>
    [Header("玩家是否发出邀请")]
    public bool isMyInvitation = false ;
    /// <summary>
    /// AI是否发出邀请
    /// </summary>
    [Header("AI是否发出邀请")]
    public bool isAIInvitation = false;



    /// <summary>
    /// 变换场景灯
    /// </summary>
    [Header("变换场景灯")]
    public Transform LightingTransf;

    /// <summary>
    /// 领奖台名次信息显示
    /// </summary>
    [Header("领奖台名次信息显示")]
    public Text First_ID;
    /// <summary>
    /// Podium text slots. For each place, OnEnable writes either the player's label with the stored
    /// PlayerID or an AI name looked up by AIPlayerID.
    /// </summary>
    public Text Second_ID;
    public Text Third_ID;
    /// <summary>
    /// Their mainTexture is replaced by the ball texture of whoever takes that place. Setting
    /// mainTexture changes every renderer that uses this Material.
    /// </summary>
    public Material First;
    public Material Second;
    public Material Third;

    /// <summary>
    /// 三个名次的回复显示、显示内容、ID、头像、时速、段位框等属性
    /// </summary>
    [Header("三个名次的回复显示、显示内容、ID、头像、时速、段位框等属性")]
    public GameObject FirstReply;
    /// <summary>
    /// Reply bubble and its text for each place. OnEnable hands them to Player._instance or to the
    /// AI that finished in this place, and WaitAI and InvitaPlayer later show the bubbles through
    /// those racer references.
    /// </summary>
    public Text FirstReplyText;
    /// <summary>
    /// Receives the same text as the matching podium label above.
    /// </summary>
    public Text FirstID;
    /// <summary>
    /// The avatar is indexed by the racer's avatar ID. The frame image uses the player's LevelIndex
    /// or the AI's _dIndex as an index into _LevelTouxiangSprites.
    /// </summary>
    public Image FirstTouxiangID;
    public Text FirstSpeed;
    public Image FirstTouxiangKuang;
    public GameObject SecondReply;
    public Text SecondReplyText;
    public Text SecondID;
    public Image SecondTouxiangID;
    public Text SecondSpeed;
    public Image SecondTouxiangKuang;
    public GameObject ThirdReply;
    public Text ThirdReplyText;
    public Text ThirdID;
    public Image ThirdTouxiangID;
    public Text ThirdSpeed;
    public Image ThirdTouxiangKuang;

    /// <summary>
    /// 玩家自己排名信息背景加亮
    /// </summary>
    [Header("玩家自己排名信息背景加亮")]
    public Image FirstImage;
    /// <summary>
    /// Row backgrounds for the three places. The player's place gets Mysprite and both AI places
    /// get AIsprite, which marks the player's own row.
    /// </summary>
    public Image SecondImage;
    public Image ThirdImage;

    /// <summary>
    /// 信息背景贴图
    /// </summary>
    [Header("信息背景贴图")]
    public Sprite AIsprite;
    /// <summary>
    /// Background for the player's row only; AIsprite is used for both AI rows.
    /// </summary>
    public Sprite Mysprite;
    private void Awake()
    {
        // Awake runs before the first OnEnable, so the static reference exists by the time the
        // result logic runs.
        _instance = this;
    }
    /// <summary>
    /// Empty; all setup happens in OnEnable so that it repeats each time the dialog is activated.
    /// </summary>
    void Start()
    {
       
    }
    /// <summary>
    /// Runs every time the dialog is activated, and it returns all rematch state to defaults before
    /// ranking.
    /// </summary>
    private void OnEnable()
    {
        // The score line stays hidden unless lastScore turns out negative further down.
        ScoreNumT.gameObject.SetActive(false);
        ResultUI.SetActive(false);
        ButtonFailed.SetActive(false);
        ButtonSuccess.SetActive(false);
        // Zero means no rank yet. Each branch of the ranking below overwrites it with 1, 2 or 3.
        MyRankNum = 0;

        // Undoes an expired accept countdown from an earlier showing, since load() disables
        // acceptBtn and shows the mask when it runs out.
        acceptMengban.SetActive(false);
        acceptBtn.enabled = true;
        acceptBtn.gameObject.SetActive(false); 
        // Clears the shared stop flag so that a new countdown loop can run.
        isWait = false;
        againBtnText.text = "邀请再战";
        // waitAItime is the shared counter for both wait() and load(), and each of those loops
        // also resets it to 30 when it finishes.
        waitAItime = 30;

        // The reply bubbles stay hidden until the rematch coroutines reveal them.
        FirstReply.SetActive(false);
        SecondReply.SetActive(false);
        ThirdReply.SetActive(false);

        // The AI references are refreshed before ranking, because the branches below read their
        // speeds and write their reply slots.
        AI1 = UIControl._instance.AIPlayers[0];  //获取AI1
        AI2 = UIControl._instance.AIPlayers[1];  //获取AI2
        // Both flags start false, so neither side has claimed the rematch invitation yet.
        isMyInvitation = false;
        isAIInvitation = false;
        // Re-enables the invite button, which every invitation path disables.
        AgainBtn.enabled = true;
        ButtonObj.SetActive(false);
        // Sets the light angle for the result scene; OnDisable turns it back to (90, 0, 0).
        LightingTransf.rotation = Quaternion.Euler(new Vector3(50, -30, 0));

        //播放结算音效
        AudioManager.Instance.PlayBGAudio("BG_result");
      

        // Clears UIControl's in-game flag as the race ends.
        UIControl._instance.isGame = false; //结束游戏，清除游戏界面创建的对象
        // The ranking below uses only speed; these logs print each racer's use time, z position
        // and speed side by side.
        Debug.LogError(Player._instance.myUseTimes +"----"+ Player._instance.transform.localPosition.z+ "====" + Player._instance.MySpeed);
        Debug.LogError(AI1.AIUseTimes + "----" + AI1.transform.localPosition.z + "====" + AI1.AISpeed);
        Debug.LogError(AI2.AIUseTimes + "----" + AI2.transform.localPosition.z + "====" + AI2.AISpeed);
        #region 计算名次、对应设置该名次的名次信息显示
        // There are six branches, one for each ordering of the three speeds. The comparisons use
        // >=, so ties fall to the earliest branch that matches. With player 5, AI1 5 and AI2 3,
        // the first branch matches and the player ranks first. With player 4, AI1 6 and AI2 5,
        // branches one and two fail, the third (6 >= 5 >= 4) matches, and the player ranks third.
        if (Player._instance.MySpeed>= AI1.AISpeed &&AI1.AISpeed >= AI2.AISpeed)//第一
        {
            // The coin text is only a preview. No coins change here; the settle buttons apply the
            // reward or penalty.
            MyRankNum = 1;
            MyRankImage.sprite = rankSprites[0];
            CoinNumT.text = "+300";

            FirstImage.sprite = Mysprite;
            First.mainTexture = Player._instance.ballMaterial.mainTexture;
            // The player's label is "(我自己)", a newline, then the PlayerID value read from
            // GameData.
            First_ID.text = "(我自己)" + "\n" + GameData._instance.GetString("PlayerID", string.Empty);
            FirstID.text = "(我自己)" + "\n" + GameData._instance.GetString("PlayerID", string.Empty);
            FirstSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            // The avatar and frame sprites are indexed directly by the player's TouxiangID and
            // LevelIndex, so both must be valid indexes into UserData's sprite lists.
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            // Binding the player's reply to the first-place panel means WaitAI shows the player's
            // "再战" bubble in the right row later.
            Player._instance.My_reply = FirstReply;
            Player._instance.My_replyText = FirstReplyText;

            SecondImage.sprite = AIsprite;
            Second.mainTexture = AI1.ballMaterial.mainTexture;
            // AI display names come from UserData's ranking name list, indexed by AIPlayerID.
            Second_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name ;
            SecondID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            SecondSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            // AI1 is second in this ordering, so its reply bubble points at the second-place
            // panel.
            AI1.AI_reply = SecondReply;
            AI1.AI_replyText = SecondReplyText;

            ThirdImage.sprite = AIsprite;
            Third.mainTexture = AI2.ballMaterial.mainTexture;
            Third_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            ThirdID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            ThirdSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            AI2.AI_reply = ThirdReply;
            AI2.AI_replyText = ThirdReplyText;
        }
        else if(Player._instance.MySpeed >= AI2.AISpeed && AI2.AISpeed >= AI1.AISpeed)//第一
        {
            MyRankNum = 1;
            MyRankImage.sprite = rankSprites[0];
            CoinNumT.text = "+300";

            FirstImage.sprite = Mysprite;
            First.mainTexture = Player._instance.ballMaterial.mainTexture;
            First_ID.text = "(我自己)" + "\n" + GameData._instance.GetString("PlayerID", string.Empty);
            FirstID.text = "(我自己)" + "\n" + GameData._instance.GetString("PlayerID", string.Empty);
            FirstSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            Player._instance.My_reply = FirstReply;
            Player._instance.My_replyText = FirstReplyText;


            SecondImage.sprite = AIsprite;
            Second.mainTexture = AI2.ballMaterial.mainTexture;
            Second_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            SecondID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            SecondSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            AI2.AI_reply = SecondReply;
            AI2.AI_replyText = SecondReplyText;

            ThirdImage.sprite = AIsprite;
            Third.mainTexture = AI1.ballMaterial.mainTexture;
            Third_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            ThirdID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            ThirdSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            AI1.AI_reply = ThirdReply;
            AI1.AI_replyText = ThirdReplyText;
        }
        else if (AI1.AISpeed >= AI2.AISpeed && AI2.AISpeed >= Player._instance.MySpeed)//第三
        {
            MyRankNum = 3;
            MyRankImage.sprite = rankSprites[2];
            CoinNumT.text = "-200";

            FirstImage.sprite = AIsprite;
            First.mainTexture = AI1.ballMaterial.mainTexture;
            First_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            FirstID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            FirstSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            AI1.AI_reply = FirstReply;
            AI1.AI_replyText = FirstReplyText;

            SecondImage.sprite = AIsprite;
            Second.mainTexture = AI2.ballMaterial.mainTexture;
            Second_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            SecondID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            SecondSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            AI2.AI_reply = SecondReply;
            AI2.AI_replyText = SecondReplyText;

            ThirdImage.sprite = Mysprite;
            Third.mainTexture = Player._instance.ballMaterial.mainTexture;
            Third_ID.text = "(我自己)" + "\n" + GameData._instance.GetString("PlayerID", string.Empty);
            ThirdID.text = "(我自己)" + "\n" + GameData._instance.GetString("PlayerID", string.Empty);
            ThirdSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            Player._instance.My_reply = ThirdReply;
            Player._instance.My_replyText = ThirdReplyText;
        }
        else if (AI1.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= AI2.AISpeed)//第二
        {
            MyRankNum = 2;
            MyRankImage.sprite = rankSprites[1];
            CoinNumT.text = "-100";

            FirstImage.sprite = AIsprite;
            First.mainTexture = AI1.ballMaterial.mainTexture;
            First_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            FirstID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            FirstSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            AI1.AI_reply = FirstReply;
            AI1.AI_replyText = FirstReplyText;

            
            SecondImage.sprite = Mysprite;
            Second.mainTexture = Player._instance.ballMaterial.mainTexture;
            Second_ID.text = "(我自己)" + "\n" + GameData._instance.GetString("PlayerID", string.Empty);
            SecondID.text = "(我自己)" + "\n" + GameData._instance.GetString("PlayerID", string.Empty);
            SecondSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            Player._instance.My_reply = SecondReply;
            Player._instance.My_replyText = SecondReplyText;

            ThirdImage.sprite = AIsprite;
            Third.mainTexture = AI2.ballMaterial.mainTexture;
            Third_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            ThirdID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            ThirdSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            AI2.AI_reply = ThirdReply;
            AI2.AI_replyText = ThirdReplyText;
        }
        else if (AI2.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= AI1.AISpeed)//第二
        {
            MyRankNum = 2;
            MyRankImage.sprite = rankSprites[1];
            CoinNumT.text = "-100";

            FirstImage.sprite = AIsprite;
            First.mainTexture = AI2.ballMaterial.mainTexture;
            First_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            FirstID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            FirstSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            AI2.AI_reply = FirstReply;
            AI2.AI_replyText = FirstReplyText;

            SecondImage.sprite = Mysprite;
            Second.mainTexture = Player._instance.ballMaterial.mainTexture;
            Second_ID.text = "(我自己)" + "\n" + GameData._instance.GetString("PlayerID", string.Empty);
            SecondID.text = "(我自己)" + "\n" + GameData._instance.GetString("PlayerID", string.Empty);
            SecondSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            Player._instance.My_reply = SecondReply;
            Player._instance.My_replyText = SecondReplyText;

            ThirdImage.sprite = AIsprite;
            Third.mainTexture = AI1.ballMaterial.mainTexture;
            Third_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            ThirdID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            ThirdSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            AI1.AI_reply = ThirdReply;
            AI1.AI_replyText = ThirdReplyText;
        }
        else//第三
        {
            // This else block covers the last ordering, AI2 ahead of AI1 ahead of the player. It
            // is reached only when all five conditions above fail.
            MyRankNum = 3;
            MyRankImage.sprite = rankSprites[2];
            CoinNumT.text = "-200";

            FirstImage.sprite = AIsprite;
            First.mainTexture = AI2.ballMaterial.mainTexture;
            First_ID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            FirstID.text = UserData._instance._rankingNameInfoList[AI2.AIPlayerID].Name;
            FirstSpeed.text = AI2.AISpeed.ToString() + "米/秒";
            FirstTouxiangID.sprite = UserData._instance._touxiangSprites[AI2.AITouxiangID];
            FirstTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._dIndex];
            AI2.AI_reply = FirstReply;
            AI2.AI_replyText = FirstReplyText;

            SecondImage.sprite = AIsprite;
            Second.mainTexture = AI1.ballMaterial.mainTexture;
            Second_ID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            SecondID.text = UserData._instance._rankingNameInfoList[AI1.AIPlayerID].Name;
            SecondSpeed.text = AI1.AISpeed.ToString() + "米/秒";
            SecondTouxiangID.sprite = UserData._instance._touxiangSprites[AI1.AITouxiangID];
            SecondTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._dIndex];
            AI1.AI_reply = SecondReply;
            AI1.AI_replyText = SecondReplyText;
           
            ThirdImage.sprite = Mysprite;
            Third.mainTexture = Player._instance.ballMaterial.mainTexture;
            Third_ID.text = "(我自己)" + "\n" + GameData._instance.GetString("PlayerID", string.Empty);
            ThirdID.text = "(我自己)" + "\n" + GameData._instance.GetString("PlayerID", string.Empty);
            ThirdSpeed.text = Player._instance.MySpeed.ToString() + "米/秒";
            ThirdTouxiangID.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];
            ThirdTouxiangKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];
            Player._instance.My_reply = ThirdReply;
            Player._instance.My_replyText = ThirdReplyText;
        }


        #endregion



        // A negative lastScore is shown on its own score line; zero or a positive value leaves
        // that line hidden.
        Debug.LogError("我的得分：" + Player._instance.lastScore);
        if (Player._instance.lastScore < 0)
        {
            ScoreNumT.text = "积分：" + Player._instance.lastScore;
            ScoreNumT.gameObject.SetActive(true);
        }
        //激活对应的结算按钮，明确是否赢得奖励
        if (MyRankNum==1)
        {
            // Only rank 1 shows the success button group; ranks 2 and 3 show the failure group.
            ButtonSuccess.SetActive(true);
            ButtonFailed.SetActive(false);
        }
        else
        {
            ButtonSuccess.SetActive(false);
            ButtonFailed.SetActive(true);
        }

        // Shown last, so the panel appears with every rank, text and button already set.
        ResultUI.SetActive(true);//结算名次奖惩
       


    }

    #region 关闭后续操作
    //关闭页面
    private void OnDisable()
    {

        // Re-enables the invite button when the dialog is hidden, then restores the light angle
        // and switches the background music.
        AgainBtn.enabled = true;
        LightingTransf.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
       //播放场灯盒BGM
        AudioManager.Instance.PlayBGAudio("BG06_4");

    }
    #endregion
    /// <summary>
    /// Empty; all timing in this dialog runs in coroutines instead.
    /// </summary>
    void Update()
    {
        
    }
    #region 按钮点击监听
    /// <summary>
    /// One click handler serves every button on this dialog. The switch dispatches on button.name,
    /// so each button's GameObject name must match a case string exactly, or the click only plays
    /// the sound.
    /// </summary>
    public void onBtnLisenter(Button button)
    {
        // The sound plays for every click, including names that match no case and the early
        // returns below.
        AudioManager.Instance.PlayAudioEffect("Btn");//播放操作按钮的音效
        switch (button.name)
        {
            // Nothing changes until the ad callback runs. Then the result panel closes, level info
            // is set back to the old* values held in UserData, saved, written to LocalData and
            // uploaded, and the AI invitation chain starts. No coins change on this path.
            case "WatchFailedBtn"://如果没胜利，观看广告后结算
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                    {
                        ResultUI.SetActive(false);
                        UserData._instance.MyLevelInfo.Score = UserData._instance.oldScore;
                        UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.oldLevel;
                        UserData._instance.MyLevelInfo.StartNum = UserData._instance.oldStarNum;
                        UserData._instance.MyLevelInfo.Name = UserData._instance.oldLevelName;
                        ConfigList._instance.LevelConfig.SaveData();
                        LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);//上传成绩
                        Net._Instance.UploadScore();
                        StartCoroutine(InvitaPlayer());//观看广告结束后+邀请玩家再战除非玩家拒绝否则继续开始游戏
                    }
                    );
                break;
            // Commits the current* level values, then deducts the previewed penalty with a floor
            // of zero. For example, 80 coins at third place become 0, and 350 coins at second
            // place become 250.
            case "PayFailedBtn":

                UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore;
                UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel;
                UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum;
                UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName;
                // Every settle case commits in the same order: save the level config, update
                // LocalData, then upload the score.
                ConfigList._instance.LevelConfig.SaveData();
                LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);//上传成绩
                Net._Instance.UploadScore();
                // MyRankNum still holds the value OnEnable computed. Rank 1 matches neither branch
                // and keeps its coins here.
                if (MyRankNum==2)
                {
                    if (UserData._instance.CoinNum < 100)
                    {
                        UserData._instance.CoinNum = 0;
                        GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                    }
                    else
                    {
                        UserData._instance.CoinNum -= 100;
                        GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                    }
                }
                else if (MyRankNum == 3)
                {
                    if (UserData._instance.CoinNum < 200)
                    {
                        UserData._instance.CoinNum = 0;
                        GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                    }
                    else
                    {
                        UserData._instance.CoinNum -= 200;
                        GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                    }
                }

                // The result panel closes before the invitation coroutine begins its 3 to 6 second
                // delay.
                ResultUI.SetActive(false);
               
                StartCoroutine(InvitaPlayer());//邀请玩家再战除非玩家拒绝否则继续开始游戏
                break;
            // Level data is committed before the ad; the 600 coins and the rematch invitation
            // follow only inside the ad callback.
            case "WatchSuccessBtn"://获得胜利，则观看广告后可以获得600金币
                UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore;
                UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel;
                UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum;
                UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName;
                ConfigList._instance.LevelConfig.SaveData();
                LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);//上传成绩
                Net._Instance.UploadScore();
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    UIControl._instance.AddCoinNum(600);
                    ResultUI.SetActive(false);
              
                    StartCoroutine(InvitaPlayer());//观看广告结束后+邀请玩家再战除非玩家拒绝否则继续开始游戏
                }
                    );
                break;
            // Adds the 300 coins previewed for first place with no ad, then starts the invitation
            // chain.
            case "GetSuccessBtn"://获得胜利，直接领取300金币
                UserData._instance.MyLevelInfo.Score = UserData._instance.currentScore;
                UserData._instance.MyLevelInfo.LevelIndex = UserData._instance.currentLevel;
                UserData._instance.MyLevelInfo.StartNum = UserData._instance.currentStarNum;
                UserData._instance.MyLevelInfo.Name = UserData._instance.currentLevelName;
                ConfigList._instance.LevelConfig.SaveData();
                LocalData.instance.ChangeLocalData(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.StartNum, UserData._instance.MyLevelInfo.Score);//上传成绩
                Net._Instance.UploadScore();
                UIControl._instance.AddCoinNum(300);
                ResultUI.SetActive(false);
                StartCoroutine(InvitaPlayer());//邀请玩家再战除非玩家拒绝否则继续开始游戏
                break;
            // Returns to the main dialog. It resets UIControl, hides the AIs, rebuilds a normal
            // track with start, checkpoint and end pieces, then shows mainDlg.
            case "ReturnBtn":
                UIControl._instance.Init();
                //隐藏AI
                UIControl._instance.HideAIPlayer();
                //重新创建赛道
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                
                // Every path that leaves this dialog for another round or the main menu sets
                // clickTimes to 1.
                UIControl._instance.clickTimes = 1;
                UIControl._instance.ShowDlg(DlgId.mainDlg);//打开主界面
                break;
            // The AIs' rematch flags are cleared before the coin check, so they are cleared even
            // when the player cannot pay. With fewer than 200 coins it shows the coin tip and
            // returns. Otherwise it deducts and saves 200, destroys the track and opens matchDlg.
            case "RestartBtn":  //重开的话是正常的挑战模式，不会邀请AI再来
                //重新游戏前关闭AI再战
                AI1.isAgain = false;
                AI2.isAgain = false;
                //重开直接扣除200金币，不够就提示金币不足
                if (UserData._instance.CoinNum < 200)
                {
                    Debug.LogError("金币不足...");
                    UIControl._instance.ShowTips(TipsId.CoinTip);//提示金币不足
                    return;
                }
                UserData._instance.CoinNum -= 200;
                GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                UIControl._instance.Init();
                //销毁场景中的赛道
                RoadControl._instance.DesObjAll();
                //打开挑战界面
                UIControl._instance.ShowDlg(DlgId.matchDlg);
                break;

            // Starts a player-initiated rematch. The 200-coin check happens here, but WaitAI takes
            // the charge later, and only if at least one AI accepts.
            case "AgainBtn":
                //重新游戏前先检查金币
                if (UserData._instance.CoinNum < 200)
                {
                    Debug.LogError("金币不足...");
                    UIControl._instance.ShowTips(TipsId.CoinTip);//提示金币不足
                    return;
                }

                // Disabling the Button component blocks further clicks, so the coroutines below
                // start only once per invitation.
                AgainBtn.enabled = false;

                // If InvitaPlayer already made the AIs invite, the click only disables this
                // button, and the accept countdown from load() stays in charge.
                if (isAIInvitation)//如果AI已经发出邀请则直接进入等待玩家回应计时（计时与AI结束同步）
                {
                    return;
                }

                // Claims the invitation, so InvitaPlayer does nothing when its delay ends.
                isMyInvitation = true;
                isWait = false;
                // Builds the caption by replacing 't' with a newline; with waitAItime at 30 it
                // reads "30秒", a line break, then "等待接受".
                againBtnText.text = (waitAItime + "秒t等待接受").Replace('t', '\n');
                //进入等待接受倒计时
                StartCoroutine(wait());//最多等待30秒
                // wait() ticks the caption down once per second while WaitAI decides. WaitAI sets
                // isWait about five seconds in, so wait() stops long before 30.
                StartCoroutine(WaitAI());//等待AI接受
                
                break;

            // CloseBtn and RefuseBtn only play the click sound; their cases do nothing else.
            case "CloseBtn"://点击关闭按钮 关闭AI界面，玩家是否再战没有选择
                break;
            // Accepting an AI invitation requires 200 coins, then acts on which AIs set isAgain in
            // InvitaPlayer. If neither did, only the invite button is disabled.
            case "AcceptBtn":
                //再战前先检查金币
                if (UserData._instance.CoinNum < 200)
                {
                    Debug.LogError("金币不足...");
                    UIControl._instance.ShowTips(TipsId.CoinTip);//提示金币不足
                    return;
                }
                AgainBtn.enabled = false;
                // Both AIs agreed: charge 200, switch to WarMode, rebuild a war-mode track and
                // start the run at once. isAgain is cleared so the next result screen starts
                // fresh.
                if (AI1.isAgain && AI2.isAgain)
                {
                    UserData._instance.CoinNum -= 200;
                    GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                    UIControl._instance.Init();
                    //设置游戏战斗模式
                    UIControl._instance.gameMode = GameMode.WarMode;
                    //显示AI
                    UIControl._instance.ShowAIPlayer();
                    //重新创建赛道
                    RoadControl._instance.DesObjAll();
                    RoadControl._instance.CreateStart();
                    RoadControl._instance.CreateWarMode();
                    RoadControl._instance.CreateEnd();
                    UIControl._instance.clickTimes = 1;//玩家重新计时
                    //关闭AI是否再战，避免下次进入AI再来
                    AI1.isAgain = false;
                    AI2.isAgain = false;
                    //直接开始游戏AI和玩家开始计时
                    UIControl._instance.isStart = true;
                    UIControl._instance.isEnd = false;
                    UIControl._instance.ShowDlg(DlgId.runDlg);//打开游戏视图
                }
                else if (AI1.isAgain && !AI2.isAgain)
                {
                    UserData._instance.CoinNum -= 200;
                    GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                    UIControl._instance.Init();
                    //设置游戏战斗模式
                    UIControl._instance.gameMode = GameMode.WarMode;
                    //显示AI
                    UIControl._instance.ShowAIPlayer();
                    //重新创建赛道
                    RoadControl._instance.DesObjAll();
                   
                    UIControl._instance.clickTimes = 1;
                    //先点击开始按钮再开始计时
                    
                    UIControl._instance.ShowDlg(DlgId.matchDlg);//打开挑战界面
                }
                else if (!AI1.isAgain && AI2.isAgain)
                {
                    UserData._instance.CoinNum -= 200;
                    GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                    UIControl._instance.Init();
                    //设置游戏战斗模式
                    UIControl._instance.gameMode = GameMode.WarMode;
                    //显示AI
                    UIControl._instance.ShowAIPlayer();
                    //重新创建赛道
                    RoadControl._instance.DesObjAll();
                    
                    UIControl._instance.clickTimes = 1;
                    //先点击开始按钮再开始计时
                    
                    UIControl._instance.ShowDlg(DlgId.matchDlg);//打开挑战界面
                }
                break;

            case "RefuseBtn":
                break;
        }
    }
    #endregion
    /// <summary>
    /// 等待AI接受倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator wait()
    {
        // Each pass waits one second, then decrements and redraws the caption. The loop ends when
        // WaitAI sets isWait or waitAItime reaches 0, whichever comes first, so a full run from 30
        // takes 30 passes.
        while (!isWait&&waitAItime >0)
        {
            yield return new WaitForSeconds(1);
            waitAItime--;
            againBtnText.text = (waitAItime + "秒t等待接受").Replace('t', '\n');
        }
        // Resets the shared counter for the next countdown, including one run by load().
        waitAItime = 30;
        // Shows the refusal caption only when neither AI has isAgain set at the moment the loop
        // ends.
        if (!AI1.isAgain && !AI2.isAgain)
            againBtnText.text = "对方拒绝";
        
    }

    /// <summary>
    /// 等待AI接受玩家邀请
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitAI()
    {
        //玩家给出再战表态
        Player._instance.My_reply.SetActive(true);
        // The player's bubble is whichever panel OnEnable assigned for the player's place.
        Player._instance.My_replyText.text = "再战";
        //AI考虑

        yield return new WaitForSeconds(3);
        // Random.Range with ints excludes the upper bound, so a is 0 or 1 and AI1 accepts at even
        // odds. AI2 decides the same way two seconds later, giving four outcomes of one chance in
        // four each.
        int a = Random.Range(0, 2);
        if (a == 0)//AI接受了
        {
            AI1.isAgain = true;
            AI1.AI_reply.SetActive(true);
            AI1.AI_replyText.text = "再战";
            yield return new WaitForSeconds(2);
            a = Random.Range(0, 2);
            if (a == 0)
            {
                
                // Setting isWait here stops the wait() countdown before the pause and the new
                // round.
                isWait = true;
                Debug.LogError("都再来。。。");
                AI2.AI_reply.SetActive(true);
                AI2.AI_replyText.text = "再战";
                AI2.isAgain = true;
                // After the one-second pause, the 200-coin charge below relies on the check made
                // when AgainBtn was clicked; this coroutine does not check the balance again.
                yield return new WaitForSeconds(1);
                //重新游戏前先扣除金币
                UserData._instance.CoinNum -= 200;
                GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                UIControl._instance.Init();
                //设置游戏战斗模式
                UIControl._instance.gameMode = GameMode.WarMode;
                //显示AI
                UIControl._instance.ShowAIPlayer();
                //重新创建赛道
                RoadControl._instance.DesObjAll();
                // Both AIs accepted, so the war-mode track is built and the run starts
                // immediately, as in the two-agreement AcceptBtn case.
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateWarMode();
                RoadControl._instance.CreateEnd();
                UIControl._instance.clickTimes = 1;//玩家重新计时
                //关闭AI是否再战，避免下次进入AI再来
                AI1.isAgain = false;
                AI2.isAgain = false;
                //直接开始游戏AI和玩家开始计时
                UIControl._instance.isStart =true;
                UIControl._instance.isEnd = false;
                UIControl._instance.ShowDlg(DlgId.runDlg);//打开游戏视图
            }
            else
            {
                // Only AI1 agreed. The round still goes ahead and is charged, but through matchDlg
                // without building a track.
                isWait = true;
                Debug.LogError("1再来。。。");
                AI2.AI_reply.SetActive(true);
                AI2.AI_replyText.text = "已拒绝";
                AI2.isAgain = false;
                yield return new WaitForSeconds(1);
                //重新游戏前先扣除金币
                UserData._instance.CoinNum -= 200;
                GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                UIControl._instance.Init();
                //设置游戏战斗模式
                UIControl._instance.gameMode = GameMode.WarMode;
                //显示AI
                UIControl._instance.ShowAIPlayer();
                //重新创建赛道
                RoadControl._instance.DesObjAll();
                
                UIControl._instance.clickTimes = 1;//玩家重新计时
                
                UIControl._instance.ShowDlg(DlgId.matchDlg);//打开挑战界面
            }
        }
        else
        {
            // AI1 declined, and AI2's answer two seconds later decides between a one-AI rematch
            // and none.
            AI1.isAgain = false;
            AI1.AI_reply.SetActive(true);
            AI1.AI_replyText.text = "已拒绝";
            yield return new WaitForSeconds(2);
            a = Random.Range(0, 2);
            if (a == 0)
            {
              
                // Only AI2 agreed, which leads to the same outcome as the single-acceptance branch
                // above.
                isWait = true;
                Debug.LogError("2再来。。。");
                AI2.AI_reply.SetActive(true);
                AI2.AI_replyText.text = "再战";
                AI2.isAgain = true;
                yield return new WaitForSeconds(1);
                //重新游戏前先扣除金币
                UserData._instance.CoinNum -= 200;
                GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
                UIControl._instance.Init();
                //设置游戏战斗模式
                UIControl._instance.gameMode = GameMode.WarMode;
                //显示AI
                UIControl._instance.ShowAIPlayer();
                //重新创建赛道
                RoadControl._instance.DesObjAll();
                
                UIControl._instance.clickTimes = 1;//玩家重新计时
                
                UIControl._instance.ShowDlg(DlgId.matchDlg);//打开挑战界面
            }
            else
            {
                // Neither AI accepted. The countdown stops and no coins are charged, and AgainBtn,
                // disabled at the click, is not re-enabled here.
                isWait = true;
                Debug.LogError("都不再来。。。");
                AI2.AI_reply.SetActive(true);
                AI2.AI_replyText.text = "已拒绝";
                AI2.isAgain = false;
            }
        }
    }


    /// <summary>
    /// 等待玩家接受AI挑战的倒计时操作30秒
    /// </summary>
    /// <returns></returns>
    IEnumerator load()
    {
        // Works like wait() but drives the accept button caption. It ends when isWait is true or
        // the shared waitAItime reaches 0, ticking once per second.
        while (!isWait && waitAItime > 0)
        {
            yield return new WaitForSeconds(1);
            waitAItime--;
            acceptBtnText.text = (waitAItime + "秒t接受挑战").Replace('t', '\n');
         }
        // When the countdown ends, the accept button is disabled and covered by the mask, so a
        // late accept cannot be clicked; OnEnable undoes both.
        waitAItime = 30;
        acceptBtnText.text = "接受挑战";
        acceptBtn.enabled = false;
        acceptMengban.SetActive(true);
    }


    /// <summary>
    /// AI邀请再战，只触发一次
    /// 【1】当玩家结算后没有继续游戏，弹出视频，在观看视频完毕出现邀请再战，进而进入倒计时
    /// 【2】当玩家结算后继续游戏直接弹出视频
    /// </summary>
    /// <returns></returns>
    IEnumerator InvitaPlayer()
    {
        //发送邀请3-6秒后AI内心推演同时玩家有机会发送邀请
        int n = UnityEngine.Random.Range(3, 7);
        // Range(3, 7) with ints gives a whole-second delay of 3 to 6, and the player can click
        // AgainBtn first during that window.
        yield return new WaitForSeconds(n);
        
        // If AgainBtn was clicked during the delay, WaitAI is already handling the rematch, and
        // the AIs send nothing.
        if (isMyInvitation)//玩家邀请了
        {
            Debug.LogError("玩家发送邀请...------>AI不再发送...");
        }
        else//玩家没有邀请再战
        {
            // Blocks the player's own invitation while the AIs decide; it is re-enabled only if
            // both AIs decline.
            AgainBtn.enabled = false;
            #region AI先手
           
            // Two even coin flips decide the AI side: AI1 invites or not, then AI2 joins or not,
            // each outcome one chance in four.
            int a = Random.Range(0, 2);
            if (a == 0)
            {
                // Marks that the AIs invited, which makes a later AgainBtn click return early.
                isAIInvitation = true;
                AI1.isAgain = true;
                AI1.AI_reply.SetActive(true);
                AI1.AI_replyText.text = "再战";//先手
                //有一定几率迟疑后再发送
                int b = Random.Range(0, 2);
                if (b == 0)
                {
                    Debug.LogError("两个都再来。。。");
                    AI2.isAgain = true;
                    isAIInvitation = true;
                    //开始等待玩家接受的倒计时
                    StartCoroutine(load());
                    // load() has already run up to its first one-second wait, so resetting
                    // waitAItime, the caption and isWait on these lines still lands before its
                    // first decrement.
                    acceptBtn.gameObject.SetActive(true);
                    acceptBtn.enabled = true;
                    waitAItime = 30;
                    acceptBtnText.text = (waitAItime + "秒t接受挑战").Replace('t', '\n');
                    isWait = false;
                    // AI2's bubble appears one second after AI1's, while the accept countdown is
                    // already running.
                    yield return new WaitForSeconds(1);
             
                    AI2.AI_reply.SetActive(true);
                    AI2.AI_replyText.text = "再战";

                }
                else
                {
                    // AI1 invites but AI2 refuses. The accept countdown still runs, and accepting
                    // leads to the single-AI path in AcceptBtn.
                    Debug.LogError("1再来。。。");
                  
                    AI2.isAgain = false;
                    StartCoroutine(load());
                    acceptBtn.gameObject.SetActive(true);
                    acceptBtn.enabled = true;
                    waitAItime = 30;
                    acceptBtnText.text = (waitAItime + "秒t接受挑战").Replace('t', '\n');
                    isWait = false;
                    yield return new WaitForSeconds(1);
                   
                    AI2.AI_reply.SetActive(true);
                    AI2.AI_replyText.text = "已拒绝";

                }

            }
            else
            {
                // AI1 does not invite, so AI2's coin flip decides whether there is any AI
                // invitation at all.
                AI1.isAgain = false;
              
                //有一定几率迟疑后再发送
                int b = Random.Range(0, 2);
                if (b == 0)
                {
                    // Only AI2 invites, and AI1's refusal bubble shows one second later.
                    Debug.LogError("2再来。。。");
                    AI2.AI_reply.SetActive(true);
                    AI2.AI_replyText.text = "再战";
                    AI2.isAgain = true;
                    isAIInvitation = true;
                    //开始等待玩家接受的倒计时
                    StartCoroutine(load());
                    acceptBtn.gameObject.SetActive(true);
                    acceptBtn.enabled = true;
                    waitAItime = 30;
                    acceptBtnText.text = (waitAItime + "秒t接受挑战").Replace('t', '\n');
                    isWait = false;
                    yield return new WaitForSeconds(1);
                   
                    AI1.AI_reply.SetActive(true);
                    AI1.AI_replyText.text = "已拒绝";

                  


                }
                else
                {
                    // There is no invitation. The bubbles are hidden with their refusal text set
                    // but not shown, isAIInvitation is cleared, and the invite button is enabled
                    // again so the player can still invite.
                    Debug.LogError("两个都不再来。。。");
                    AI2.AI_reply.SetActive(false);
                    AI2.AI_replyText.text = "已拒绝";
                    AI1.AI_reply.SetActive(false);
                    AI1.AI_replyText.text = "已拒绝";
                    AI2.isAgain = false;
                    //重置AI再战状态以及玩家邀请状态
                    isAIInvitation = false;
                    //再战按钮重置可以使用
                    AgainBtn.enabled = true;

                }
            }
            #endregion
        }

    }
}
