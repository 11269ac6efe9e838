/*
 * Each time this tip is enabled it plays a celebration animation and sound, then shows the stored
 * best time for the current point. That time is read from GameData under "point_" plus the id. The
 * close button only deactivates the tip.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NewRewardTip : MonoBehaviour
{
    public Animation shanAnima;
    public Text currentPointScore;

    private void OnEnable()
    {
        shanAnima.Play("lihe_shanguang");//播放庆祝动画
        AudioManager.Instance.PlayAudioEffect("xinjilu");
        int id = GameData._instance.GetInt("currentPointID", 0);
        string idString = "point_" + id;
        // A point with no stored record reads as 0, so the label shows "0`S".
        float time = GameData._instance.GetFloat(idString, 0);
        currentPointScore.text = time + "`S";
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    public void onBtnLisenter(Button button)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        switch (button.name)
        {
            case "CloseBtn":
                this.gameObject.SetActive(false);
                break;
            
        }
    }
}
