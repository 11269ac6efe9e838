/*
 * Runs the checkpoint-mode run screen. When enabled it reads the current level ID and the item
 * counts, resets the teaching panels, item choices and timer display, then picks one start: a
 * try-skin offer, a time-limit banner, or tips shown at once. Each frame Update glides the timer
 * widget back, runs the teaching-level pauses, sets the progress bar from the player's z, and
 * advances the run clock against the level's time limit. Clicks reach onBtnLisenter, which
 * dispatches on the button's name. Time.timeScale is the shared pause switch, and the clock
 * advances only while it is exactly 1.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckpointRunDlg : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static CheckpointRunDlg _instance;

    public Text tt;

    [Header("试用皮肤界面")]
    public GameObject TrySkinUI;
    [Header("试用皮肤功能显示")]
    public Text patchT;
    [Header("显示皮肤试用时需要隐藏的物体")]
    public List<GameObject> toHide;

    [Header("关卡模式开始时显示玩家拥有的护盾数量")]
    public Text myHunzhaoNumT;
    [Header("关卡模式开始时显示玩家拥有的飞碟数量")]
    public Text myFeidieNumT;

    [Header("当没有飞碟时显示看视频获得飞碟道具按钮")]
    public Button GetFeidieBtn;
    [Header("当没有护罩时显示看视频获得护罩道具按钮")]
    public Button GetHuzhaoBtn;
    [Header("选择飞碟按钮")]
    public Button FeidieBtn;
    [Header("选择护罩按钮")]
    public Button HuzhaoBtn;
    [Header("选择飞碟道具")]
    public GameObject ChooseFeidie;
    [Header("选择护罩道具")]
    public GameObject ChooseHuzhao;

    [Header("长按加速提示")]
    public GameObject Tips;

    [Header("时间显示对象开始位置")]
    public Transform startPos;
    [Header("时间显示弹出位置")]
    public Transform outPos;
    [Header("时钟旋转动画")]
    public Animator timeGo;
    [Header("时间显示是否移动")]
    public bool isMove;
    [Header("过关条件显示---除了教学关卡")]
    public GameObject passCondition;
    [Header("过关条件")]
    public Text condition;
    [Header("过关条件时间显示")]
    public Text passTimeT;
    [Header("通过教学关卡弹出UI")]
    public GameObject passTeachUI;

    [Header("当前关卡名字")]
    public Text currentPointText;
    [Header("当前关卡")]
    public Text currentPointT;
    [Header("下一关卡")]
    public Text nextPointT;

    [Header("躲避障碍物赞叹语")]
    public Image praise;

    [Header("关卡进度条")]
    public Slider slider;
    [Header("关卡进度显示")]
    public Text pointSliderT;

    [Header("游戏时间计时器显示")]
    public Text gameTime;
    [Header("关卡倒计时显示")]
    public Text lastTime;
    [Header("游戏时间计时器")]
    public float timer;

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
    /// Cached settings flags read in InitAudio; 0 means off and any other value means on.
    /// </summary>
    private int _Music;
    private int _Sound;
    private int _Shock;

    [Header("是否在教学关卡死亡")]
    public bool isDeathInteach;
    [Header("教学UI")]
    public GameObject teachUI;
    [Header("左滑避开障碍物教学UI")]
    public GameObject LeftTeach;
    [Header("右滑避开障碍物教学UI")]
    public GameObject RightTeach;
    [Header("加速教学UI")]
    public GameObject PushTeach;
    [Header("加速教学UI在开局两秒后显示")]
    int showTimer;
    [Header("加速带教学UI")]
    public GameObject JiasudaiTeach;
    [Header("长按进球教学UI")]
    public GameObject TrrigerTeach;

    [Header("游戏界面需隐藏按钮、金币显示等物体")]
    public GameObject ButtonObj;
    public GameObject diamond_Coin;
    [Header("金币数量显示")]
    public Text coinText;

    [Header("游戏次数")]
    public int gameTimes;

    /// <summary>
    /// Z coordinate of the last road end object, set in OnEnable; Update divides the player's local
    /// z by it to get progress.
    /// </summary>
    [Header("整段道路的长度")]
    public float Distance;
    /// <summary>
    /// Whole elapsed seconds of the run clock, derived from timer in Update and subtracted from the
    /// level's time limit.
    /// </summary>
    public int wholeSeconds = 0;
    /// <summary>
    /// Elapsed time with two decimals, e.g. 12.57 when the display reads 12:57.
    /// </summary>
    public float elapsedSeconds = 0;
    private String secondsText = String.Empty;
    private String hundredthsText = String.Empty;
    /// <summary>
    /// Seconds left: TimeLimits[currentPointID] minus wholeSeconds. It goes negative once the limit
    /// has passed.
    /// </summary>
    private int lastNum;

    private int currentPointID;
    private int currentMaxPointID;
    /// <summary>
    /// Seconds since CloseCondition started the timer widget's glide back. Mathf.Lerp clamps it at
    /// 1, so the glide lasts about one second.
    /// </summary>
    float t;

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Pause menu, main-screen buttons and coin display start hidden; OnEnable hides the last
        // two again on each show.
        PauseUI.SetActive(false);
        ButtonObj.SetActive(false);
        diamond_Coin.SetActive(false);
    }
    /// <summary>
    /// 关卡模式下试玩教学关卡
    /// </summary>
    public void AgainTeach()
    {
        // Acts only after a death on the teaching level; otherwise the call does nothing.
        if (isDeathInteach)
        {
            PushTeach.SetActive(false);
            Player._instance.player.isOff = false;
            UIControl._instance.ShowDlg(DlgId.mainDlg);
            // Every toggle is cleared so the main screen starts with none selected.
            for (int i = 0; i < UIControl._instance.Toggles.Count; i++)
            {
                UIControl._instance.Toggles[i].isOn = false;
            }
            UIControl._instance.gameMode = GameMode.Checkpoint;
            // The road is rebuilt in this order: destroy everything, reset UIControl, then create
            // the start, checkpoint and end sections. ReturnBtn uses the same sequence.
            RoadControl._instance.DesObjAll();
            UIControl._instance.Init();
            RoadControl._instance.CreateStart();
            RoadControl._instance.CreateCheckpoint();
            RoadControl._instance.CreateEnd();
            UIControl._instance.ShowDlg(DlgId.checkpointRunDlg);
            // The clock is zeroed so the next run starts from 00:00.
            timer = 0;
            wholeSeconds = 0;
            elapsedSeconds = 0;
            gameTime.text = "00:00";
            UIControl._instance.HideAIPlayer();
        }
    }

    private void OnEnable()
    {
        // Both IDs default to 0 when unset; throughout this class ID 0 is the teaching level.
        currentPointID = GameData._instance.GetInt("currentPointID", 0);
        currentMaxPointID = GameData._instance.GetInt("MaxPointID", 0);
        TrySkinUI.SetActive(false);
        teachUI.SetActive(false);
        LeftTeach.SetActive(false);
        RightTeach.SetActive(false);
        PushTeach.SetActive(false);
        TrrigerTeach.SetActive(false);
        JiasudaiTeach.SetActive(false);
        showTimer = 0;
        // Incremented and saved each time this panel is enabled.
        gameTimes = GameData._instance.GetInt("GameTimes", 0);
        gameTimes += 1;
        GameData._instance.SetInt("GameTimes", gameTimes);
        // Item choices start cleared on each show; the player picks again with FeidieBtn or
        // HuzhaoBtn.
        Player._instance.isChooseFeidie = false;
        Player._instance.isChooseHuzhao = false;
        FeidieBtn.enabled = true;
        HuzhaoBtn.enabled = true;
        ChooseFeidie.SetActive(false);
        ChooseHuzhao.SetActive(false);
        myHunzhaoNumT.text = UserData._instance.HuzhaoNum + "";
        myFeidieNumT.text = UserData._instance.FeidieNum + "";
        // With none owned, the ad button is shown so the player can earn one; with one or more it
        // is hidden.
        if (UserData._instance.FeidieNum <= 0)
        {
            GetFeidieBtn.gameObject.SetActive(true);
        }
        else
        {
            GetFeidieBtn.gameObject.SetActive(false);
        }
        if (UserData._instance.HuzhaoNum <= 0)
        {
            GetHuzhaoBtn.gameObject.SetActive(true);
        }
        else
        {
            GetHuzhaoBtn.gameObject.SetActive(false);
        }
        // Stops the clock animator here; this panel does not set its speed again.
        timeGo.speed = 0;
        isDeathInteach = false;
        isMove = false;
        // Puts the timer widget back at its normal place and size, undoing an earlier banner's
        // enlargement.
        UIControl._instance.timerAnim.gameObject.transform.position = startPos.position;
        UIControl._instance.timerAnim.gameObject.transform.localScale = new Vector3(1, 1, 1);
        passTeachUI.SetActive(false);

        // TimeLimits needs an entry at currentPointID, including 0. For example, a limit of 30
        // with wholeSeconds at 0 shows 30.
        lastNum = UserData._instance.TimeLimits[currentPointID] - wholeSeconds;
        lastTime.text = lastNum + "";
        print(lastNum);
        passTimeT.text = lastNum + "";
        // The teaching level gets a fixed name and no timer widget. Other levels show their number
        // and the next one, e.g. 5 and 6.
        if (currentPointID == 0)
        {
            currentPointText.text = "教学关";
            currentPointText.resizeTextMaxSize = 20;
            currentPointT.text = "0";
            nextPointT.text = "1";
            UIControl._instance.timerAnim.gameObject.SetActive(false);
        }
        else
        {
            UIControl._instance.timerAnim.gameObject.SetActive(true);
            currentPointText.text = GameData._instance.GetInt("currentPointID", 0) + "";
            currentPointText.resizeTextMaxSize = 30;
            currentPointT.text = GameData._instance.GetInt("currentPointID", 0) + "";
            nextPointT.text = (GameData._instance.GetInt("currentPointID", 0) + 1) + "";
        }
        // With gameMode forced to Checkpoint here, AI players are hidden on every show.
        UIControl._instance.gameMode = GameMode.Checkpoint;
        if (UIControl._instance.gameMode == GameMode.Checkpoint)
        {
            UIControl._instance.HideAIPlayer();
        }
        else
        {
            UIControl._instance.ShowAIPlayer();
        }
        praise.gameObject.SetActive(false);
        slider.value = 0f;
        pointSliderT.text = "0%";
        // Takes the z of the last entry in roadEndPosfList, so the list must be non-empty when the
        // panel is enabled.
        Distance = RoadControl._instance.roadEndPosfList[RoadControl._instance.roadEndPosfList.Count - 1].transform.position.z;
        PauseBtn.SetActive(false);
        InitAudio();
        ButtonObj.SetActive(false);
        diamond_Coin.SetActive(false);
        // On a non-teaching level with a pending try-skin offer, the offer is shown and the start
        // waits for WatchTryBtn or CloseTryBtn. Otherwise, when UIControl.isStart is set, the
        // time-limit banner is shown; when it is clear, the banner and tips stay hidden.
        if (currentPointID != 0)
        {
            if (UserData._instance.isTrySkin)
            {
                // IDs 0 to 2 show no extra attribute. An ID outside 0 to 10 leaves the previous
                // text in place.
                switch (UserData._instance.tryId)
                {
                    case 0:
                        patchT.text = string.Empty;
                        break;
                    case 1:
                        patchT.text = string.Empty;
                        break;
                    case 2:
                        patchT.text = string.Empty;
                        break;
                    case 3:
                        patchT.text = "附加属性：" + "开始游戏自带一个护盾";
                        break;
                    case 4:
                        patchT.text = "附加属性：" + "电池充能速度加快1/5";
                        break;
                    case 5:
                        patchT.text = "附加属性：" + "按住加速速度变为2.5倍";
                        break;
                    case 6:
                        patchT.text = "附加属性：" + "金币获取速度提升100%";
                        break;
                    case 7:
                        patchT.text = "附加属性：" + "开始游戏自带一个护盾";
                        break;
                    case 8:
                        patchT.text = "附加属性：" + "电池充能速度加快1/5";
                        break;
                    case 9:
                        patchT.text = "附加属性：" + "按住加速速度变为2.5倍";
                        break;
                    case 10:
                        patchT.text = "附加属性：" + "金币获取速度提升100%";
                        break;
                }
                TrySkinUI.SetActive(true);
                // The flag is cleared so the offer appears only once per request.
                UserData._instance.isTrySkin = false;

                // The listed objects are hidden to make room for the try-skin panel; both try
                // buttons show them again.
                for (int i = 0; i < toHide.Count; i++)
                {
                    toHide[i].SetActive(false);
                }
            }
            else
            {
                TrySkinUI.SetActive(false);

                for (int i = 0; i < toHide.Count; i++)
                {
                    toHide[i].SetActive(true);
                }
                if (UIControl._instance.isStart)
                {
                    if (currentPointID != 0)
                    {
                        // The banner shows the timer widget at double size at outPos;
                        // CloseCondition later glides it back.
                        UIControl._instance.timerAnim.SetTrigger("shake");
                        condition.text = UserData._instance.TimeLimits[currentPointID] + "秒内到达终点";
                        passCondition.SetActive(true);
                        UIControl._instance.timerAnim.gameObject.transform.position = outPos.position;
                        UIControl._instance.timerAnim.gameObject.transform.localScale = new Vector3(2, 2, 2);
                    }
                    else
                    {
                        // The teaching level has no banner, so the hint and the player's countdown
                        // object appear at once.
                        Tips.SetActive(true);
                        Player._instance.daojishi.SetActive(true);
                        passCondition.SetActive(false);
                        Time.timeScale = 1;
                    }
                }
                else
                {
                    Tips.SetActive(false);
                    passCondition.SetActive(false);
                    Time.timeScale = 1;
                }
            }
        }
        else
        {
            // On the teaching level only isStart matters: when set, the tips and countdown appear;
            // when clear, both stay hidden.
            if (UIControl._instance.isStart)
            {
                if (currentPointID != 0)
                {
                    UIControl._instance.timerAnim.SetTrigger("shake");
                    condition.text = UserData._instance.TimeLimits[currentPointID] + "秒内到达终点";
                    passCondition.SetActive(true);
                    UIControl._instance.timerAnim.gameObject.transform.position = outPos.position;
                    UIControl._instance.timerAnim.gameObject.transform.localScale = new Vector3(2, 2, 2);
                }
                else
                {
                    Tips.SetActive(true);
                    Player._instance.daojishi.SetActive(true);
                    passCondition.SetActive(false);
                    Time.timeScale = 1;
                }
            }
            else
            {
                Tips.SetActive(false);
                passCondition.SetActive(false);
                Time.timeScale = 1;
            }
        }
    }

    /// <summary>
    /// Called when the banner closes. It resumes time, resets t and sets isMove so Update glides
    /// the widget from outPos to startPos, then shows the hint and countdown.
    /// </summary>
    public void CloseCondition()
    {
        Time.timeScale = 1;
        passCondition.SetActive(false);
        isMove = true;
        t = 0;

        UIControl._instance.timerAnim.SetTrigger("back");
        Tips.SetActive(true);
        Player._instance.daojishi.SetActive(true);
    }
    private void OnDisable()
    {
        PauseBtn.SetActive(false);
        // Stops coroutines started on this component so none keep running while the panel is
        // hidden.
        StopAllCoroutines();
    }

    // Update is called once per frame
    void Update()
    {
        // Moves the widget from outPos to startPos and scales it from 2 to 1 over about one second
        // of scaled time; at t = 0.5 it sits halfway at scale 1.5. Within 0.1 units it snaps to
        // startPos and isMove clears, though the lerp below still runs once that frame.
        if (isMove)
        {
            if (Vector3.Distance(UIControl._instance.timerAnim.gameObject.transform.position, startPos.position) <= 0.1f)
            {
                UIControl._instance.timerAnim.gameObject.transform.position = startPos.position;
                isMove = false;
            }
            t += Time.deltaTime;
            UIControl._instance.timerAnim.gameObject.transform.position = new Vector3(Mathf.Lerp(outPos.position.x, startPos.position.x, t)
                                                                                                              , Mathf.Lerp(outPos.position.y, startPos.position.y, t)
                                                                                                              , Mathf.Lerp(outPos.position.z, startPos.position.z, t));
            UIControl._instance.timerAnim.gameObject.transform.localScale = new Vector3(Mathf.Lerp(2, 1, t)
                                                                                                                  , Mathf.Lerp(2, 1, t)
                                                                                                                  , Mathf.Lerp(2, 1, t)
                                                                                                                  );

        }
        // On the teaching level, frame 240 pauses the game and opens the push lesson, unless the
        // player has already passed the lesson.
        if (currentPointID == 0)
        {
            showTimer++;
            if (showTimer == 240 && !Player._instance.player.isPassInTeach)
            {

                Player._instance.player.isPushTeach = true;
                Time.timeScale = 0;
                PushTeach.SetActive(true);
                Player._instance.player.isOff = false;
            }
            // From then on the panel stays shown until isPassInTeach is set, and stays hidden
            // before frame 240.
            if (showTimer >= 240 && !Player._instance.player.isPassInTeach)
            {
                PushTeach.SetActive(true);
            }
            else
            {
                PushTeach.SetActive(false);
            }
        }
        // Each lesson panel, while shown, hides the other lessons and waits for its matching
        // player action. It then clears the player's lesson flag, resumes time and hides itself.
        if (LeftTeach.activeInHierarchy)
        {
            RightTeach.SetActive(false);
            JiasudaiTeach.SetActive(false);
            TrrigerTeach.SetActive(false);
            PushTeach.SetActive(false);
            if (Player._instance.player.slideLeft)
            {
                Player._instance.player.isLeftTeach = false;
                Time.timeScale = 1;
                LeftTeach.SetActive(false);
            }
        }
        if (RightTeach.activeInHierarchy)
        {
            LeftTeach.SetActive(false);
            JiasudaiTeach.SetActive(false);
            TrrigerTeach.SetActive(false);
            PushTeach.SetActive(false);
            if (Player._instance.player.slideRight)
            {
                Player._instance.player.isRightTeach = false;
                Time.timeScale = 1;
                RightTeach.SetActive(false);
            }
        }
        if (TrrigerTeach.activeInHierarchy)
        {
            LeftTeach.SetActive(false);
            RightTeach.SetActive(false);
            JiasudaiTeach.SetActive(false);
            PushTeach.SetActive(false);
            if (Player._instance.isClickOnce)
            {
                Player._instance.player.isTrrigerTeach = false;
                Time.timeScale = 1;
                TrrigerTeach.SetActive(false);
            }
        }
        if (JiasudaiTeach.activeInHierarchy)
        {
            LeftTeach.SetActive(false);
            RightTeach.SetActive(false);
            TrrigerTeach.SetActive(false);
            PushTeach.SetActive(false);
            if (Player._instance.player.isFnishJiasudai)
            {
                Player._instance.player.isJiasudaiTeach = false;
                Time.timeScale = 1;
                JiasudaiTeach.SetActive(false);
            }
        }
        // The push lesson resumes time on a click, unless the player died in the teaching level.
        // It does not hide its panel here; the frame-count block above hides it once isPassInTeach
        // is set.
        if (PushTeach.activeInHierarchy)
        {
            if (!isDeathInteach)
            {
                if (Player._instance.isClickOnce)
                {
                    Player._instance.player.isPushTeach = false;
                    Time.timeScale = 1;
                }
            }
        }

        // Progress is the player's local z over Distance; for example, z 150 of 600 gives 0.25,
        // shown as 25%.
        float fvalue = Player._instance.transform.localPosition.z / Distance;
        slider.value = fvalue;
        int intValue = (int)(fvalue * 100);
        pointSliderT.text = intValue + "%";
        // The clock runs only while the player's des flag, isEnd and isStart are all false and
        // time is neither paused nor scaled. Pausing sets des, which stops the clock.
        if (!Player._instance.des && !UIControl._instance.isEnd && !UIControl._instance.isStart && Time.timeScale == 1)
        {
            // Example: timer 754.2 gives wholeSeconds 12, and 34.2 * 100 / 60 gives hundredths 57,
            // shown as 12:57.
            timer += Time.deltaTime * 60;
            wholeSeconds = (int)(timer / 60);
            //取两位的小数秒
            int hundredths = (int)(timer % 60 * 100 / 60); //timer按一秒60计，秒内的计数换成两位小数
            // Pads values below 10 to two digits; seconds past 99 simply grow to three digits.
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
                secondsText = "0" + wholeSeconds;
            }
            else
            {
                secondsText = wholeSeconds.ToString();
            }
            gameTime.text = secondsText + ":" + hundredthsText;
            // Parses the padded text back, so "07" adds 0.07.
            elapsedSeconds = wholeSeconds + float.Parse(hundredthsText) * 0.01f;
            lastNum = UserData._instance.TimeLimits[currentPointID] - wholeSeconds;
            lastTime.text = lastNum + "";
            passTimeT.text = lastNum + "";
            // The trigger is set on every frame while ten or fewer seconds remain.
            if (lastNum <= 10)
            {
                UIControl._instance.timerAnim.SetTrigger("shake");
            }
        }
        // The coin count refreshes every frame, whether or not the clock is running.
        coinText.text = Player._instance.GetCoinNum + "";
    }

    /// <summary>
    /// Shows exactly one button of each on/off pair from the saved flags. Unset flags default to 0,
    /// which shows the Off button.
    /// </summary>
    void InitAudio()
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

    void OnTriggerEnter(Collider other)
    {

    }

    #region  点击事件响应函数
    /// <summary>
    /// Dispatches on the clicked button's GameObject name, so scene names must match these labels
    /// exactly. An unmatched name only plays the click sound.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        switch (btn.name)
        {

            // Clicking an Off button turns its setting on. The stored 1 or 0 is what InitAudio
            // reads back on the next show.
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
            case "CloseBtn":

                teachUI.SetActive(false);
                Time.timeScale = 1;
                break;
            //暂停
            case "PauseBtn":
                // Pausing freezes time and sets the player's des flag, which also stops the run
                // clock in Update.
                timeGo.speed = 0;
                Time.timeScale = 0;
                Player._instance.isPlay = false;
                Player._instance.des = true;
                PauseBtn.SetActive(false);
                PauseUI.SetActive(true);
                break;
            //继续游戏
            case "GoOnBtn":
                // Resumes time and activates the countdown object; isPlay and des, set on pause,
                // are not changed here.
                Time.timeScale = 1f;
                PauseUI.SetActive(false);
                daojishi.gameObject.SetActive(true);
                break;
            //返回
            case "ReturnBtn":
                // Leaving the run resumes time, returns to the main screen and rebuilds the road
                // in the same order as AgainTeach. It then shows the main-screen buttons and coins
                // that OnEnable hid.
                Time.timeScale = 1;
                Debug.LogError("返回、、、");
                Player._instance.isPlay = true;
                Player._instance.des = true;
                PauseUI.SetActive(false);
                UIControl._instance.clickTimes = 1;
                UIControl._instance.ShowDlg(DlgId.mainDlg);
                UIControl._instance.HideAIPlayer();
                RoadControl._instance.DesObjAll();
                UIControl._instance.Init();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                UserData._instance.RandomType();
                ButtonObj.SetActive(true);
                diamond_Coin.SetActive(true);

                break;
            //点击飞碟图标
            case "FeidieBtn":
                // With none owned, the click changes nothing. Otherwise it toggles this item and
                // deselects the other, so at most one item is chosen.
                if (UserData._instance.FeidieNum <= 0)
                {
                    return;
                }
                Player._instance.isChooseFeidie = !Player._instance.isChooseFeidie;
                Player._instance.isChooseHuzhao = false;
                ChooseHuzhao.SetActive(false);
                if (Player._instance.isChooseFeidie)
                {
                    ChooseFeidie.SetActive(true);
                }
                else
                {
                    ChooseFeidie.SetActive(false);
                }
                break;
            //点击护罩图标
            case "HuzhaoBtn":
                if (UserData._instance.HuzhaoNum <= 0)
                {
                    return;
                }
                Player._instance.isChooseFeidie = false;
                Player._instance.isChooseHuzhao = !Player._instance.isChooseHuzhao;
                ChooseFeidie.SetActive(false);
                if (Player._instance.isChooseHuzhao)
                {
                    ChooseHuzhao.SetActive(true);
                }
                else
                {
                    ChooseHuzhao.SetActive(false);
                }
                break;
            //点击看视频获得飞碟按钮
            case "GetFeidieBtn":
                // The callback passed to ShowAd grants one item, hides the ad button and selects
                // the new item in place of the other.
                SDKTool._instan.TrackStatistics("event_1");
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", delegate {
                    UserData._instance.FeidieNum++;
                    myFeidieNumT.text = UserData._instance.FeidieNum + "";
                    GetFeidieBtn.gameObject.SetActive(false);
                    Player._instance.isChooseFeidie = true;
                    Player._instance.isChooseHuzhao = false;
                    ChooseFeidie.SetActive(true);
                    ChooseHuzhao.SetActive(false);
                }
                );
                break;
            //点击看视频获得护罩按钮
            case "GetHuzhaoBtn":
                SDKTool._instan.TrackStatistics("event_2");
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", delegate {
                    UserData._instance.HuzhaoNum++;
                    myHunzhaoNumT.text = UserData._instance.HuzhaoNum + "";
                    GetHuzhaoBtn.gameObject.SetActive(false);
                    Player._instance.isChooseFeidie = false;
                    Player._instance.isChooseHuzhao = true;
                    ChooseHuzhao.SetActive(true);
                    ChooseFeidie.SetActive(false);
                    Debug.LogError("111111111");
                }
                );
                break;
            //点击看视频试用皮肤按钮
            case "WatchTryBtn":
                // Applies the trial skin: tryId becomes the active ball ID and the ball material
                // takes its texture from ballTexture. It then restores the hidden objects and runs
                // the same start branching as OnEnable.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", delegate {
                    UserData._instance.reallyBallID = UserData._instance.tryId;
                    UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
                    TrySkinUI.SetActive(false);

                    for (int i = 0; i < toHide.Count; i++)
                    {
                        toHide[i].SetActive(true);
                    }

                    if (UIControl._instance.isStart)
                    {
                        if (currentPointID != 0)
                        {
                            UIControl._instance.timerAnim.SetTrigger("shake");
                            condition.text = UserData._instance.TimeLimits[currentPointID] + "秒内到达终点";
                            passCondition.SetActive(true);
                            UIControl._instance.timerAnim.gameObject.transform.position = outPos.position;
                            UIControl._instance.timerAnim.gameObject.transform.localScale = new Vector3(2, 2, 2);
                        }
                        else
                        {
                            Tips.SetActive(true);
                            Player._instance.daojishi.SetActive(true);
                            passCondition.SetActive(false);
                            Time.timeScale = 1;
                        }
                    }
                    else
                    {
                        Tips.SetActive(false);
                        passCondition.SetActive(false);
                        Time.timeScale = 1;
                    }
                }
                );
                break;
            case "CloseTryBtn":
                // Declining restores the ball the player chose before the trial and continues with
                // the same start branching.
                UserData._instance.reallyBallID = UserData._instance.chooseBallID;
                UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
                TrySkinUI.SetActive(false);

                for (int i = 0; i < toHide.Count; i++)
                {
                    toHide[i].SetActive(true);
                }

                if (UIControl._instance.isStart)
                {
                    if (currentPointID != 0)
                    {
                        UIControl._instance.timerAnim.SetTrigger("shake");
                        condition.text = UserData._instance.TimeLimits[currentPointID] + "秒内到达终点";
                        passCondition.SetActive(true);
                        UIControl._instance.timerAnim.gameObject.transform.position = outPos.position;
                        UIControl._instance.timerAnim.gameObject.transform.localScale = new Vector3(2, 2, 2);
                    }
                    else
                    {
                        Tips.SetActive(true);
                        Player._instance.daojishi.SetActive(true);
                        passCondition.SetActive(false);
                        Time.timeScale = 1;
                    }
                }
                else
                {
                    Tips.SetActive(false);
                    passCondition.SetActive(false);
                    Time.timeScale = 1;
                }
                break;
        }
    }

    #endregion
}
