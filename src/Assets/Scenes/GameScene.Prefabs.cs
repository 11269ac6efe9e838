/*
 * Builds the game scene's prefabs in code under SceneKit's prefabs object. There are two groups:
 * the obstacle and pickup list, indexed in ObstacleType order, and the road segments that Roads
 * hands to RoadControl. Each obstacle is a root with Obstem and a trigger BoxCollider, either on a
 * child or on the root itself; the trigger's layer and tag tell the ball what it touched, and some
 * obstacles add clips whose events call methods by name. Each road is a Roadtem root with children
 * end, relive and obsT, one ObsTypeChoose per spawn point under obsT, and Feature triggers after
 * them.
 */
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Game场景的预制：障碍物（按ObstacleType顺序）和路段（子物体0为终点位置，1为复活点，obsT为障碍物生成点）
/// </summary>
public static partial class GameScene
{
    const float PieceLength = 300f;
    const float WarRoadLength = 200f;

    // 障碍物预制，下标与ObstacleControl.CreateObs里的index一致
    static List<GameObject> Obstacles()
    {
        // The position in this list is the index: there are 25 entries, 0 to 24, so coin is 10,
        // the prop box 12 and qipao 24. Inserting or removing an entry shifts every later index
        // away from the ObstacleType it should match.
        return new List<GameObject>
        {
            Obstacle("obstacle1", Layer.obstacle),
            Obstacle("obstacle2", Layer.obstacle),
            Obstacle("diamond", Layer.diamond),
            Obstacle("basketball", Layer.basketball),
            Obstacle("football", Layer.football),
            Hammer("chuizi"),
            Obstacle("gaoqiao_1", Layer.obstacle),
            Fist("obstacle3", "playAnima", "attack1"),
            Laser(),
            Obstacle("gaoqiao_2", Layer.obstacle),
            OnRoot("coin", Layer.coin, "Untagged", true),
            Hammer("chuizi_2"),
            PropBox(),
            OnRoot("greenBall", Layer.greenBall),
            OnRoot("redBall", Layer.redBall),
            OnRoot("yellowBall", Layer.yellowBall),
            Obstacle("jiasudai", Layer.jiasudai),
            Obstacle("niba", Layer.niba),
            Fist("dangong", "dangong", "attack2"),
            Marker("percent20"),
            Marker("percent40"),
            Marker("percent60"),
            Marker("percent80"),
            OnRoot("dianchi", Layer.prop, "dianchi"),
            Obstacle("qipao", Layer.prop, "qipao"),
        };
    }

    static GameObject Marker(string name)
    {
        // Every prefab is built on this, so each root carries an Obstem; the four percent markers
        // are nothing more than this and have no collider.
        GameObject root = Obj(name, prefabs, false);
        root.AddComponent<Obstem>();
        return root;
    }

    static BoxCollider Trigger(GameObject go, int layer, string tag)
    {
        go.layer = layer;
        go.tag = tag;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(2, 2, 1);
        return box;
    }

    // 触发器在子物体上（碰到的是子物体，障碍物脚本在父物体上）
    static GameObject Obstacle(string name, int layer, string tag = "Untagged")
    {
        GameObject root = Marker(name);
        root.AddComponent<Animator>();
        // The trigger is the root's first child, which Laser relies on through GetChild(0).
        GameObject trigger = Obj("trigger", root.transform);
        Trigger(trigger, layer, tag);
        trigger.AddComponent<Animator>();
        return root;
    }

    // 触发器在障碍物自身上（金币、彩蛋、电池）
    static GameObject OnRoot(string name, int layer, string tag = "Untagged", bool childToo = false)
    {
        GameObject root = Marker(name);
        Trigger(root, layer, tag);
        Obj("model", root.transform).layer = childToo ? layer : 0;
        return root;
    }

    // 锤子：一直摆动（OnEnable播放的Idle循环），每次锤下动画事件调用Obstem.PlaySound
    static GameObject Hammer(string name)
    {
        GameObject root = Obstacle(name, Layer.obstacle);
        Obstem obstem = root.GetComponent<Obstem>();
        obstem.anima = root.AddComponent<Animation>();
        // A looping 2 s clip with its event at 1 s, so PlaySound is sent once per 2 s swing; the
        // root also keeps the Animator that Obstacle added.
        obstem.anima.AddClip("Idle", 2f, true, (1f, "PlaySound"));
        return root;
    }

