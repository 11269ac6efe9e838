/// <summary>
/// 发给服务器的数据，都以{"data":{...}}发送，rpc对应RPC枚举
/// </summary>
public class Login
{
    public int rpc;
    public string deviceID;
    public string nickName;
    public int avatarID;
}

public class UploadMaxScore
{
    public int rpc;
    public string deviceID;
    public int type;      //0为段位，N为第N关的用时
    public int level;     //段位
    public int starsNum;  //段位星星个数
    public float score;   //段位积分或通关用时
}

public class UploadTouxiang
{
    public int rpc;
    public string deviceID;
    public int avatarID;
}

public class UploadName
{
    public int rpc;
    public string deviceID;
    public string nickName;
}

public class WorldRankings
{
    public int rpc;
    /// <summary>
    /// Read from the save when each request is constructed, so a request built before a deviceID is
    /// stored carries an empty string.
    /// </summary>
    public string deviceID = GameData._instance.GetString("deviceID", string.Empty);
    public int rankStart;
    public int rankCount;
    public int type;      //0为世界排行榜，N为第N关
}
