/*
 * Serves as the scene-side entry point for platform SDK features: game code calls this
 * MonoBehaviour through the static _instan, and its string-typed methods forward to the Android
 * controller. The controllers keep pending callbacks and status flags in this component's public
 * fields. Awake must run before any controller call, since it sets the _instan the controllers
 * write to and creates the Android handle. Results come back through the Callback* methods for
 * ads, payment, sharing and invitations, which act only on "true" or "false", run the stored
 * callback on success and clear it either way.
 */
using UnityEngine;
using SDK;
using UnityEngine.UI;

/// <summary>
/// Each Awake overwrites _instan, so with several instances the last one to wake receives every
/// controller write and callback.
/// </summary>
public class SDKTool : MonoBehaviour
{
    /// <summary>
    /// SDK接口
    /// </summary>
    public static SDKTool _instan;

    [Header("版本号")]
    public Text version;
    /// <summary>
    /// These flags hold the last answer from the platform: the Android Is* queries overwrite them
    /// on each call, the iOS Is*(string) setters on each message, and until then they keep their
    /// serialized value.
    /// </summary>
    [Header("是否渠道退出")]
    public bool isExit;
    [Header("是否有视频")]
    public bool isVideo;
    [Header("是否有插屏")]
    public bool isInterstitial;
    [Header("是否有横幅")]
    public bool isBanner;
    [Header("是否有全屏视频")]
    public bool isScreenVide;
    [Header("是否显示FPS")]
    public bool isFPS;
    [Header("是否联网")]
    public bool isNetwork;

    // 广告回调
    public System.Action adCallback;
    // 支付回调
    public System.Action payCallback;
    // 分享回调
    public System.Action shareCallback;
    // 邀请好友回调
    public System.Action invitationFriendCallback;

    [Header("玩家数据")]
    public string playerData = "-1";

    public void Awake()
    {
        // Set before Init so that any controller call made afterwards can write into this
        // component; before this line _instan is null and those writes would throw
        // NullReferenceException.
        _instan = this;
        AndroidSDKControll.Ins.Init();
    }

    public void Start()
    {
        Debug.Log("初始化SDK....");
    }

    /// <summary>
    /// 广告播放
    /// </summary>
    /// <param name="type">广告类型</param>
    public void ShowAd(string type, string adid, string sceneType, System.Action ac = null)
    {
        Debug.Log("ShowAd----> type :" + type + "  adid :" + adid + "  sceneType :" + sceneType);
        // Each string overload here logs and forwards to the Android controller method with the
        // same arguments; that method logs again and does the work.
        AndroidSDKControll.Ins.ShowAd(type, adid, sceneType, ac);
    }
    /// <summary>
    /// 广告播放
    /// </summary>
    public void ShowAd(string type, string adid, System.Action ac = null)
    {
        Debug.Log("ShowAd----> type :" + type + "  adid :" + adid);
        AndroidSDKControll.Ins.ShowAd(type, adid, ac);
    }

    /// <summary>
    /// 广告播放
    /// </summary>
    public void ShowAd(string type, System.Action ac = null)
    {
        Debug.Log("ShowAd----> type :" + type);
        AndroidSDKControll.Ins.ShowAd(type, ac);
    }

