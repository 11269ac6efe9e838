/*
 * Closes the rules panel: a click on the button named CloseBtn plays the button sound and
 * deactivates this object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class RuleTip : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
    }

    /// <summary>
    /// 按钮点击
    /// </summary>
    /// <param name="btn"></param>
    public void onBtnLisenter(Button btn)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        // Any other button name only plays the sound.
        switch (btn.name)
        {
            case "CloseBtn":
                this.gameObject.SetActive(false);
                break;
        }
    }
}