    // 激光灯：球进入光柱时Animator触发jiguang，动画事件调用EffectManager.ShowEffect（特效；2秒后还在光柱里就有音效和镜头震动）
    static GameObject Laser()
    {
        GameObject root = Obstacle("jiguangdeng", Layer.jiguangdeng);
        // Child 0 is the trigger that Obstacle made; its box is stretched to 60 long on z for the
        // beam.
        GameObject beam = root.transform.GetChild(0).gameObject;
        beam.GetComponent<BoxCollider>().size = new Vector3(2, 2, 60);
        beam.GetComponent<Animator>().AddClip("jiguang", 3f, false, (0f, "ShowEffect"));
        Wire(beam.AddComponent<EffectManager>());
        return root;
    }

    // 弹簧拳、弹弓：动画物体下的触发器，动画播完后障碍物回收
    static GameObject Fist(string name, string tag, string clip)
    {
        GameObject root = Marker(name);
        // The trigger is parented under the animated child so it moves with the clip; neither Idle
        // (1 s) nor the attack clip (0.5 s) loops.
        Animation anima = Obj("anima", root.transform).AddComponent<Animation>();
        anima.AddClip("Idle", 1f);
        anima.AddClip(clip, 0.5f);
        GameObject trigger = Obj("trigger", anima.transform);
        Trigger(trigger, Layer.prop, tag);
        Obstem obstem = root.GetComponent<Obstem>();
        obstem.anima = anima;
        obstem.triigers.Add(trigger.transform);
        return root;
    }

    // 随机道具箱：PropControl在触发器上
    static GameObject PropBox()
    {
        GameObject root = Marker("prop");
        GameObject box = Obj("box", root.transform);
        Trigger(box, Layer.prop, "prop");
        box.AddComponent<PropControl>().prop = Obj("model", box.transform);
        return root;
    }

    static void Roads(RoadControl roads)
    {
        roads.roadtemStart_Checkpoint = Road("road_start", 30f);
        roads.roadtemStart_Warmode = Road("road_start_pvp", 30f);
        roads.roadtemEnd = Road("road_end", 40f);
        // Both end triggers are 12 wide and 24 high around y 0.85, so they span about y -11.15 to
        // 12.85, where the default height of 4 would stop at 2.85.
        Feature(roads.roadtemEnd, "endJump", Layer.endJump, 5f, height: 24f); // 换道时跳起的球、飞碟上的球（y约10）也要碰到终点
        Feature(roads.roadtemEnd, "endLine", Layer.end, 30f, height: 24f).AddComponent<Animator>();
        // One 300-long piece with fixed spots. The three teach triggers below lie ahead of what
        // they teach: 40 before the block at 70, 100 before the one at 130, and 160 before the
        // speed strip at 170.
        roads.teachRoadtem = Road("road_teach", 300f,
            (ObstacleType.coin, 0, 10), (ObstacleType.obstacle1, 0, 70), (ObstacleType.coin, -4, 70), (ObstacleType.obstacle1, -4, 130),
            (ObstacleType.coin, 0, 130), (ObstacleType.jiasudai, 0, 170), (ObstacleType.obstacle1, 4, 230), (ObstacleType.coin, 0, 230),
            (ObstacleType.obstacle1, -4, 270), (ObstacleType.coin, 0, 270));
        Feature(roads.teachRoadtem, "leftTeach", Layer.prop, 40f, "leftTeach");
        Feature(roads.teachRoadtem, "rightTeach", Layer.prop, 100f, "rightTeach");
        Feature(roads.teachRoadtem, "jiasudaiTeach", Layer.prop, 160f, "jiasudaiTeach");
        roads.CheckpointRoadtemList1 = new List<GameObject>
        {
            Piece("road_1_1", ObstacleType.niba, ObstacleType.obstacle1, ObstacleType.obstacle1),
            Piece("road_1_2", ObstacleType.jiasudai, ObstacleType.obstacle2, ObstacleType.obstacle2),
        };
        roads.CheckpointRoadtemList2 = new List<GameObject>
        {
            Piece("road_2_1", ObstacleType.diamond, ObstacleType.obstacle3, ObstacleType.chuizi),
            Piece("road_2_2", ObstacleType.qipao, ObstacleType.jiguangdeng, ObstacleType.chuizi),
        };
        roads.CheckpointRoadtemList3 = new List<GameObject> { Piece("road_3_1", ObstacleType.dangong, ObstacleType.gaoqiao_1, ObstacleType.obstacle1) };
        roads.CheckpointRoadtemList4 = new List<GameObject> { Piece("road_4_1", ObstacleType.jiasudai, ObstacleType.chuizi_2, ObstacleType.gaoqiao_2) };
        // 对战路段更长：整条赛道一千多米（UIControl.GetDateTime按离终点1000米、500米前移，Player在600/1200米换色）
        roads.WarModeRoadtemList = new List<GameObject>();
        // Lanes rotate with i: (i % 3 - 1) * 4 cycles through -4, 0, 4, and the block and strip
        // rows use i + 1 and i + 2. So at i = 0 the prop, block and strip take lanes -4, 0, 4, and
        // at i = 1 they take 0, 4, -4.
        for (int i = 0; i < 14; i++)
        {
            // 每段3个电池（6段18个，够15个开飞碟）；单数段一排彩蛋：中间黄色是玩家的，两边红、绿是两个AI的
            var points = new List<(ObstacleType, float, float)>
            {
                (ObstacleType.dianchi, 0, 20), (ObstacleType.dianchi, 0, 40), (ObstacleType.dianchi, 0, 60), (ObstacleType.prop, (i % 3 - 1) * 4, 70),
                (ObstacleType.obstacle1, ((i + 1) % 3 - 1) * 4, 110), (ObstacleType.jiasudai, ((i + 2) % 3 - 1) * 4, 150), (ObstacleType.coin, 0, 180)
            };
            // Odd i only, so 7 of the 14 roads carry the ball row at z 130.
            if (i % 2 == 1) points.AddRange(new[] { (ObstacleType.yellowBall, 0f, 130f), (ObstacleType.redBall, -4f, 130f), (ObstacleType.greenBall, 4f, 130f) });
            GameObject road = Road("road_pvp" + i.ToString("00"), WarRoadLength, points.ToArray());
            if (i == 3 || i == 7) Feature(road, "tiaoban", Layer.autojump, 100f).AddComponent<Animator>();
            roads.WarModeRoadtemList.Add(road);
        }
    }

