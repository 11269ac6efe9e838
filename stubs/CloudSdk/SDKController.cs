// Stand-in for the Android ad/analytics SDK's Java class com.cloud.sdk.controls.SDKController, which the game
// reaches through AndroidJavaClass.CallStatic (SDK/AndroidSDKControl.cs). Only the methods the game's jobs call.
// No ad service: showAd plays no video and answers as the SDK does after a rewarded video watched to its end,
// by UnitySendMessage("SDKTool", "CallbackAd", "true") on the next frame. The others only record what they were asked.
using System.Collections.Generic;
using UnityEngine;

namespace com.cloud.sdk.controls
{
    public static class SDKController
    {
        // What the game asked, in order (e.g. "showAd Video 1", "trackStatistics event_4", "getVibrations 100 True", "doExit").
        public static readonly List<string> Calls = new List<string>();

        public static void showAd(string type, string adid)
        {
            Calls.Add("showAd " + type + " " + adid);
            new GameObject("[SDKController]").AddComponent<AdAnswer>();
        }

        public static void trackStatistics(string str) => Calls.Add("trackStatistics " + str);

        public static void getVibrations(int time, bool isVibrations) => Calls.Add("getVibrations " + time + " " + isVibrations);

        public static void doExit() => Calls.Add("doExit");
    }

    // Created by showAd, so its first Update is on the next frame: sends the ad's answer to SDKTool, then goes.
    class AdAnswer : MonoBehaviour
    {
        void Update()
        {
            GameObject.Find("SDKTool")?.SendMessage("CallbackAd", "true");
            Destroy(gameObject);
        }
    }
}
