/*
 * Runs the race HUD for a match between the player and two AI racers, then animates the rank score
 * on the result panel after the race. OnEnable resets the HUD. It also copies the player's stored
 * level record into the current and old score fields on UserData. Every frame, Update advances the
 * race clock, maps each racer's z position onto progress bars and screen markers, shows taunt
 * bubbles when racers are 5 to 10 units apart, and ticks pending score into the rank. Refresh puts
 * the finish and placing rewards into Player.myScore and raises isChangeScore, which starts the
 * scoring tick in Update. Button clicks arrive through onBtnLisenter and are routed by the clicked
 * object's name.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Racers are read through UIControl._instance.AIPlayers at indices 0 and 1 and through
/// Player._instance, so both AI entries and the player must exist whenever this component is
/// enabled.
/// </summary>
public class RunDlg : MonoBehaviour
{

    /// <summary>
    /// Static handle assigned in Awake; if a second RunDlg wakes, it replaces the first one here.
    /// </summary>
    public static RunDlg _instance;
    [Header("长按加速提示")]
    public GameObject Tips;
    [Header("终点倒计时结束弹出结算界面")]
    public Animation resultUI;
    [Header("终点结算UI显示当前玩家排名")]
    public Image myRankImage;
    [Header("终点结算UI显示当前玩家段位图标")]
    public Image myLevelImage;
    [Header("终点结算UI显示当前玩家段位")]
    public Text myLevelText;
    [Header("终点结算UI显示当前玩家积分进度条")]
    public Slider myScoreSlider;
    [Header("终点结算UI显示当前积分比例")]
    public Text myScoreText;
    [Header("终点结算UI显示当前玩家排名的积分奖惩")]
    public Text myRewardText;
    [Header("终点结算UI显示当前玩家是否完赛积分奖励")]
    public Text isFnishText;
    [Header("终点结算UI显示当前玩家星星数量")]
    public List<GameObject> starList;
    /// <summary>
    /// While true, Update moves one point per frame between Player.myScore and
    /// UserData.currentScore. Refresh sets it; the tick clears it once myScore reaches zero, or at
    /// once when a penalty meets a player at level 0.
    /// </summary>
    [Header("是否正在加减积分")]
    public bool isChangeScore = false;
    /// <summary>
    /// One timer shared by the three hint objects below. Each active hint adds the frame time, and
    /// the one that reaches 2 seconds resets it to zero and hides itself.
    /// </summary>
    [Header("使用泥巴、墨水道具时提示语计时器")]
    public float tipTimer = 0f;
    [Header("使用墨水往前扔时前方无对象提示")]
    public GameObject NopersonBefore;
    [Header("使用泥巴往后扔时后方无对象提示")]
    public GameObject NopersonAfter;
    [Header("使用泥巴往后扔时技能未命中提示")]
    public GameObject Missattack;

    /// <summary>
    /// Scratch index into UserData.wordList, reused by all three taunt pickers; its value only
    /// matters within the frame that sets it.
    /// </summary>
    [Header("挑衅话语下标")]
    int index;
    [Header("玩家挑衅AI显示")]
    public GameObject Myword;
    [Header("玩家挑衅的话语")]
    public Text myText;
    /// <summary>
    /// Marks that a line was already picked for the current taunt, so the text stays fixed until
    /// the 1.5 second timer clears the flag.
    /// </summary>
    [Header("玩家挑衅话语是否更换")]
    public bool isChangeMy;
    [Header("玩家挑衅AI显示计时器")]
    public float myTimer;
    /// <summary>
    /// Raised by the distance check in Update and lowered only when myTimer passes 1.5 seconds, so
    /// a triggered taunt lasts at least that long even if the gap changes.
    /// </summary>
    [Header("玩家挑衅是否已经显示")]
    public bool isMyword;


    [Header("AI1挑衅显示")]
    public Animation AI1word;
    [Header("AI1头像显示")]
    public Image AI1_touxiang;
    [Header("AI1挑衅的话语")]
    public Text AI1text;
    /// <summary>
    /// Same role as isChangeMy, for AI1's bubble text.
    /// </summary>
    [Header("AI1挑衅话语是否更换")]
    public bool isChangeAI1;
    [Header("AI1挑衅显示计时器")]
    public float AI1timer;
    [Header("AI1挑衅是否已经显示")]
    public bool isAI1word;


    [Header("AI2挑衅显示")]
    public Animation AI2word;
    [Header("AI2头像显示")]
    public Image AI2_touxiang;
    [Header("AI2挑衅的话语")]
    public Text AI2text;
    /// <summary>
    /// Same role as isChangeMy, for AI2's bubble text.
    /// </summary>
    [Header("AI2挑衅话语是否更换")]
    public bool isChangeAI2;
    [Header("AI2挑衅显示计时器")]
    public float AI2timer;
    [Header("AI2挑衅是否已经显示")]
    public bool isAI2word;

    [Header("模型摄像机")]
    public Camera MainCamera;
    [Header("需要跟随的目标飞碟")]
    public Transform FeidieTransform;
    [Header("UI摄像机")]
    public Camera UIcamera;
    [Header("飞碟大招倒计时")]
    public TextMeshProUGUI daojishiText;
    [Header("显示玩家自己的标识")]
    public Transform Myself;
    [Header("显示玩家自己标识的位置")]
    public Transform Mypos;
    [Header("在玩家死亡等待复活时显示的与终点距离")]
    public Text toEndDistance;
    /// <summary>
    /// HUD markers for the two AIs; Update places them over their follow points while the AI is on
    /// screen, and in some orderings pins them near the top edge when it is not.
    /// </summary>
    [Header("AI与玩家距离信息显示")]
    public Transform AI1, AI2;
    [Header("AI对应的跟随目标点")]
    public Transform AI1toFollow, AI2toFollow;
    /// <summary>
    /// Z coordinate of the last road end marker, read in OnEnable. Update divides every racer's z
    /// by it, so progress runs from 0 at z = 0 to 1 at the finish: with Distance 400 and a racer at
    /// z = 100 the bar reads 0.25.
    /// </summary>
    [Header("整段道路的长度")]
    public float Distance;
    [Header("显示玩家头像")]
    public Image PlayerTouxiang;
    [Header("显示AI1头像")]
    public Image AI1Touxiang;
    [Header("显示AI1昵称")]
    public Text AI1Name;
    [Header("显示AI2头像")]
    public Image AI2Touxiang;
    [Header("显示AI2昵称")]
    public Text AI2Name;
    [Header("飞碟进度条显示")]
    public Image FeidieSlider;
    [Header("当前拥有的下蛋次数显示")]
    public Image EggsNum;
    /// <summary>
    /// Digit sprites for the egg counter; OnEnable shows entry 0.
    /// </summary>
    [Header("显示数字列表")]
    public List<Sprite> NumSprites;
    [Header("压暗下单图标")]
    public GameObject maskImage;
    /// <summary>
    /// Progress bars for the two AIs and the player, each set every frame to z / Distance; their
    /// relative order also selects the marker-placement branch in Update.
    /// </summary>
    [Header("三个球的进度")]
    public SliderValue AI1value, AI2value, MyValue;

    [Header("道具显示，没有道具则不显示，有才显示")]
    public GameObject PropObj;
    [Header("获得的道具显示")]
    public Image propImage;
    [Header("道具贴图")]
    public List<Sprite> propSprites;

    [Header("玩家使用墨水动画")]
    public Animation useMoshui;
    [Header("玩家使用气泡动画")]
    public Animation useQipao;

    [Header("AI1的名字")]
    public Text AI1name;
    [Header("与AI1的距离")]
    public Text toAI1distance;
    [Header("AI2的名字")]
    public Text AI2name;
    [Header("与AI2的距离")]
    public Text toAI2distance;
    /// <summary>
    /// Countdown label shown once a racer reaches the end; OnEnable hides it.
    /// </summary>
    [Header("有一个球到达终点开始倒计时")]
    public Text LastTime;

    [Header("游戏时间计时器显示")]
    public Text gameTime;
    /// <summary>
    /// Seconds elapsed in the race. OnEnable zeroes it, and Update advances it only while UIControl
    /// reports neither isStart nor isEnd.
    /// </summary>
    [Header("游戏时间计时器")]
    public float timer;

    [Header("到达终点显示耗时")]
    public GameObject useTime;
    [Header("到达终点时排名显示")]
    public Image rankImage;
    [Header("排名贴图数组")]
    public List<Sprite> rankSprites;
    [Header("玩家到达终耗时显示")]
    public Text useTimes;

    [Header("暂停按钮，在开始游戏倒计时之后显示")]
    public GameObject PauseBtn;
    [Header("暂停UI")]
    public GameObject PauseUI;
    [Header("倒计时")]
    public Animation daojishi;
    public GameObject BgmBtnOff;
    public GameObject BgmBtnOn;
    public GameObject SoundBtnOff;
    public GameObject SoundBtnOn;
    public GameObject ShockBtnOff;
    public GameObject ShockBtnOn;
    [Header("继续游戏按钮")]
    public GameObject GoOnBtn;
    [Header("返回按钮")]
    public GameObject ReturnBtn;
    /// <summary>
    /// Stored toggle values read from GameData in InitAudio; 0 shows the Off button and any other
    /// value shows the On button.
    /// </summary>
    private int _Music;
    private int _Sound;
    private int _Shock;
    public GameObject ButtonObj;

    [Header("教学UI")]
    public GameObject teachUI;
    /// <summary>
    /// Whether AI1 or AI2 was inside the main camera's viewport this frame; recomputed in every
    /// branch of Update before the matching marker is placed.
    /// </summary>
    public bool isLook1 = true;
    public bool isLook2 = true;


    public GameObject diamond_Coin;
    public Text coinText;
    /// <summary>
    /// Count of races started, stored under the key GameTimes; Start treats a stored 0 as the first
    /// race ever and shows the tutorial.
    /// </summary>
    [Header("游戏次数")]
    public int gameTimes;
    /// <summary>
    /// Integer part of timer. Together with secondsText and hundredthsText it builds the clock
    /// string, and all three are rebuilt every frame.
    /// </summary>
    int wholeSeconds;

    string secondsText = string.Empty;
    string hundredthsText = string.Empty;
    /// <summary>
    /// Unity runs Awake before this object's OnEnable and Start, so _instance is already set when
    /// those run.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// On the first activation Unity calls OnEnable before Start, so this runs after the first HUD
    /// reset; later re-enables go through OnEnable only.
    /// </summary>
    void Start()
    {
        PauseUI.SetActive(false);
        ButtonObj.SetActive(false);
        diamond_Coin.SetActive(false);
        teachUI.SetActive(false);

        gameTimes = GameData._instance.GetInt("GameTimes", 0);
        // A stored count of 0 means no race was started before. Time is frozen and the tutorial
        // shown until the CloseBtn case in onBtnLisenter sets timeScale back to 1.
        if(gameTimes==0)
        {
            Time.timeScale = 0;
            teachUI.SetActive(true);
        }
        // The counter is bumped and saved on every Start, so the tutorial appears once. A stored 0
        // shows it and saves 1; a stored 1 skips it and saves 2.
        gameTimes++;
        GameData._instance.SetInt("GameTimes", gameTimes);
        Debug.LogError(gameTimes + "----------------");
    }


    /// <summary>
    /// Resets the whole HUD for a new race each time the dialog is activated. It reads both AI
    /// entries, Player._instance and RoadControl's end markers, so the road and racers must already
    /// exist.
    /// </summary>
    private void OnEnable()
    {
        // Sync the battery gauge with the player's current dianchiNum before the first frame.
        CheckDianchiNum();
        AudioManager.Instance.PlayBGAudio("BG_war");
        Tips.SetActive(false);
        // gameMode is set to WarMode just before the check, so the check always reaches
        // ShowAIPlayer.
        UIControl._instance.gameMode = GameMode.WarMode;

        if (UIControl._instance.gameMode != GameMode.WarMode)
            UIControl._instance.HideAIPlayer();
        else UIControl._instance.ShowAIPlayer();

        // Clear the pending score and stop the scoring tick so nothing from the previous race is
        // applied again.
        isChangeScore = false;
        Player._instance.myScore = 0;
        Player._instance.lastScore = 0;
        // current* are the working values the Update tick changes; old* keep a copy of the same
        // starting record that the tick never touches.
        UserData._instance.currentScore = UserData._instance.MyLevelInfo.Score;
        UserData._instance.currentLevel = UserData._instance.MyLevelInfo.LevelIndex;
        UserData._instance.currentStarNum = UserData._instance.MyLevelInfo.StartNum;
        UserData._instance.currentLevelName = UserData._instance.MyLevelInfo.Name;

        UserData._instance.oldScore = UserData._instance.MyLevelInfo.Score;
        UserData._instance.oldLevel = UserData._instance.MyLevelInfo.LevelIndex;
        UserData._instance.oldStarNum = UserData._instance.MyLevelInfo.StartNum;
        UserData._instance.oldLevelName = UserData._instance.MyLevelInfo.Name;

        // Thresholds come from _LevelInfoList at currentLevel + 1, the same offset used for every
        // level name and threshold in this class, so the list needs at least currentLevel + 2
        // entries. At currentLevel 2, the target score and star cap come from entry 3. maxLevel is
        // the LevelIndex of the final entry.
        UserData._instance.maxScore = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Score;
        UserData._instance.maxLevel = UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex;
        UserData._instance.maxStarNum = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].StartNum;

       

        // The result panel starts hidden and the finish-bonus label visible; Refresh hides the
        // label again when the player and at least one AI both finished.
        resultUI.gameObject.SetActive(false);
        isFnishText.gameObject.SetActive(true);

        // Clear taunt text flags and timers so each bubble picks a fresh line and starts its 1.5
        // second count from zero.
        isChangeMy = false;
        isChangeAI1 = false;
        isChangeAI2 = false;
        myTimer = 0;
        AI1timer = 0;
        AI2timer = 0;

        NopersonBefore.SetActive(false);
        NopersonAfter.SetActive(false);
        Missattack.SetActive(false);

        Myword.SetActive(false);
        AI1word.gameObject.SetActive(false);
        AI2word.gameObject.SetActive(false);
        Myself.gameObject.SetActive(true);
        toEndDistance.gameObject.SetActive(false);
        // Avatars are indexed by each racer's AITouxiangID or TouxiangID into _touxiangSprites,
        // and AI names by AIPlayerID into _rankingNameInfoList.
        AI1_touxiang.sprite = UserData._instance._touxiangSprites[UIControl._instance.AIPlayers[0].AITouxiangID];
        AI2_touxiang.sprite = UserData._instance._touxiangSprites[UIControl._instance.AIPlayers[1].AITouxiangID];
        PlayerTouxiang.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];

        AI1Name.text = UserData._instance._rankingNameInfoList[UIControl._instance.AIPlayers[0].AIPlayerID].Name;
        AI1Touxiang.sprite = UserData._instance._touxiangSprites[UIControl._instance.AIPlayers[0].AITouxiangID];

        AI2Name.text = UserData._instance._rankingNameInfoList[UIControl._instance.AIPlayers[1].AIPlayerID].Name;
        AI2Touxiang.sprite = UserData._instance._touxiangSprites[UIControl._instance.AIPlayers[1].AITouxiangID];

        useQipao.gameObject.SetActive(false);
        useMoshui.gameObject.SetActive(false);
        // Track length is the z position of the last entry in roadEndPosfList; Update divides by
        // it, so the road must be built before this dialog is enabled.
        Distance = RoadControl._instance.roadEndPosfList[RoadControl._instance.roadEndPosfList.Count - 1].transform.position.z;
        timer = 0;
        gameTime.text = "00" + ":" + "00";
        Player._instance.isMyEnd = false;


        // The egg counter starts at digit sprite 0, with the dim overlay on.
        EggsNum.sprite = NumSprites[0];
        maskImage.SetActive(true);
        PauseBtn.SetActive(false);
        // Apply the stored music, sound and vibration settings to the pause menu's toggle buttons.
        InitAudio();
        ButtonObj.SetActive(false);
        diamond_Coin.SetActive(false);
        AI1value.sliderValue = 0;
        AI2value.sliderValue = 0;
        MyValue.sliderValue = 0;
        toAI1distance.text = 0.ToString() + "米";
        toAI2distance.text = 0.ToString() + "米";
        PropObj.SetActive(false);
        LastTime.gameObject.SetActive(false);
        useTime.SetActive(false);
        daojishiText.gameObject.SetActive(false);
        // If UIControl still reports the pre-race start state, show the long-press hint and the
        // player's countdown object.
        if (UIControl._instance.isStart)
        {
            Tips.SetActive(true);
            Player._instance.daojishi.SetActive(true);
        }
        else Tips.SetActive(false);

    }

    /// <summary>
    /// Switches back to the non-race background track and hides race-only pop-ups; it shows
    /// diamond_Coin, which OnEnable hides again on the next race.
    /// </summary>
    private void OnDisable()
    {
        AudioManager.Instance.PlayBGAudio("BG06_4");
        resultUI.gameObject.SetActive(false);
        PauseBtn.SetActive(false);
        diamond_Coin.SetActive(true);
        NopersonBefore.SetActive(false);
        NopersonAfter.SetActive(false);
        Missattack.SetActive(false);
        StopAllCoroutines();
    }

    /// <summary>
    /// Sets the saucer gauge fill from the player's dianchiNum. Balls with reallyBallID 8 or 4 fill
    /// at 12 units and all others at 15: 6 units give 0.5 on the first kind and 0.4 on the others.
    /// </summary>
    public void CheckDianchiNum()
    {
        float playNum = Player._instance.player.dianchiNum;

        if (UserData._instance.reallyBallID == 8 || UserData._instance.reallyBallID == 4)
        {
            FeidieSlider.fillAmount = playNum / 12f;
        }
        else
        {
            FeidieSlider.fillAmount = playNum / 15f;
        }
    }


    /// <summary>
    /// Runs the per-frame HUD refresh; every section runs in order each frame. The score tick at
    /// the end moves one point per frame, independent of Time.timeScale: at 60 fps a 45 point
    /// reward takes 45 frames, about 0.75 seconds.
    /// </summary>
    void Update()
    {

        // Each hint stays up for 2 seconds of scaled time. They share tipTimer, so two hints
        // visible at once both add to it in the same frame.
        if (NopersonBefore.activeInHierarchy)
        {
            tipTimer += Time.deltaTime;
            if (tipTimer >= 2)
            {
                tipTimer = 0;
                NopersonBefore.SetActive(false);
            }
        }


        if (NopersonAfter.activeInHierarchy)
        {
            tipTimer += Time.deltaTime;
            if (tipTimer >= 2)
            {
                tipTimer = 0;
                NopersonAfter.SetActive(false);
            }
        }

        if (Missattack.activeInHierarchy)
        {
            tipTimer += Time.deltaTime;
            if (tipTimer >= 2)
            {
                tipTimer = 0;
                Missattack.SetActive(false);
            }
        }

        // Remaining share of the track, truncated toward zero: Distance 500 and player z 130 give
        // (370 / 500) * 100 = 74, shown as 74%. The label is only seen while toEndDistance is
        // active.
        toEndDistance.text = "到达终点只差" + ((int)(((Distance - Player._instance.transform.localPosition.z) / Distance) * 100)) + "%";

        // The clock runs only between the start countdown and the end. It uses scaled deltaTime,
        // so a pause with timeScale 0 stops it.
        if (!UIControl._instance.isEnd && !UIControl._instance.isStart)
        {
            timer += Time.deltaTime;
            wholeSeconds = (int)timer;
            int hundredths = (int)(timer % 1 * 100); //秒的小数部分换成两位小数




            // Both parts are padded to two digits: timer 7.456 gives wholeSeconds 7 and hundredths
            // 45, shown as 07:45. Seconds are not folded into minutes, so 125.5 shows as 125:50.
            if (hundredths < 10)
            {
                hundredthsText = "0" + hundredths.ToString();
            }
            else
            {
                hundredthsText = hundredths.ToString();
            }

            if (wholeSeconds < 10)
            {
                secondsText = "0" + wholeSeconds.ToString();
            }
            else
            {
                secondsText = wholeSeconds.ToString();
            }

            gameTime.text = secondsText + ":" + hundredthsText;
            // The finish-time label gets the same string, so it holds the last value reached
            // before isEnd stops the clock.
            useTimes.text = secondsText + ":" + hundredthsText;

        }
        coinText.text = UserData._instance.CoinNum.ToString();
         

        // Progress of each racer as z / Distance. The order of these three values picks one of the
        // four marker branches below.
        MyValue.sliderValue = Player._instance.transform.localPosition.z / Distance;
        AI1value.sliderValue = UIControl._instance.AIPlayers[0].transform.localPosition.z / Distance;
        AI2value.sliderValue = UIControl._instance.AIPlayers[1].transform.localPosition.z / Distance;


        // Player ahead of both AIs. Each AI marker sits over its follow point while the AI is on
        // screen; otherwise it is pinned at local (slide control x * 75, 55, 0). A slide x of -0.4
        // puts it at (-30, 55, 0).
        if (MyValue.sliderValue > AI1value.sliderValue && MyValue.sliderValue > AI2value.sliderValue)
        {

            // An AI counts as visible when its viewport x and y both lie within 0 to 1; viewport z
            // is not tested.
            Vector3 ve1 = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[0].transform.position);
            if (ve1.x < 0 || ve1.x > 1 || ve1.y < 0 || ve1.y > 1)
            {
                isLook1 = false;
            }
            else
            {
                isLook1 = true;
            }

            if (isLook1)
            {
                // Projecting to the main camera's viewport and back out through the UI camera
                // lines the HUD marker up with the follow point on screen.
                Vector3 ve11 = MainCamera.WorldToViewportPoint(AI1toFollow.position);
                AI1.position = UIcamera.ViewportToWorldPoint(ve11);
            }
            else
            {
                Vector3 ve12 = new Vector3(UIControl._instance.AIPlayers[0].AIplayer._slideControlObj.transform.position.x * 75, 55, 0);
                AI1.localPosition = ve12;
            }



            Vector3 ve2 = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[1].transform.position);
            if (ve2.x < 0 || ve2.x > 1 || ve2.y < 0 || ve2.y > 1)
            {
                isLook2 = false;
            }
            else
            {
                isLook2 = true;
            }
            if (isLook2)
            {
                Vector3 ve21 = MainCamera.WorldToViewportPoint(AI2toFollow.position);
                AI2.position = UIcamera.ViewportToWorldPoint(ve21);
            }
            else
            {
                Vector3 ve22 = new Vector3(UIControl._instance.AIPlayers[1].AIplayer._slideControlObj.transform.position.x * 75, 55, 0);
                AI2.localPosition = ve22;
            }


        }
        else if (MyValue.sliderValue > AI1value.sliderValue && MyValue.sliderValue <= AI2value.sliderValue)
        {

            Vector3 ve1 = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[0].transform.position);
            if (ve1.x < 0 || ve1.x > 1 || ve1.y < 0 || ve1.y > 1)
            {
                isLook1 = false;
            }
            else
            {
                isLook1 = true;
            }
            if (isLook1)
            {
                Vector3 ve11 = MainCamera.WorldToViewportPoint(AI1toFollow.position);
                AI1.position = UIcamera.ViewportToWorldPoint(ve11);
            }
            else
            {
                Vector3 ve12 = new Vector3(UIControl._instance.AIPlayers[0].AIplayer._slideControlObj.transform.position.x * 75, 55, 0);
                AI1.localPosition = ve12;
            }



            Vector3 ve2 = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[1].transform.position);
            if (ve2.x < 0 || ve2.x > 1 || ve2.y < 0 || ve2.y > 1)
            {
                isLook2 = false;
            }
            else
            {
                isLook2 = true;
            }
            if (isLook2)
            {
                Vector3 ve21 = MainCamera.WorldToViewportPoint(AI2toFollow.position);
                AI2.position = UIcamera.ViewportToWorldPoint(ve21);
            }
            else
            {

            }



        }
        else if (MyValue.sliderValue <= AI1value.sliderValue && MyValue.sliderValue > AI2value.sliderValue)
        {
            Vector3 ve1 = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[0].transform.position);

            if (ve1.x < 0 || ve1.x > 1 || ve1.y < 0 || ve1.y > 1)
            {
                isLook1 = false;
            }
            else
            {
                isLook1 = true;
            }
            if (isLook1)
            {
                Vector3 ve11 = MainCamera.WorldToViewportPoint(AI1toFollow.position);
                AI1.position = UIcamera.ViewportToWorldPoint(ve11);
            }
            else
            {

            }


            Vector3 ve2 = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[1].transform.position);

            if (ve2.x < 0 || ve2.x > 1 || ve2.y < 0 || ve2.y > 1)
            {
                isLook2 = false;
            }
            else
            {
                isLook2 = true;
            }

            if (isLook2)
            {
                Vector3 ve21 = MainCamera.WorldToViewportPoint(AI2toFollow.position);
                AI2.position = UIcamera.ViewportToWorldPoint(ve21);
            }
            else
            {
                Vector3 ve22 = new Vector3(UIControl._instance.AIPlayers[1].AIplayer._slideControlObj.transform.position.x * 75, 55, 0);
                AI2.localPosition = ve22;
            }
        }
        else
        {
            Vector3 ve1 = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[0].transform.position);

            if (ve1.x < 0 || ve1.x > 1 || ve1.y < 0 || ve1.y > 1)
            {
                isLook1 = false;
            }
            else
            {
                isLook1 = true;
            }
            if (isLook1)
            {
                Vector3 ve11 = MainCamera.WorldToViewportPoint(AI1toFollow.position);
                AI1.position = UIcamera.ViewportToWorldPoint(ve11);
            }
            else
            {

            }
            Vector3 ve2 = MainCamera.WorldToViewportPoint(UIControl._instance.AIPlayers[1].transform.position);
            if (ve2.x < 0 || ve2.x > 1 || ve2.y < 0 || ve2.y > 1)
            {
                isLook2 = false;
            }
            else
            {
                isLook2 = true;
            }
            if (isLook2)
            {
                Vector3 ve21 = MainCamera.WorldToViewportPoint(AI2toFollow.position);
                AI2.position = UIcamera.ViewportToWorldPoint(ve21);
            }
            else
            {

            }
        }

        // Signed gap in whole units, truncated toward zero: an AI 12.7 ahead shows 12米 and one 3.4
        // behind shows -3米.
        toAI1distance.text = ((int)(UIControl._instance.AIPlayers[0].transform.localPosition.z - Player._instance.transform.localPosition.z)).ToString() + "米";
        toAI2distance.text = ((int)(UIControl._instance.AIPlayers[1].transform.localPosition.z - Player._instance.transform.localPosition.z)).ToString() + "米";


        // The same viewport round trip keeps the ultimate-countdown text over the saucer.
        Vector3 ve3 = MainCamera.WorldToViewportPoint(FeidieTransform.position);
        daojishiText.transform.position = UIcamera.ViewportToWorldPoint(ve3);


        // The player's own marker follows Mypos; its local z is then zeroed so it stays on the
        // canvas plane.
        Vector3 ve5 = MainCamera.WorldToViewportPoint(Mypos.position);
        Myself.position = UIcamera.ViewportToWorldPoint(ve5);
        Myself.localPosition = new Vector3(Myself.localPosition.x, Myself.localPosition.y, 0);


        // Taunt triggers: a racer taunts when it leads another racer by 5 to 10 units inclusive.
        // Player z 48 and AI1 z 41 give a 7 unit lead, so isMyword turns on. These flags are only
        // raised here and drop after 1.5 seconds in the display blocks below.
        float playerZ = Player._instance.transform.localPosition.z;
        float AI1Z = UIControl._instance.AIPlayers[0].transform.localPosition.z;
        float AI2Z = UIControl._instance.AIPlayers[1].transform.localPosition.z;
        if (playerZ > AI1Z && (playerZ - AI1Z) >= 5f && (playerZ - AI1Z) <= 10f)
        {
            isMyword = true;
        }
        else if (playerZ > AI2Z && (playerZ - AI2Z) >= 5f && (playerZ - AI2Z) <= 10f)
        {
            isMyword = true;
        }
        else { }

        // AI1 checks its lead over the player first and over AI2 second; either lead in range
        // raises its flag.
        if (AI1Z > playerZ && (AI1Z - playerZ) >= 5f && (AI1Z - playerZ) <= 10f)
        {
            isAI1word = true;
        }
        else if (AI1Z > AI2Z && (AI1Z - AI2Z) >= 5f && (AI1Z - AI2Z) <= 10f)
        {
            isAI1word = true;
        }
        else { }


        // AI2 applies the same test against the player first and AI1 second.
        if (AI2Z > playerZ && (AI2Z - playerZ) >= 5f && (AI2Z - playerZ) <= 10f)
        {
            isAI2word = true;
        }
        else if (AI2Z > AI1Z && (AI2Z - AI1Z) >= 5f && (AI2Z - AI1Z) <= 10f)
        {
            isAI2word = true;
        }
        else { }

        // The first frame of a taunt picks a random line; Random.Range with int bounds excludes
        // the upper bound, so every index of wordList can come out. In this block the player's
        // bubble object is set inactive, while the text and timer still cycle.
        if (isMyword)
        {
            if (!isChangeMy)
            {
                index = UnityEngine.Random.Range(0, UserData._instance.wordList.Count);
                myText.text = UserData._instance.wordList[index];
                isChangeMy = true;
            }

            Myword.SetActive(false);
            myTimer += Time.deltaTime;
            if (myTimer >= 1.5f)
            {
                myTimer = 0;
                isMyword = false;
                isChangeMy = false;
            }
        }
        else
        {
            Myword.SetActive(false);
        }



        // While the flag is up, the bubble is activated and AI1_in is called each frame. After 1.5
        // seconds of scaled time both flags clear, and from then the else branch deactivates the
        // bubble and calls AI1_out.
        if (isAI1word)
        {

            if (!isChangeAI1)
            {
                index = UnityEngine.Random.Range(0, UserData._instance.wordList.Count);
                AI1text.text = UserData._instance.wordList[index];
                isChangeAI1 = true;
            }
            AI1word.gameObject.SetActive(true);
            AI1word.Play("AI1_in");
            AI1timer += Time.deltaTime;
            if (AI1timer >= 1.5f)
            {
                AI1timer = 0;
                isAI1word = false;
                isChangeAI1 = false;
            }
        }
        else
        {
            AI1word.gameObject.SetActive(false);
            AI1word.Play("AI1_out");
        }

        // Same cycle for AI2, using AI2_in and AI2_out.
        if (isAI2word)
        {
            if (!isChangeAI2)
            {
                index = UnityEngine.Random.Range(0, UserData._instance.wordList.Count);
                AI2text.text = UserData._instance.wordList[index];
                isChangeAI2 = true;
            }
            AI2word.gameObject.SetActive(true);
            AI2word.Play("AI2_in");
            AI2timer += Time.deltaTime;
            if (AI2timer >= 1.5f)
            {
                AI2timer = 0;
                isAI2word = false;
                isChangeAI2 = false;
            }
        }
        else
        {
            AI2word.gameObject.SetActive(false);
            AI2word.Play("AI2_out");
        }

        // Score tick: moves exactly one point per frame between the pending Player.myScore and
        // UserData.currentScore until myScore reaches zero, checking stars and level after every
        // step. Both the gain block and the loss block are tested in the same frame; once the gain
        // block brings myScore to 0, the loss block is skipped.
        if (isChangeScore)
        {
            if (Player._instance.myScore > 0)//加积分
            {
                UserData._instance.currentScore += 1;//每次增加一个积分，可修改
                Player._instance.myScore -= 1;//从获得的积分中每次也减去一个，配合自己的条件判断，可修改
                // Last point moved: the tick stops here, and the overflow checks below run once
                // more on the final score.
                if (Player._instance.myScore <= 0)//如果已经加完了积分奖励
                {
                    isChangeScore = false;
                    // Overflow ladder: a full bar adds a star and restarts the score at 0; a full
                    // bar with full stars promotes one level; at the top level everything is
                    // pinned at its maximum. Start at 95 of 100 with 2 of 3 stars and 10 pending:
                    // after 5 frames a star is added and the bar restarts, and 5 more frames end
                    // at 5/100 with 3 stars.
                    if (UserData._instance.currentScore >= UserData._instance.maxScore)//如果当前积分大于最大积分
                    {
                        if (UserData._instance.currentStarNum >= UserData._instance.maxStarNum)//如果当前星数大于等于最大星数
                        {
                            // Top level: score and stars are pinned at their maxima, so further
                            // points have no visible effect.
                            if (UserData._instance.currentLevel >= UserData._instance.maxLevel)//如果已经到钻石满积分满星
                            {
                                Debug.LogError("已经最高段位满星满积分...");
                                UserData._instance.currentScore = UserData._instance.maxScore;
                                myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                                UserData._instance.currentStarNum = UserData._instance.maxStarNum;
                                for (int i = 0; i < starList.Count; i++)
                                {
                                    if (i < UserData._instance.currentStarNum)//根据当前星数显示
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else starList[i].SetActive(false);
                                }
                                UserData._instance.currentLevel = UserData._instance.maxLevel;
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                            }
                            else//晋级新的段位
                            {
                                // Promotion reads the new level's target score and star cap from
                                // the list at currentLevel + 1. It restarts score and stars at 0,
                                // refreshes the badge, and shows the level-up tip with the new
                                // sprite and name.
                                Debug.LogError("升一段...");
                                UserData._instance.currentLevel += 1;
                                UserData._instance.maxScore = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Score;
                                UserData._instance.maxStarNum = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].StartNum;
                                UserData._instance.currentScore = 0;
                                myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                                UserData._instance.currentStarNum = 0;
                                for (int i = 0; i < starList.Count; i++)
                                {
                                    if (i < UserData._instance.currentStarNum)
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else starList[i].SetActive(false);
                                }
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];

                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;

                                UIControl._instance.ShowTips(TipsId.LevelUpTip);
                                LevelUpTip._instance.levelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                LevelUpTip._instance.levelName.text = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                            }
                        }
                        else
                        {
                            // Star gained: the bar restarts from 0 and any points still pending
                            // refill it on later frames.
                            Debug.LogError("加一颗星...");
                            AudioManager.Instance.PlayAudioEffect("getstar");
                            UserData._instance.currentScore = 0;
                            myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                            myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            UserData._instance.currentStarNum += 1;
                            for (int i = 0; i < starList.Count; i++)
                            {
                                if (i < UserData._instance.currentStarNum)
                                {
                                    starList[i].SetActive(true);
                                }
                                else
                                    starList[i].SetActive(false);
                            }
                            myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                            UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                            myLevelText.text = UserData._instance.currentLevelName;
                        }
                    }
                    else
                    {
                        // Below the threshold only the display is refreshed; the (float) cast
                        // keeps the bar fractional, so 37 of 100 gives 0.37 rather than 0.
                        myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                        myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                        for (int i = 0; i < starList.Count; i++)
                        {
                            if (i < UserData._instance.currentStarNum)
                            {
                                starList[i].SetActive(true);
                            }
                            else starList[i].SetActive(false);
                        }
                        myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                        UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                        myLevelText.text = UserData._instance.currentLevelName;
                    }
                }
                else//没加完
                {
                    // Mid-transfer: the same overflow ladder, applied on the frame the bar fills
                    // while points are still pending.
                    if (UserData._instance.currentScore >= UserData._instance.maxScore)//如果当前积分大于最大积分
                    {
                        if (UserData._instance.currentStarNum >= UserData._instance.maxStarNum)//如果当前星数大于等于最大星数
                        {
                            if (UserData._instance.currentLevel >= UserData._instance.maxLevel)//如果已经到钻石满积分满星
                            {
                                Debug.LogError("已经最高段位满星满积分...");
                                UserData._instance.currentScore = UserData._instance.maxScore;
                                myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                                UserData._instance.currentStarNum = UserData._instance.maxStarNum;
                                for (int i = 0; i < starList.Count; i++)
                                {
                                    if (i < UserData._instance.currentStarNum)//根据当前星数显示
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else starList[i].SetActive(false);
                                }
                                UserData._instance.currentLevel = UserData._instance.maxLevel;
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;

                                // Net._Instance.UploadScore is called from this top-level branch
                                // of the mid-transfer path.
                                Net._Instance.UploadScore();
                            }
                            else//晋级新的段位
                            {
                                Debug.LogError("升一段...");
                                UserData._instance.currentLevel += 1;
                                UserData._instance.maxScore = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Score;
                                UserData._instance.maxStarNum = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].StartNum;
                                UserData._instance.currentScore = 0;
                                myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                                UserData._instance.currentStarNum = 0;
                                for (int i = 0; i < starList.Count; i++)
                                {
                                    if (i < UserData._instance.currentStarNum)
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else starList[i].SetActive(false);
                                }
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];

                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;

                                UIControl._instance.ShowTips(TipsId.LevelUpTip);
                                LevelUpTip._instance.levelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                                LevelUpTip._instance.levelName.text = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                            }
                        }
                        else
                        {
                            Debug.LogError("加一颗星...");
                            AudioManager.Instance.PlayAudioEffect("getstar");
                            UserData._instance.currentScore = 0;
                            myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                            myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            UserData._instance.currentStarNum += 1;
                            for (int i = 0; i < starList.Count; i++)
                            {
                                if (i < UserData._instance.currentStarNum)
                                {
                                    starList[i].SetActive(true);
                                }
                                else
                                    starList[i].SetActive(false);
                            }
                            myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                            UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                            myLevelText.text = UserData._instance.currentLevelName;
                        }
                    }
                    else
                    {
                        //加积分
                        myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                        myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                        for (int i = 0; i < starList.Count; i++)
                        {
                            if (i < UserData._instance.currentStarNum)
                            {
                                starList[i].SetActive(true);
                            }
                            else starList[i].SetActive(false);
                        }
                        myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                        UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                        myLevelText.text = UserData._instance.currentLevelName;
                    }
                }
            }



            // Loss tick, the mirror of the gain tick: each frame it takes one point from
            // currentScore and adds one to the negative pending amount until that reaches 0.
            if (Player._instance.myScore < 0)//扣积分
            {
                // At level 0 or below, the whole pending penalty is dropped at once and the tick
                // stops, so such a player loses neither score nor stars. The return ends this
                // frame's Update, which has no later sections.
                if (UserData._instance.currentLevel <= 0)//已经是新手段也不能掉星
                {
                    Player._instance.myScore = 0;
                    isChangeScore = false;
                    myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                    myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                    for (int i = 0; i < starList.Count; i++)
                    {
                        if (i < UserData._instance.currentStarNum)
                        {
                            starList[i].SetActive(true);
                        }
                        else
                            starList[i].SetActive(false);
                    }
                    myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                    UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                    myLevelText.text = UserData._instance.currentLevelName;
                    return;
                }

                UserData._instance.currentScore -= 1;//每次减少一个积分，可修改
                Player._instance.myScore += 1;//待扣的负积分每次加一，直到为0
                if (Player._instance.myScore >= 0)//如果已经扣完了积分
                {
                    isChangeScore = false;
                    // Underflow ladder: an empty bar with stars left drops one star and refills
                    // the bar; an empty bar with no stars demotes one level and restores that
                    // level's full star count; at level 0 everything clamps to zero.
                    if (UserData._instance.currentScore <= 0)//如果当前积分小于等于0
                    {
                        if (UserData._instance.currentStarNum <= 0)//如果当前星数小于等于0
                        {
                            if (UserData._instance.currentLevel <= 0)//如果已经到最低段位，则不掉降级
                            {
                                Debug.LogError("最低段位无星无积分...");
                                UserData._instance.currentScore = 0;
                                myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                                UserData._instance.currentStarNum = 0;
                                for (int i = 0; i < starList.Count; i++)
                                {
                                    if (i < UserData._instance.currentStarNum)//根据当前星数显示
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else starList[i].SetActive(false);
                                }
                                UserData._instance.currentLevel = 0;
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];

                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                            }
                            else
                            {
                                // Demotion loads the lower level's thresholds from the list at
                                // currentLevel + 1 and gives back a full set of its stars before
                                // the bar is refilled.
                                Debug.LogError("掉一段...");
                                UserData._instance.currentLevel -= 1;//掉降到之前等级

                                UserData._instance.maxScore = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Score;
                                UserData._instance.maxStarNum = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].StartNum;
                                UserData._instance.currentStarNum = UserData._instance.maxStarNum;
                                for (int i = 0; i < starList.Count; i++)
                                {
                                    if (i < UserData._instance.currentStarNum)//根据当前星数显示
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else starList[i].SetActive(false);
                                }
                                UserData._instance.currentScore = UserData._instance.maxScore - Mathf.Abs(UserData._instance.currentScore + Player._instance.myScore);//从满值减去...
                                myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];

                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                            }
                        }
                        else
                        {
                            Debug.LogError("掉一颗星...");
                            // On this final step myScore is 0, so the refill is maxScore minus
                            // |currentScore|: a score of 0 on a 100 point bar becomes 100 and one
                            // star is taken.
                            UserData._instance.currentScore = UserData._instance.maxScore - Mathf.Abs(UserData._instance.currentScore + Player._instance.myScore);//从满值减去...
                            myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                            myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            UserData._instance.currentStarNum -= 1;//掉一颗星
                            for (int i = 0; i < starList.Count; i++)
                            {
                                if (i < UserData._instance.currentStarNum)
                                {
                                    starList[i].SetActive(true);
                                }
                                else
                                    starList[i].SetActive(false);
                            }
                            myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];

                            UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                            myLevelText.text = UserData._instance.currentLevelName;
                        }
                    }
                    else
                    {
                        myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                        myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                        for (int i = 0; i < starList.Count; i++)
                        {
                            if (i < UserData._instance.currentStarNum)
                            {
                                starList[i].SetActive(true);
                            }
                            else starList[i].SetActive(false);
                        }
                        myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];

                        UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                        myLevelText.text = UserData._instance.currentLevelName;
                    }
                }
                else//没扣完
                {
                    // Mid-transfer underflow: the same ladder, applied on the frame the score
                    // reaches 0 or below while points are still pending.
                    if (UserData._instance.currentScore <= 0)//如果当前积分小于等于0
                    {
                        if (UserData._instance.currentStarNum <= 0)//如果当前星数小于等于0
                        {
                            if (UserData._instance.currentLevel <= 0)//如果已经到最低段位，则不掉降级
                            {
                                Debug.LogError("最低段位无星无积分...");
                                UserData._instance.currentScore = 0;
                                myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                                UserData._instance.currentStarNum = 0;
                                for (int i = 0; i < starList.Count; i++)
                                {
                                    if (i < UserData._instance.currentStarNum)//根据当前星数显示
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else starList[i].SetActive(false);
                                }
                                UserData._instance.currentLevel = 0;
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];

                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                            }
                            else
                            {
                                Debug.LogError("掉一段...");
                                UserData._instance.currentLevel -= 1;//掉降到之前等级
                                UserData._instance.maxScore = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Score;
                                UserData._instance.maxStarNum = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].StartNum;
                                UserData._instance.currentStarNum = UserData._instance.maxStarNum;
                                for (int i = 0; i < starList.Count; i++)
                                {
                                    if (i < UserData._instance.currentStarNum)//根据当前星数显示
                                    {
                                        starList[i].SetActive(true);
                                    }
                                    else starList[i].SetActive(false);
                                }
                                // Here the bar is refilled to the lower level's full maxScore, and
                                // the remaining pending points drain from it on the following
                                // frames.
                                UserData._instance.currentScore = UserData._instance.maxScore;
                                myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                                myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                                myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];

                                UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                                myLevelText.text = UserData._instance.currentLevelName;
                            }
                        }
                        else
                        {
                            Debug.LogError("掉一颗星...");
                            // Starting at 0 on a 100 point bar, the first point taken gives -1,
                            // and this refill turns it into 100 - 1 = 99 with one star fewer.
                            UserData._instance.currentScore = UserData._instance.maxScore - Mathf.Abs(UserData._instance.currentScore);//从满值减去...
                            myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                            myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                            UserData._instance.currentStarNum -= 1;//掉一颗星
                            for (int i = 0; i < starList.Count; i++)
                            {
                                if (i < UserData._instance.currentStarNum)
                                {
                                    starList[i].SetActive(true);
                                }
                                else
                                    starList[i].SetActive(false);
                            }
                            myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];

                            UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                            myLevelText.text = UserData._instance.currentLevelName;
                        }
                    }
                    else
                    {
                        myScoreText.text = UserData._instance.currentScore + "/" + UserData._instance.maxScore;
                        myScoreSlider.value = (float)UserData._instance.currentScore / UserData._instance.maxScore;
                        for (int i = 0; i < starList.Count; i++)
                        {
                            if (i < UserData._instance.currentStarNum)
                            {
                                starList[i].SetActive(true);
                            }
                            else starList[i].SetActive(false);
                        }
                        myLevelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
                        UserData._instance.currentLevelName = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
                        myLevelText.text = UserData._instance.currentLevelName;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Mirrors the stored Music, Sound and Shock values onto the pause menu's On/Off button pairs;
    /// only the buttons are changed here.
    /// </summary>
    private void InitAudio()
    {
        _Music = GameData._instance.GetInt("Music", 0);
        _Sound = GameData._instance.GetInt("Sound", 0);
        _Shock = GameData._instance.GetInt("Shock", 0);
        if (_Music == 0)
        {
            BgmBtnOn.SetActive(false);
            BgmBtnOff.SetActive(true);
        }
        else
        {
            BgmBtnOn.SetActive(true);
            BgmBtnOff.SetActive(false);
        }

        if (_Sound == 0)
        {
            SoundBtnOn.SetActive(false);
            SoundBtnOff.SetActive(true);
        }

        else
        {
            SoundBtnOn.SetActive(true);
            SoundBtnOff.SetActive(false);
        }

        if (_Shock == 0)
        {
            ShockBtnOn.SetActive(false);
            ShockBtnOff.SetActive(true);
        }
        else
        {
            ShockBtnOn.SetActive(true);
            ShockBtnOff.SetActive(false);
        }

    }
    /// <summary>
    /// Single click handler for the dialog's buttons, chosen by the clicked GameObject's name, so a
    /// renamed button no longer matches any case. It plays the click sound first. Each toggle pair
    /// hides the pressed button, shows its partner, and stores 1 for On or 0 for Off, the values
    /// InitAudio reads back.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        switch (btn.name)
        {
            case "ToResultBtn":
                UIControl._instance.ShowDlg(DlgId.matchResultDlg);
                break;
            case "BgmBtnOff":
                BgmBtnOff.SetActive(false);
                BgmBtnOn.SetActive(true);
                GameData._instance.SetInt("Music", 1);
                break;
            case "BgmBtnOn":
                BgmBtnOff.SetActive(true);
                BgmBtnOn.SetActive(false);
                GameData._instance.SetInt("Music", 0);
                break;
            case "SoundBtnOff":
                SoundBtnOff.SetActive(false);
                SoundBtnOn.SetActive(true);
                GameData._instance.SetInt("Sound", 1);
                break;
            case "SoundBtnOn":
                SoundBtnOff.SetActive(true);
                SoundBtnOn.SetActive(false);
                GameData._instance.SetInt("Sound", 0);
                break;
            case "ShockBtnOff":
                ShockBtnOff.SetActive(false);
                ShockBtnOn.SetActive(true);
                GameData._instance.SetInt("Shock", 1);
                break;
            case "ShockBtnOn":
                ShockBtnOff.SetActive(true);
                ShockBtnOn.SetActive(false);
                GameData._instance.SetInt("Shock", 0);
                break;
            // Closing the tutorial undoes the time freeze that Start applied for the first race.
            case "CloseBtn":
                teachUI.SetActive(false);
                Time.timeScale = 1;
                break;
            // Pausing freezes scaled time, which stops the race clock, hint timers and taunt
            // timers, and sets the player's isPlay to false.
            case "PauseBtn":
                Time.timeScale = 0;
                Player._instance.isPlay = false;
                Player._instance.des = true;
                Debug.LogError("游戏暂停...");
                PauseUI.SetActive(true);
                break;
            // Resume restores time, hides the pause panel and shows the countdown animation object
            // again.
            case "GoOnBtn":
                Time.timeScale = 1;
                Debug.LogError("继续游戏。。。");
                PauseUI.SetActive(false);

                daojishi.gameObject.SetActive(true);

                break;
            // Return to menu: time is restored first, then the main dialog is shown. The course is
            // rebuilt by clearing all road objects before creating start, checkpoints and end, in
            // that order. After that, UIControl.Init runs and UserData.RandomType is called.
            case "ReturnBtn":
                Time.timeScale = 1;
                Debug.LogError("返回、、、");
                Player._instance.isPlay = true;
                Player._instance.des = true;
                PauseUI.SetActive(false);
                UIControl._instance.clickTimes = 1;


                UIControl._instance.ShowDlg(DlgId.mainDlg);

                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UIControl._instance.Init();
                UserData._instance.RandomType();

                ButtonObj.SetActive(true);
                diamond_Coin.SetActive(true);
                break;

        }
    }
    /// <summary>
    /// Puts the race reward into Player.myScore and starts the scoring tick. It adds to the current
    /// myScore, which OnEnable zeroes, so one call per race gives finish bonus plus placing reward.
    /// Winning with both AIs unfinished gives 15 + 30 = 45; finishing second behind a finished AI
    /// gives -10.
    /// </summary>
    public void Refresh()
    {

        AIPlayer player1 = UIControl._instance.AIPlayers[0];
        AIPlayer player2 = UIControl._instance.AIPlayers[1];
        // Finish bonus: +15 only when the player finished and neither AI did, -10 when the player
        // did not finish; otherwise the score is unchanged and the label is hidden.
        if (Player._instance.player.isFnish && !player1.AIplayer.isFnish && !player2.AIplayer.isFnish)
        {
            isFnishText.text = "完胜奖励+15积分";
            isFnishText.color = Color.yellow;
            Player._instance.myScore = Player._instance.myScore + 15;
        }
        else if (!Player._instance.player.isFnish)
        {
            isFnishText.text = "未完成-10积分";
            isFnishText.color = Color.red;
            Player._instance.myScore = Player._instance.myScore - 10;
        }
        else
        {
            isFnishText.gameObject.SetActive(false);
        }

        // Placing compares MySpeed with each AI's AISpeed, higher being better, and a tie goes to
        // the player in the first-place checks. MySpeed 20, AI1 18 and AI2 25 fail the first four
        // tests and match the fifth, giving second place and -10.
        if (Player._instance.MySpeed >= player1.AISpeed && player1.AISpeed >= player2.AISpeed)
        {
            myRankImage.sprite = rankSprites[0];
            myRewardText.text = "对战第一名+30积分";
            Player._instance.myScore = Player._instance.myScore + 30;
        }
        else if (Player._instance.MySpeed >= player2.AISpeed && player2.AISpeed >= player1.AISpeed)
        {
            myRankImage.sprite = rankSprites[0];
            myRewardText.text = "对战第一名+30积分";
            Player._instance.myScore = Player._instance.myScore + 30;
        }
        else if (player1.AISpeed >= player2.AISpeed && player2.AISpeed >= Player._instance.MySpeed)
        {
            myRankImage.sprite = rankSprites[2];
            myRewardText.text = "对战第三名-20积分";
            Player._instance.myScore = Player._instance.myScore - 20;
        }
        else if (player1.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= player2.AISpeed)
        {
            myRankImage.sprite = rankSprites[1];
            myRewardText.text = "对战第二名-10积分";
            Player._instance.myScore = Player._instance.myScore - 10;
        }
        else if (player2.AISpeed >= Player._instance.MySpeed && Player._instance.MySpeed >= player1.AISpeed)
        {
            myRankImage.sprite = rankSprites[1];
            myRewardText.text = "对战第二名-10积分";
            Player._instance.myScore = Player._instance.myScore - 10;
        }
        else
        {
            myRankImage.sprite = rankSprites[2];
            myRewardText.text = "对战第三名-20积分";
            Player._instance.myScore = Player._instance.myScore - 20;
        }
        // lastScore keeps the total before the tick starts draining myScore; raising isChangeScore
        // hands control to Update.
        Player._instance.lastScore = Player._instance.myScore;
        isChangeScore = true;

        // A stored wargameTimes of 0 shows the level tip with the current level's sprite and the
        // name from the list at currentLevel + 1.
        int wargameTimes = GameData._instance.GetInt("wargameTimes", 0);//每一局的次数
        if (wargameTimes == 0)
        {
            UIControl._instance.ShowTips(TipsId.LevelUpTip);
            LevelUpTip._instance.levelImage.sprite = UserData._instance._LevelSprites[UserData._instance.currentLevel];
            LevelUpTip._instance.levelName.text = UserData._instance._LevelInfoList[UserData._instance.currentLevel + 1].Name;
        }
    }
}