    // 关卡路段：中间跑道是金币和一样拾取物（泥巴、加速带、钻石、气泡、弹弓），两边跑道是本关的障碍物
    static GameObject Piece(string name, ObstacleType middle, ObstacleType near, ObstacleType far)
    {
        // Only coins and the middle item use lane x 0. The side lanes -4 and 4 are blocked as
        // pairs of one type, near at z 60 and far at z 190, so the near and far spots are never in
        // the middle lane.
        return Road(name, PieceLength, (ObstacleType.coin, 0, 30), (near, -4, 60), (near, 4, 60), (ObstacleType.coin, 0, 90),
            (middle, 0, 125), (ObstacleType.coin, 0, 160), (far, -4, 190), (far, 4, 190), (ObstacleType.coin, 0, 220));
    }

    // 路段：0 终点位置，1 复活点，2 障碍物生成点（带ObsTypeChoose）
    static GameObject Road(string name, float length, params (ObstacleType type, float x, float z)[] obstacles)
    {
        GameObject road = Obj(name, prefabs, false);
        Roadtem roadtem = road.AddComponent<Roadtem>();
        // Made in this order so that end, relive and obsT are children 0, 1 and 2; anything
        // Feature adds comes after them.
        Obj("end", road.transform).transform.localPosition = new Vector3(0, 0, length);
        Transform relive = Obj("relive", road.transform).transform;
        // Steps by half the length, so a positive length gives two relive points, at 0 and at
        // length / 2; a length of 300 gives 0 and 150.
        for (float z = 0; z < length; z += length / 2)
        {
            Obj("relivePos", relive).transform.localPosition = new Vector3(0, 0, z);
        }
        roadtem.obsT = Obj("obsT", road.transform).transform;
        foreach (var o in obstacles)
        {
            ObsTypeChoose point = Add<ObsTypeChoose>(o.type.ToString(), roadtem.obsT);
            point.mType = o.type;
            point.transform.localPosition = new Vector3(o.x, 0.85f, o.z);
        }
        return road;
    }

    static GameObject Feature(GameObject road, string name, int layer, float z, string tag = "Untagged", float height = 4f)
    {
        GameObject feature = Obj(name, road.transform);
        Trigger(feature, layer, tag).size = new Vector3(12, height, 1);
        feature.transform.localPosition = new Vector3(0, 0.85f, z);
        return feature;
    }
}
