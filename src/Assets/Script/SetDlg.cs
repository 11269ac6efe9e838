/*
 * Drives a settings dialog that toggles the Music, Sound and Shock flags, picks an avatar and
 * changes the player nickname. Each flag is an int in GameData, 0 for off and 1 for on. InitAudio
 * reads the flags into the paired On/Off buttons, and onBtnLisenter flips the buttons and writes
 * the new value back. Choosing an avatar stores TouxiangID, updates the sprite and check marks,
 * and asks Net to upload it. A nickname is validated on click, kept in newName and sent as JSON
 * through a Net coroutine, and it is written to PlayerID only when the reply's result is 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class SetDlg : MonoBehaviour
{
    public GameObject BgmBtnOff;
    public GameObject BgmBtnOn;
    public GameObject SoundBtnOff;
    public GameObject SoundBtnOn;
    public GameObject ShockBtnOff;
    public GameObject ShockBtnOn;
    [Header("输入框")]
    public InputField InputField;
    [Header("设置界面不显示提示修改，直接显示当前昵称")]
    public Text currentName;

    [Header("修改提示框")]
    public GameObject Tip;
    [Header("修改成功或者失败的提示")]
    public Text tipMsg;
    /// <summary>
    /// Cached flag values read by InitAudio; the button handlers write GameData directly and leave
    /// these unchanged.
    /// </summary>
    private int _Music;
    private int _Sound;
    private int _Shock;

    [Header("昵称显示")]
    public Text playerID;
    [Header("头像显示")]
    public Image touxiang;
    [Header("头像选择下标")]
    public int touxiangIndex;
    [Header("选中的头像显示勾选图标")]
    public List<GameObject> checkImage;
    /// <summary>
    /// Kept as a field so the asynchronous reply handler can save the name that was actually sent.
    /// </summary>
    private string newName = string.Empty;

    /// <summary>
    /// Each opening hides any leftover tip, refreshes the flags, name and avatar from GameData, and
    /// marks only the saved avatar's check image.
    /// </summary>
    private void OnEnable()
    {
        Tip.SetActive(false);
        UIControl._instance.rankBtn.enabled = false;
        InitAudio();
        currentName.text = GameData._instance.GetString("PlayerID", string.Empty);
        playerID.text = GameData._instance.GetString("PlayerID", string.Empty);
        touxiangIndex = GameData._instance.GetInt("TouxiangID", 0);
        // TouxiangID indexes _touxiangSprites directly, so it must stay within that array; the
        // default is 0.
        touxiang.sprite = UserData._instance._touxiangSprites[touxiangIndex];
        for (int i = 0; i < checkImage.Count; i++)
        {
            if (i == touxiangIndex)
            {
                checkImage[i].SetActive(true);
            }
            else
            {
                checkImage[i].SetActive(false);
            }
        }
    }

    // Use this for initialization
    private void Start()
    {
        InitAudio();
    }


    /// <summary>
    /// index selects both the sprite and the check image; the choice is saved before the upload
    /// call.
    /// </summary>
    public void CheckTouxiang(int index)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        GameData._instance.SetInt("TouxiangID", index);
        touxiang.sprite = UserData._instance._touxiangSprites[index];
        for (int i = 0; i < checkImage.Count; i++)
        {
            if (i == index)
            {
                checkImage[i].SetActive(true);
            }
            else
            {
                checkImage[i].SetActive(false);
            }
        }
        Net._Instance.UploadTouxiang();
    }

    private void InitAudio()
    {

        _Music = GameData._instance.GetInt("Music", 0);
        _Sound = GameData._instance.GetInt("Sound", 0);
        _Shock = GameData._instance.GetInt("Shock", 0);
        // A stored 0 shows the Off button, which when pressed sets the flag to 1.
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
    private void Update()
    {

    }


    /// <summary>
    /// Builds JSON shaped as {"data": {...}} with the rpc code, the stored deviceID and the
    /// nickname, and hands it to Net with UpLoadNameReciver as the callback.
    /// </summary>
    public void UploadName(string _nickName)
    {
        UploadName upload = new UploadName();
        upload.rpc = (int)RPC.UploadPlayerName;
        upload.deviceID = GameData._instance.GetString("deviceID", string.Empty);
        upload.nickName = _nickName;

        Dictionary<string, UploadName> data = new Dictionary<string, UploadName>();
        data.Add("data", upload);
        string json = JsonMapper.ToJson(data);
        StartCoroutine(Net._Instance.Send(json, UpLoadNameReciver));
    }
    public void UpLoadNameReciver(string str)
    {
        // Net reports a failed connection with the literal string "error", which is handled before
        // any parsing.
        Debug.LogError("上传头像后返回来的数据.." + str);
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
            return;
        }
        JsonData jsonData = JsonMapper.ToObject(str);
        JsonData msgs = jsonData["msgs"];
        JsonData result = jsonData["msgs"]["result"];
        JsonData error = jsonData["msgs"]["error"];
        // Tip is shown whenever msgs exists; if result is not 1 and there is no error, tipMsg
        // keeps its previous text.
        if (msgs != null)
        {
            if (result != null)
            {
                // The result is compared as text, so a numeric 1 and a string "1" both match.
                if (result.ToString() == "1")
                {
                    tipMsg.text = "修改成功！";
                    GameData._instance.SetString("PlayerID", newName);
                    Debug.Log("名字修改成功...");
                }
                else
                {
                    Debug.Log("名字修改失败...");
                }

            }
            if (error != null)
            {
                Debug.LogError(error.ToString());
                tipMsg.text = error.ToString();
            }
            Tip.SetActive(true);
        }
    }


    public void onBtnLisenter(Button btn)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        // Buttons are told apart by their GameObject name, so a button renamed in the scene no
        // longer reaches its case.
        switch (btn.name)
        {
            case "UploadNameBtn":
                {
                    newName = InputField.text;
                    // Names must be 1 to 9 characters long; a ten-character name, for example, is
                    // rejected here without sending any request.
                    if (newName.Length >= 10)
                    {
                        Debug.LogError("名字过长...");
                        tipMsg.text = "昵称过长!";
                        Tip.SetActive(true);
                    }
                    else if (newName.Length <= 0)
                    {
                        Debug.LogError("名字为空...");
                        tipMsg.text = "昵称不能为空!";
                        Tip.SetActive(true);
                    }
                    else
                    {
                        UploadName(newName);
                    }
                }
                break;
            case "CloseBtn":
                {
                    Tip.SetActive(false);
                }
                break;
            // Each pair swaps the visible buttons and stores the new flag value.
            case "BgmBtnOff":
                {

                    BgmBtnOff.SetActive(false);
                    BgmBtnOn.SetActive(true);
                    GameData._instance.SetInt("Music", 1);

                }
                break;
            case "BgmBtnOn":
                {
                    BgmBtnOff.SetActive(true);
                    BgmBtnOn.SetActive(false);
                    GameData._instance.SetInt("Music", 0);
                }
                break;
            case "SoundBtnOff":
                {
                    SoundBtnOff.SetActive(false);
                    SoundBtnOn.SetActive(true);
                    GameData._instance.SetInt("Sound", 1);
                }
                break;
            case "SoundBtnOn":
                {
                    SoundBtnOff.SetActive(true);
                    SoundBtnOn.SetActive(false);
                    GameData._instance.SetInt("Sound", 0);
                }
                break;
            case "ShockBtnOff":
                {
                    ShockBtnOff.SetActive(false);
                    ShockBtnOn.SetActive(true);
                    GameData._instance.SetInt("Shock", 1);
                }
                break;
            case "ShockBtnOn":
                {
                    ShockBtnOff.SetActive(true);
                    ShockBtnOn.SetActive(false);
                    GameData._instance.SetInt("Shock", 0);
                }
                break;
        }



    }
}
