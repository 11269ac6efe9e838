/*
 * Talks to the ranking server over HTTP. On start it logs in with the stored device ID, nickname
 * and avatar, and its upload methods send the rank record, a stage's best time or the avatar.
 * Every message is wrapped as {"data": ...}, serialized with LitJson and POSTed as JSON to url by
 * a coroutine. The reply is only logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 与排行榜服务器通信
/// </summary>
public class Net : MonoBehaviour
{
    public static Net _Instance;

    [Header("服务器地址")]
    public string url = "http://127.0.0.1:8080/";

    private void Awake()
    {
        // Whichever Net wakes last becomes _Instance.
        _Instance = this;
        // Written only when no device ID is stored yet, so later runs keep the first one.
        if (GameData._instance.GetString("deviceID", string.Empty) == string.Empty)
        {
            GameData._instance.SetString("deviceID", SystemInfo.deviceUniqueIdentifier);
        }
    }

    private void Start()
    {
        Login login = new Login();
        login.rpc = (int)RPC.Login;
        login.deviceID = GameData._instance.GetString("deviceID", string.Empty);
        // Sends the stored PlayerID as the nickname, or an empty string if none is stored yet.
        login.nickName = GameData._instance.GetString("PlayerID", string.Empty);
        login.avatarID = GameData._instance.GetInt("TouxiangID", 0);
        Post(login);
    }

    /// <summary>
    /// 发送数据，服务器连不上时回调"error"
    /// </summary>
    public IEnumerator Send(string json, Action<string> callback)
    {
        using UnityWebRequest request = UnityWebRequest.Post(url, json, "application/json");
        // The coroutine resumes when the request finishes; the using declaration disposes the
        // request after the callback.
        yield return request.SendWebRequest();
        if (request.result == UnityWebRequest.Result.Success)
        {
            callback(request.downloadHandler.text);
        }
        else
        {
            Debug.Log("连接服务器出错.." + request.error);
            // Every failure, including an unreachable server, reaches the callback as the literal
            // string error.
            callback("error");
        }
    }

    /// <summary>
    /// 上传段位记录
    /// </summary>
    public void UploadScore()
    {
        UploadMaxScore upload = new UploadMaxScore();
        upload.rpc = (int)RPC.UploadMaxScore;
        upload.deviceID = GameData._instance.GetString("deviceID", string.Empty);
        // type 0 carries the rank record, with level, stars and score taken from local saved
        // values.
        upload.type = 0;
        upload.level = GameData._instance.GetInt("LocalLevelIndex", 0);
        upload.starsNum = GameData._instance.GetInt("LocalStarNum", 0);
        upload.score = GameData._instance.GetInt("LocalScore", 0);
        Post(upload);
    }

    /// <summary>
    /// 上传当前关卡的最佳用时
    /// </summary>
    public void UploadTime()
    {
        int id = GameData._instance.GetInt("currentPointID", 0);
        UploadMaxScore upload = new UploadMaxScore();
        upload.rpc = (int)RPC.UploadMaxScore;
        upload.deviceID = GameData._instance.GetString("deviceID", string.Empty);
        // type carries the stage ID, and score the saved best time for key point_ID; for example,
        // stage 3 reads point_3.
        upload.type = id;
        upload.score = GameData._instance.GetFloat("point_" + id, 0f);
        Post(upload);
    }

    /// <summary>
    /// 上传头像
    /// </summary>
    public void UploadTouxiang()
    {
        UploadTouxiang upload = new UploadTouxiang();
        upload.rpc = (int)RPC.UploadTouxiang;
        upload.deviceID = GameData._instance.GetString("deviceID", string.Empty);
        upload.avatarID = GameData._instance.GetInt("TouxiangID", 0);
        Post(upload);
    }

    private void Post<T>(T data)
    {
        Dictionary<string, T> dic = new Dictionary<string, T>();
        dic.Add("data", data);
        // The JSON has the shape {"data": payload}. The coroutine runs on this component, and the
        // callback only logs the reply.
        StartCoroutine(Send(JsonMapper.ToJson(dic), str => Debug.Log("服务器返回.." + str)));
    }
}
