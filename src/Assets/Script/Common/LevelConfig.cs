/*
 * Parses the rank table into LevelInfo entries, one row per line as index, name, score and star
 * count. Row 0 is then overwritten from the saved MyLevel keys wherever they exist. SaveData
 * writes row 0 back under the same keys, so the next load returns what was saved.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LevelInfo
{
    public int LevelIndex;//段位下标
    public string Name;//段位名称
    public int Score;//第0行：玩家当前积分；段位行：每颗星需要的积分
    public int StartNum;//第0行：玩家当前星数；段位行：该段位的星数
}

/// <summary>
/// 段位表：第0行是玩家自己的段位记录，第k+1行是段位k
/// </summary>
public class LevelConfig : IConfig
{
    public List<LevelInfo> _LevelInfo = new List<LevelInfo>();

    public void resetData(List<List<string>> data)
    {
        _LevelInfo = new List<LevelInfo>();
        foreach (List<string> row in data)
        {
            LevelInfo info = new LevelInfo();
            // int.Parse throws on a non-number, and a row with fewer than four fields throws
            // before it is added.
            info.LevelIndex = int.Parse(row[0]);
            info.Name = row[1];
            info.Score = int.Parse(row[2]);
            info.StartNum = int.Parse(row[3]);
            _LevelInfo.Add(info);
        }
        //玩家自己的段位记录以存档为准
        LevelInfo my = _LevelInfo[0];
        my.LevelIndex = GameData._instance.GetInt("MyLevelIndex", my.LevelIndex);
        my.Name = GameData._instance.GetString("MyLevelName", my.Name);
        my.Score = GameData._instance.GetInt("MyLevelScore", my.Score);
        my.StartNum = GameData._instance.GetInt("MyLevelStartNum", my.StartNum);
    }

    public void SaveData()
    {
        LevelInfo my = _LevelInfo[0];
        GameData._instance.SetInt("MyLevelIndex", my.LevelIndex);
        GameData._instance.SetString("MyLevelName", my.Name);
        GameData._instance.SetInt("MyLevelScore", my.Score);
        GameData._instance.SetInt("MyLevelStartNum", my.StartNum);
    }
}
