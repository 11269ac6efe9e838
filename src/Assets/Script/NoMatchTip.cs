using UnityEngine;
using UnityEngine.UI;

public class NoMatchTip : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Matched by button name. A button not named "ReturnBtn" only plays the click sound and leaves
    /// the tip open.
    /// </summary>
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
