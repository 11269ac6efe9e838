/*
 * Wraps one Java class on Android, reached through Unity's AndroidJavaClass, and turns each game
 * request (ads, payment, login, sharing, statistics, store links, vibration, status queries) into
 * a static Java method call. Init must run first, because it creates the handle jc; every other
 * method checks jc and, when it is null, logs and returns without calling Java. Methods that take
 * a callback store it in a field of SDKTool._instan so SDKTool's matching result handler can run
 * it later. The status queries also write their answer into SDKTool._instan fields, which then
 * serve as the last known value.
 */
using UnityEngine;

/// <summary>
/// 安卓sdk控制接口
/// </summary>

namespace SDK
{
    /// <summary>
    /// SDKTool reaches this class only through Ins, so all of its calls share the one jc created by
    /// Init.
    /// </summary>
    class AndroidSDKControll
    {
        static AndroidSDKControll ins = null;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read,
        /// so the handle set by Init is seen by all later callers.
        /// </summary>
        public static AndroidSDKControll Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new AndroidSDKControll();
                }
                return ins;
            }
        }
        /// <summary>
        /// Null until Init runs; every method below treats null as "no SDK available", logs and
        /// skips the Java call.
        /// </summary>
        private AndroidJavaClass jc;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            Debug.Log("初始化安卓sdk....");
            // Java static methods are later found on this class by name and by the types of the
            // arguments given to CallStatic, so each argument list below must match a Java method
            // signature.
            jc = new AndroidJavaClass("com.cloud.sdk.controls.SDKController");
        }

        /// <summary>
        /// 广告播放
        /// </summary>
        /// <param name="type">广告类型</param>
        public void ShowAd(string type,string adid,string sceneType, System.Action ac = null)
        {
            Debug.Log("ShowAd----> type :"+ type+ "  adid :" + adid+ "  sceneType :" + sceneType);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // A non-null callback replaces any ad callback still stored in SDKTool; a null one
            // leaves the earlier callback in place, and SDKTool.CallbackAd would then run that
            // earlier one on the next success.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            // Three strings are passed, so Java must provide a showAd taking three String
            // parameters; the two overloads below call showAd with two strings and with one.
            jc.CallStatic("showAd", type,adid,sceneType);
        }


        /// <summary>
        /// Same flow as the version above without a scene type, sharing SDKTool.adCallback with it.
        /// </summary>
        public void ShowAd(string type, string adid, System.Action ac = null)
        {
            Debug.Log("ShowAd----> type :" + type + "  adid :" + adid);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            jc.CallStatic("showAd", type, adid);
        }

        /// <summary>
        /// Same flow with only the ad type; because all three overloads write the same adCallback,
        /// only the most recent non-null callback survives.
        /// </summary>
        public void ShowAd(string type, System.Action ac = null)
        {
            Debug.Log("ShowAd----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            jc.CallStatic("showAd", type);
        }

        /// <summary>
        /// 隐藏广告
        /// </summary>
        public void HideAd(string type, string sceneType)
        {
            // Hiding stores no callback; this overload calls a Java hideAd taking two strings, the
            // one below a hideAd taking one.
            Debug.Log("HideAd----> type :" + type + "  sceneType" + sceneType);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("hideAd", type, sceneType);
        }

        /// <summary>
        /// 隐藏广告
        /// </summary>
        public void HideAd(string type)
        {
            Debug.Log("HideAd----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("hideAd", type);
        }

        /// <summary>
        /// 支付
        /// </summary>
        /// <param name="type">渠道</param>
        /// <param name="id">物品id</param>
        public void Pay(string type, int id, System.Action ac = null)
        {
            Debug.Log("Pay----> type :" + type + "  id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            if(ac!=null)
            {
                Debug.Log("添加回调....");
                // SDKTool.CallbackPay runs this stored callback when "true" arrives and clears it
                // on "false".
                SDKTool._instan.payCallback = ac;
                jc.CallStatic("pay", type, id);
            }      
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="type">渠道</param>
        public void Login(string type)
        {
            Debug.Log("Login----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Login and LoginOut store no callback and return nothing; they only pass the channel
            // string to Java.
            jc.CallStatic("login", type);
        }
        /// <summary>
        /// 登出
        /// </summary>
        public void LoginOut(string type)
        {
            Debug.Log("LoginOut----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("loginOut", type);
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="type">分享的渠道</param>
        public void Share(string type, System.Action ac = null)
        {
            Debug.Log("Share----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // SDKTool.CallbackShare runs this callback once on "true" and clears it on
                // "false".
                SDKTool._instan.shareCallback = ac;
            }
            jc.CallStatic("share", type);
        }

        /// <summary>
        /// 邀请好友
        /// </summary>
        /// <param name="type">邀请的渠道</param>
        public void InvitationFriend(string type, System.Action ac)
        {
            Debug.Log("InvitationFriend----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // ac has no default here, unlike Share, but null is still accepted and keeps any
            // earlier invitation callback stored.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.invitationFriendCallback = ac;
            }
            jc.CallStatic("invitationFriend", type);
        }

        /// <summary>
        /// 友盟统计
        /// </summary>
        public void UMStatistics(int id, string scene)
        {
            Debug.Log("UMStatistics----> id :" + id + "  scene :" + scene);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Passes an int and a string in that order, so the Java method must take an int and a
            // String.
            jc.CallStatic("uMStatistics", id, scene);
        }

        /// <summary>
        /// firebase统计
        /// </summary>
        public void FirebaseStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
        {
            Debug.Log("FirebaseStatistics----> id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Every value after id goes over as a string, so a caller holding numbers must turn
            // them into text first.
            jc.CallStatic("firebaseStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber);
        }

        /// <summary>
        /// facebook统计
        /// </summary>
        public void FBStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
        {
            Debug.Log("fBStatistics----> id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Same argument list as FirebaseStatistics but a separate Java method, so each
            // statistics target needs its own call.
            jc.CallStatic("fBStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber);
        }

        /// <summary>
        /// 跟踪统计
        /// </summary>
        public void TrackStatistics(string str)
        {
            Debug.Log("TrackStatistics----> str :" + str);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The string is passed on unchanged; its format is whatever the Java method reads.
            jc.CallStatic("trackStatistics", str);
        }

        /// <summary>
        /// Adjust统计
        /// </summary>
        public void AdjustStatistics(int id)
        {
            Debug.Log("AdjustStatistics----> id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Only the id is sent, with no scene or level values.
            jc.CallStatic("adjustStatistics", id);
        }

        /// <summary>
        /// 退出
        /// </summary>
        public void Exit()
        {
            Debug.Log("Exit---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("doExit");
        }

        /// <summary>
        /// 是否退出判断
        /// </summary>
        /// <returns></returns>
        public bool IsExit()
        {
            // With no handle, returns the last value stored in SDKTool.isExit; otherwise asks
            // Java, stores the answer there and returns it. For example, if Java returns true the
            // field becomes true and a later call without a handle still returns true.
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isExit;
            }
            SDKTool._instan.isExit = jc.CallStatic<bool>("isExit");
            Debug.Log("IsExit---->"+ SDKTool._instan.isExit);
            return SDKTool._instan.isExit;
        }
        /// <summary>
        /// 是否有横幅
        /// </summary>
        /// <returns></returns>
        public bool IsBanner()
        {
            // Same query-and-cache pattern as IsExit, with SDKTool.isBanner as the cache.
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isBanner;
            }
            SDKTool._instan.isBanner = jc.CallStatic<bool>("isBanner");
            Debug.Log("IsBanner---->" + SDKTool._instan.isBanner);
            return SDKTool._instan.isBanner;
        }
        /// <summary>
        /// 是否有插屏
        /// </summary>
        /// <returns></returns>
        public bool IsInterstitial()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isInterstitial;
            }
            // Caches into SDKTool.isInterstitial in the same way.
            SDKTool._instan.isInterstitial = jc.CallStatic<bool>("isInterstitial");
            Debug.Log("IsInterstitial---->" + SDKTool._instan.isInterstitial);
            return SDKTool._instan.isInterstitial;
        }
        /// <summary>
        /// 是否有视频
        /// </summary>
        /// <returns></returns>
        public bool IsVideo()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isVideo;
            }
            // Caches into SDKTool.isVideo in the same way.
            SDKTool._instan.isVideo= jc.CallStatic<bool>("isVideo");
            Debug.Log("IsVideo---->" + SDKTool._instan.isVideo);
            return SDKTool._instan.isVideo;
        } 
        /// <summary>
        /// 是否有全屏视频
        /// </summary>
        /// <returns></returns>
        public bool IsScreenVide()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isScreenVide;
            }
            // The C# method and field names end in "Vide", but the Java method called is
            // isScreenVideo; this string must match the Java name, not the C# one.
            SDKTool._instan.isScreenVide = jc.CallStatic<bool>("isScreenVideo");
            Debug.Log("IsScreenVide---->" + SDKTool._instan.isScreenVide);
            return SDKTool._instan.isScreenVide;
        }

        /// <summary>
        /// 是否显示FPS
        /// </summary>
        /// <returns></returns>
        public bool IsFPS()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isFPS;
            }
            // Caches into SDKTool.isFPS in the same way.
            SDKTool._instan.isFPS = jc.CallStatic<bool>("isFPS");
            Debug.Log("IsFPS---->" + SDKTool._instan.isFPS);
            return SDKTool._instan.isFPS;
        }

        /// <summary>
        /// 是否联网
        /// </summary>
        public bool IsNetwork()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return SDKTool._instan.isNetwork;
            }
            // The Java method here is getIsNetwork, not an isX name like the other queries.
            SDKTool._instan.isNetwork = jc.CallStatic<bool>("getIsNetwork");
            Debug.Log("IsNetwork---->" + SDKTool._instan.isNetwork);
            return SDKTool._instan.isNetwork;
        }

        /// <summary>
        /// 跳转应用商店
        /// </summary>
        public void JumpShop(string type)
        {
            Debug.Log("JumpShop----> type:"+type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The store type string is passed on unchanged.
            jc.CallStatic("jumpShop",type);
        }

        /// <summary>
        /// 跳转下载
        /// </summary>
        public void JumpApk()
        {
            Debug.Log("JumpApk---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Takes no arguments and returns nothing.
            jc.CallStatic("jumpApk");
        }

        /// <summary>
        /// 震动
        /// </summary>
        public void Vibrations(int time, bool isVibrations)
        {
            Debug.Log("Vibrations---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Both values are passed as given; SDKTool.Vibrations supplies 100 and true when its
            // caller leaves them out.
            jc.CallStatic("getVibrations",time, isVibrations);
        }

        /// <summary>
        /// 获取app的版本
        /// </summary>
        public void GetAppVersion()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Writes straight into SDKTool's version Text, so that Text must be assigned before
            // this runs; with no handle the text stays unchanged.
            SDKTool._instan.version.text= jc.CallStatic<string>("getAppVersion");
            Debug.Log("GetAppVersion---->" + SDKTool._instan.version.text);
        }
    }
}
