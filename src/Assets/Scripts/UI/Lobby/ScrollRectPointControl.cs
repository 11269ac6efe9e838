/*
 * Controls the lobby level picker, a horizontal ScrollRect that snaps to one page per level, with
 * page 0 being the tutorial. Page positions are built once in Awake, and Update eases the scroll
 * toward m_targetPos whenever the user is not dragging. Drags and the left and right buttons pick
 * a page and store it as currentPointID. They then refresh the level name, the start-button text,
 * the best time and the rank button. Levels above MaxPointID cannot be picked by dragging or by
 * the right button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollRectPointControl : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// 当前选择关卡的最佳纪录
    /// </summary>
    [Header("当前选择关卡的最佳纪录")]
    public Text currentPointTimes;
    /// <summary>
    /// 选择教学或不同关卡时开始按钮显示
    /// </summary>
    [Header("选择教学或不同关卡时开始按钮显示")]
    public Text btnShowT;
    /// <summary>
    /// 显示当前选择关卡
    /// </summary>
    [Header("显示当前选择关卡")]
    public Text currentPointT;

    /// <summary>
    /// 如果当前选择的是教学关卡则无法查看排行
    /// </summary>
    [Header("如果当前选择的是教学关卡则无法查看排行")]
    public GameObject NoRankBtn;

    private string pointName;
    private int pointID;

    private float smooting;               //页面间滑动动画速度
    private float normalSpeed = 5f;       //滑动速度正常
    private float highSpeed = 100f;       //滑动速度，当释放鼠标手加快滑动动画

    private int pageCount = 1;            //滑动一次要展示的数量
    public GameObject listItem;           //滑动列表
    private ScrollRect sRect;
    private float pageIndex;              //滑动总数量
    private bool isDrag;                  //拖拽
    /// <summary>
    /// Holds the normalized scroll position of each page, beginning with 0 for page 0.
    /// </summary>
    private List<float> listPageValue = new List<float>() { 0 };   //滑动页面记录
    public float m_targetPos;             //滚动到指定滑动值
    public int nowindex;                  //滚动到指定滑动值所在位置

    private float beginDragPos;
    private float endDragPos;

    public float sensitivity = 0.5f;


    private void Awake()
    {
        sRect = GetComponent<ScrollRect>();
        ListPageValueInit();
        smooting = normalSpeed;
    }
    private void OnEnable()
    {
        // Restores the last selected level whenever the picker is shown; NoRankBtn is shown for
        // the tutorial, id 0.
        int pointID = GameData._instance.GetInt("currentPointID");
        if (pointID == 0)
        {
            NoRankBtn.SetActive(true);
        }
        else
        {
            NoRankBtn.SetActive(false);
        }
        ShowNowPoint();
    }
   
    /// <summary>
    /// 初始化分页数据
    /// </summary>
    private void ListPageValueInit()
    {
        // Two children are left out and one more is subtracted. With eight children and pageCount
        // 1 this gives 5, so the pages sit at 0, 0.2, 0.4, 0.6, 0.8 and 1.
        pageIndex = ((listItem.transform.childCount - 2) / pageCount-1);
        if (listItem != null && listItem.transform.childCount != 0)
        {
            for (int i = 1; i <= pageIndex; i++)
            {
                listPageValue.Add(i / pageIndex);
            }
        }
    }

    /// <summary>
    /// 移动到目标页面
    /// </summary>
    /// <param name="tarIndex"></param>
    /// <returns></returns>
    public IEnumerator ToTarPage(int tarIndex)
    {
        // Raises the easing speed to 100 for a single frame before returning to 5; it has to be
        // run through StartCoroutine to take effect.
        m_targetPos = listPageValue[tarIndex];
        smooting = highSpeed;
        yield return null;
        smooting = normalSpeed;
    }

    void Update()
    {
        if (!isDrag)
        {
            // Lerps by deltaTime times smooting. At speed 5 and 60 fps each frame covers about 8%
            // of the remaining distance, so the motion slows as it nears the target.
            sRect.horizontalNormalizedPosition = Mathf.Lerp(sRect.horizontalNormalizedPosition, m_targetPos, Time.deltaTime * smooting);
        }
    }

    /// <summary>
    /// 拖动开始
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        beginDragPos = sRect.horizontalNormalizedPosition;
    }

    /// <summary>
    /// 拖动结束
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
        endDragPos = sRect.horizontalNormalizedPosition;
        // Pushes the release point by sensitivity in the drag direction. A drag from 0.4 to 0.45
        // becomes 0.95, and the nearest page to that among 0, 0.2, …, 1 is page 5.
        endDragPos = endDragPos > beginDragPos ? endDragPos + sensitivity : endDragPos - sensitivity;
        int tarPos = 0;
        float tarValue = Mathf.Abs(listPageValue[tarPos] - endDragPos);

        // Searches for the nearest page value; on a tie the lower page is kept, since only a
        // strictly smaller gap replaces it.
        for (int i = 1; i < listPageValue.Count; i++)
        {
            float testValue = Mathf.Abs(endDragPos - listPageValue[i]);
            if (testValue < tarValue)
            {
                tarPos = i;
                tarValue = testValue;
            }
        }

        // A page beyond the unlocked MaxPointID is refused without changing m_targetPos, so Update
        // eases the scroll back to the page chosen before.
        if (tarPos > GameData._instance.GetInt("MaxPointID"))
        {
            return;
        }
        m_targetPos = listPageValue[tarPos];
        nowindex = tarPos;

        Debug.LogError("nowindex..." + nowindex + "m_targetPos" + m_targetPos);
        if (nowindex == 0)
        {
            btnShowT.text = "教学关卡";
            currentPointT.text = "教学关";
        }
        else
        {
            btnShowT.text = "地狱模式";
            currentPointT.text = "第"+nowindex.ToString()+"关";
        }
        GameData._instance.SetInt("currentPointID", nowindex);

        Debug.LogError(GameData._instance.GetInt("currentPointID"));

        pointName = "point_" + nowindex.ToString();
        // A stored best time of 0, or no stored entry, means the level has not been cleared.
        if (GameData._instance.GetFloat(pointName, 0) == 0)
        {
            currentPointTimes.text = "未通关";
        }
        else
        {
            currentPointTimes.text = "最佳纪录：" + GameData._instance.GetFloat(pointName, 0).ToString() + "秒";
        }
        if (nowindex == 0)
        {
            currentPointTimes.gameObject.SetActive(false);
        }
        else
        {
            currentPointTimes.gameObject.SetActive(true);
        }
        AudioManager.Instance.PlayAudioEffect("qiehuanguanqia");
        int currentPointID = GameData._instance.GetInt("currentPointID");
        int MaxPointID = GameData._instance.GetInt("MaxPointID");
        if (currentPointID == 0)
        {
            NoRankBtn.SetActive(true);
        }
        else
        {
            NoRankBtn.SetActive(false);
        }
    }


    /// <summary>
    /// 向左
    /// </summary>
    public void BtnLeftGo()
    {
        // Clamped at 0, so the tutorial is the leftmost stop.
        nowindex = (int)Mathf.Clamp(nowindex - 1, 0, pageIndex);
        m_targetPos = listPageValue[nowindex];
        GameData._instance.SetInt("currentPointID", nowindex);
        NoRankBtn.SetActive(nowindex == 0);
        ShowNowPoint();
    }

    /// <summary>
    /// 向右
    /// </summary>
    public void BtnRightGo()
    {
        // Capped at the smaller of the last page and MaxPointID, so locked levels cannot be
        // reached with this button.
        nowindex = (int)Mathf.Clamp(nowindex + 1, 0, System.Math.Min(pageIndex, GameData._instance.GetInt("MaxPointID")));
        m_targetPos = listPageValue[nowindex];
        GameData._instance.SetInt("currentPointID", nowindex);
        NoRankBtn.SetActive(nowindex == 0);
        ShowNowPoint();
    }

    public void ShowNowPoint()
    {
        // Derives the page from the stored currentPointID through a fixed table instead of
        // listPageValue. Ids 0–4 map to 0, 0.2, …, 0.8, and any other id maps to 1 and index 5,
        // which matches listPageValue only when there are six pages.
        int currentPointID = GameData._instance.GetInt("currentPointID");
        if (currentPointID == 0)
        {
            btnShowT.text = "教学关卡";
            currentPointT.text = "教学关";
        }
        else
        {
            btnShowT.text = "地狱模式";
            currentPointT.text = "第" + currentPointID.ToString() + "关";
        }

        int maxPointID = GameData._instance.GetInt("MaxPointID");
        if (currentPointID==0)
        {
            m_targetPos = 0;
            nowindex = 0;
        }
        else if(currentPointID == 1)
        {
            m_targetPos = 0.2f;
            nowindex = 1;
        }
        else if (currentPointID == 2)
        {
            m_targetPos = 0.4f;
            nowindex = 2;
        }
        else if (currentPointID == 3)
        {
            m_targetPos = 0.6f;
            nowindex = 3;
        }
        else if (currentPointID == 4)
        {
            m_targetPos = 0.8f;
            nowindex = 4;
        }
        else
        {
            m_targetPos = 1f;
            nowindex = 5;
        }
        pointName = "point_" + currentPointID.ToString();
        if (GameData._instance.GetFloat(pointName, 0) == 0)
        {
            currentPointTimes.text = "未通关";
        }
        else
        {
            currentPointTimes.text = "最佳纪录：" + GameData._instance.GetFloat(pointName, 0).ToString() + "秒";
        }
        if (nowindex == 0)
        {
            currentPointTimes.gameObject.SetActive(false);
        }
        else
        {
            currentPointTimes.gameObject.SetActive(true);
        }
    }
}
