using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnButtonPressed : MonoBehaviour,IPointerDownHandler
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
    /// Fires on press, not on release. The button is matched by its GameObject name.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (this.name == "SpeedUpBtn")//加速按钮
        {
            

        }
    }
}