    /// <summary>
    /// 广告播放
    /// </summary>
    /// <param name="type">广告类型</param>
    public void ShowAd(int type, int adid, int sceneType, System.Action ac = null)
    {
        Debug.Log("ShowAd----> type :" + type + "  adid :" + adid + "  sceneType :" + sceneType);
    }
    /// <summary>
    /// 隐藏广告
    /// </summary>
    /// <param name="type">广告类型</param>
    public void HideAd(string type, string sceneType)
    {
        Debug.Log("HideAd----> type :" + type+ "  sceneType:"+ sceneType);
        AndroidSDKControll.Ins.HideAd(type, sceneType);
    }
    /// <summary>
    /// 隐藏广告
    /// </summary>
    /// <param name="type">广告类型</param>
    public void HideAd(string type)
    {
        Debug.Log("HideAd----> type :" + type);
        AndroidSDKControll.Ins.HideAd(type);
    }
    /// <summary>
    /// 隐藏广告
    /// </summary>
    /// <param name="type">广告类型</param>
    public void HideAd(int type, int sceneType)
    {
        Debug.Log("HideAd----> type :" + type + "  sceneType:" + sceneType);
    }
    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="type">渠道</param>
    /// <param name="id">物品id</param>
    public void Pay(string type, int id, System.Action ac = null)
    {
        Debug.Log("Pay----> type :" + type + "  id:" + id);
        // The payment result comes back through CallbackPay.
        AndroidSDKControll.Ins.Pay(type, id, ac);
    }
    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="type">渠道</param>
    /// <param name="id">物品id</param>
    public void Pay(int type, int id, System.Action ac = null)
    {
        Debug.Log("Pay----> type :" + type + "  id:" + id);
    }
    /// <summary>
    /// 登陆
    /// </summary>
    /// <param name="type">渠道</param>
    public void Login(string type)
    {
        Debug.Log("Login----> type :" + type);
        // Login results come back through CallbackIsLogin and CallbackLoginData, neither of which
        // is tied to this call.
        AndroidSDKControll.Ins.Login(type);
    }
    /// <summary>
    /// 登陆
    /// </summary>
    /// <param name="type">渠道</param>
    public void Login(int type)
    {
        Debug.Log("Login----> type :" + type);
    }
    /// <summary>
    /// 退出登录
    /// </summary>
    public void LoginOut(string type)
    {
        Debug.Log("LoginOut----> type :" + type);
        AndroidSDKControll.Ins.LoginOut(type);
    }
    /// <summary>
    /// 退出登录
    /// </summary>
    public void LoginOut(int type)
    {
        Debug.Log("LoginOut----> type :" + type);
    }
    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="type">分享的渠道</param>
    public void Share(string type, System.Action ac = null)
    {
        Debug.Log("Share----> type :" + type);
        AndroidSDKControll.Ins.Share(type, ac);
    }
    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="type">分享的渠道</param>
    public void Share(int type, System.Action ac = null)
    {
        Debug.Log("Share----> type :" + type);
    }
    /// <summary>
    /// 邀请好友
    /// </summary>
    /// <param name="type">邀请的渠道</param>
    public void InvitationFriend(string type, System.Action ac)
    {
        Debug.Log("InvitationFriend----> type :" + type);
        AndroidSDKControll.Ins.InvitationFriend(type, ac);
    }
    /// <summary>
    /// 邀请好友
    /// </summary>
    /// <param name="type">邀请的渠道</param>
    public void InvitationFriend(int type, System.Action ac = null)
    {
        Debug.Log("InvitationFriend----> type :" + type);
    }
    /// <summary>
    /// 友盟统计
    /// </summary>
    /// <param name="id">统计的id</param>
    public void UMStatistics(int id,string scene)
    {
        Debug.Log("UMStatistics----> id :" + id+"  scene:"+scene);
        AndroidSDKControll.Ins.UMStatistics(id, scene);
    }
    /// <summary>
    /// 友盟统计
    /// </summary>
    /// <param name="id">统计的id</param>
    public void UMStatistics(int id)
    {
        Debug.Log("UMStatistics----> id :" + id);
    }


    /// <summary>
    /// firebase统计
    /// </summary>
    public void FirebaseStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
    {
        Debug.Log("FirebaseStatistics----> id :" + id);
        AndroidSDKControll.Ins.FirebaseStatistics(id, selectLevel, fireLevel, speedLevel,  coinNumber);
    }

    /// <summary>
    /// facebook统计
    /// </summary>
    public void FBStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
    {
        Debug.Log("FBStatistics----> id :" + id);
        AndroidSDKControll.Ins.FBStatistics(id, selectLevel, fireLevel, speedLevel, coinNumber);
    }

    /// <summary>
    /// 跟踪统计
    /// </summary>
    public void TrackStatistics(string str)
    {
        Debug.Log("TrackStatistics----> str :" + str);
        AndroidSDKControll.Ins.TrackStatistics(str);
    }

    /// <summary>
    /// Adjust统计
    /// </summary>
    public void AdjustStatistics(int id)
    {
        Debug.Log("AdjustStatistics----> id :" + id);
        AndroidSDKControll.Ins.AdjustStatistics(id);
    }

    public void ExitAndroid()
    {
        // When the UI controller reports either of the two run dialogs as the current one, nothing
        // happens; otherwise the exit tip is shown.
        if (UIControl._instance.GetDlgId() == DlgId.checkpointRunDlg || UIControl._instance.GetDlgId() == DlgId.runDlg) { return; }
        UIControl._instance.ShowTips(TipsId.ExitTip);
    }

    public void Exit()
    {
        Debug.Log("Exit---->");
        AndroidSDKControll.Ins.Exit();
    }
    public bool IsExit()
    {
        Debug.Log("Exit---->");
        // The controller call stores its answer in isExit, which is then returned; without an
        // Android handle the controller leaves isExit as it was, so the stored value comes back.
        AndroidSDKControll.Ins.IsExit();
        return isExit;
    }
    public bool IsVideo()
    {
        Debug.Log("IsVideo---->");
        // Same pattern: the controller refreshes isVideo and this returns the field.
        AndroidSDKControll.Ins.IsVideo();
        return isVideo;
    }

