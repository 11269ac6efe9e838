/*
 * Works the same page-snapping horizontal scroller as ScrollRectHelper, but each time it is
 * enabled it returns to page 0, and it also drives the purchase and watch buttons on TypeDlg. Page
 * positions come from listItem's child count in Awake. Drags and the left/right buttons choose a
 * page and write it to both nowindex and TypeDlg._instance.pageIndex, and Update eases the scroll
 * toward m_targetPos while no drag is active. RefreshPage keeps the PageList indicators and the
 * six TypeDlg buttons in step with nowindex.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class ScrollRectHelper1 : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public static ScrollRectHelper1 _instance;
    private float smooting;
    private float normalSpeed = 5f;
    private float highSpeed = 100f;
    private int pageCount = 1;      //每页的物品数量
    public GameObject listItem;     //物品的父物体
    private ScrollRect sRect;
    /// <summary>
    /// Highest page index, stored as a float so that the division in ListPageValueInit yields
    /// fractions.
    /// </summary>
    private float pageIndex;     //最大页码值
    private bool isDrag;//开始拖拽
    List<float> listPageValue = new List<float> { 0f };//每页的索引值取基格


    /// <summary>
    /// Normalized scroll position between 0 and 1, taken from listPageValue.
    /// </summary>
    public float m_targetPos;//目标页码；
    public int nowindex;
    private float beginDragPos;
    private float endDragPos;
    public float sensitivity = 0.5f; //1区间为0.5页滚动。小于0.5减速，大于1加速
    [Header("对应的页面的点")]
    public List<GameObject> PageList;
    private void Awake()
    {
        _instance = this;
        sRect = GetComponent<ScrollRect>();
        ListPageValueInit();
        smooting = normalSpeed;

    }
    private void OnEnable()
    {
        ShowNowPlayer();

    }
    /// <summary>
    /// Example: 4 children give pageIndex 3 and positions {0, 1/3, 2/3, 1}.
    /// </summary>
    void ListPageValueInit()
    {
        //初始化页面滑动中心点
        pageIndex = listItem.transform.childCount / pageCount - 1;//物品数量/页可拥有的物品数=页数，页数少1等于最大页数
        if (listItem != null && listItem.transform.childCount != 0)
        {
            for (int i = 1; i <= pageIndex; i++)
            {
                listPageValue.Add(i / pageIndex);
            }
        }
    }
    /// <summary>
    /// For the single frame before the speed resumes, the factor Time.deltaTime * 100 usually
    /// exceeds 1 and Mathf.Lerp clamps it, so the scroll lands on the target at once.
    /// </summary>
    public IEnumerator ToTarPage(int tarIndex)
    {
        m_targetPos = listPageValue[tarIndex];
        smooting = highSpeed;
        yield return null;
        smooting = normalSpeed;
    }
    void Update()
    {

        if (!isDrag)
        {
            sRect.horizontalNormalizedPosition = Mathf.Lerp(sRect.horizontalNormalizedPosition, m_targetPos, Time.deltaTime * smooting);
        }
    }
    #region 拖拽响应
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Drags are ignored while RotaryTable reports an operation, leaving isDrag unchanged.
        if (RotaryTable.Instance.operation)
        {
            return;

        }
        isDrag = true;
        beginDragPos = sRect.horizontalNormalizedPosition;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (RotaryTable.Instance.operation)
        {
            return;
        }
        isDrag = false;
        endDragPos = sRect.horizontalNormalizedPosition;
        // With 4 pages, a drag from 1/3 back to 0.3 becomes -0.2, whose nearest position is 0, so
        // the view goes back a page.
        endDragPos = endDragPos > beginDragPos ? endDragPos + sensitivity : endDragPos - sensitivity;//结束拖拽的时候按照滑动的方向加sensitivity页，这样有翻页的效果
        int index = 0;
        float offset = Mathf.Abs(listPageValue[index] - endDragPos);//真正的差值
        for (int i = 1; i < listPageValue.Count; i++)
        {
            float offsetTemp = Mathf.Abs(endDragPos - listPageValue[i]);
            // Ties keep the lower index because the comparison is strict.
            if (offsetTemp < offset)
            {
                index = i;
                offset = offsetTemp;
            }
        }

        m_targetPos = listPageValue[index];
        nowindex = index;
        TypeDlg._instance.pageIndex = nowindex;
        RefreshPage();

    }
    #endregion
    public void BtnLeftGo()
    {
        nowindex = (int)Mathf.Clamp(nowindex - 1, 0, pageIndex);
        m_targetPos = listPageValue[nowindex];
        TypeDlg._instance.pageIndex = nowindex;
        RefreshPage();
    }
    /// <summary>
    /// 右侧按钮被按下
    /// </summary>
    public void BtnRightGo()
    {
        // Clamp bounds the step to 0 through pageIndex, so from the last page the index stays put.
        nowindex = (int)Mathf.Clamp(nowindex + 1, 0, pageIndex);
        m_targetPos = listPageValue[nowindex];
        TypeDlg._instance.pageIndex = nowindex;
        RefreshPage();
    }
    public void RefreshPage()
    {

        // Only the indicator at nowindex stays active.
        for (int i = 0; i < PageList.Count; i++)
        {
            if (i == nowindex)
            {
                PageList[i].SetActive(true);
            }
            else
            {
                PageList[i].SetActive(false);
            }
        }
        // Page 0 shows only PayJiesuoBtn and PaySkinBtn; every other page hides all six buttons.
        if (nowindex == 0)
        {
            TypeDlg._instance.PayJiesuoBtn.gameObject.SetActive(true);
            TypeDlg._instance.PaySkinBtn.gameObject.SetActive(true);
            TypeDlg._instance.PayFeidieBtn.gameObject.SetActive(false);
            TypeDlg._instance.PayHuzhaoBtn.gameObject.SetActive(false);
            TypeDlg._instance.WatchFeidieBtn.gameObject.SetActive(false);
            TypeDlg._instance.WatchHuzhaoBtn.gameObject.SetActive(false);
        }
        else
        {
            TypeDlg._instance.PayJiesuoBtn.gameObject.SetActive(false);
            TypeDlg._instance.PaySkinBtn.gameObject.SetActive(false);
            TypeDlg._instance.PayFeidieBtn.gameObject.SetActive(false);
            TypeDlg._instance.PayHuzhaoBtn.gameObject.SetActive(false);
            TypeDlg._instance.WatchFeidieBtn.gameObject.SetActive(false);
            TypeDlg._instance.WatchHuzhaoBtn.gameObject.SetActive(false);

        }

    }
    /// <summary>
    /// Always resets to page 0, both locally and in TypeDlg, before RefreshPage applies the page-0
    /// button visibility.
    /// </summary>
    public void ShowNowPlayer()
    {
        m_targetPos = 0f;
        TypeDlg._instance.pageIndex = 0;
        nowindex = TypeDlg._instance.pageIndex;
        TypeDlg._instance.PayJiesuoBtn.gameObject.SetActive(true);
        TypeDlg._instance.PaySkinBtn.gameObject.SetActive(true);
        TypeDlg._instance.PayFeidieBtn.gameObject.SetActive(false);
        TypeDlg._instance.PayHuzhaoBtn.gameObject.SetActive(false);
        TypeDlg._instance.WatchFeidieBtn.gameObject.SetActive(false);
        TypeDlg._instance.WatchHuzhaoBtn.gameObject.SetActive(false);
        RefreshPage();
    }
}
