/*
 * Each instance is one selectable ball-skin cell. OnEnable loads its RoleInfo from ConfigList by
 * ballID and shows notHave while the GameData bool for this ball is false, and Update mirrors
 * UserData's chooseBallID and currentBallID into the choose and current markers every frame.
 * BtnClick previews the skin: an owned one becomes the chosen and really-used ball, while an
 * unowned one opens the coin unlock button and, when info.Skin is 1, the fragment unlock button.
 * PayForCoin, PayForSkin and GetSkin grant ownership, make this ball current, chosen and really
 * used, persist the three IDs through GameData and call RoleConfig.SaveData. They act only while
 * UserData.currentBallID still equals ballID, so BtnClick on this cell must come first.
 */
using UnityEngine;
using UnityEngine.UI;

public class TypeBallBtn : MonoBehaviour
{
    [Header("球的ID")]
    public int ballID;
    [Header("球的信息")]
    public RoleInfo info;
    /// <summary>
    /// GameData key for this ball's ownership flag, built in OnEnable and read by every method
    /// below; ballID 3 gives "Player3".
    /// </summary>
    private string _name;
    [Header("当前选择小球的皮肤ID")]
    public int chooseBallID;
    [Header("当前点击预览的小球的皮肤ID")]
    public int currentBallID;
    [Header("展示的球")]
    public GameObject showBall;
    [Header("是否拥有显示")]
    public GameObject notHave;
    [Header("选择显示")]
    public GameObject choose;
    [Header("预览显示")]
    public GameObject current;
    [Header("选中未拥有的球球时显示的购买按钮")]
    public Button payJiesuoBtn;
    [Header("金币解锁按钮蒙板")]
    public GameObject coinMengban;
    [Header("购买选中球球的价格显示")]
    public Text payPriceText;
    [Header("碎片解锁皮肤按钮")]
    public Button SkinPayBtn;
    [Header("碎片解锁按钮蒙版")]
    public GameObject skinMengban;

    void OnEnable()
    {
        _name = "Player" + ballID;
        // ballID is used directly as an index into _RoleInfo, so it must be a valid position in
        // that list.
        info = ConfigList._instance.RoleConfig._RoleInfo[ballID];
        // Both unlock paths start locked; the coin button is blocked by disabling the Button
        // component, the fragment button by clearing interactable, and each also shows its own
        // cover object.
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        SkinPayBtn.interactable = false;
        skinMengban.SetActive(true);
        // A missing key defaults to false, so a ball never written to GameData counts as not
        // owned.
        if (GameData._instance.GetBool(_name, false))
        {
            notHave.SetActive(false);
        }
        else
        {
            notHave.SetActive(true);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Repeats the locked state from OnEnable and hides both markers until the first Update
        // sets them.
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        SkinPayBtn.interactable = false;
        skinMengban.SetActive(true);
        choose.SetActive(false);
        current.SetActive(false);
        // Only a first snapshot; Update reloads both IDs every frame.
        chooseBallID = UserData._instance.chooseBallID;
        currentBallID = UserData._instance.currentBallID;
        // Renderer.material gives this renderer its own material instance, so each cell can show
        // its ballID texture without changing the others.
        showBall.GetComponent<Renderer>().material.mainTexture = UserData._instance.ballTexture[ballID];
    }

    // Update is called once per frame
    void Update()
    {
        // Polling keeps the markers correct when another cell changes the shared IDs, since
        // nothing notifies this cell directly.
        currentBallID = UserData._instance.currentBallID;
        chooseBallID = UserData._instance.chooseBallID;
        if (chooseBallID == ballID)
        {
            choose.SetActive(true);
        }
        else
        {
            choose.SetActive(false);
        }
        if (currentBallID == ballID)
        {
            current.SetActive(true);
        }
        else
        {
            current.SetActive(false);
        }
    }

    public void BtnClick()
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        TypeDlg._instance.randomBall.SetActive(false);
        // Setting currentBallID here is what lets the purchase methods below pass their
        // currentBallID == ballID check.
        UserData._instance.currentBallID = ballID;
        TypeDlg._instance.PlayAnim(true);

        if (GameData._instance.GetBool(_name, false))
        {
            // Picking an owned ball turns random selection off and makes this ball both the chosen
            // and the really-used one.
            UserData._instance.isRandom = false;
            notHave.SetActive(false);
            UserData._instance.chooseBallID = ballID;
            UserData._instance.reallyBallID = ballID;
            payJiesuoBtn.enabled = false;
            coinMengban.SetActive(true);
            skinMengban.SetActive(true);//关闭解锁皮肤按钮，设置为蒙版状态
            SkinPayBtn.interactable = false;
        }
        else
        {
            notHave.SetActive(true);

            // The price comes from this cell's RoleInfo, so it changes to match whichever ball was
            // clicked last.
            payPriceText.text = info.Price.ToString();
            payJiesuoBtn.enabled = true;
            coinMengban.SetActive(false);
            SkinPayBtn.interactable = false;
            skinMengban.SetActive(true);

            //右下方金币解锁按钮切换
            payJiesuoBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            // The old listeners are cleared first so that repeated clicks leave exactly one
            // PayForCoin bound.
            payJiesuoBtn.GetComponent<Button>().onClick.AddListener(PayForCoin);

            // The fragment unlock is offered only when info.Skin is 1; any other value leaves that
            // button locked and covered.
            if (info.Skin == 1)
            {
                //显示碎片解锁按钮
                SkinPayBtn.interactable = true;
                skinMengban.SetActive(false);
                //移除绑定
                SkinPayBtn.GetComponent<Button>().onClick.RemoveAllListeners();
                //绑定解锁
                SkinPayBtn.GetComponent<Button>().onClick.AddListener(PayForSkin);
            }
        }

        // The played ball uses reallyBallID, which an unowned click leaves unchanged, so
        // previewing a locked skin keeps the previous texture in play.
        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
        GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
        GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
        GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);