    public void IsVideo(string str)
    {
        Debug.Log("IsVideo----> str:" + str);
    }
    public bool IsInterstitial()
    {
        Debug.Log("IsInterstitial---->");
        // Same pattern for isInterstitial.
        AndroidSDKControll.Ins.IsInterstitial();
        return isInterstitial;
    }
    public void IsInterstitial(string str)
    {
        Debug.Log("IsInterstitial----> str :" + str);
    }
    public bool IsBanner()
    {
        Debug.Log("IsBanner---->");
        // Same pattern for isBanner.
        AndroidSDKControll.Ins.IsBanner();
        return isBanner;
    }
    public void IsBanner(string str)
    {
        Debug.Log("IsBanner---->" + str);
    }
    public bool IsScreenVide()
    {
        Debug.Log("IsScreenVide---->");
        // Same pattern for isScreenVide.
        AndroidSDKControll.Ins.IsScreenVide();
        return isScreenVide;
    }
    public void IsScreenVide(string str)
    {
        Debug.Log("IsScreenVide----> str:" + str);
    }
    public bool IsFPS()
    {
        Debug.Log("IsFPS---->");
        // Same pattern for isFPS.
        AndroidSDKControll.Ins.IsFPS();
        return isFPS;
    }
    public void IsFPS(string str)
    {
        Debug.Log("IsFPS----> str:" + str);
    }

    public bool IsNetwork()
    {
        Debug.Log("IsNetwork---->");
        // Same pattern for isNetwork.
        AndroidSDKControll.Ins.IsNetwork();
        return isNetwork;
    }

    public void IsNetwork(string str)
    {
        Debug.Log("IsNetwork----> str：" + str);
    }

    /// <summary>
    /// 跳转商店
    /// </summary>
    public void JumpShop(string type)
    {
        Debug.Log("JumpShop----> type："+ type);
        AndroidSDKControll.Ins.JumpShop(type);
    }
    /// <summary>
    /// 跳转商店
    /// </summary>
    public void JumpShop(int type)
    {
        Debug.Log("JumpShop----> type："+ type);
    }

    /// <summary>
    /// 跳转下载
    /// </summary>
    public void JumpApk()
    {
        Debug.Log("JumpApk---->");
        AndroidSDKControll.Ins.JumpApk();
    }

    /// <summary>
    /// 震动
    /// </summary>
    public void Vibrations(int time=100, bool isVibrations=true)
    {
        Debug.Log("Vibrations---->");
        // With no arguments this sends time 100 and flag true.
        AndroidSDKControll.Ins.Vibrations(time,isVibrations);
    }

    /// <summary>
    /// 获取app的版本
    /// </summary>
    public void GetAppVersion()
    {
        Debug.Log("GetAppVersion---->");
        // The result lands in the version Text; nothing is returned.
        AndroidSDKControll.Ins.GetAppVersion();
    }
    /// <summary>
    /// On "true" runs the stored ad callback once and clears it; on "false" clears it without
    /// running it; any other string leaves it stored. For example, ShowAd("x", ac) followed by
    /// CallbackAd("true") runs ac, and a second "true" then runs nothing.
    /// </summary>
    public void CallbackAd(string str)
    {
        if (str == "true")
        {
            if (adCallback != null) adCallback();
            adCallback = null;
            Debug.Log("广告播放成功---->");
        }
        if (str == "false")
        {
            adCallback = null;
            Debug.Log("广告播放失败---->");
        }
    }
    /// <summary>
    /// On "true" runs payCallback and then clears it; on "false" clears it without running it.
    /// </summary>
    public void CallbackPay(string str)
    {
        if (str == "true")
        {
            payCallback();
            payCallback = null;
            Debug.Log("玩家支付成功---->");
        }
        if (str == "false")
        {
            payCallback = null;
            Debug.Log("玩家支付失败---->");
        }
    }
    public void CallbackLoginData(string data)
    {
        // Replaces the stored data with the incoming string as is, with no check of its content.
        playerData = data;
    }
    /// <summary>
    /// Same run-once-then-clear rule as CallbackAd, applied to shareCallback.
    /// </summary>
    public void CallbackShare(string str)
    {
        if (str == "true")
        {
            if (shareCallback != null) shareCallback();
            shareCallback = null;
            Debug.Log("玩家分享成功---->");
        }
        if (str == "false")
        {
            shareCallback = null;
            Debug.Log("玩家分享失败---->");
        }
    }

    /// <summary>
    /// Only logs; no login state is stored and no callback is run.
    /// </summary>
    public void CallbackIsLogin(string str)
    {
        if (str == "true")
        {
            Debug.Log("玩家登陆成功---->");
        }
        if (str == "false")
        {
            Debug.Log("玩家登陆失败---->");
        }
    }
    /// <summary>
    /// Same run-once-then-clear rule as CallbackAd, applied to invitationFriendCallback.
    /// </summary>
    public void CallbackInvitationFriend(string str)
    {
        if (str == "true")
        {
            if (invitationFriendCallback != null) invitationFriendCallback();
            invitationFriendCallback = null;
            Debug.Log("玩家邀请成功---->");
        }
        if (str == "false")
        {
            invitationFriendCallback = null;
            Debug.Log("玩家邀请失败---->");
        }
    }
}
