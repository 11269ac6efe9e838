/// <summary>
/// 本地保存玩家的段位记录，Net.UploadScore上传它
/// </summary>
public class LocalData
{
    public static LocalData instance = new LocalData();

    /// <summary>
    /// Writes LocalLevelIndex, LocalStarNum and LocalScore, keys separate from the MyLevel ones
    /// that LevelConfig reads.
    /// </summary>
    public void ChangeLocalData(int levelIndex, int starNum, int score)
    {
        GameData._instance.SetInt("LocalLevelIndex", levelIndex);
        GameData._instance.SetInt("LocalStarNum", starNum);
        GameData._instance.SetInt("LocalScore", score);
    }
}
