/*
 * Shows a hint explaining why no ranking can be shown, chosen by the highest point ever passed.
 * While MaxPointID is still 0 the text asks the player to clear the teaching point; otherwise it
 * asks them to pick a point. The return button plays a click and hides the tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoRankTip : MonoBehaviour
{
    public Text norankT;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnEnable()
    {
        int id = GameData._instance.GetInt("currentPointID", 0);//当前通过的关卡
        int maxId=GameData._instance.GetInt("MaxPointID", 0);//历史通过的最大关卡
        // MaxPointID defaults to 0 when never stored, so a fresh player always gets the first
        // message.
        if (maxId==0)
        {
            norankT.text = "通过教学关即可\\n查看排行";
        }
        else
        {
            norankT.text = "选择对应关卡即可\\n查看排行";
        }

        // The literals contain an escaped backslash followed by n, so that two-character sequence
        // is swapped for a real newline; without this the Text would show the backslash verbatim.
        norankT.text = norankT.text.Replace("\\n", "\n"); 
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void onBtnLisenter(Button btn)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        switch (btn.name)
        {
            
            case "ReturnBtn":
            
                AudioManager.Instance.PlayAudioEffect("Btn");
                this.gameObject.SetActive(false);
            
                break;
        }
    }
    
}
