/*
 * Shared enumerations for ad formats, windows, dialogs, tips, server request codes, payment kinds,
 * button colours, camera modes, road pieces, obstacles and props.
 */
using System;
using UnityEngine;

public enum AdType
{
    Banner,
    Interstitial,
    Video,
    ScreenVide,
    Inffeed
}

public enum CommodityType
{
    Weapon,
    Gold
}

public enum GameMode
{
    Checkpoint,
    WarMode,
}

public enum WindowId
{
    MainWindow,
    GameWindow,
    ResultWindow,
    SelectWindow,
    RewardWindow
}

/// <summary>
/// The explicit values are sent as request codes, so renumbering a member changes what the other
/// side receives.
/// </summary>
[Serializable]
public enum RPC
{
    Login = 100,
    UploadMaxScore = 104,
    WorldRankings = 105,
    UploadTouxiang = 106,
    UploadPlayerName=107
}

public enum PayType
{
    WeiXin,
    ZhiFuBao
}

public enum DlgId
{
    /// <summary>
    /// Starting at -1 makes mainDlg 0, and each later member counts up from there.
    /// </summary>
    noDlg = -1,
    mainDlg,
    runDlg,
    resultDlg,
    reliveDlg,
    setDlg,
    rankingsDlg,
    typeDlg,
    rewardDlg,
    matchDlg,
    matchResultDlg,
    checkpointRunDlg,
    readyDlg
}

public enum TipsId
{
    /// <summary>
    /// Same scheme as DlgId: ExitTip is 0 and the rest follow in order.
    /// </summary>
    noTips = -1,
    ExitTip,
    tips2,
    ScoreTip,
    RuleTip,
    LevelUpTip,
    OpenBoxTip,
    NewRewardTip,
    CoinTip,
    NoRankTip,
    NoMatchTip,
    NoRandomTip,
    SetTip
}

public enum ItemColor
{
    Blue,
    Red,
    Black
}

public enum BtnType
{
    /// <summary>
    /// black is 0, so an unassigned BtnType reads as black.
    /// </summary>
    black,
    white
}

public enum CameraMode
{
    Normal,
    Pursue,
    Result
}

public enum RoadType
{
    Normal,
    Die
}

public enum RoadClipType
{
    UpDownMove,
    FowardBackMove,
    Rotate
}

public enum ObstacleType
{
    /// <summary>
    /// The numbering starts at 1, so default(ObstacleType), which is 0, matches no member.
    /// </summary>
    obstacle1 = 1,
    obstacle2 = 2,
    diamond = 3,
    basketball = 4,
    football = 5,
    chuizi = 6,
    gaoqiao_1 = 7,
    obstacle3 = 8,
    jiguangdeng = 9,
    gaoqiao_2 = 10,
    coin = 11,
    chuizi_2 = 12,
    prop = 13,
    greenBall = 14,
    redBall = 15,
    yellowBall = 16,
    jiasudai = 17,
    niba = 18,
    dangong = 19,
    percent20 = 20,
    percent40 = 21,
    percent60 = 22,
    percent80 = 23,
    dianchi = 24,
    qipao = 25
}

public enum PropType
{
    NO,
    Niba,
    Moshui,
    Huzhao,
    Qipao,
    Dangong
}

public enum _propType
{
    def,
    My,
    AI
}
