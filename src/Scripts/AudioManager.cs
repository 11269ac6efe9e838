/*
 * Background music and sound-effect manager, reached as a singleton through Instance. Awake
 * indexes audioArray by clip name. Update re-reads the Music preference every frame to pause or
 * resume the first AudioSource. A background piece ending in "_1" plays once, then Update swaps it
 * for the matching "_2" piece on loop once the intro's length has passed. Effects are forwarded to
 * AudioManagerPool unless the Sound preference is 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 游戏音效管理器
/// </summary>
public class AudioManager : MonoBehaviour
{
    public delegate void AudioCallBack(); //声明一个委托
    private static AudioManager instance; //实例（不要忘记加上static）
    public static AudioManager Instance { get { return instance; } } //单例
    //提供一个音乐资源给引擎，也给AudioManager
    public AudioClip[] audioArray;
    //一个声音文件的字典
    public Dictionary<string, AudioClip> _soundDictionary;
    //AudioSource组件，第一个用于背景音乐
    AudioSource[] audioSources;
    AudioSource bgAudioSource;
    string bgName = string.Empty;
    [Header("音乐的开关0---开;1---关")]
    public int Music;
    [Header("音效的开关0---开;1---关")]
    public int Sound;
    [Header("三组背景音乐随机播放")]
    public int BgSoundID = 1;

    //是否播放第2段背景音乐
    bool playBg2 = false;
    /// <summary>
    /// Points at the same AudioSource as bgAudioSource; it is used only to read the intro clip's
    /// length.
    /// </summary>
    AudioSource bg1; //记录当前正在播放的AudioSource
    /// <summary>
    /// Grows with unscaled time, so a changed Time.timeScale does not delay the switch to the
    /// second part.
    /// </summary>
    float playTime = 0; //记录播放时间

    //是否减小音量
    public bool reduce = false;

    /// <summary>
    /// 数组初始化
    /// </summary>
    private void Awake()
    {
        //实例赋值
        instance = this;
        //导入音乐
        LoadAudio();
    }

    private void OnEnable()
    {
        //获取AudioSource组件，第一个用于背景音乐
        audioSources = GetComponents<AudioSource>();
        // Index 0 is the music source, so the object needs at least one AudioSource or this
        // indexing throws.
        bgAudioSource = audioSources[0];
        //设置背景音效不会自动播放
        bgAudioSource.playOnAwake = false;
        //设置背景音效不会循环
        bgAudioSource.loop = false;

        // 0 means on and 1 means off, as the headers say; 0 is the default when nothing is stored.
        Music = GameData._instance.GetInt("Music", 0);
        Sound = GameData._instance.GetInt("Sound", 0);
    }

    private void Start()
    {
        // BG06_4 falls in the looping, half-volume group of PlayBGAudio.
        PlayBGAudio("BG06_4");
    }

    private void Update()
    {
        // Read back every frame, so a Music value written through Voluation holds only until the
        // next Update.
        Music = GameData._instance.GetInt("Music", 0);
        if (Music == 1)
        {
            BGAudioPause();
        }
        else
        {
            BGAudioUnPause();
        }

        if (playBg2 && bg1 != null)
        {
            // This local shadows the bgName field. BgSoundID values outside 1–5 keep BG02_2.
            string bgName = "BG02_2";
            playTime += Time.unscaledDeltaTime;

            // Example: a 12-second intro swaps to its second part once about 12 s of unscaled time
            // has passed.
            if (playTime >= bg1.clip.length)
            {
                switch (BgSoundID)
                {
                    case 1:
                        bgName = "BG02_2";
                        break;
                    case 2:
                        bgName = "BG03_2";
                        break;
                    case 3:
                        bgName = "BG04_2";
                        break;
                    case 4:
                        bgName = "BG05_2";
                        break;
                    case 5:
                        bgName = "BG06_2";
                        break;
                    default:
                        break;
                }
                PlayBGAudio(bgName);
                playBg2 = false;
                // Set after PlayBGAudio because BG02_2 through BG05_2 are in neither of its name
                // groups, so loop would stay false from the intro.
                bgAudioSource.loop = true;
            }
        }

        //降低音量
        if (reduce && bgAudioSource != null && bgAudioSource.volume > 0)
        {
            // At 0.017 per frame, full volume reaches 0 in about 59 frames, and the condition then
            // stops the fade.
            bgAudioSource.volume -= 0.017f;
        }
    }

    /// <summary>
    /// 导入音乐文件
    /// </summary>
    private void LoadAudio()
    {
        _soundDictionary = new Dictionary<string, AudioClip>();
        //把所需要的音乐全都存入一个字典中
        foreach (var item in audioArray)
        {
            // Dictionary.Add throws on a second clip with the same name, and a null array entry
            // would fail on item.name.
            _soundDictionary.Add(item.name, item);
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public void PlayBGAudio(string audioName)
    {
        if (_soundDictionary.ContainsKey(audioName))
        {
            // Any successful play cancels a fade-out in progress.
            reduce = false;

            // Only "Main" is left alone when it is already current; any other name restarts from
            // the beginning.
            if (bgName != string.Empty && bgName == audioName && bgName == "Main")
                return;

            bgName = audioName;

            this.bgAudioSource.clip = _soundDictionary[audioName];
            this.bgAudioSource.Play();
            // BG06_1 is not listed, so BgSoundID 5 in PlayBg gives a looping track rather than the
            // intro-then-second-part handoff.
            if (audioName == "BG02_1" || audioName == "BG03_1" || audioName == "BG04_1" || audioName == "BG05_1")
            {
                this.bgAudioSource.volume = 1;
                //记录音乐播放时间
                playTime = 0;
                //禁止循环播放
                this.bgAudioSource.loop = false;
                //记录当前正在播放的背景音乐
                bg1 = this.bgAudioSource;
                playBg2 = true;
            }
            // These tracks loop at half volume; other names keep the source's current loop and
            // volume.
            if (audioName == "BG06_1" || audioName == "BG06_2" || audioName == "BG06_3" || audioName == "BGM" || audioName == "BG06_4")
            {
                this.bgAudioSource.loop = true;
                this.bgAudioSource.volume = 0.5f;
            }
        }
        else
        {
            // An unknown name only logs an error, and the current music keeps playing.
            Debug.LogError("没有该音乐..." + audioName);
        }
    }

    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public void SoptBGAudio()
    {
        this.bgAudioSource.Stop();
    }

    /// <summary>
    /// 背景音乐暂停
    /// </summary>
    public void BGAudioPause()
    {
        this.bgAudioSource.Pause();
    }

    /// <summary>
    /// 背景音乐继续播放
    /// </summary>
    public void BGAudioUnPause()
    {
        this.bgAudioSource.UnPause();
    }

    /// <summary>
    /// 播放背景音乐第一段
    /// </summary>
    public void PlayBg()
    {
        // Picks the intro clip that matches BgSoundID; IDs outside 1–5 fall back to BG02_1.
        string bgName = "BG02_1";
        switch (BgSoundID)
        {
            case 1:
                bgName = "BG02_1";
                break;
            case 2:
                bgName = "BG03_1";
                break;
            case 3:
                bgName = "BG04_1";
                break;
            case 4:
                bgName = "BG05_1";
                break;
            case 5:
                bgName = "BG06_1";
                break;
            default:
                break;
        }
        PlayBGAudio(bgName);
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlayAudioEffect(string audioEffectName)
    {
        // Re-read on every call, so a stored 1 silences effects at once. Unknown effect names are
        // ignored without a log.
        Sound = GameData._instance.GetInt("Sound", 0);
        if (Sound == 1)
            return;

        if (_soundDictionary.ContainsKey(audioEffectName))
        {
            AudioManagerPool._instance.Create(_soundDictionary[audioEffectName]);

        }

    }

    /// <summary>
    /// 通过名字设置值
    /// </summary>
    public void Voluation(string name, int num)
    {
        // Both values are overwritten from GameData later: Music on the next frame, Sound on the
        // next effect.
        if (name == "Music")
            Music = num;
        if (name == "Sound")
            Sound = num;
    }

    /// <summary>
    /// 选择性播放背景音乐
    /// </summary>
    public void RangeBg()
    {
        // The integer overload excludes the upper bound, so roll is 0, 1 or 2 with equal chance.
        int roll = UnityEngine.Random.Range(0, 3);
        if (roll == 0)
            PlayBGAudio("BG06_1");
        else if (roll == 1)
            PlayBGAudio("BG06_2");
        else
            PlayBGAudio("BG06_3");
    }
}
