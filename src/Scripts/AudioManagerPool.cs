/*
 * Singleton that spawns a pooled AudioItem for each requested clip and starts it playing. It is
 * skipped entirely while UserData._instance.soundBool is true. Each call also ramps pitchValue up,
 * and OnEnable resets it to 1.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;
using UnityEngine.UI;

public class AudioManagerPool : BaseBehavior
{
    public static AudioManagerPool _instance;

    [Header("音乐的预置")]
    public GameObject audioItem;

    [Tooltip("组件对象池")]
    Pool_Comp audioManagerPool;

    [Header("AudioSource的Pitch值")]
    public float pitchValue = 1;

    private void OnEnable()
    {
        pitchValue = 1;
    }

    //实例未被初始化时执行
    protected override void OnInitFirst()
    {
        _instance = this;
    }

    //实例化完毕后执行
    protected override void OnInitSecond()
    {

    }

    //每帧执行
    protected override void OnUpdate()
    {
            
    }




    /// <summary>
    /// 创造音效对象
    /// </summary>
    public void Create(AudioClip clipName)
    {
        if (UserData._instance.soundBool)
            return;

        string poolname = "Pool_Shooting";
         
        // The pool is looked up by a fixed name on every call, gets its template set again, and is
        // re-parented under this object.
        audioManagerPool = Singletons.Get<JalveTia.Pool.Pool_Comp>(poolname);
        audioManagerPool.getList<AudioItem>().setTemplate(audioItem);

        audioManagerPool.transform.parent = this.transform;

        AudioItem tuhao = audioManagerPool.takeUnit<AudioItem>();
        tuhao.GetComponent<AudioItem>().Info(clipName);
        tuhao.gameObject.SetActive(true);

        // Starting from 1, the value rises 0.06 per call up to about 1.84, after roughly 14 calls.
        // It then rises 0.02 per call until it reaches 2.6 or more, and stays there until
        // OnEnable.
        if (pitchValue < 2.6)
        {
            if (pitchValue <= 1.8)
                pitchValue += 0.06f;
            else
                pitchValue += 0.02f;
        }


    }
}
