/*
 * Holds shared player state in a single component reached through _instance. Awake loads the
 * Huzhao, Feidie, Skin and Coin counts and the level IDs from GameData, links the ranking and
 * level tables from ConfigList, and marks "Player0" as owned. Start then loads the three ball IDs
 * and puts the really-used skin on the shared ball material. TypeBallBtn and other scripts read
 * and write these fields directly and persist them through GameData, and OnDisable writes the coin
 * and fragment counts back. Helper methods restore placed obstacles, wait for an animation, roll a
 * random owned skin and classify the last login date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UserData : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts that read it before this Awake runs see null.
    /// </summary>
    public static UserData _instance;

    [Header("是否显示试用皮肤UI")]
    public bool isTrySkin;
    [Header("试用的皮肤")]
    public int tryId;

    [Header("玩家拥有的护盾数量")]
    public int HuzhaoNum;
    [Header("玩家拥有的飞碟数量")]
    public int FeidieNum;
    [Header("金币数量")]
    public int CoinNum;
    [Header("皮肤碎片")]
    public int SkinNum;
    //时间限定
    [Header("在对应关卡的时间限定")]
    public List<int> TimeLimits;
    #region 每个关卡的配置信息
    [Header("当前选择关卡")]
    public int currentPointID;
    [Header("当前解锁的最高等级关卡")]
    public int MaxPointID;

    #endregion

    #region 玩家段位信息配置
    [Header("保存段位信息预制，创建一次之后每次进入就刷新数据")]
    public List<LevelItem> levelItemList;
    [Header("玩家段位头像框贴图")]
    public List<Sprite> _LevelTouxiangSprites;
    [Header("玩家段位贴图")]
    public List<Sprite> _LevelSprites;
    [Header("玩家当前段位信息")]
    public LevelInfo MyLevelInfo;
    [Header("段位升级信息表")]
    public List<LevelInfo> _LevelInfoList;
    #endregion

    [Header("对战模式超越挑衅话语")]
    public List<string> wordList;
    [Header("玩家或者AI球在跑道上放的道具")]
    public List<Obstem> obsList;
    [Header("是否开了声音")]
    public bool soundBool;
    [Header("进行游戏的小球")]
    public Material ball;
    [Header("是否可以观看视频")]
    public bool isWatched = true;

    #region 球的配置
    [Header("是否选择了随机小球")]
    public bool isRandom;
    [Header("当前选择的小球皮肤ID<包括随机到的小球ID>")]
    public int reallyBallID;
    [Header("当前选择小球的皮肤ID")]
    public int chooseBallID;
    [Header("当前点击预览的小球的皮肤ID")]
    public int currentBallID;
    [Header("小球皮肤贴图数组")]
    public List<Texture> ballTexture;
    [Header("小球皮肤对应的死亡特效颜色数组")]
    public List<Color> ballBoomColors;
    #endregion
    [Header("ID表")]
    public List<RankingNameInfo> _rankingNameInfoList;
    [Header("头像列表")]
    public List<Sprite> _touxiangSprites;
    [Header("是否处于新手教学阶段")]
    public int isTeach = 1;
    [Header("上次登录信息")]
    public string lastLogIn = "LastLogIn";

    [Header("关卡模式下躲避障碍物赞叹语贴图")]
    public List<Sprite> praiseSprites;
    #region 结算积分信息
    [Header("终点结算前当前积分")]
    public int oldScore ;
    [Header("终点结算前当前星星数量")]
    public int oldStarNum ;
    [Header("终点结算前当前段位下标")]
    public int oldLevel ;
    [Header("终点结算前当前段位名字")]
    public string oldLevelName = string.Empty;
    [Header("终点结算前最大积分")]
    public int oldMaxScore ;
    [Header("终点结算前最大星星数量")]
    public int oldMaxStarNum;
    [Header("终点结算前最高段位下标")]
    public int oldMaxLevel ;

    [Header("终点结算前当前积分")]
    public int currentScore ;
    [Header("终点结算前当前星星数量")]
    public int currentStarNum ;
    [Header("终点结算前当前段位下标")]
    public int currentLevel ;
    [Header("终点结算前当前段位名字")]
    public string currentLevelName = string.Empty;
    [Header("终点结算前最大积分")]
    public int maxScore ;
    [Header("终点结算前最大星星数量")]
    public int maxStarNum ;
    [Header("终点结算前最高段位下标")]
    public int maxLevel ;
    #endregion

    void Awake()
    {
        _instance = this;
        HuzhaoNum = GameData._instance.GetInt("Huzhao", 0);
        FeidieNum = GameData._instance.GetInt("Feidie", 0);
        SkinNum = GameData._instance.GetInt("Skin", 0);
        CoinNum = GameData._instance.GetInt("Coin", 0);

        MaxPointID = GameData._instance.GetInt("MaxPointID", 0);
        currentPointID = GameData._instance.GetInt("currentPointID", 0);

        // Caps the frame rate at 60 whenever this component wakes.
        Application.targetFrameRate = 60;
        Refresh();
        _rankingNameInfoList = ConfigList._instance.RankingNameConfig._RankingNameInfo;
        _LevelInfoList = ConfigList._instance.LevelConfig._LevelInfo;
        // The first level entry is the default until real rank data is assigned.
        MyLevelInfo = ConfigList._instance.LevelConfig._LevelInfo[0];//未获取数据的时候先显示新手段位信息

        // Ball 0 is marked owned on every launch, which matches the default reallyBallID of 0 used
        // in Start.
        GameData._instance.SetBool("Player0", true);
    }

    void Start()
    {
        reallyBallID = GameData._instance.GetInt("reallyBallID", 0);
        chooseBallID = GameData._instance.GetInt("chooseBallID", 0);
        currentBallID = GameData._instance.GetInt("currentBallID", 0);

        // reallyBallID must index ballTexture, which holds one texture per skin ID.
        ball.mainTexture = ballTexture[reallyBallID];
    }

    private void OnDisable()
    {
        // Coin and fragment counts are written back whenever this component is disabled, on top of
        // the saves made at each purchase.
        GameData._instance.SetInt("Coin", CoinNum);
        GameData._instance.SetInt("Skin", SkinNum);
    }

    private void Update()
    {
    }

    public void Restore()
    {
        // Each placed obstacle is restored first, then the list is replaced with a new empty one.
        for (int i = 0; i < obsList.Count; i++)
        {
            obsList[i].restore();
        }
        obsList = new List<Obstem>();
    }

    public void Refresh()
    {
    }
    /// <summary>
    /// Coroutine for StartCoroutine that yields once per frame while animName plays, then runs act
    /// once and ends; if the animation is already stopped, act runs right away.
    /// </summary>
    public IEnumerator AnimListener(Animation anim, string animName, Action act = null)
    {
        while (true)
        {
            if (anim.IsPlaying(animName))
            {
                yield return null;
            }
            else
            {
                if (act != null) act();
                break;
            }
        }
    }


    public void RandomType()
    {
        // Does nothing unless random selection is on.
        if (isRandom==false)
        {
            return;
        }
        List<RoleInfo> typeList = ConfigList._instance.RoleConfig._RoleInfo;
        int index = 0;
        //随机一直到拥有球皮肤为止          0没拥有  1拥有
        do
        {
            // Range with int bounds excludes the top, so index runs from 0 to Count - 1, and the
            // loop needs at least one entry whose Have is not 0 in order to end.
            index = UnityEngine.Random.Range(0, typeList.Count);
        } while (ConfigList._instance.RoleConfig.GetInfo(index).Have == 0);
        Debug.LogError("选择的ID：" + index);

        // Only reallyBallID and the texture change, while chooseBallID still records the random
        // choice.
        reallyBallID = index;
        GameData._instance.SetInt("reallyBallID", index);
        ball.mainTexture = ballTexture[index];
    }

    public int CheckLastLogIn()
    {
        // The stored string is read as year from the first four characters, month from the next
        // two and day from the rest.
        string lastLoginTime = GameData._instance.GetString(lastLogIn, string.Empty);
        int year, month, day;
        int loginState = 0;//-1刷新头像带红点  0直接进去  1提示带红点
        // A missing or empty entry gives state 1.
        if (lastLoginTime.CompareTo(string.Empty) == 0)
        {
            loginState = 1;
        }
        else
        {
            year = int.Parse(lastLoginTime.Remove(4));
            month = int.Parse(lastLoginTime.Remove(0, 4).Remove(2));
            day = int.Parse(lastLoginTime.Remove(0, 6));
            // lastLogTime is midnight of the stored day while today includes the current time, and
            // TimeSpan.Days truncates toward zero. A stored date of tomorrow, checked at 10:00,
            // gives -14 hours and so Days 0, which returns state 0. State -1 comes only when the
            // stored date is at least a full day ahead of now.
            System.DateTime lastLogTime = new System.DateTime(year, month, day);
            System.DateTime today = System.DateTime.Now;
            if ((today - lastLogTime).Days == 0)
            {
                loginState = 0;
            }
            else if ((today - lastLogTime).Days >= 1)
            {
                loginState = 1;
            }
            else
            {
                loginState = -1;
            }
        }
        return loginState;
    }
}
