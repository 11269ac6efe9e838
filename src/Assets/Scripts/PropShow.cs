/*
 * After each enable, shows a different sprite from propSprites in propImage every frame for half a
 * second, then deactivates its own GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示道具
/// </summary>
public class PropShow : MonoBehaviour
{
    public Image propImage;
    public List<Sprite> propSprites;

    private float cTime;
    private int index;

    void Start()
    {
        
    }

    void OnEnable()
    {
        cTime = 0f;
        index = 0;

        // The list must hold at least one sprite; an empty list makes this index throw.
        propImage.sprite = propSprites[index];
    }

    void Update()
    {
        cTime += Time.deltaTime;
        if (cTime >= 0.5f)
        {
            gameObject.SetActive(false);
            return;
        }

        // Pre-increment then wrap: with 3 sprites, index runs 1, 2, 0, 1 on successive frames.
        if (++index >= propSprites.Count)
        {
            index = 0;
        }
        propImage.sprite = propSprites[index];
    }
}
