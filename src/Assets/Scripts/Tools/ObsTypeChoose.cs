using JalveTia.Pool;
using UnityEngine;

/// <summary>
/// Inspector-only holder of an obstacle type and its motion values. The class does nothing itself
/// at runtime.
/// </summary>
public class ObsTypeChoose : MonoBehaviour
{
    [Header("障碍物类型选择")]
    public ObstacleType mType = ObstacleType.obstacle1;
    [Header("障碍物移动速度")]
    public float obsMoveSpeed = 3;
    [Header("障碍物为尖刺时往下移动的速度")]
    public float obsMoveDownSpeed = 3;
    [Header("障碍物移动距离")]
    public float obsMoveDistance = 1.5f;
    [Header("尖刺变换一次的时间")]
    public float Timer = 5f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
