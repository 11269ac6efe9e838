/*
 * A coin tip dialog with two buttons, dispatched on the button's name: one closes it, and the
 * other plays a video ad whose callback opens the box reward tip set up as a 200-coin reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinTip : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #region  点击事件响应函数
    public void onBtnLisenter(Button btn)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        switch (btn.name)
        {
            //点击提示框X号
            case "ReturnBtn":
                gameObject.SetActive(false);
                break;
            //点击看视频获得金币按钮
            case "WatchBtn":
                // The callback sets addNum to 200, shows only the coin icon, and then hides this
                // tip.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "1", delegate {
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.addNum = 200;
                    OpenBoxTip._instance.RewardT.text = "金币200";
                    OpenBoxTip._instance.Skin.SetActive(false);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(true);
                    gameObject.SetActive(false);
                    Debug.LogError("111111111");
                });
                break;
        }
    }
    #endregion
}
