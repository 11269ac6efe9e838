using System.Collections.Generic;
using System.Linq;
using com.cloud.sdk.controls;
using UnityEngine;
using Xunit;

// Jobs 32-33: sound through the pooled audio items, muted by the settings; analytics reaching the SDK.
public class AcrossTests
{
    static List<string> PlayingEffects() => Engine.Active().Select(g => g.GetComponent<AudioItem>())
        .Where(a => a != null && a.audioSource.isPlaying).Select(a => a.audioSource.clip.name).ToList();

    [Fact]
    public void EffectsPlayThroughPooledItemsUnlessSoundIsOffAndMusicPausesWhenMusicIsOff()
    {
        Game.Start();
        AudioSource music = AudioManager.Instance.GetComponents<AudioSource>()[0];
        Assert.True(music.isPlaying);
        Game.Do("toggle SetBtn");
        Assert.Equal(new[] { "Btn" }, PlayingEffects());
        AudioItem item = Engine.Active().Select(g => g.GetComponent<AudioItem>()).First(a => a != null);
        Game.Do("wait 5.5");
        Assert.Empty(PlayingEffects());

        Game.Do("click BgmBtnOff", "click SoundBtnOff");
        Assert.Equal(new[] { "Btn", "Btn" }, PlayingEffects());
        Assert.Contains(item.gameObject, Engine.Active());
        Assert.False(music.isPlaying);
        Game.Do("wait 5.5", "click ShockBtnOff");
        Assert.Empty(PlayingEffects());

        Game.Do("click BgmBtnOn");
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void ALevelStartReachesTheSdkAsEvent8()
    {
        Game.Start();
        Game.Do("click GetReward", "wait 2", "click CloseBtn", "wait 1", "click StartPointBtn");
        Assert.Contains("trackStatistics event_8", SDKController.Calls);
    }
}
