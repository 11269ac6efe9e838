/*
 * Runs the menu and race flow. Dialogs and tips are lists indexed by the DlgId and TipsId enums,
 * and only one dialog is shown at a time. Button and toggle clicks are routed by GameObject name
 * into mode setup: RoadControl rebuilds the road, Init resets the player and AI balls, and the
 * dialog is switched. Coin and skin rewards are shown through animations. When the app resumes
 * during a race, the time away either moves the racers forward or ends the race. isGame,
 * clickTimes and gameMode are shared state that the handlers read and write.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UIControl : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can call into this controller.
	/// </summary>
	public static UIControl _instance;

	[Header("时间显示位置")]
	public Animator timerAnim;

	[Header("关卡倒计时")]
	public GameObject lastTime;

	[Header("金币收集动画对象")]
	public GameObject AddCoin;

	[Header("金币动画")]
	public Animation addCoinAnima;

	[Header("碎片收集动画对象")]
	public GameObject AddSkin;

	[Header("碎片动画")]
	public Animation addSkinAnima;

	[Header("当选择教学关卡且处于除主界面之外的界面时无法点击排行按钮")]
	public Button rankBtn;

	[Header("当前选择的游戏模式,默认关卡")]
	public GameMode gameMode;

	[Header("是否处于游戏开始阶段")]
	public bool isStart = true;

	[Header("是否还在游戏中，不在游戏中则所有球全部停止")]
	public bool isGame = false;

	[Header("是否有球到达终点")]
	public bool isEnd = false;

	[Header("是否还有皮肤未解锁，可概率进入试用皮肤界面")]
	public bool isAll = true;

	/// <summary>
	/// Index i must be the dialog whose DlgId value is i; GetDlgId, ShowDlg and ShowDlgOne all
	/// depend on that order.
	/// </summary>
	[Header("DlgList列表")]
	public List<GameObject> dlgList;

	/// <summary>
	/// Indexed by TipsId value, in the same way as dlgList.
	/// </summary>
	[Header("TipsList列表")]
	public List<GameObject> tipsList;

	/// <summary>
	/// Rebuilt on every StartPointBtn click from the save keys "Player0" to "Player10".
	/// </summary>
	[Header("保存还未解锁皮肤下标")]
	public List<int> noHaveID = new List<int>();

	/// <summary>
	/// Start sets this to 1 and ResultStartBtn resets it to 1, so one StartWarBtn click is enough;
	/// a main-bar toggle sets it to 0, so two clicks are then needed.
	/// </summary>
	[Header("点击中间按钮的次数，点击次数>=2时才能开始游戏")]
	public int clickTimes;
	public Text skinText;
    public Text coinText;
    public Animator setOnImage;
    public Animator typeOnImage;
    public Animator rankOnImage;
    public Animator rewardOnImage;
    public List<Toggle> Toggles;

    /// <summary>
    /// GetDateTime indexes entries 0 and 1 directly, so the list must hold at least two AI players.
    /// </summary>
    [Header("AI球")]
	public List<AIPlayer> AIPlayers;

	private void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// Builds the default checkpoint road and hides the AI before choosing the first dialog.
	/// </summary>
	private void Start()
	{
		timerAnim.gameObject.SetActive(false);
		AddCoin.SetActive(false);
		AddSkin.SetActive(false);
		rankBtn.enabled = true;
		lastTime.SetActive(false);
		RoadControl._instance.CreateStart();
		RoadControl._instance.CreateCheckpoint();
		RoadControl._instance.CreateEnd();
        HideAIPlayer();
        HideAIPlayer();
        MaterialControl._instance.InitColor();
		clickTimes = 1;
        // The reward dialog opens only when CheckLastLogIn returns 1; any other value shows the
        // main dialog.
        if(UserData._instance.CheckLastLogIn()==1)
        {
            ShowDlg(DlgId.rewardDlg);
        }
        else
        {
            ShowDlg(DlgId.mainDlg);
        }
        
        
        
        
        // All menu toggles start off, so the first press of any tab reaches the isOn branch of the
        // toggle handler.
        for (int i = 0; i < Toggles.Count; i++)
        {
            Toggles[i].isOn = false;
        }
        for (int i = 0; i < tipsList.Count; i++)
        {
            tipsList[i].SetActive(false);
        }
       
    }
    /// <summary>
    /// Shows the coin animation object and runs UserData.AnimListener on it; the delegate passed in
    /// adds num to CoinNum, saves it under "Coin" and hides the object again.
    /// </summary>
    public void AddCoinNum(int num)
	{
		AddCoin.SetActive(true);
		StartCoroutine(UserData._instance.AnimListener(addCoinAnima, "AddCoinAnima", delegate
		{
			UserData._instance.CoinNum += num;
			GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
			AddCoin.SetActive(false);
		}));
	}

	/// <summary>
	/// Same as AddCoinNum, but for the skin count, which is saved under "Skin".
	/// </summary>
	public void AddSkinNum(int num)
	{
		AddSkin.SetActive(true);
		StartCoroutine(UserData._instance.AnimListener(addSkinAnima, "AddCoinAnima", delegate
		{
			UserData._instance.SkinNum += num;
			GameData._instance.SetInt("Skin", UserData._instance.SkinNum);
			AddSkin.SetActive(false);
		}));
	}

	public void ShowAIPlayer()
	{
		foreach (AIPlayer aiPlayer in AIPlayers)
		{
			aiPlayer.gameObject.SetActive(true);
		}
	}

	public void HideAIPlayer()
	{
		foreach (AIPlayer aiPlayer in AIPlayers)
		{
			aiPlayer.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The round-trip "o" format keeps the full date and time, so DateTime.Parse in GetDateTime can
	/// read it back.
	/// </summary>
	public void SetDateTime()
	{
		GameData._instance.SetString("SetTime", DateTime.Now.ToString("o"));
	}

	/// <summary>
	/// Uses the time since the app was paused. A gap under a minute is added to the race timers,
	/// and each racer is moved forward. A longer gap, or a racer already near the end, finishes the
	/// race and opens the result screen.
	/// </summary>
	public void GetDateTime()
	{
		DateTime now = DateTime.Now;
		// If no time was saved, the default is the current time, which gives a gap of about zero.
		DateTime savedTime = DateTime.Parse(GameData._instance.GetString("SetTime", DateTime.Now.ToString("o")));
		TimeSpan timeSpan = now - savedTime;
		int awaySeconds = 0;
		// Whole minutes are turned into seconds, and the seconds part (0 to 59) is added below; 2
		// min 10 s gives 120 + 10 = 130.
		if (timeSpan.TotalMinutes >= 1)
		{
			awaySeconds += (int)timeSpan.TotalMinutes * 60;
		}
		if (timeSpan.Seconds > 0 && timeSpan.Seconds < 60)
		{
			awaySeconds += timeSpan.Seconds;
		}
		// Only a gap under 60 seconds moves the racers forward; 130 seconds goes to the else
		// branch and ends the race at once.
		if (awaySeconds < 60)
		{
			RunDlg._instance.timer += awaySeconds;
			Player._instance.myUseTimes += awaySeconds;
			AIPlayers[0].AIUseTimes += awaySeconds;
			AIPlayers[1].AIUseTimes += awaySeconds;
			// The finish Z is taken from the last entry of roadEndPosfList, so that list must not
			// be empty.
			float endZ = RoadControl._instance.roadEndPosfList[RoadControl._instance.roadEndPosfList.Count - 1].transform.position.z;
			Vector3 playerPosition = Player._instance.transform.localPosition;
			Vector3 ai1Position = AIPlayers[0].transform.localPosition;
			Vector3 ai2Position = AIPlayers[1].transform.localPosition;
			// With endZ = 3000, a player at z 1800 (1000 or more short) jumps 500 to 2300, a
			// player at 2400 jumps 200 to 2600, and one at 2600 finishes. X and Y are reset to 0.
			if (playerPosition.z <= endZ - 1000f)
			{
				Player._instance.transform.localPosition = new Vector3(0f, 0f, playerPosition.z + 500f);
			}
			else if (playerPosition.z <= endZ - 500f)
			{
				Player._instance.transform.localPosition = new Vector3(0f, 0f, playerPosition.z + 200f);
			}
			else
			{
				// Finishing stops the player and both AIs, hides their effects, clears isGame and
				// plays the result animation; RunDlg.Refresh runs through the AnimListener
				// delegate.
				Player._instance.player.isFnish = true;
				AIPlayers[0].des = true;
				AIPlayers[1].des = true;
				AIPlayers[0].isAIEnd = true;
				AIPlayers[1].isAIEnd = true;
				AIPlayers[0].zhaozi.SetActive(false);
				AIPlayers[1].zhaozi.SetActive(false);
				Player._instance.player.jiasuEffect.SetActive(false);
				isGame = false;
				RunDlg._instance.useTime.SetActive(false);
				Player._instance.caidaiEffect.SetActive(false);
				RunDlg._instance.resultUI.gameObject.SetActive(true);
				RunDlg._instance.resultUI.Play("resultUI");
				StartCoroutine(UserData._instance.AnimListener(RunDlg._instance.resultUI, "resultUI", delegate
				{
					RunDlg._instance.Refresh();
				}));
			}
			// The AI racers use the same distance rules, but their finish branch runs only while
			// isGame is still true, so the race is not ended a second time after the player has
			// finished.
			if (ai1Position.z <= endZ - 1000f)
			{
				AIPlayers[0].transform.localPosition = new Vector3(0f, 0f, ai1Position.z + 500f);
			}
			else if (ai1Position.z <= endZ - 500f)
			{
				AIPlayers[0].transform.localPosition = new Vector3(0f, 0f, ai1Position.z + 200f);
			}
			else if (isGame)
			{
				Player._instance.player.isFnish = true;
				AIPlayers[0].des = true;
				AIPlayers[1].des = true;
				AIPlayers[0].isAIEnd = true;
				AIPlayers[1].isAIEnd = true;
				AIPlayers[0].zhaozi.SetActive(false);
				AIPlayers[1].zhaozi.SetActive(false);
				Player._instance.player.jiasuEffect.SetActive(false);
				isGame = false;
				RunDlg._instance.useTime.SetActive(false);
				Player._instance.caidaiEffect.SetActive(false);
				RunDlg._instance.resultUI.gameObject.SetActive(true);
				RunDlg._instance.resultUI.Play("resultUI");
				StartCoroutine(UserData._instance.AnimListener(RunDlg._instance.resultUI, "resultUI", delegate
				{
					RunDlg._instance.Refresh();
				}));
			}
			// The returns skip the final finish block once the second AI has been moved.
			if (ai2Position.z <= endZ - 1000f)
			{
				AIPlayers[1].transform.localPosition = new Vector3(0f, 0f, ai2Position.z + 500f);
				return;
			}
			if (ai2Position.z <= endZ - 500f)
			{
				AIPlayers[1].transform.localPosition = new Vector3(0f, 0f, ai2Position.z + 200f);
				return;
			}
			if (!isGame)
			{
				return;
			}
			Player._instance.player.isFnish = true;
			AIPlayers[0].des = true;
			AIPlayers[1].des = true;
			AIPlayers[0].isAIEnd = true;
			AIPlayers[1].isAIEnd = true;
			AIPlayers[0].zhaozi.SetActive(false);
			AIPlayers[1].zhaozi.SetActive(false);
			Player._instance.player.jiasuEffect.SetActive(false);
			isGame = false;
			RunDlg._instance.useTime.SetActive(false);
			Player._instance.caidaiEffect.SetActive(false);
			RunDlg._instance.resultUI.gameObject.SetActive(true);
			RunDlg._instance.resultUI.Play("resultUI");
			StartCoroutine(UserData._instance.AnimListener(RunDlg._instance.resultUI, "resultUI", delegate
			{
				RunDlg._instance.Refresh();
			}));
		}
		else
		{
			// A gap of 60 seconds or more always ends the race, wherever the racers are.
			Player._instance.player.isFnish = true;
			AIPlayers[0].des = true;
			AIPlayers[1].des = true;
			AIPlayers[0].isAIEnd = true;
			AIPlayers[1].isAIEnd = true;
			AIPlayers[0].zhaozi.SetActive(false);
			AIPlayers[1].zhaozi.SetActive(false);
			Player._instance.player.jiasuEffect.SetActive(false);
			isGame = false;
			RunDlg._instance.useTime.SetActive(false);
			Player._instance.caidaiEffect.SetActive(false);
			RunDlg._instance.resultUI.gameObject.SetActive(true);
			RunDlg._instance.resultUI.Play("resultUI");
			StartCoroutine(UserData._instance.AnimListener(RunDlg._instance.resultUI, "resultUI", delegate
			{
				RunDlg._instance.Refresh();
			}));
		}
	}

	private void OnApplicationPause(bool pause)
	{
		// Saves the time when the app pauses; on resume, GetDateTime runs only if the race dialog
		// is active.
		if (pause)
		{
			SetDateTime();
		}
		else if (dlgList[(int)DlgId.runDlg].activeInHierarchy)
		{
			GetDateTime();
		}
	}

	/// <summary>
	/// Mirrors the saved skin and coin counts into the HUD texts every frame.
	/// </summary>
	private void Update()
	{
        skinText.text = UserData._instance.SkinNum.ToString();
        coinText.text = UserData._instance.CoinNum.ToString();
    }

	/// <summary>
	/// Puts the player ball and every AI back in their pre-race state. It reloads the current level
	/// index from saved data and clears timers, flags, props and effects.
	/// </summary>
	public void Init()
	{
		MaterialControl._instance.InitColor();
		UserData._instance.currentPointID = GameData._instance.GetInt("currentPointID", 0);
		Player._instance.GetCoinNum = 0;
		Player._instance.relivePos = new List<Transform>();
		Player._instance.FeidieJiasu_Xian.SetActive(false);
		Player._instance._MoshuiAnima.gameObject.SetActive(false);
		Player._instance._JinggaoAnima.gameObject.SetActive(false);
		Player._instance.zhaozi.SetActive(false);
		Player._instance.caidaiEffect.SetActive(false);
		Player._instance.caidaiEffect1.SetActive(false);
		Player._instance.tTimer = 0f;
		// Ball IDs 7 and 3 start _timer at -1000 instead of 0.
		if (UserData._instance.reallyBallID == 7 || UserData._instance.reallyBallID == 3)
		{
			Player._instance._timer = -1000f;
		}
		else
		{
			Player._instance._timer = 0f;
		}
		Player._instance._timer1 = 0f;
		Player._instance._timer2 = 0f;
		Player._instance.backTimer = 0f;
		Player._instance.bigTimer = 0f;
		Player._instance.myUseTimes = 0f;
		Player._instance.MySpeed = 0f;
		Player._instance.isMyEnd = false;
		Player._instance.isGetMoshui = false;
		Player._instance.isGetQipao = false;
		Player._instance.stopTimer = 0f;
		Player._instance.isUse = false;
		Player._instance.isDangong = false;
		Player._instance.isSpeedUp = false;
		Player._instance.isSpeedDown = false;
		Player._instance.isSpeedDownOver = false;
		Player._instance.isClickOnce = true;
		Player._instance.isJiasudaiSpeedUp = false;
		// The root is reset before jumpV3 copies it, so jumpV3 starts at zero.
		Player._instance.transform.localPosition = new Vector3(0f, 0f, 0f);
		Player._instance.jumpV3 = Player._instance.transform.localPosition;
		Player._instance.player.rotateSpeed = 20f;
		Player._instance.player.Niba_qiu.SetActive(false);
		Player._instance.player._qipao.SetActive(false);
		Player._instance.player.Feidie.gameObject.SetActive(false);
		Player._instance.player.EggNum = 0;
		Player._instance.player.dianchiNum = 0;
		Player._instance.player._prop = PropType.NO;
		Player._instance.player.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		Player._instance.player._rotateControlBall.gameObject.SetActive(true);
		Player._instance.player.End.SetActive(false);
		Player._instance.player.ballBoom.SetActive(false);
		Player._instance.player.gameObject.SetActive(true);
		Player._instance.player.tailObj.SetActive(false);
		Player._instance.player.jiasuEffect.SetActive(false);
		Player._instance.player.aliveDownSpeed = 0f;
		Player._instance.player.deathDownSpeed = 0f;
		Player._instance.player.deathDown = false;
		Player._instance.player.aliveDown = false;
		Player._instance.player.jump = false;
		Player._instance.player.down = false;
		Player._instance.player.isPlaying = false;
		Player._instance.player.isEndPos = false;
		Player._instance.player.isEndShow = false;
		Player._instance.player.reliveTimes = 0;
		Player._instance.player.isFnish = false;
		Player._instance.player.isOpenNext = false;
		Player._instance.player.isOff = false;
		Player._instance.player.isInTiaoban = false;
		Player._instance.player.isInEndpos = false;
		Player._instance.player.isInPraise = false;
		Player._instance.player.isPassInTeach = false;
		Player._instance.player.praiseDis = 0f;
		Player._instance.player.obsV = new Vector3(0f, 0f, 0f);
		Player._instance.player.isTiaobanJump = false;
		Player._instance.player.isTiaobanDown = false;
		Player._instance.player.isLeftTeach = false;
		Player._instance.player.isRightTeach = false;
		Player._instance.player.isPushTeach = false;
		Player._instance.player.isTrrigerTeach = false;
		Player._instance.player.isJiasudaiTeach = false;
		Player._instance.player.isFnishJiasudai = false;
		Player._instance.player.tiaobanSpeed = Player._instance.player.shezhiTiaobanSpeed;
		Player._instance.player.slideLeft = false;
		Player._instance.player.slideRight = false;
		Player._instance.player.isStop = false;
		Player._instance.player.sTimer = 0;
		Player._instance.player.jumpSpeed = Player._instance.player.ShezhiJumpSpeed;
		Player._instance.player.slideSpeed = Player._instance.player.ShezhiSlideSpeed;
		Player._instance.player._time = 0f;
		Player._instance.player._slideControlObj.localPosition = new Vector3(0f, 0f, 0f);
		Player._instance.player.transform.localPosition = Player._instance.startV3;
		// AI players are reset last, each through its own Init.
		for (int i = 0; i < AIPlayers.Count; i++)
		{
			AIPlayers[i].Init();
		}
	}

	/// <summary>
	/// isGame is set first, then user data is restored, then the player and each AI are started in
	/// list order.
	/// </summary>
	public void StartGame()
	{
		isGame = true;
		UserData._instance.Restore();
		Player._instance.StartPlayerGame();
		for (int i = 0; i < AIPlayers.Count; i++)
		{
			AIPlayers[i].StartPlayerGame();
		}
	}

    /// <summary>
    /// Each Button click plays the button sound and then branches on the clicked object's name, so
    /// renaming a button in the scene breaks its routing.
    /// </summary>
    public void onBtnLisenter(Button button)
    {

        AudioManager.Instance.PlayAudioEffect("Btn"); ;
        switch (button.name)
        {
            // Starts a match at once, without the clickTimes gate that StartWarBtn uses: it resets
            // the player and AI, switches to WarMode, clears the road and shows the ready dialog
            // with the AI visible.
            case "MatchBtn":
                for (int i = 0; i < Toggles.Count; i++)
                {
                    Toggles[i].isOn = false;
                }
               
                SDKTool._instan.TrackStatistics("event_9");
                Init();
                gameMode = GameMode.WarMode;
                RoadControl._instance.DesObjAll();
                ShowDlg(DlgId.readyDlg);
                ShowAIPlayer();
                break;
            // Sets up a checkpoint run: the road is cleared and rebuilt, the racers are reset, a
            // trial skin may be chosen, and the run timer is zeroed.
            case "StartPointBtn":
                for (int i = 0; i < Toggles.Count; i++)
                {
                    Toggles[i].isOn = false;
                }
                SDKTool._instan.TrackStatistics("event_8");
                gameMode = GameMode.Checkpoint;
                RoadControl._instance.DesObjAll();
                Init();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                isAll = true;
                UserData._instance.isTrySkin = false;
                noHaveID = new List<int>();
                // Skins 0 to 10 whose "Player" + index flag is false are counted as locked; isAll
                // stays true only if all 11 are owned.
                for (int j = 0; j < 11; j++)
                {
                    if (!GameData._instance.GetBool("Player" + j))
                    {
                        isAll = false;
                        noHaveID.Add(j);
                    }
                }
                foreach (int item in noHaveID)
                {
                    Debug.LogError(item + "----");
                }
                Debug.LogError(isAll);
                if (!isAll)
                {
                    // Random.Range(0, 10) returns 0 to 9, so values 0, 1 and 2 give a 3-in-10
                    // chance of offering a random locked skin as a trial.
                    if (UnityEngine.Random.Range(0, 10) < 3)
                    {
                        UserData._instance.isTrySkin = true;
                        int index = UnityEngine.Random.Range(0, noHaveID.Count);
                        UserData._instance.tryId = noHaveID[index];
                        Debug.LogError(index + "--------------试用皮肤");
                    }
                    else
                    {
                        UserData._instance.isTrySkin = false;
                    }
                }
                // The checkpoint dialog is shown before its timer fields are reset, and the clock
                // text starts at "00:00".
                ShowDlg(DlgId.checkpointRunDlg);
                CheckpointRunDlg._instance.timer = 0f;
                CheckpointRunDlg._instance.wholeSeconds = 0;
                CheckpointRunDlg._instance.elapsedSeconds = 0f;
                CheckpointRunDlg._instance.gameTime.text = "00:00";
                HideAIPlayer();
                break;
            // Same setup as StartPointBtn, but it hides the teaching UI and skips the trial-skin
            // roll and the event tracking.
            case "StartTeachBtn":
                MainDlg._instance.TeachUI.SetActive(false);
                gameMode = GameMode.Checkpoint;
                RoadControl._instance.DesObjAll();
                Init();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                ShowDlg(DlgId.checkpointRunDlg);
                CheckpointRunDlg._instance.timer = 0f;
                CheckpointRunDlg._instance.wholeSeconds = 0;
                CheckpointRunDlg._instance.elapsedSeconds = 0f;
                CheckpointRunDlg._instance.gameTime.text = "00:00";
                HideAIPlayer();
                break;
            case "StartWarBtn":
                for (int i = 0; i < Toggles.Count; i++)
                {
                    Toggles[i].isOn = false;
                }
                    // After a main-bar toggle has set clickTimes to 0, the first press here only
                    // shows the main dialog (count 1); the second press starts the match.
                    clickTimes++;
                    if (clickTimes < 2)
                    {
                        ShowDlg(DlgId.mainDlg);
                        return;
                    }
                SDKTool._instan.TrackStatistics("event_9");
                Init();
                gameMode = GameMode.WarMode;
                RoadControl._instance.DesObjAll();
                ShowDlg(DlgId.readyDlg);
                ShowAIPlayer();
                break;
            // Returns from the result screen to the main dialog. It marks the AIs, hides them,
            // rebuilds the checkpoint road, resets state, and calls UserData.RandomType.
            case "ResultStartBtn":
                for (int i = 0; i < Toggles.Count; i++)
                {
                    Toggles[i].isOn = false;
                }
                // Back to 1, so the next StartWarBtn press starts a match right away.
                clickTimes = 1;
                for (int j = 0; j < AIPlayers.Count; j++)
                {
                    AIPlayers[j].des = true;
                }
                ShowDlg(DlgId.mainDlg);
                HideAIPlayer();
                RoadControl._instance.DesObjAll();
                RoadControl._instance.CreateStart();
                RoadControl._instance.CreateCheckpoint();
                RoadControl._instance.CreateEnd();
                Init();
                gameMode = GameMode.Checkpoint;
                UserData._instance.RandomType();
                break;
            case "RankingBtn1":
                AudioManager.Instance.PlayAudioEffect("Btn"); ;
                ShowTips(TipsId.NoRankTip);
                break;
            case "NoMatchBtn":
                AudioManager.Instance.PlayAudioEffect("Btn"); ;
                ShowTips(TipsId.NoMatchTip);
                break;
        }
    }

    /// <summary>
    /// Toggle overload: each tab acts only when its toggle turns on. It resets clickTimes to 0,
    /// fires the tab's "Click" trigger, shows its dialog, hides the AI, rebuilds the checkpoint
    /// road and calls Init.
    /// </summary>
    public void onBtnLisenter(Toggle toggle)
    {
        AudioManager.Instance.PlayAudioEffect("Btn"); ;
        switch (toggle.name)
        {
            case "SetBtn":
                if(toggle.isOn)
                {
                    clickTimes = 0;
                    setOnImage.SetTrigger("Click");
                    ShowDlg(DlgId.setDlg);
                    HideAIPlayer();
                    RoadControl._instance.DesObjAll();
                    RoadControl._instance.CreateStart();
                    RoadControl._instance.CreateCheckpoint();
                    RoadControl._instance.CreateEnd();
                    Init();
                }
                
                break;
            case "TypeBtn":
                if (toggle.isOn)
                {
                    clickTimes = 0;
                    typeOnImage.SetTrigger("Click");
                    ShowDlg(DlgId.typeDlg);
                    HideAIPlayer();
                    RoadControl._instance.DesObjAll();
                    RoadControl._instance.CreateStart();
                    RoadControl._instance.CreateCheckpoint();
                    RoadControl._instance.CreateEnd();
                    Init();
                }
                    
                break;
            case "RankingBtn":
                if (toggle.isOn)
                {
                    clickTimes = 0;
                    rankOnImage.SetTrigger("Click");
                    ShowDlg(DlgId.rankingsDlg);
                    HideAIPlayer();
                    RoadControl._instance.DesObjAll();
                    RoadControl._instance.CreateStart();
                    RoadControl._instance.CreateCheckpoint();
                    RoadControl._instance.CreateEnd();
                    Init();
                }
                    
                break;
            case "RewardBtn":
                if (toggle.isOn)
                {
                    clickTimes = 0;
                    rewardOnImage.SetTrigger("Click");
                    ShowDlg(DlgId.rewardDlg);
                    HideAIPlayer();
                    RoadControl._instance.DesObjAll();
                    RoadControl._instance.CreateStart();
                    RoadControl._instance.CreateCheckpoint();
                    RoadControl._instance.CreateEnd();
                    Init();
                }
                    
                break;
        }
    }

	/// <summary>
	/// Returns the enum value of the first active dialog in list order, or noDlg if none is active.
	/// </summary>
	public DlgId GetDlgId()
	{
		for (int i = 0; i < dlgList.Count; i++)
		{
			if (dlgList[i].activeInHierarchy)
			{
				return (DlgId)i;
			}
		}
		return DlgId.noDlg;
	}

	/// <summary>
	/// Turns on only the dialog at the enum's index and turns off all the others; an index outside
	/// the list hides them all.
	/// </summary>
	public void ShowDlg(DlgId dlgId)
	{
		for (int i = 0; i < dlgList.Count; i++)
		{
			if (i == (int)dlgId)
			{
				dlgList[i].SetActive(true);
			}
			else
			{
				dlgList[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Turns on the dialog without hiding the others, so it can sit on top of the one already
	/// shown.
	/// </summary>
	public void ShowDlgOne(DlgId dlgId)
	{
		for (int i = 0; i < dlgList.Count; i++)
		{
			if (i == (int)dlgId)
			{
				dlgList[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Shows only the tip at the TipsId index and hides every other tip.
	/// </summary>
	public void ShowTips(TipsId tipsId)
	{
		for (int i = 0; i < tipsList.Count; i++)
		{
			if (i == (int)tipsId)
			{
				tipsList[i].SetActive(true);
			}
			else
			{
				tipsList[i].SetActive(false);
			}
		}
	}
}
