/*
 * Parses the skin table, one row per skin as name, price, skin flag and ownership, and merges
 * ownership with the save after every load.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RoleInfo
{
    public string Name;
    public int Price;//金币解锁的价格
    public int Skin;//1：也可以用10个碎片解锁
    public int Have;//0没拥有  1拥有
}

/// <summary>
/// 小球皮肤表，第i行是ID为i的皮肤
/// </summary>
public class RoleConfig : IConfig
{
    public List<RoleInfo> _RoleInfo = new List<RoleInfo>();

    public void resetData(List<List<string>> data)
    {
        _RoleInfo = new List<RoleInfo>();
        foreach (List<string> row in data)
        {
            RoleInfo info = new RoleInfo();
            info.Name = row[0];
            info.Price = int.Parse(row[1]);
            info.Skin = int.Parse(row[2]);
            info.Have = int.Parse(row[3]);
            _RoleInfo.Add(info);
        }
        SaveData();
    }

    public RoleInfo GetInfo(int id)
    {
        return _RoleInfo[id];
    }

    //金币或碎片买到的皮肤记在存档"Player{id}"，转盘抽到的皮肤记在Have，两边保持一致
    public void SaveData()
    {
        // Ownership only grows: a saved Player{i} sets Have to 1, and a Have of 1 from the table
        // is saved, but nothing sets either back. For example, table Have 0 with Player3 saved
        // gives Have 1.
        for (int i = 0; i < _RoleInfo.Count; i++)
        {
            if (GameData._instance.GetBool("Player" + i))
            {
                _RoleInfo[i].Have = 1;
            }
            if (_RoleInfo[i].Have == 1)
            {
                GameData._instance.SetBool("Player" + i, true);
            }
        }
    }
}
