/*
 * Shows frames per second, averaged over windows of about UpdateInterval seconds of real time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour
{
    /// <summary>
    /// 更新的时间间隔
    /// </summary>
    public float UpdateInterval = 0.5f;
    /// <summary>
    /// 最后记录的时间
    /// </summary>
    private float _lastInterval;
    /// <summary>
    /// 这个时间段内的帧数
    /// </summary>
    private int _frames;
    /// <summary>
    /// 现在计算出来的FPS
    /// </summary>
    private float _fps;

    public Text FPS;

    void Start()
    {
        _frames = 0;
    }

    void Update()
    {
        ++_frames;
        if (Time.realtimeSinceStartup > _lastInterval+UpdateInterval)
        {
            // Frames divided by the real time elapsed: for example, 30 frames over 0.5 s gives 60.
            // The first window runs from startup, because _lastInterval starts at 0.
            _fps = (_frames / (Time.realtimeSinceStartup - _lastInterval));
            _frames = 0;
            _lastInterval = Time.realtimeSinceStartup;
        }
        FPS.text = _fps.ToString("f2");
    }
}
