/*
 * Builds and tears down the track as a chain of pooled road segments, and feeds respawn points and
 * percentage markers to the players and obstacles. Each create method takes a unit from a
 * Pool_Comp looked up by "Pool_" plus the prefab name. It appends the segment to createRoadList
 * and the segment's first child, its end anchor, to roadEndPosfList, so both lists share indexes.
 * Every later segment is then moved onto the previous segment's end anchor. A usual order is
 * CreateStart, then CreateCheckpoint or CreateWarMode, then CreateEnd, with DesObjAll resetting
 * everything. The second child of each segment holds the respawn transforms, which are copied into
 * the relivePos lists of the player and two AI players.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Pool;
using JalveTia.Comp;
using System;

/// <summary>
/// Other scripts reach this component through the static _instance rather than by reference, so
/// only one active copy is expected per scene.
/// </summary>
public class RoadControl : BaseBehavior
{
    /// <summary>
    /// Set in OnInitFirst; remains null until that runs, so callers must not use it earlier.
    /// </summary>
    public static RoadControl _instance;
    [Header("对战模式开始路段")]
    public GameObject roadtemStart_Warmode;
    [Header("关卡模式开始路段")]
    public GameObject roadtemStart_Checkpoint;
    [Header("新手教学路段预制")]
    public GameObject teachRoadtem;
    [Header("结束路段")]
    public GameObject roadtemEnd;
    [Header("难度1道路的预制")]
    public List<GameObject> CheckpointRoadtemList1;
    [Header("难度2道路的预制")]
    public List<GameObject> CheckpointRoadtemList2;
    [Header("难度3道路的预制")]
    public List<GameObject> CheckpointRoadtemList3;
    [Header("难度4道路的预制")]
    public List<GameObject> CheckpointRoadtemList4;
    [Header("对战道路的预制")]
    public List<GameObject> WarModeRoadtemList;
    /// <summary>
    /// Set once a war-mode road named road_pvp07, road_pvp03, road_pvp18 or road_pvp19 has been
    /// placed; while true, CreateWarMode redraws until it gets a name outside that set. It is
    /// cleared only by OnInitSecond and DesObjAll.
    /// </summary>
    [Header("是否已经生成一次跳板路段")]
    public bool isTiaoban;

    /// <summary>
    /// Holds whichever pool the most recent create call fetched; each call overwrites it before
    /// taking a unit, so it carries no state between calls.
    /// </summary>
    [Tooltip("组件对象池")]
    private Pool_Comp roadPool;

    /// <summary>
    /// Segments in placement order; index i pairs with roadEndPosfList[i], and chaining relies on
    /// that pairing.
    /// </summary>
    [Header("生产的道路列表")]
    public List<GameObject> createRoadList;

    /// <summary>
    /// End anchor of each segment in createRoadList, the transform at which the next segment is
    /// placed.
    /// </summary>
    [Header("生产的道路结束位置列表")]
    public List<Transform> roadEndPosfList;

    /// <summary>
    /// Percentage markers created by CreateEnd, kept so DesObjAll can return them.
    /// </summary>
    [Header("道路百分比模型列表")]
    public List<Obstem> percentObsList;

    private void OnEnable()
    {

    }

    /// <summary>
    /// Publishes the singleton during the first init phase so other components can use it in their
    /// own later phases.
    /// </summary>
    protected override void OnInitFirst()
    {
        _instance = this;
    }

    /// <summary>
    /// Starts each session with the flag clear, so one of the four named war roads may be drawn
    /// again.
    /// </summary>
    protected override void OnInitSecond()
    {
        isTiaoban = false;
    }

    protected override void OnUpdate()
    {

    }

    /// <summary>
    /// Returns every placed segment and marker to its pool, then starts fresh lists. The order
    /// matters: restore runs over the old lists before they are dropped.
    /// </summary>
    public void DesObjAll()
    {
        isTiaoban = false;
        for (int i = 0; i < createRoadList.Count; i++)
        {
            createRoadList[i].GetComponent<Roadtem>().restore();
        }

        for (int i = 0; i < percentObsList.Count; i++)
        {
            percentObsList[i].restore();
        }
        // New list objects are assigned rather than the old ones cleared, so any code still
        // holding a reference to an old list keeps its former contents.
        percentObsList = new List<Obstem>();
        createRoadList = new List<GameObject>();
        roadEndPosfList = new List<Transform>();
        // Obstacle cleanup is delegated last, after the road segments and markers have been
        // restored here.
        ObstacleControl._instance.DesObjAll();
    }


    /// <summary>
    /// 路段开始路段
    /// </summary>
    public void CreateStart()
    {
        // The game mode picks which start prefab is used; both branches end with roadPool pointing
        // at the matching pool and its template set.
        if (UIControl._instance.gameMode == GameMode.WarMode)
        {
            string key1 = "Pool_" + roadtemStart_Warmode.name;
            roadPool = Singletons.Get<Pool_Comp>(key1);
            roadPool.getList<Roadtem>().setTemplate(roadtemStart_Warmode);
        }
        else
        {
            string key1 = "Pool_" + roadtemStart_Checkpoint.name;
            roadPool = Singletons.Get<Pool_Comp>(key1);
            roadPool.getList<Roadtem>().setTemplate(roadtemStart_Checkpoint);
        }

        // Parents the pool under this object at the local origin with unit scale, so pooled units
        // live inside the road hierarchy.
        roadPool.transform.parent = transform;
        roadPool.transform.localPosition = new Vector3(0, 0, 0);
        roadPool.transform.localScale = new Vector3(1, 1, 1);

        // The start segment is placed at a fixed world position and is not moved to any anchor,
        // because it is meant to be the first entry in the chain.
        Roadtem roadTu = roadPool.takeUnit<Roadtem>();
        roadTu.gameObject.SetActive(true);
        roadTu.transform.position = new Vector3(0, -0.85f, -10);
        roadTu.transform.localScale = new Vector3(1, 1, 1);
        createRoadList.Add(roadTu.gameObject);

        var children_P = roadTu.transform;

        // Foreach over a Transform yields its direct children in hierarchy order; the list lets
        // the code pick them by index.
        List<Transform> childrenList_P = new List<Transform>();
        foreach (Transform child_P in children_P)
        {
            childrenList_P.Add(child_P);
        }

        // The first child is taken as the end anchor; the prefab must have at least one child or
        // this indexing throws.
        roadEndPosfList.Add(childrenList_P[0]);
    }


    /// <summary>
    /// Adds the tutorial segment after whatever is already in the lists and calls Info on it before
    /// activation.
    /// </summary>
    public void CreateTeach()
    {
        string key1 = "Pool_" + teachRoadtem.name;
        roadPool = Singletons.Get<Pool_Comp>(key1);
        roadPool.getList<Roadtem>().setTemplate(teachRoadtem);

        roadPool.transform.parent = transform;
        roadPool.transform.localPosition = new Vector3(0, 0, 0);
        roadPool.transform.localScale = new Vector3(1, 1, 1);

        Roadtem roadTu = roadPool.takeUnit<Roadtem>();
        roadTu.GetComponent<Roadtem>().Info();
        roadTu.gameObject.SetActive(true);
        roadTu.transform.position = new Vector3(0, -0.85f, -10);
        roadTu.transform.localScale = new Vector3(1, 1, 1);
        createRoadList.Add(roadTu.gameObject);

        var children_P = roadTu.transform;

        List<Transform> childrenList_P = new List<Transform>();
        foreach (Transform child_P in children_P)
        {
            childrenList_P.Add(child_P);
        }

        roadEndPosfList.Add(childrenList_P[0]);
        // Moves the new segment onto the end anchor of the segment before it, at index Count - 2.
        // At least one segment, normally from CreateStart, must already be in the list, or the
        // index is -1.
        createRoadList[createRoadList.Count - 1].transform.position = roadEndPosfList[createRoadList.Count - 2].transform.position;

    }


    /// <summary>
    /// Appends the end segment, then collects respawn points from every segment and drops four
    /// percentage markers along the track. It needs an earlier segment to attach to and a player
    /// plus at least two AI players.
    /// </summary>
    public void CreateEnd()
    {
        string key1 = "Pool_" + roadtemEnd.name;
        roadPool = Singletons.Get<Pool_Comp>(key1);
        roadPool.getList<Roadtem>().setTemplate(roadtemEnd);

        roadPool.transform.parent = transform;
        roadPool.transform.localPosition = new Vector3(0, 0, 0);
        roadPool.transform.localScale = new Vector3(1, 1, 1);

        Roadtem roadTu = roadPool.takeUnit<Roadtem>();
        roadTu.gameObject.SetActive(true);
        roadTu.transform.position = new Vector3(0, -0.85f, -10);
        roadTu.transform.localScale = new Vector3(1, 1, 1);
        createRoadList.Add(roadTu.gameObject);

        var children_P = roadTu.transform;

        List<Transform> childrenList_P = new List<Transform>();
        foreach (Transform child_P in children_P)
        {
            childrenList_P.Add(child_P);
        }

        roadEndPosfList.Add(childrenList_P[0]);
        // Same chaining step as in CreateTeach: the end segment sits on the previous segment's end
        // anchor.
        createRoadList[createRoadList.Count - 1].transform.position = roadEndPosfList[createRoadList.Count - 2].transform.position;
        // Walks all segments, not only the new one, so respawn transforms from every segment in
        // the list are appended to the three relivePos lists.
        foreach (var item in createRoadList)
        {

            List<Transform> childrenList_P2 = new List<Transform>();
            foreach (Transform child_P in item.transform)
            {
                childrenList_P2.Add(child_P);
            }
            // The second child of a segment is treated as a container; each of its direct children
            // becomes one respawn point, so every road prefab needs at least two children.
            foreach (Transform cha3 in childrenList_P2[1])
            {
                Player._instance.relivePos.Add(cha3);
                UIControl._instance.AIPlayers[0].relivePos.Add(cha3);
                UIControl._instance.AIPlayers[1].relivePos.Add(cha3);
            }
        }

        // The z of the end segment's end anchor is used as the track length. The markers are
        // placed at fixed fractions of that value, measured from world z = 0.
        float pos_z = childrenList_P[0].position.z;
        for (int i = 0; i < Player._instance.relivePos.Count; i++)
        {
            // Picks the first respawn point in list order whose z reaches 20% of the length. With
            // pos_z = 200, the threshold is 40, and the first entry with z >= 40 gets the marker.
            // This is the first match in list order, not necessarily the closest one. If none
            // qualifies, no marker is made.
            if (Player._instance.relivePos[i].position.z >= pos_z * 0.2f)
            {
                Obstem os = ObstacleControl._instance.CreateObs(Player._instance.relivePos[i], ObstacleType.percent20, 0, 0, 0, 0);
                percentObsList.Add(os);
                break;
            }
        }
        // Same search at 40%. With pos_z = 200 this is 80. Each of the four loops scans from the
        // start of the list independently.
        for (int i = 0; i < Player._instance.relivePos.Count; i++)
        {
            if (Player._instance.relivePos[i].position.z >= pos_z * 0.4f)
            {
                Obstem os = ObstacleControl._instance.CreateObs(Player._instance.relivePos[i], ObstacleType.percent40, 0, 0, 0, 0);
                percentObsList.Add(os);
                break;
            }
        }
        for (int i = 0; i < Player._instance.relivePos.Count; i++)
        {
            if (Player._instance.relivePos[i].position.z >= pos_z * 0.6f)
            {
                Obstem os = ObstacleControl._instance.CreateObs(Player._instance.relivePos[i], ObstacleType.percent60, 0, 0, 0, 0);
                percentObsList.Add(os);
                break;
            }
        }
        for (int i = 0; i < Player._instance.relivePos.Count; i++)
        {
            if (Player._instance.relivePos[i].position.z >= pos_z * 0.8f)
            {
                Obstem os = ObstacleControl._instance.CreateObs(Player._instance.relivePos[i], ObstacleType.percent80, 0, 0, 0, 0);
                percentObsList.Add(os);
                break;
            }
        }
        // Runs after all four markers exist, as the last step of building the end of the track.
        ObstacleControl._instance.HideDianchi();
    }

    /// <summary>
    /// Reads the saved checkpoint id and builds that level's road set. For ids 1 to 4 and any
    /// higher id, it builds six segments; a missing key counts as id 0.
    /// </summary>
    public void CreateCheckpoint()
    {
        // Id 0 adds the single tutorial segment, chained the same way as in CreateTeach. This
        // branch does not copy respawn points, so CreateEnd is the first to gather them for this
        // layout.
        if (GameData._instance.GetInt("currentPointID", 0) == 0)
        {
            string key1 = "Pool_" + teachRoadtem.name;
            roadPool = Singletons.Get<Pool_Comp>(key1);
            roadPool.getList<Roadtem>().setTemplate(teachRoadtem);

            roadPool.transform.parent = transform;
            roadPool.transform.localPosition = new Vector3(0, 0, 0);
            roadPool.transform.localScale = new Vector3(1, 1, 1);

            Roadtem roadTu = roadPool.takeUnit<Roadtem>();
            roadTu.GetComponent<Roadtem>().Info();
            roadTu.gameObject.SetActive(true);
            roadTu.transform.position = new Vector3(0, -0.85f, -10);
            roadTu.transform.localScale = new Vector3(1, 1, 1);
            createRoadList.Add(roadTu.gameObject);

            var children_P = roadTu.transform;

            List<Transform> childrenList_P = new List<Transform>();
            foreach (Transform child_P in children_P)
            {
                childrenList_P.Add(child_P);
            }

            roadEndPosfList.Add(childrenList_P[0]);
            createRoadList[createRoadList.Count - 1].transform.position = roadEndPosfList[createRoadList.Count - 2].transform.position;

        }
        else if (GameData._instance.GetInt("currentPointID", 0) == 1)
        {
            // Draws six prefabs at random from the difficulty-1 list. Random.Range with int bounds
            // excludes the upper bound, so every index is valid, and the same prefab can be drawn
            // more than once.
            for (int i = 0; i < 6; i++)
            {
                // An empty CheckpointRoadtemList1 would give an index of 0 into an empty list, so
                // the list must have entries.
                int ran = UnityEngine.Random.Range(0, CheckpointRoadtemList1.Count);
                string key = "Pool_" + CheckpointRoadtemList1[ran].name;
                roadPool = Singletons.Get<Pool_Comp>(key);
                roadPool.getList<Roadtem>().setTemplate(CheckpointRoadtemList1[ran]);

                roadPool.transform.parent = transform;
                roadPool.transform.localPosition = new Vector3(0, 0, 0);
                roadPool.transform.localScale = new Vector3(1, 1, 1);

                Roadtem roadTu = roadPool.takeUnit<Roadtem>();
                roadTu.GetComponent<Roadtem>().Info();
                roadTu.gameObject.SetActive(true);
                // Temporary spawn position; every segment after index 0 is moved onto an anchor in
                // the next loop.
                roadTu.transform.position = new Vector3(0, -0.8f, -10);
                roadTu.transform.localScale = new Vector3(1, 1, 1);
                createRoadList.Add(roadTu.gameObject);

                var children_P = roadTu.transform;

                List<Transform> childrenList_P = new List<Transform>();
                foreach (Transform child_P in children_P)
                {
                    childrenList_P.Add(child_P);
                }

                roadEndPosfList.Add(childrenList_P[0]);
            }
            // Chains the whole list in ascending order. Moving segment i-1 also moves its end
            // anchor, because that anchor is its child, so earlier segments must be placed first.
            // Index 0, usually the start segment, stays where it is.
            for (int i = 1; i < createRoadList.Count; i++)
            {
                createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
            }
            // Copies respawn points from every segment in the list, including any start segment,
            // into the player and both AI lists.
            foreach (var item in createRoadList)
            {

                List<Transform> childrenList_P2 = new List<Transform>();
                foreach (Transform child_P in item.transform)
                {
                    childrenList_P2.Add(child_P);
                }
                // Requires each segment to have a second child whose children are the respawn
                // transforms.
                foreach (Transform cha3 in childrenList_P2[1])
                {
                    Player._instance.relivePos.Add(cha3);
                    UIControl._instance.AIPlayers[0].relivePos.Add(cha3);
                    UIControl._instance.AIPlayers[1].relivePos.Add(cha3);
                }
            }
        }
        else if (GameData._instance.GetInt("currentPointID", 0) == 2)
        {
            for (int i = 0; i < 6; i++)
            {
                int ran = UnityEngine.Random.Range(0, CheckpointRoadtemList2.Count);
                string key = "Pool_" + CheckpointRoadtemList2[ran].name;
                roadPool = Singletons.Get<Pool_Comp>(key);
                roadPool.getList<Roadtem>().setTemplate(CheckpointRoadtemList2[ran]);

                roadPool.transform.parent = transform;
                roadPool.transform.localPosition = new Vector3(0, 0, 0);
                roadPool.transform.localScale = new Vector3(1, 1, 1);

                Roadtem roadTu = roadPool.takeUnit<Roadtem>();
                roadTu.GetComponent<Roadtem>().Info();
                roadTu.gameObject.SetActive(true);
                roadTu.transform.position = new Vector3(0, -0.8f, -10);
                roadTu.transform.localScale = new Vector3(1, 1, 1);
                createRoadList.Add(roadTu.gameObject);

                var children_P = roadTu.transform;

                List<Transform> childrenList_P = new List<Transform>();
                foreach (Transform child_P in children_P)
                {
                    childrenList_P.Add(child_P);
                }

                roadEndPosfList.Add(childrenList_P[0]);
            }
            for (int i = 1; i < createRoadList.Count; i++)
            {
                createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
            }
            foreach (var item in createRoadList)
            {

                List<Transform> childrenList_P2 = new List<Transform>();
                foreach (Transform child_P in item.transform)
                {
                    childrenList_P2.Add(child_P);
                }
                foreach (Transform cha3 in childrenList_P2[1])
                {
                    Player._instance.relivePos.Add(cha3);
                    UIControl._instance.AIPlayers[0].relivePos.Add(cha3);
                    UIControl._instance.AIPlayers[1].relivePos.Add(cha3);
                }
            }
        }
        else if (GameData._instance.GetInt("currentPointID", 0) == 3)
        {
            // Id 3 mixes two difficulties. Three rounds each add one difficulty-2 prefab and then
            // one difficulty-3 prefab, giving the fixed order 2, 3, 2, 3, 2, 3.
            List<GameObject> list = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                int ran = UnityEngine.Random.Range(0, CheckpointRoadtemList2.Count);
                int ran1 = UnityEngine.Random.Range(0, CheckpointRoadtemList3.Count);
                list.Add(CheckpointRoadtemList2[ran]);
                list.Add(CheckpointRoadtemList3[ran1]);
            }

            // Here the index is just the loop counter, so the prefabs are placed in the order
            // built above.
            for (int i = 0; i < 6; i++)
            {
                int ran = i;
                string key = "Pool_" + list[ran].name;
                roadPool = Singletons.Get<Pool_Comp>(key);
                roadPool.getList<Roadtem>().setTemplate(list[ran]);

                roadPool.transform.parent = transform;
                roadPool.transform.localPosition = new Vector3(0, 0, 0);
                roadPool.transform.localScale = new Vector3(1, 1, 1);

                Roadtem roadTu = roadPool.takeUnit<Roadtem>();
                roadTu.GetComponent<Roadtem>().Info();
                roadTu.gameObject.SetActive(true);
                roadTu.transform.position = new Vector3(0, -0.8f, -10);
                roadTu.transform.localScale = new Vector3(1, 1, 1);
                createRoadList.Add(roadTu.gameObject);

                var children_P = roadTu.transform;

                List<Transform> childrenList_P = new List<Transform>();
                foreach (Transform child_P in children_P)
                {
                    childrenList_P.Add(child_P);
                }

                roadEndPosfList.Add(childrenList_P[0]);
            }
            for (int i = 1; i < createRoadList.Count; i++)
            {
                createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
            }
            foreach (var item in createRoadList)
            {

                List<Transform> childrenList_P2 = new List<Transform>();
                foreach (Transform child_P in item.transform)
                {
                    childrenList_P2.Add(child_P);
                }
                foreach (Transform cha3 in childrenList_P2[1])
                {
                    Player._instance.relivePos.Add(cha3);
                    UIControl._instance.AIPlayers[0].relivePos.Add(cha3);
                    UIControl._instance.AIPlayers[1].relivePos.Add(cha3);
                }
            }
        }
        else if (GameData._instance.GetInt("currentPointID", 0) == 4)
        {
            // Id 4 draws all six segments from the difficulty-3 list.
            for (int i = 0; i < 6; i++)
            {
                int ran = UnityEngine.Random.Range(0, CheckpointRoadtemList3.Count);
                string key = "Pool_" + CheckpointRoadtemList3[ran].name;
                roadPool = Singletons.Get<Pool_Comp>(key);
                roadPool.getList<Roadtem>().setTemplate(CheckpointRoadtemList3[ran]);

                roadPool.transform.parent = transform;
                roadPool.transform.localPosition = new Vector3(0, 0, 0);
                roadPool.transform.localScale = new Vector3(1, 1, 1);

                Roadtem roadTu = roadPool.takeUnit<Roadtem>();
                roadTu.GetComponent<Roadtem>().Info();
                roadTu.gameObject.SetActive(true);
                roadTu.transform.position = new Vector3(0, -0.8f, -10);
                roadTu.transform.localScale = new Vector3(1, 1, 1);
                createRoadList.Add(roadTu.gameObject);

                var children_P = roadTu.transform;

                List<Transform> childrenList_P = new List<Transform>();
                foreach (Transform child_P in children_P)
                {
                    childrenList_P.Add(child_P);
                }

                roadEndPosfList.Add(childrenList_P[0]);
            }
            for (int i = 1; i < createRoadList.Count; i++)
            {
                createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
            }
            foreach (var item in createRoadList)
            {

                List<Transform> childrenList_P2 = new List<Transform>();
                foreach (Transform child_P in item.transform)
                {
                    childrenList_P2.Add(child_P);
                }
                foreach (Transform cha3 in childrenList_P2[1])
                {
                    Player._instance.relivePos.Add(cha3);
                    UIControl._instance.AIPlayers[0].relivePos.Add(cha3);
                    UIControl._instance.AIPlayers[1].relivePos.Add(cha3);
                }
            }
        }
        else
        {
            // Any other id, including values above 4, uses the difficulty-4 list.
            for (int i = 0; i < 6; i++)
            {
                int ran = UnityEngine.Random.Range(0, CheckpointRoadtemList4.Count);
                string key = "Pool_" + CheckpointRoadtemList4[ran].name;
                roadPool = Singletons.Get<Pool_Comp>(key);
                roadPool.getList<Roadtem>().setTemplate(CheckpointRoadtemList4[ran]);

                roadPool.transform.parent = transform;
                roadPool.transform.localPosition = new Vector3(0, 0, 0);
                roadPool.transform.localScale = new Vector3(1, 1, 1);

                Roadtem roadTu = roadPool.takeUnit<Roadtem>();
                roadTu.GetComponent<Roadtem>().Info();
                roadTu.gameObject.SetActive(true);
                roadTu.transform.position = new Vector3(0, -0.8f, -10);
                roadTu.transform.localScale = new Vector3(1, 1, 1);
                createRoadList.Add(roadTu.gameObject);

                var children_P = roadTu.transform;

                List<Transform> childrenList_P = new List<Transform>();
                foreach (Transform child_P in children_P)
                {
                    childrenList_P.Add(child_P);
                }

                roadEndPosfList.Add(childrenList_P[0]);
            }
            for (int i = 1; i < createRoadList.Count; i++)
            {
                createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
            }
            foreach (var item in createRoadList)
            {

                List<Transform> childrenList_P2 = new List<Transform>();
                foreach (Transform child_P in item.transform)
                {
                    childrenList_P2.Add(child_P);
                }
                foreach (Transform cha3 in childrenList_P2[1])
                {
                    Player._instance.relivePos.Add(cha3);
                    UIControl._instance.AIPlayers[0].relivePos.Add(cha3);
                    UIControl._instance.AIPlayers[1].relivePos.Add(cha3);
                }
            }
        }
    }

    /// <summary>
    /// Builds six war-mode segments, using the player's level index to choose which part of
    /// WarModeRoadtemList is drawn from. No respawn points are gathered here; that happens later in
    /// CreateEnd.
    /// </summary>
    public void CreateWarMode()
    {
        int _levelIndex = UserData._instance.MyLevelInfo.LevelIndex;
        Debug.LogError("当前等级...." + _levelIndex);
        // Level 1 or lower draws only from index 10 up to the end of the list. The list therefore
        // needs more than ten entries.
        if (_levelIndex <= 1)
        {
            for (int i = 0; i < 6; i++)
            {
                // This first draw is the candidate that the else branch checks while isTiaoban is
                // already set.
                int ran = UnityEngine.Random.Range(10, WarModeRoadtemList.Count);

                // Before any of the four named roads has appeared, any draw is accepted; drawing
                // one of them sets the flag for the rest of this call and for later calls.
                if (!isTiaoban)
                {
                    ran = UnityEngine.Random.Range(10, WarModeRoadtemList.Count);
                    if (WarModeRoadtemList[ran].name == "road_pvp07" || WarModeRoadtemList[ran].name == "road_pvp03" || WarModeRoadtemList[ran].name == "road_pvp18" || WarModeRoadtemList[ran].name == "road_pvp19")
                    {
                        isTiaoban = true;
                    }
                }
                else
                {
                    // Once the flag is set, the code keeps redrawing until the name is outside the
                    // four, so at most one of them appears until the flag is reset.
                    while (WarModeRoadtemList[ran].name == "road_pvp07" || WarModeRoadtemList[ran].name == "road_pvp03" || WarModeRoadtemList[ran].name == "road_pvp18" || WarModeRoadtemList[ran].name == "road_pvp19")
                    {
                        ran = UnityEngine.Random.Range(10, WarModeRoadtemList.Count);
                    }
                }

                string key = "Pool_" + WarModeRoadtemList[ran].name;
                roadPool = Singletons.Get<Pool_Comp>(key);
                roadPool.getList<Roadtem>().setTemplate(WarModeRoadtemList[ran]);

                roadPool.transform.parent = transform;
                roadPool.transform.localPosition = new Vector3(0, 0, 0);
                roadPool.transform.localScale = new Vector3(1, 1, 1);

                Roadtem roadTu = roadPool.takeUnit<Roadtem>();
                roadTu.GetComponent<Roadtem>().Info();
                roadTu.gameObject.SetActive(true);
                roadTu.transform.position = new Vector3(0, -0.8f, -10);
                roadTu.transform.localScale = new Vector3(1, 1, 1);
                createRoadList.Add(roadTu.gameObject);

                var children_P = roadTu.transform;

                List<Transform> childrenList_P = new List<Transform>();
                foreach (Transform child_P in children_P)
                {
                    childrenList_P.Add(child_P);
                }

                roadEndPosfList.Add(childrenList_P[0]);
            }
            for (int i = 1; i < createRoadList.Count; i++)
            {
                createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
            }
        }

        else if (_levelIndex <= 4)
        {
            // Levels 2 to 4 split the run: segments 0 to 2 come from index 10 upward and segments
            // 3 to 5 from indexes 0 to 9. The single isTiaoban flag covers both halves.
            for (int i = 0; i < 6; i++)
            {
                int ran = 0;
                // First half of the run, drawn from the upper part of the list as at the lowest
                // levels.
                if (i < 3)
                {
                    ran = UnityEngine.Random.Range(10, WarModeRoadtemList.Count);
                    if (!isTiaoban)
                    {
                        ran = UnityEngine.Random.Range(10, WarModeRoadtemList.Count);
                        if (WarModeRoadtemList[ran].name == "road_pvp07" || WarModeRoadtemList[ran].name == "road_pvp03" || WarModeRoadtemList[ran].name == "road_pvp18" || WarModeRoadtemList[ran].name == "road_pvp19")
                        {
                            isTiaoban = true;
                        }
                    }
                    else
                    {
                        while (WarModeRoadtemList[ran].name == "road_pvp07" || WarModeRoadtemList[ran].name == "road_pvp03" || WarModeRoadtemList[ran].name == "road_pvp18" || WarModeRoadtemList[ran].name == "road_pvp19")
                        {
                            ran = UnityEngine.Random.Range(10, WarModeRoadtemList.Count);
                        }
                    }

                }
                else
                {
                    // Second half of the run, with indexes 0 to 9 only, because the int upper
                    // bound 10 is excluded.
                    ran = UnityEngine.Random.Range(0, 10);
                    if (!isTiaoban)
                    {
                        ran = UnityEngine.Random.Range(0, 10);
                        if (WarModeRoadtemList[ran].name == "road_pvp07" || WarModeRoadtemList[ran].name == "road_pvp03" || WarModeRoadtemList[ran].name == "road_pvp18" || WarModeRoadtemList[ran].name == "road_pvp19")
                        {
                            isTiaoban = true;
                        }
                    }
                    else
                    {
                        while (WarModeRoadtemList[ran].name == "road_pvp07" || WarModeRoadtemList[ran].name == "road_pvp03" || WarModeRoadtemList[ran].name == "road_pvp18" || WarModeRoadtemList[ran].name == "road_pvp19")
                        {
                            ran = UnityEngine.Random.Range(0, 10);
                        }
                    }
                }
               

                string key = "Pool_" + WarModeRoadtemList[ran].name;
                roadPool = Singletons.Get<Pool_Comp>(key);
                roadPool.getList<Roadtem>().setTemplate(WarModeRoadtemList[ran]);

                roadPool.transform.parent = transform;
                roadPool.transform.localPosition = new Vector3(0, 0, 0);
                roadPool.transform.localScale = new Vector3(1, 1, 1);

                Roadtem roadTu = roadPool.takeUnit<Roadtem>();
                roadTu.GetComponent<Roadtem>().Info();
                roadTu.gameObject.SetActive(true);
                roadTu.transform.position = new Vector3(0, -0.8f, -10);
                roadTu.transform.localScale = new Vector3(1, 1, 1);
                createRoadList.Add(roadTu.gameObject);

                var children_P = roadTu.transform;

                List<Transform> childrenList_P = new List<Transform>();
                foreach (Transform child_P in children_P)
                {
                    childrenList_P.Add(child_P);
                }

                roadEndPosfList.Add(childrenList_P[0]);
            }
            for (int i = 1; i < createRoadList.Count; i++)
            {
                createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
            }
        }
        else
        {
            // Level 5 and above draw all six segments from indexes 0 to 9, under the same rule
            // about the four named roads.
            for (int i = 0; i < 6; i++)
            {
                int ran = UnityEngine.Random.Range(0, 10);
                if (!isTiaoban)
                {
                    ran = UnityEngine.Random.Range(0, 10);
                    if (WarModeRoadtemList[ran].name == "road_pvp07" || WarModeRoadtemList[ran].name == "road_pvp03" || WarModeRoadtemList[ran].name == "road_pvp18" || WarModeRoadtemList[ran].name == "road_pvp19")
                    {
                        isTiaoban = true;
                    }
                }
                else
                {
                    while (WarModeRoadtemList[ran].name == "road_pvp07" || WarModeRoadtemList[ran].name == "road_pvp03" || WarModeRoadtemList[ran].name == "road_pvp18" || WarModeRoadtemList[ran].name == "road_pvp19")
                    {
                        ran = UnityEngine.Random.Range(0, 10);
                    }
                }
                string key = "Pool_" + WarModeRoadtemList[ran].name;
                roadPool = Singletons.Get<Pool_Comp>(key);
                roadPool.getList<Roadtem>().setTemplate(WarModeRoadtemList[ran]);

                roadPool.transform.parent = transform;
                roadPool.transform.localPosition = new Vector3(0, 0, 0);
                roadPool.transform.localScale = new Vector3(1, 1, 1);

                Roadtem roadTu = roadPool.takeUnit<Roadtem>();
                roadTu.GetComponent<Roadtem>().Info();
                roadTu.gameObject.SetActive(true);
                roadTu.transform.position = new Vector3(0, -0.8f, -10);
                roadTu.transform.localScale = new Vector3(1, 1, 1);
                createRoadList.Add(roadTu.gameObject);

                var children_P = roadTu.transform;

                List<Transform> childrenList_P = new List<Transform>();
                foreach (Transform child_P in children_P)
                {
                    childrenList_P.Add(child_P);
                }

                roadEndPosfList.Add(childrenList_P[0]);
            }
            for (int i = 1; i < createRoadList.Count; i++)
            {
                createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
            }
        }
    }

    /// <summary>
    /// Appends a single segment built from the first war-mode prefab and chains it after the
    /// existing ones.
    /// </summary>
    public void CreateEasy()
    {
        string key = "Pool_" + WarModeRoadtemList[0].name;
        roadPool = Singletons.Get<Pool_Comp>(key);
        roadPool.getList<Roadtem>().setTemplate(WarModeRoadtemList[0]);

        roadPool.transform.parent = transform;
        roadPool.transform.localPosition = new Vector3(0, 0, 0);
        roadPool.transform.localScale = new Vector3(1, 1, 1);

        Roadtem roadTu = roadPool.takeUnit<Roadtem>();
        roadTu.GetComponent<Roadtem>().Info();
        roadTu.gameObject.SetActive(true);
        roadTu.transform.position = new Vector3(0, -0.8f, -10);
        roadTu.transform.localScale = new Vector3(1, 1, 1);
        createRoadList.Add(roadTu.gameObject);

        var children_P = roadTu.transform;

        List<Transform> childrenList_P = new List<Transform>();
        foreach (Transform child_P in children_P)
        {
            childrenList_P.Add(child_P);
        }

        roadEndPosfList.Add(childrenList_P[0]);
        // Re-chains the whole list from index 1. Segments that are already in place land on the
        // same anchors again, so in effect only the new last segment moves.
        for (int i = 1; i < createRoadList.Count; i++)
        {
            createRoadList[i].transform.position = roadEndPosfList[i - 1].transform.position;
        }
    }



    /// <summary>
    /// Recycles the oldest segment and appends a new one at the far end. Removing index 0 from both
    /// lists keeps the pairing between segments and anchors intact.
    /// </summary>
    public void CreateOne()
    {
        // The oldest segment goes back to its pool before it is removed from the list.
        createRoadList[0].GetComponent<Roadtem>().restore();
        createRoadList.Remove(createRoadList[0]);
        roadEndPosfList.Remove(roadEndPosfList[0]);

        // Always uses the prefab at index 3 of the difficulty-1 list, so that list needs at least
        // four entries.
        int ran = 3;
        string key = "Pool_" + CheckpointRoadtemList1[ran].name;
        roadPool = Singletons.Get<Pool_Comp>(key);
        roadPool.getList<Roadtem>().setTemplate(CheckpointRoadtemList1[ran]);

        roadPool.transform.parent = transform;
        roadPool.transform.localPosition = new Vector3(0, 0, 0);
        roadPool.transform.localScale = new Vector3(1, 1, 1);

        Roadtem roadTu = roadPool.takeUnit<Roadtem>();
        roadTu.GetComponent<Roadtem>().Info();
        roadTu.gameObject.SetActive(true);
        roadTu.transform.position = new Vector3(0, 0, 0);
        roadTu.transform.localScale = new Vector3(1, 1, 1);
        createRoadList.Add(roadTu.gameObject);

        // After the removal, the last anchor in the list belongs to the previous newest segment,
        // so the new one joins the far end of the chain.
        roadTu.transform.position = roadEndPosfList[roadEndPosfList.Count - 1].transform.position;

        var children_P = roadTu.transform;

        List<Transform> childrenList_P = new List<Transform>();
        foreach (Transform child_P in children_P)
        {
            childrenList_P.Add(child_P);
        }

        roadEndPosfList.Add(childrenList_P[0]);

        // Only the new segment's respawn points are added here. With no second child on that
        // prefab, the indexing throws.
        foreach (Transform cha3 in childrenList_P[1])
        {
            Player._instance.relivePos.Add(cha3);
            UIControl._instance.AIPlayers[0].relivePos.Add(cha3);
            UIControl._instance.AIPlayers[1].relivePos.Add(cha3);
        }
    }
}
