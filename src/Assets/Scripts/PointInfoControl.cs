/*
 * Each frame, swaps toShow and toHide depending on whether the scroll control's nowindex equals
 * myPoint, and shows toLock while myPoint is above the saved MaxPointID.
 */
using UnityEngine;

public class PointInfoControl : MonoBehaviour
{
    public int myPoint;
    public ScrollRectPointControl currentPoint;
    public GameObject toShow;
    public GameObject toHide;
    public GameObject toLock;

    private int MaxPointID;


    private void Start()
    {
        toShow.SetActive(false);
    }

    private void OnEnable()
    {
        // Read only on enable, so a new MaxPointID is seen only after re-enabling; with the
        // default 0, every point above 0 shows as locked.
        MaxPointID = GameData._instance.GetInt("MaxPointID", 0);
    }

    private void Update()
    {
        if (currentPoint.nowindex == myPoint)
        {
            toShow.SetActive(true);
            toHide.SetActive(false);
        }
        else
        {
            toShow.SetActive(false);
            toHide.SetActive(true);
        }

        //ID排名
        if (myPoint > MaxPointID)
        {
            toLock.SetActive(true);
        }
        else
        {
            toLock.SetActive(false);
        }
    }
}
