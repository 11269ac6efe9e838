/*
 * Holds the opponent name table; resetData replaces the list with one entry per row, taking only
 * the first column.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RankingNameInfo
{
    public string Name;
}

/// <summary>
/// 对战模式AI对手的昵称表
/// </summary>
public class RankingNameConfig : IConfig
{
    public List<RankingNameInfo> _RankingNameInfo = new List<RankingNameInfo>();

    public void resetData(List<List<string>> data)
    {
        _RankingNameInfo = new List<RankingNameInfo>();
        foreach (List<string> row in data)
        {
            RankingNameInfo info = new RankingNameInfo();
            // ConfigList.Read drops blank lines, so every row it passes has at least one field
            // here.
            info.Name = row[0];
            _RankingNameInfo.Add(info);
        }
    }
}
