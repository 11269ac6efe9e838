/*
 * Loads the three config tables from Resources text assets, once when the class is first used and
 * again before the first scene loads. Read skips the header line and blank lines, splits each line
 * on commas, and passes the rows to the table's resetData.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配置表：从Resources下同名的表格读取（逗号分隔，第一行是表头）
/// </summary>
public class ConfigList
{
    public static ConfigList _instance = Load();

    public RoleConfig RoleConfig = new RoleConfig();
    public LevelConfig LevelConfig = new LevelConfig();
    public RankingNameConfig RankingNameConfig = new RankingNameConfig();

    //游戏每次启动时（第一个场景加载前）重新读取
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void Reload()
    {
        _instance = Load();
    }

    static ConfigList Load()
    {
        ConfigList list = new ConfigList();
        Read("RoleConfig", list.RoleConfig);
        Read("LevelConfig", list.LevelConfig);
        Read("RankingNameConfig", list.RankingNameConfig);
        return list;
    }

    static void Read(string path, IConfig config)
    {
        List<List<string>> data = new List<List<string>>();
        // A missing asset makes Resources.Load return null, and .text then throws.
        string[] lines = Resources.Load<TextAsset>(path).text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].Trim();
            if (line != string.Empty)
            {
                data.Add(new List<string>(line.Split(',')));
            }
        }
        config.resetData(data);
    }
}
