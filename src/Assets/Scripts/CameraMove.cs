/*
 * Camera shake singleton: SetShake starts a burst of random offsets along the diagonal around
 * _currentPosition, and Update forces the camera back to the local origin while no shake is
 * active. Init resets the position and refills the step counter, so callers run Init before
 * SetShake.
 */
using UnityEngine;

/// <summary>
/// 摄像头控制脚本
/// </summary>
public class CameraMove : MonoBehaviour
{


    //实例
    public static CameraMove _instance;

    Vector3 _currentPosition;
    float _shakeTime = 0f;
    bool _isShake = false;
    float _shakeCD = 0.002f;
    int _shakeCount = -1;
    private void Awake()
    {
       
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        _isShake = false;
        _currentPosition = this.transform.localPosition;
        _shakeCount = Random.Range(50, 60);
    }

    /// <summary>
    /// Init
    /// </summary>
    public void Init()
    {
        _isShake = false;
        this.transform.localPosition = new Vector3(0, 0, 0);
        _currentPosition = this.transform.localPosition;
        _shakeCount = Random.Range(50, 60);
    }

    /// <summary>
    /// 开始震动
    /// </summary>
    public void SetShake()
    {
        _isShake = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!_isShake)
        {
            this.transform.localPosition = new Vector3(0, 0, 0);
            return;
        }

        // _shakeCD is shorter than a frame, so each frame is in practice one step. For a count of
        // 55, the count drops to 54 through 2 with random offsets, then on 1 the offset is zero
        // and the shake stops.
        if (_shakeTime + _shakeCD < Time.time && _shakeCount > 0)
        {
            _shakeCount--;

            float offset = Random.Range(-0.1f, 0.1f);
            if (_shakeCount == 1)
            {
                offset = 0;
                _isShake = false;
            }

            _shakeTime = Time.time;

            this.transform.localPosition = _currentPosition + Vector3.one * offset;
        }
    }
}
