using UnityEngine;
using UnityEngine.UI;

public class ExitTip : MonoBehaviour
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
            //点击退出提示框X号
            case "ReturnBtn":
                gameObject.SetActive(false);
                break;
            //点击退出提示框退出按钮
            case "ExitBtn":
                // Application.Quit is ignored in the editor. The SDK's exit call follows it.
                Application.Quit();
                SDKTool._instan.Exit();
                break;
        }
    }
    #endregion
}
