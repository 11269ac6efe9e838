/*
 * Runs the box-opening reward popup. Enabling it hides every reward object and the triple-reward
 * button, plays the opening clip and sound, and uses UserData's AnimListener coroutine to reveal
 * the reward area and flash animation once the clip ends. The reward amount (addNum), the active
 * reward object and the isThree and isChangeDlg flags are public state that the buttons read. The
 * close button pays out addNum by reward kind and, when leaving the result dialog with isChangeDlg
 * set, resets the game back to the main dialog.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class OpenBoxTip : MonoBehaviour
{
   /// <summary>
   /// Assigned in Awake, so the last instance to wake is the one reached through the static field.
   /// </summary>
   public static OpenBoxTip _instance;
    public Button  WatchForBtn;
    public bool isThree;
    public int addNum;
    public bool isChangeDlg;
    public Text RewardT;
    public Animation openAnima;
    public Animation shakeAnima;
    public GameObject toShow;
    public GameObject Skin;
    public GameObject Coin;
    public GameObject Ball;
    private void Awake()
    {
        _instance = this;
    }
   
 private void OnEnable()
    {
        // This is reset on every enable but only read inside the AnimListener callback, so it must
        // become true between enabling and the end of the opening clip for the triple-reward
        // button to appear.
        isThree = false;
        WatchForBtn.gameObject.SetActive(false); ;
        shakeAnima.gameObject.SetActive(false);
        Skin.SetActive(false);
        Coin.SetActive(false);
        Ball.SetActive(false);
        toShow.SetActive(false);
        openAnima.Play("lihe_kai");
        AudioManager.Instance.PlayAudioEffect("OpenBox");
        StartCoroutine(UserData._instance.AnimListener(openAnima, "lihe_kai", () =>
        {
            toShow.SetActive(true);
            shakeAnima.gameObject.SetActive(true);
            shakeAnima.Play("lihe_shanguang");
            if (isThree)
            {
                WatchForBtn.gameObject.SetActive(true);
            }
        }));
    }
    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// Clears isChangeDlg so a later close does not reset the game unless the flag is set again.
    /// </summary>
    private void OnDisable()
    {
        isChangeDlg = false;
        Skin.SetActive(false);
        Coin.SetActive(false);
        Ball.SetActive(false);
        // Stops a pending AnimListener so its callback cannot reveal objects after the popup is
        // hidden.
        StopAllCoroutines();
    }
    public void onBtnLisenter(Button button)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        switch (button.name)
        {
            case "WatchForBtn":
                AudioManager.Instance.PlayAudioEffect("Btn");
                //看广告领取3倍奖励
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
                {
                    // Runs only after the video ad callback fires. For example, 50 becomes 150,
                    // and that tripled value is what CloseBtn later pays out. The button is then
                    // hidden, so the amount cannot be tripled twice.
                    addNum = addNum*3;
                    if (Skin.activeInHierarchy)
                    {
                        RewardT.text = "皮肤碎片" + addNum;
                    }
                    if (Coin.activeInHierarchy)
                    {
                        RewardT.text = "金币" + addNum;
                    }
                    WatchForBtn.gameObject.SetActive(false); ;
                    Debug.LogError("111111111");
                });
                break;
            case "CloseBtn":
                // The game is reset only when the result dialog is current and isChangeDlg is set.
                // The reset clears the toggles, sets clickTimes to 1, flags every AI player, shows
                // the main dialog, rebuilds the road in the order start, checkpoint, end, then
                // calls Init and switches to checkpoint mode.
                if (UIControl._instance.GetDlgId() == DlgId.resultDlg && isChangeDlg)
                {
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

                }
                // The payout must come before SetActive(false): once the popup is inactive its
                // children stop being active in the hierarchy, and OnDisable turns them off. Ball
                // has no branch, so nothing is added for it.
                if (Skin.activeInHierarchy)
                {
                    UIControl._instance.AddSkinNum(addNum);
                }
                else if(Coin.activeInHierarchy)
                {
                    UIControl._instance.AddCoinNum(addNum);
                }
                this.gameObject.SetActive(false);
                break;
        }
    }
    void Update()
    {
        // Spins the coin and ball displays at 300 degrees per second around the downward axis.
        Coin.transform.Rotate(Vector3.down * 300 * Time.deltaTime);
        Ball.transform.Rotate(Vector3.down * 300 * Time.deltaTime);
    }
}
