using UnityEngine;
using UnityEngine.UI;
public class Tips2 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Dispatches on the button's GameObject name; only CloseBtn is handled, and it hides this
    /// panel.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager.Instance.PlayAudioEffect("Btn");
        switch (btn.name)
        {
            case "CloseBtn":
                this.gameObject.SetActive(false);
                break;
        }
    }
}
