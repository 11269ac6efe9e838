using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the UI references for one row of the battle ranking. It has no logic of its own.
/// </summary>
public class WarRankInfo : MonoBehaviour
{
    public Text rankT;  //名次
    public Image rankTouxiang;    //头像
    public Image rankKuang;    //头像框
    public Text rankName;   //名字
    public Text levelName;  //段位名字
    public Image levelImage;   //段位图片
    public Text starsNum;   //星星数目
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
   
    }
}
