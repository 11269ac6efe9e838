/*
 * A pooled road segment that spawns its own obstacles. Info gathers every child of obsT as a spawn
 * point and has ObstacleControl create an obstacle at each, configured from that point's
 * ObsTypeChoose. restore hands each spawned obstacle back before the segment itself is restored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using JalveTia.Pool;

public class Roadtem : Pooled_BehaviorUnit
{
    /// <summary>
    /// 障碍物位置点父节点
    /// </summary>
    [Header("障碍物位置点父节点")]
    public Transform obsT;
    /// <summary>
    /// 障碍物位置点列表
    /// </summary>
    [Header("障碍物位置点列表")]
    public List<Transform> obsTransList;
    /// <summary>
    /// 障碍物列表
    /// </summary>
    [Header("障碍物列表")]
    public List<Obstem> obsList;
    
   

    protected override void OnInitFirst()
    {

    }

    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {

    }

    public override void restore()
    {
        for (var i = 0; i < obsList.Count; i++)
        {
            obsList[i].restore();
        }
        // Fresh lists are needed because Info only appends; without a restore between calls, each
        // point would be listed and spawned a second time.
        obsList = new List<Obstem>();
        obsTransList = new List<Transform>();
        base.restore();
    }

    public void Info()
    {
        foreach (Transform child in obsT)
        {
            obsTransList.Add(child);
        }
        for (var i = 0; i < obsTransList.Count; i++)
        {
            Obstem obj;
            // Each point must carry an ObsTypeChoose component, which supplies the type, speed,
            // distance, timer and downward speed.
            obj = ObstacleControl._instance.CreateObs(obsTransList[i], obsTransList[i].GetComponent<ObsTypeChoose>().mType, obsTransList[i].GetComponent<ObsTypeChoose>().obsMoveSpeed, obsTransList[i].GetComponent<ObsTypeChoose>().obsMoveDistance, obsTransList[i].GetComponent<ObsTypeChoose>().Timer, obsTransList[i].GetComponent<ObsTypeChoose>().obsMoveDownSpeed);
            obsList.Add(obj);
        }
    }
}
