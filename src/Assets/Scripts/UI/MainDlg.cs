/*
 * Main menu dialog that registers itself as the shared instance and shows the menu buttons and
 * coins. It shows the tutorial only for the first recorded game, and each time it is enabled it
 * resets the run flags and reapplies the ball texture.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class MainDlg : MonoBehaviour
{
    public static MainDlg _instance;
    public GameObject ButtonObj;
    public GameObject CoinObj;
    [Header("第一次进入游戏教学")]
    public GameObject TeachUI;
    [Header("前10次游戏提示Tips")]
    public GameObject Tips;
    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        ButtonObj.SetActive(true);
        CoinObj.SetActive(true);
        Debug.LogError(GameData._instance.GetInt("GameTimes"));
        // The tutorial appears only when the saved GameTimes counter is exactly 1.
        if (GameData._instance.GetInt("GameTimes") == 1)
        {
            TeachUI.SetActive(true);
        }
        else
        {
            TeachUI.SetActive(false);
        }
    }

    private void OnEnable()
    {
        UserData._instance.RandomType();
        UIControl._instance.isStart = true;
        UIControl._instance.isEnd = false;
        ButtonObj.SetActive(true);
        CoinObj.SetActive(true);
        // The ball skin follows reallyBallID as it stands after RandomType runs.
        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
