/*
 * Spawns obstacles and pickups from a pool per prefab and tracks them so they can all be returned
 * at once. CreateObs maps an ObstacleType to an index into obsPrefabList, gets the pool named
 * after that prefab, takes a unit, configures it, places it at the target's origin and records it.
 * Battery units go into DianchiList and all others into createObsList. HideDianchi hides the
 * batteries and starts a counter in OnUpdate that shows them again one at a time. DesObjAll
 * returns every tracked unit and resets the lists and counter.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Pool;
using JalveTia.Comp;
using DG.Tweening;

public class ObstacleControl : BaseBehavior
{
    public static ObstacleControl _instance;

    /// <summary>
    /// Order must match the indices set in CreateObs, 0 to 24, so the list needs 25 entries in that
    /// order.
    /// </summary>
    [Header("关卡障碍物的预制")]
    public List<GameObject> obsPrefabList;
    /// <summary>
    /// Holds only the pool used by the latest CreateObs call; it is reassigned on every call.
    /// </summary>
    [Tooltip("组件对象池")]
    Pool_Comp obsPool;
    [Header("生产的障碍物列表")]
    public List<GameObject> createObsList;
    [Header("生成的电池列表")]
    public List<GameObject> DianchiList;
    [Header("是否开始延迟显示电池")]
    public bool isShow;
    [Header("延迟显示电池计时器")]
    public int t;

    /// <summary>
    /// Field rather than local, so a type not listed in the switch keeps the previous call's index
    /// (0 before any call).
    /// </summary>
    int index;

    private void OnEnable()
    {
        
    }

    protected override void OnInitFirst()
    {
        _instance = this;
        
    }

    protected override void OnInitSecond()
    {
    }

    // Update is called once per frame
    protected override void OnUpdate()
    {
        if (isShow)
        {
            t++;
            // One battery is shown every 10 updates. Example with 3 batteries: t=10 shows [0],
            // t=20 shows [1], t=30 shows [2], and at t=40, 4 > 3 ends the reveal.
            if (t % 10 == 0)
            {
                if (t/10 > DianchiList.Count)
                {
                    isShow = false;
                    return;
                }
                DianchiList[t / 10 - 1].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides every tracked battery and starts the timed reveal in OnUpdate.
    /// </summary>
    public void HideDianchi()
    {
        foreach (var item in DianchiList)
        {
            item.SetActive(false);
        }
        isShow = true;
    }

    /// <summary>
    /// 通过对象池生成障碍物
    /// </summary>
    /// <param name="target">障碍物的父对象</param>
    /// <param name="type">障碍物的类型</param>
    /// <returns></returns>
    public Obstem CreateObs(Transform target, ObstacleType type,float speed,float distance,float timer,float downSpeed)
    {
        //通过类型选择对应的障碍物到障碍物对象池
        switch (type)
        {
            case ObstacleType.obstacle1://关卡一障碍物1
                index = 0;
                break;
            case ObstacleType.obstacle2://关卡一障碍物2
                index = 1;
                break;
            case ObstacleType.diamond://关卡一钻石
                index = 2;
                break;
            case ObstacleType.basketball://关卡一篮球
                index = 3;
                break;
            case ObstacleType.football://关卡一足球
                index = 4;
                break;
            case ObstacleType.chuizi://关卡一锤子
                index = 5;
                break;
            case ObstacleType.gaoqiao_1://关卡一高跷
                index = 6;
                break;
            case ObstacleType.obstacle3://关卡二障碍物3
                index = 7;
                break;
            case ObstacleType.jiguangdeng://关卡二激光灯
                index = 8;
                break;
            case ObstacleType.gaoqiao_2://关卡二高跷
                index = 9;
                break;
            case ObstacleType.coin://关卡二金币
                index = 10;
                break;
            case ObstacleType.chuizi_2://关卡二锤子
                index = 11;
                break;
            case ObstacleType.prop://机械士兵道具
                index = 12;
                break;
            case ObstacleType.greenBall://关卡四绿色球
                index = 13;
                break;
            case ObstacleType.redBall://关卡四红色球
                index = 14;
                break;
            case ObstacleType.yellowBall://关卡四黄色球
                index = 15;
                break;
            case ObstacleType.jiasudai://关卡四+加速代
                index = 16;
                break;
            case ObstacleType.niba://关卡四铌钯
                index = 17;
                break;
            case ObstacleType.dangong://关卡四弹弓
                index = 18;
                break;
            case ObstacleType.percent20://关卡四20%
                index = 19;
                break;
            case ObstacleType.percent40://关卡四40%
                index = 20;
                break;
            case ObstacleType.percent60://关卡四60%
                index = 21;
                break;
            case ObstacleType.percent80://关卡四80%
                index = 22;
                break;
            case ObstacleType.dianchi://关卡四电池
                index = 23;
                break;
            case ObstacleType.qipao://关卡五气泡
                index = 24;
                break;
            default:
                break;
        }

        // The pool name comes from the prefab name, so different prefabs map to different pools;
        // the template is set on each call before a unit is taken.
        string poolName = "Pool_" + obsPrefabList[index].name;
        obsPool = Singletons.Get<Pool_Comp>(poolName);
        obsPool.getList<Obstem>().setTemplate(obsPrefabList[index]);
        // Pools sit under this object at its origin with unit scale.
        obsPool.transform.parent = transform;
        obsPool.transform.localPosition = new Vector3(0f, 0f, 0f);
        obsPool.transform.localScale = new Vector3(1f, 1f, 1f);

        //拿出一个障碍物
        Obstem obs = obsPool.takeUnit<Obstem>();
        //初始化障碍物
        obs.GetComponent<Obstem>().Info(speed, distance, timer, downSpeed);
        //将对象激活
        obs.gameObject.SetActive(true);
        //将对象摆放到跑道源点
        obs.transform.parent = target;
        obs.transform.localPosition = new Vector3(0, 0, 0);
        obs.transform.localRotation = new Quaternion(0, 0, 0, 0);
        //缓存对象，方便销毁
        if (type == ObstacleType.dianchi)
        {
            DianchiList.Add(obs.gameObject);
        }
        else
        {
            createObsList.Add(obs.gameObject);
        }
        return obs;
    }

    /// <summary>
    /// Restores every tracked unit to its pool and then replaces both lists with new empty ones
    /// rather than clearing them.
    /// </summary>
    public void DesObjAll()
    {
        for (int i = 0; i < createObsList.Count; i++)
        {
            createObsList[i].GetComponent<Obstem>().restore();
        }
        createObsList = new List<GameObject>();
        for (int i = 0; i < DianchiList.Count; i++)
        {
            DianchiList[i].GetComponent<Obstem>().restore();
        }
        DianchiList = new List<GameObject>();
        // Stops any battery reveal in progress and resets its counter.
        isShow = false;
        t = 0;
    }
}