        // The explosion particle color follows chooseBallID, which is also unchanged by an unowned
        // click.
        Player._instance.player.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[UserData._instance.chooseBallID];
        ConfigList._instance.RoleConfig.SaveData();
    }

    /// <summary>
    /// 碎片10个解锁皮肤
    /// </summary>
    public void PayForSkin()
    {
        // Both buttons are locked before any check; only the shortage branch below opens them
        // again.
        SkinPayBtn.interactable = false;
        skinMengban.SetActive(true);

        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        AudioManager.Instance.PlayAudioEffect("Btn");
        // A click that comes after another ball was previewed does nothing, and both buttons stay
        // locked.
        if (UserData._instance.currentBallID != ballID)
        {
            return;
        }
        // Unlocking costs 10 fragments; with SkinNum at 7 the shortage tip opens, and its three
        // buttons are rebound to GetSuipian, GetSkin and CloseTip for this cell.
        if (UserData._instance.SkinNum < 10)  // 碎片不足，提示观看视频或者10碎片解锁
        {
            Debug.LogError("碎片不足...");
            SkinPayBtn.interactable = true;
            skinMengban.SetActive(false);
            payJiesuoBtn.enabled = true;
            coinMengban.SetActive(false);
            TypeDlg._instance.NoSkinTip.SetActive(true);
            TypeDlg._instance.GetSuipianBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            TypeDlg._instance.GetSuipianBtn.GetComponent<Button>().onClick.AddListener(GetSuipian);//去碎片预览界面
            TypeDlg._instance.GetSkinBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            TypeDlg._instance.GetSkinBtn.GetComponent<Button>().onClick.AddListener(GetSkin);
            TypeDlg._instance.CloseTipBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            TypeDlg._instance.CloseTipBtn.GetComponent<Button>().onClick.AddListener(CloseTip);

            return;
        }

        // SkinNum 12 becomes 2, and the new count is saved under "Skin" before ownership is
        // written.
        UserData._instance.SkinNum -= 10;
        GameData._instance.SetInt("Skin", UserData._instance.SkinNum);
        GameData._instance.SetBool(_name, true);
        Debug.LogError(GameData._instance.GetBool(_name, false));
        // Whatever the flag reads back, the SetActive(false) after this branch leaves notHave
        // hidden.
        if (GameData._instance.GetBool(_name, false))
        {
            notHave.SetActive(false);
        }
        else
        {
            notHave.SetActive(true);
        }
        notHave.SetActive(false);
        // A purchased ball becomes current, chosen and really used in one step, and all three are
        // persisted below.
        UserData._instance.currentBallID = ballID;
        UserData._instance.chooseBallID = ballID;
        UserData._instance.reallyBallID = ballID;

        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
        GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
        GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
        GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);
        ConfigList._instance.RoleConfig.SaveData();

        // The ball is now owned, so both unlock buttons go back to the locked state.
        SkinPayBtn.interactable = false;
        skinMengban.SetActive(true);

        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

    }
    /// <summary>
    /// 金币解锁皮肤
    /// </summary>
    public void PayForCoin()
    {
        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        SkinPayBtn.interactable = false;
        skinMengban.SetActive(true);

        AudioManager.Instance.PlayAudioEffect("Btn");
        if (UserData._instance.currentBallID != ballID)
        {
            return;
        }
        // When coins fall short, the coin tip is shown and both unlock buttons are opened again,
        // whatever the value of info.Skin.
        if (UserData._instance.CoinNum < info.Price)
        {
            UIControl._instance.ShowTips(TipsId.CoinTip);
            payJiesuoBtn.enabled = true;
            coinMengban.SetActive(false);

            SkinPayBtn.interactable = true;
            skinMengban.SetActive(false);
            return;
        }

        // With CoinNum 500 and Price 300, 200 is left and saved under "Coin".
        UserData._instance.CoinNum -= info.Price;
        GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
        GameData._instance.SetBool(_name, true);
        Debug.LogError(GameData._instance.GetBool(_name, false));
        if (GameData._instance.GetBool(_name, false))
        {
            notHave.SetActive(false);
        }
        else
        {
            notHave.SetActive(true);
        }
        notHave.SetActive(false);
        UserData._instance.currentBallID = ballID;
        UserData._instance.chooseBallID = ballID;
        UserData._instance.reallyBallID = ballID;

        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
        GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
        GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
        GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);
        ConfigList._instance.RoleConfig.SaveData();

        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        SkinPayBtn.interactable = false;
        skinMengban.SetActive(true);

        //SDK上报
        SDKTool._instan.TrackStatistics("event_6");
    }


    /// <summary>
    /// 视频获取碎片预览
    /// </summary>
    public void GetSuipian()
    {
        // Everything in the lambda runs only when ShowAd calls the callback it was given.
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
        {
            Debug.LogError("111111111111");
            TypeDlg._instance.NoSkinTip.SetActive(false);
            //预览碎片弹框
            UIControl._instance.ShowTips(TipsId.OpenBoxTip);
            // Sets the fragment box to award 5 and shows only the skin icon, with the matching
            // reward text.
            OpenBoxTip._instance.addNum = 5;//随机就设置5个碎片，所以这边写
            OpenBoxTip._instance.RewardT.text = "皮肤碎片5";

            OpenBoxTip._instance.Skin.SetActive(true);
            OpenBoxTip._instance.Ball.SetActive(false);
            OpenBoxTip._instance.Coin.SetActive(false);
        });
    }

    public void GetSkin()
    {
        // Reached from the shortage tip; it closes the tip and grants ownership without deducting
        // any fragments.
        TypeDlg._instance.NoSkinTip.SetActive(false);

        SkinPayBtn.interactable = false;
        skinMengban.SetActive(true);

        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        AudioManager.Instance.PlayAudioEffect("Btn");
        // Uses the same currentBallID guard as the purchase methods.
        if (UserData._instance.currentBallID != ballID)
        {
            return;
        }

        GameData._instance.SetBool(_name, true);
        Debug.LogError(GameData._instance.GetBool(_name, false));
        if (GameData._instance.GetBool(_name, false))
        {
            notHave.SetActive(false);
        }
        else
        {
            notHave.SetActive(true);
        }
        notHave.SetActive(false);
        UserData._instance.currentBallID = ballID;
        UserData._instance.chooseBallID = ballID;
        UserData._instance.reallyBallID = ballID;

        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
        GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
        GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
        GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);
        ConfigList._instance.RoleConfig.SaveData();

        SkinPayBtn.interactable = false;
        skinMengban.SetActive(true);

        payJiesuoBtn.enabled = false;
        coinMengban.SetActive(true);

        // Closes the tip, which has already been hidden at the start of this method.
        CloseTip();
    }

    public void CloseTip()
    {
        TypeDlg._instance.NoSkinTip.SetActive(false);
    }
}
