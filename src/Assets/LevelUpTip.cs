/*
 * A level-up popup. Each time it is enabled it plays a sound and two animations. Its close button
 * hides it and checks a saved counter to decide whether to follow with a reward tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpTip : MonoBehaviour
{
    public static LevelUpTip _instance;

    public Animation lightAnima;
    public Animation levelUpAnima;
    public Image levelImage;
    public Text levelName;
    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Runs on every show, not just the first, so the sound and animations replay each time.
    /// </summary>
    private void OnEnable()
    {
        AudioManager.Instance.PlayAudioEffect("shengduan");
        lightAnima.Play("lihe_shanguang");
        levelUpAnima.Play("duanwei");
    }


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #region  点击事件响应函数
    public void onBtnLisenter(Button button)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        switch (button.name)
        {
            case "CloseBtn":
                gameObject.SetActive(false);

                // The first close only saves the counter as 1 and gives nothing. Every later close
                // leaves the counter at 1 and opens the box tip for one skin fragment.
                int wargameTimes = GameData._instance.GetInt("wargameTimes", 0);
                if (wargameTimes == 0)
                {
                    wargameTimes += 1;
                    GameData._instance.SetInt("wargameTimes", wargameTimes);
                }
                else
                {
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.addNum = 1;
                    OpenBoxTip._instance.RewardT.text = "皮肤碎片1";
                    OpenBoxTip._instance.Skin.SetActive(true);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(false);
                }
                break;
        }
    }
    #endregion
}
