/*
 * Spins a pickup about its Y axis. When an object on the player layer enters its trigger, it hides
 * the prop model and disables its BoxCollider. After three seconds it restores both. Enabling or
 * disabling the object also shows the model again.
 */
using UnityEngine;

public class PropControl : MonoBehaviour
{
    /// <summary>
    /// 道具模型
    /// </summary>
    public GameObject prop;

    private float timer;
    private bool isHide;

    private void Start()
    {
        
    }

    private void OnEnable()
    {
        prop.gameObject.SetActive(true);
    }

    private void Update()
    {
        // Rotates 100 degrees per second whatever the frame rate, since the step is scaled by
        // deltaTime.
        this.transform.Rotate(new Vector3(0, 1, 0) * 100 * Time.deltaTime);//旋转

        if (isHide)
        {
            timer += Time.deltaTime;
            if (timer >= 3.0f)
            {
                // Resetting here makes the next pickup wait the full 3 seconds again.
                timer = 0;
                isHide = false;
                prop.gameObject.SetActive(true);
                this.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// 检测碰撞
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // Ignores trigger events during the hidden interval, so one pickup cannot restart the
        // hide.
        if (isHide)
        {
            return;
        }
        if (other.gameObject.layer == Layer.player)
        {
            prop.gameObject.SetActive(false);
            isHide = true;
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void OnDisable()
    {
        prop.gameObject.SetActive(true);
    }
}
