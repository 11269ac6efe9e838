/*
 * Binds native functions linked into the iOS app and exposes them through one shared instance, in
 * the same shape as the Android controller but with integer parameters. The DllImport entries use
 * "__Internal", which on iOS resolves the functions from the app's own binary instead of a
 * separate library. Requests that take a callback store it in the same SDKTool._instan fields the
 * Android path uses, so SDKTool's result handlers serve both platforms. The Is* methods run in the
 * other direction: they take a "true" or "false" string and write it into SDKTool._instan's status
 * flags.
 */
using UnityEngine;
using System;

namespace SDK
{
    public class IosSDKControll
    {
        static IosSDKControll ins = null;
        /// <summary>
        /// Creates the instance on first read and returns the same object afterwards.
        /// </summary>
        public static IosSDKControll Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new IosSDKControll();
                }
                return ins;
            }
        }
        // 初始化
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void init();
        // 广告
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void showAd(int type, int adid, int sceneType);
        // 支付
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void pay(int type, int id);
        // 隐藏banner广告
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void hideAd(int type, int sceneType);
        // 登录
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void login(int type);
        // 登出
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void loginOut(int type);
        // 震动
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void vibrations();
        // 跳转应用商店
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void jumpShop(int type);
        // 友盟统计
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void uMStatistics(int id);
        // Adjust统计
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void adjustStatistics(int id);
        // 分享
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void share(int type);
        // 邀请好友
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void invitationFriend(int type);

        // 初始化
        public void Init()
        {
            Debug.Log("Ios...SDK初始化...");
            // No handle is kept and no method checks that Init ran; each call goes straight to its
            // native function.
            init ();
        }
        // 播放广告
        public void ShowAd(int type, int adid, int sceneType, Action ac = null)
        {
            // All three values are ints, where the Android version takes strings.
            Debug.Log("ShowAd----> type:" + type + "  adid:" + adid + "  sceneType:" + sceneType);
            // Same rule as Android: a non-null ac replaces SDKTool.adCallback, a null one leaves
            // the earlier callback stored.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            showAd(type, adid, sceneType);
        }
        // 隐藏banner广告
        public void HideAd(int type, int sceneType)
        {
            Debug.Log("HideAd----> type:" + type + "  sceneType:" + sceneType);
            // No callback or SDKTool state is involved in hiding.
            hideAd(type, sceneType);
        }

        public void Pay(int type, int id, Action ac = null)
        {
            Debug.Log("Pay----> type:" + type + "  id:" + id);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // SDKTool.CallbackPay handles the result for this stored callback, as on Android.
                SDKTool._instan.payCallback = ac;
                pay(type, id);
            }          
        }
        // 调用登录方法
        public void Login(int type)
        {
            Debug.Log("Login----> type:" + type);
            // Login and LoginOut pass only the channel number and store nothing.
            login(type);
        }

        // 调用退出登录方法
        public void LoginOut(int type)
        {
            Debug.Log("LoginOut----> type:" + type);
            loginOut(type);
        }

        // 调用分享方法
        public void Share(int type, Action ac)
        {
            Debug.Log("Share----> type:" + type);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // Shares SDKTool.shareCallback with the Android path, so a pending callback from
                // either is replaced here.
                SDKTool._instan.shareCallback = ac;
            }
            share(type);
        }

        // 调用邀请好友方法
        public void InvitationFriend(int type, Action ac)
        {
            Debug.Log("InvitationFriend----> type:" + type);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // Stored in SDKTool.invitationFriendCallback, which CallbackInvitationFriend runs
                // once on "true".
                SDKTool._instan.invitationFriendCallback = ac;
            }
            invitationFriend(type);
        }
        // 友盟统计
        public void UMStatistics(int id)
        {
            Debug.Log("UMStatistics----> id:" + id);
            // Only an id is sent; the Android version also sends a scene string.
            uMStatistics(id);
        }
        // Adjust统计
        public void AdjustStatistics(int id)
        {
            Debug.Log("AdjustStatistics----> id:" + id);
            adjustStatistics(id);
        }
        // 震动
        public void Vibrations()
        {
            Debug.Log("Vibrations---->");
            // Takes no arguments, unlike the Android call, which passes a time and a flag.
            vibrations();
        }
        // 跳转应用商店
        public void JumpShop(int type)
        {
            Debug.Log("JumpShop---->  type：" + type);
            // The store type is sent as an int, where Android sends a string.
            jumpShop(type);
        }

        public void IsBanner(string str)
        {
            Debug.Log("IsBanner----> str :" + str);
            // Only the exact lowercase strings "true" and "false" change SDKTool.isBanner;
            // anything else, including "True" or null, only logs and keeps the previous value.
            if (str == "true")
            {
                SDKTool._instan.isBanner = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isBanner = false;
            }
        }

        public void IsInterstitial(string str)
        {
            Debug.Log("IsInterstitial----> str :" + str);
            // Same string-to-flag rule as IsBanner, applied to isInterstitial.
            if (str == "true")
            {
                SDKTool._instan.isInterstitial = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isInterstitial = false;
            }
        }

        public void IsVideo(string str)
        {
            Debug.Log("IsVideo----> str :" + str);
            // Same rule, applied to isVideo.
            if (str == "true")
            {
                SDKTool._instan.isVideo = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isVideo = false;
            }
        }
        public void IsScreenVide(string str)
        {
            Debug.Log("IsScreenVide----> str :" + str);
            // Same rule, applied to isScreenVide.
            if (str == "true")
            {
                SDKTool._instan.isScreenVide = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isScreenVide = false;
            }
        }

        public void IsFPS(string str)
        {
            Debug.Log("IsFPS----> str :" + str);
            // Same rule, applied to isFPS.
            if (str == "true")
            {
                SDKTool._instan.isFPS = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isFPS = false;
            }
        }
        public void IsNetwork(string str)
        {
            Debug.Log("IsNetwork----> str :" + str);
            // Same rule, applied to isNetwork.
            if (str == "true")
            {
                SDKTool._instan.isNetwork = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isNetwork = false;
            }
        }
    }
}
