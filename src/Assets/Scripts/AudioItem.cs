/*
 * Pooled unit that plays one sound: Info puts the given clip on the shared AudioSource and starts
 * it, and OnUpdate counts frames and hands the unit back to its pool through restore.
 */
using UnityEngine;
using JalveTia.Pool;

/// <summary>
/// 一个音效控制脚本
/// </summary>
public class AudioItem : Pooled_BehaviorUnit
{
    public AudioSource audioSource; //公开音效管理器
    
    int time = 0;

    //实例未被初始化时执行
    protected override void OnInitFirst()
    {

    }

    //实例化完毕后执行
    protected override void OnInitSecond()
    {

    }

    //每帧执行
    protected override void OnUpdate()
    {
        time++;

        // The division is on integers, so time has to reach 300 frames (300 / 60 = 5). That is
        // about five seconds at 60 fps, whatever the clip length.
        if (time / 60 >= 5)
        {
            time = 0;
            restore();
        }
	}

    //实例结束时执行
    public override void restore()
    {
        base.restore();
    }

    //给定一个音效文件名字，并播放
    public void Info(AudioClip clipName)
    {
        audioSource.clip = clipName;
        audioSource.Play();
    }

}
