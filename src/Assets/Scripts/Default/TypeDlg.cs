/*
 * A skin and item shop dialog. When enabled, it builds one button per configured skin under page
 * containers (the first time only), resets the item panel and shows the selected ball spinning on
 * a display model. Update spins that model and shows a bonus description for ball IDs 3 to 10.
 * Coin purchases cost 100 each and ad rewards add one; both write the new count to UserData,
 * persist it through GameData and refresh the label. On disable, the light angle is changed and
 * the in-game ball texture is set back to reallyBallID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TypeDlg : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake, so it refers to whichever instance ran Awake last.
    /// </summary>
    public static TypeDlg _instance;
    [Header("金币解锁皮肤按钮")]
    public Button PayJiesuoBtn;
    [Header("碎片解锁皮肤按钮")]
    public Button PaySkinBtn;
    [Header("金币购买飞碟道具按钮")]
    public Button PayFeidieBtn;
    [Header("金币购买护罩道具按钮")]
    public Button PayHuzhaoBtn;
    [Header("看视频获得飞碟")]
    public Button WatchFeidieBtn;
    [Header("看视频获得护罩")]
    public Button WatchHuzhaoBtn;
    [Header("玩家拥有的飞碟数量")]
    public Text myFeidieNumT;
    [Header("玩家拥有的护罩数量")]
    public Text myHuzhaoNumT;
    [Header("玩家选择飞碟道具")]
    public GameObject chooseFeidie;
    [Header("玩家选择护罩道具")]
    public GameObject chooseHuzhao;
    [Header("皮肤界面灯光角度修改")]
    public Transform LightingTransf;
    [Header("生成的预制")]
    public GameObject BallTtem;
    [Header("生成的预制挂在的父类")]
    public List<Transform> LeveList;
    [Header("展示播放动画的球")]
    public Animation ShowPlayer;
    [Header("展示的球是否旋转")]
    public bool isRotate;
    [Header("当前的页数")]
    public int pageIndex;
    [Header("随机球的显示")]
    public GameObject randomBall;
    [Header("场景中玩家球")]
    public GameObject PlayerBall;
    [Header("皮肤属性显示说明")]
    public GameObject Patch;
    public Text patchT;
    [Header("看视频获取碎片按钮")]
    public Button GetSkinBtn1;
    [Header("碎片不够时提示UI")]
    public GameObject NoSkinTip;
    [Header("看视频得皮肤碎片按钮")]
    public Button GetSuipianBtn;
    [Header("看视频解锁皮肤按钮")]
    public Button GetSkinBtn;
    [Header("关闭提示按钮")]
    public Button CloseTipBtn;
    void Awake()
    {
        _instance = this;
    }
    private void OnEnable()
    {
        NoSkinTip.SetActive(false);
        GetSkinBtn1.gameObject.SetActive(false);
        Patch.SetActive(false);
        // If the first page already holds two or more children, the items are not built again, so
        // re-opening the dialog does not duplicate them.
        if (LeveList[0].transform.childCount < 2)
        {
            CreateItem();
        }
        UIControl._instance.rankBtn.enabled = false;
        isRotate = true;
        LightingTransf.rotation = Quaternion.Euler(new Vector3(50, -30, 0));
        // currentBallID is the ball being previewed. It is reset to the chosen ball so the preview
        // and the bonus text in Update start from the current selection.
        UserData._instance.currentBallID = UserData._instance.chooseBallID;
        // isRotate was set just above, so the model spins while the entry animation plays.
        PlayAnim();
        myFeidieNumT.text = UserData._instance.FeidieNum.ToString();
        myHuzhaoNumT.text = UserData._instance.HuzhaoNum.ToString();
        chooseFeidie.SetActive(false);
        chooseHuzhao.SetActive(false);
        PayFeidieBtn.gameObject.SetActive(false);
        PayHuzhaoBtn.gameObject.SetActive(false);
        WatchFeidieBtn.gameObject.SetActive(false);
        WatchHuzhaoBtn.gameObject.SetActive(false);
    }


    private void OnDisable()
    {
        LightingTransf.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        // The dialog's previews do not carry over to the in-game ball, because its material is
        // given the reallyBallID texture again.
        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
    } 
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isRotate == true)
        {
            // The model turns 3 degrees per frame around negative Y, so the speed depends on frame
            // rate: 60 fps gives 180 degrees per second.
            ShowPlayer.transform.Rotate((new Vector3(0, -1, 0) * 3));
        }
        // IDs 0 to 2 have no bonus. IDs 3 to 6 and 7 to 10 use the same four texts. An ID above 10
        // matches no case, so the panel shows whatever text was last set.
        if (UserData._instance.currentBallID < 3)
        {
            Patch.SetActive(false);
        }
        else
        {
            switch (UserData._instance.currentBallID)
            {
                case 3:
                    patchT.text = "附加属性：开始游戏自带一个护盾";
                    break;
                case 4:
                    patchT.text = "附加属性：电池充能速度加快1/5";
                    break;
                case 5:
                    patchT.text = "附加属性：按住加速速度变为2.5倍";
                    break;
                case 6:
                    patchT.text = "附加属性：金币获取速度提升100%";
                    break;
                case 7:
                    patchT.text = "附加属性：开始游戏自带一个护盾";
                    break;
                case 8:
                    patchT.text = "附加属性：电池充能速度加快1/5";
                    break;
                case 9:
                    patchT.text = "附加属性：按住加速速度变为2.5倍";
                    break;
                case 10:
                    patchT.text = "附加属性：金币获取速度提升100%";
                    break;
            }
            Patch.SetActive(true);
        }
    }

    //皮肤数量（具体信息在RoleConfig文件）
    void CreateItem()
    {
        RoleConfig roleConfig = ConfigList._instance.RoleConfig;
        // Skins are split across pages by index. Indices 0 to 10 go to page 0 (11 items), then 12
        // per page: 11 to 22, 23 to 34 and 35 to 46. For example, i=23 goes to LeveList[2]. Index
        // 47 and above gets no parent.
        for (int i = 0; i < roleConfig._RoleInfo.Count; i++)
        {
            GameObject go = Instantiate(BallTtem);
            //将皮肤ID赋值到预制体身上保存起来
            go.GetComponent<TypeBallBtn>().ballID = i;
            go.SetActive(true);
            //输出位置得名字
            go.name = roleConfig.GetInfo(i).Name;
            //设置预制体得父类
            if (i < 11)
            {
                go.transform.parent = LeveList[0];
            }
            else if (i >= 11 && i < 23)
            {
                go.transform.parent = LeveList[1];
            }
            else if (i >= 23 && i < 35)
            {
                go.transform.parent = LeveList[2];
            }
            else if (i >= 35 && i < 47)
            {
                go.transform.parent = LeveList[3];
            }
            //将预制体在UI中缩放
            go.transform.localScale = new Vector3(1, 1, 1);
            //将预制体在UI中做相应得位置变化
            go.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// With animPlay set, it plays the entry clip, and AnimListener's callback turns rotation on
    /// afterwards. Otherwise it snaps the model to local (0, 540, 0), clears its rotation and stops
    /// spinning.
    /// </summary>
    public void PlayAnim(bool animPlay = true)
    {
        ShowPlayer.GetComponent<Renderer>().material.mainTexture = UserData._instance.ballTexture[UserData._instance.currentBallID];
        if (animPlay == true)
        {
            ShowPlayer.Play("ShowPlayerIn");
            StartCoroutine(UserData._instance.AnimListener(ShowPlayer, "ShowPlayerIn", () =>
            {
                isRotate = true;
            }));
        }
        else
        {
            ShowPlayer.transform.localPosition = new Vector3(0, 540, 0);
            ShowPlayer.transform.localRotation = Quaternion.identity;
            isRotate = false;
        }
    }

    /// <summary>
    /// Like PlayAnim, but it takes the ID directly. An id of -1 stops the clip and the spin and
    /// leaves the texture as it is. Unlike PlayAnim, the non-animated path keeps the model's
    /// position and turns rotation on.
    /// </summary>
    public void PlayAnim2(int id, bool animPlay = true)
    {
        if (id == -1)
        {
            ShowPlayer.Stop();
            isRotate = false;
            return;
        }

        ShowPlayer.GetComponent<Renderer>().material.mainTexture = UserData._instance.ballTexture[id];
        if (animPlay == true)
        {
            ShowPlayer.Play("ShowPlayerIn");
            StartCoroutine(UserData._instance.AnimListener(ShowPlayer, "ShowPlayerIn", () =>
            {
                isRotate = true;
            }));
        }
        else
        {
            isRotate = true;
        }
    }

    //看视频任意获得皮肤碎片
    public void WatchedForSkin()
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        // The reward is granted only in the ad callback. It opens OpenBoxTip, sets addNum to 1 and
        // shows only the skin icon, hiding the ball and coin icons.
        SDKTool._instan.ShowAd(AdType.Video.ToString(),"1", () => {
            UIControl._instance.ShowTips(TipsId.OpenBoxTip);
            OpenBoxTip._instance.addNum = 1;
            OpenBoxTip._instance.RewardT.text = "皮肤碎片1";
            OpenBoxTip._instance.Ball.SetActive(false);
            OpenBoxTip._instance.Coin.SetActive(false);
            OpenBoxTip._instance.Skin.SetActive(true);
            Debug.LogError("111111111");
        });
    }

    //点击飞碟按钮
    public void GetFeidie()
    {
        // Selecting Feidie shows its highlight and its coin and ad buttons and hides Huzhao's.
        // GetHuzhao below is the mirror image, so only one item's buttons are visible at a time.
        AudioManager.Instance.PlayAudioEffect("Btn");
        chooseFeidie.SetActive(true);
        chooseHuzhao.SetActive(false);
        PayFeidieBtn.gameObject.SetActive(true);
        PayHuzhaoBtn.gameObject.SetActive(false);
        WatchFeidieBtn.gameObject.SetActive(true);
        WatchHuzhaoBtn.gameObject.SetActive(false);
    }   
    //点击护罩按钮
    public void GetHuzhao()
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        chooseFeidie.SetActive(false);
        chooseHuzhao.SetActive(true);
        PayHuzhaoBtn.gameObject.SetActive(true);
        PayFeidieBtn.gameObject.SetActive(false);
        WatchFeidieBtn.gameObject.SetActive(false);
        WatchHuzhaoBtn.gameObject.SetActive(true);
    }

    //金币购买飞碟道具
    public void PayFeidie()
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        // Price check. With 99 coins the coin tip is shown and nothing changes; with exactly 100
        // coins the purchase goes through and the balance becomes 0.
        if (UserData._instance.CoinNum < 100)
        {
            Debug.Log("金币不足...");
            UIControl._instance.ShowTips(TipsId.CoinTip);
            return;
        }
        // The statistics event is sent only after the coin check passes, before the deduction.
        SDKTool._instan.TrackStatistics("event_7");
        UserData._instance.CoinNum -= 100;
        // The coin balance is saved before the item count, and both are saved before the label is
        // refreshed.
        GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
        UserData._instance.FeidieNum += 1;
        GameData._instance.SetInt("Feidie", UserData._instance.FeidieNum);
        myFeidieNumT.text = UserData._instance.FeidieNum.ToString();
    }
    //看视频获取飞碟道具
    public void WatchForFeidie()
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        // The ad reward adds one Feidie at no coin cost, inside the callback, so nothing is
        // granted unless the callback fires.
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
        {
            Debug.LogError("111111111111");
            UserData._instance.FeidieNum += 1;
            GameData._instance.SetInt("Feidie", UserData._instance.FeidieNum);
            myFeidieNumT.text = UserData._instance.FeidieNum.ToString();
        });
    }

    //金币购买护罩
    public void PayHuzhao()
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        // Same 100-coin check as PayFeidie. It shows the same coin tip and tracks the same event
        // name.
        if (UserData._instance.CoinNum < 100)
        {
            Debug.Log("金币不足...");
            UIControl._instance.ShowTips(TipsId.CoinTip);
            return;
        }
        SDKTool._instan.TrackStatistics("event_7");
        UserData._instance.CoinNum -= 100;
        GameData._instance.SetInt("Coin", UserData._instance.CoinNum);
        UserData._instance.HuzhaoNum += 1;
        GameData._instance.SetInt("Huzhao", UserData._instance.HuzhaoNum);
        myHuzhaoNumT.text = UserData._instance.HuzhaoNum.ToString();
    }

    //看视频购买护罩
    public void WatchForHuzhao()
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        // Same as WatchForFeidie, but the callback adds one Huzhao and saves it under the "Huzhao"
        // key.
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", () =>
        {
            Debug.LogError("111111111111");
            UserData._instance.HuzhaoNum += 1;
            GameData._instance.SetInt("Huzhao", UserData._instance.HuzhaoNum);
            myHuzhaoNumT.text = UserData._instance.HuzhaoNum.ToString();
        });
    }
}
