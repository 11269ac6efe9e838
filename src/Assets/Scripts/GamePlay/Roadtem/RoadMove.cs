/*
 * Animates one road segment once the player or any AI comes within 65 units of it along z. A
 * collapsing segment flashes its material red twice during the first second, plays a sound once
 * and then sinks. A rising segment waits out that second and then climbs. Elapsed time only
 * advances while someone is near. OnEnable and OnDisable capture and restore position, colour and
 * timer, so the segment starts over each time it is enabled.
 */
using DG.Tweening;
using UnityEngine;

public class RoadMove : MonoBehaviour
{
    /// <summary>
    /// 道路是否为塌陷道路，塌陷为true，上升为false
    /// </summary>
    [Header("道路是否为塌陷道路，塌陷为true，上升为false")]
    public bool isDown;
    [Header("初始位置坐标点")]
    private Vector3 startPos;
    private bool isPlayed=false;
    private float _time;
    /// <summary>
    /// 该段跑道材质
    /// </summary>
    [Header("该段跑道材质")]
    public Material dimianMaterial;
    private Color startColor, endColor;
    /// <summary>
    /// 检测距离
    /// </summary>
    [Header("检测距离")]
    private float distance = 65;
    
    void OnEnable()
    {
        startPos = transform.localPosition;
        _time = 0;
        isPlayed = false;
        startColor = dimianMaterial.color;
        endColor = Color.red;
    }

    private void Update()
    {
        //玩家或任一AI在检测距离内，每帧只走一次
        bool isNear = Mathf.Abs(transform.position.z - Player._instance.transform.position.z) <= distance;
        for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
            isNear |= Mathf.Abs(transform.position.z - UIControl._instance.AIPlayers[i].transform.position.z) <= distance;
        if (isNear)
        {
            // Phases by elapsed time: 0–0.2 s red, 0.2–0.5 s original colour, 0.5–0.75 s red,
            // 0.75–1 s original colour. A rising road returns early in all four phases, so it
            // stays still for that first second.
            _time += Time.deltaTime;
            if (_time <= .2f)
            {
                if (!isDown) return;
                dimianMaterial.color = endColor;
            }
            else if (_time <= .5f)
            {
                if (!isDown) return;
                dimianMaterial.color = startColor;
            }
            else if (_time <= .75f)
            {
                if (!isDown) return;
                dimianMaterial.color = endColor;
            }
            else if (_time <= 1f)
            {
                if (!isDown) return;
                dimianMaterial.color = startColor;
            }
            else
            {
                // This branch runs on every frame after the first second, so isPlayed limits the
                // sound to one play per enable.
                if (isDown && !isPlayed)
                {
                    AudioManager.Instance.PlayAudioEffect("taxian");
                    isPlayed = true;
                }
                if (isDown)
                {
                    // At 20 units per second the drop from 0 to the floor of -10 takes 0.5 s; once
                    // it is reached, y is pinned at -10 and later frames stop here.
                    if (transform.localPosition.y <= -10)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, -10, transform.localPosition.z);

                        return;
                    }
                    transform.Translate(Vector3.down * 20 * Time.deltaTime);
                }
                else
                {
                    if (transform.localPosition.y >= 0)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
                        return;
                    }
                    transform.Translate(Vector3.up * 20 * Time.deltaTime);
                }
            }
        }
    }

    void OnDisable()
    {
        transform.localPosition = startPos;
        dimianMaterial.color = startColor;
        _time = 0;
        isPlayed = false;
    }
}
