using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Velsazo;
using Xunit;

public class AudioTests : SceneTest
{
    /// <summary>
    /// Mono clip at 1000 samples per second, so the sample count is seconds times 1000.
    /// </summary>
    static AudioClip Clip(float seconds) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);

    static VoAudio Audio()
    {
        var audio = new GameObject("Audio", typeof(VoAudio)).GetComponent<VoAudio>();
        VoAudio.I.Initialize();
        return audio;
    }

    [Fact]
    public void SfxPlaysOnAFree2DTrack()
    {
        var audio = Audio();
        var clip = Clip(1);
        // The expected volume 0.25 is the info's 0.5 times the call's 0.5. Equal min and max pitch
        // fix the pitch at 1.5.
        var source = audio.PlaySfx2D(new SfxInfo { clips = new List<AudioClip> { clip }, volume = 0.5f, minPitch = 1.5f, maxPitch = 1.5f }, 0.5f, -1f);

        Assert.True(source.isPlaying);
        Assert.Same(clip, source.clip);
        Assert.Equal(0.25f, source.volume);
        Assert.Equal(1.5f, source.pitch);
        Assert.Equal(-1f, source.panStereo);
        Assert.Equal(0f, source.spatialBlend);
        Assert.Same(audio.transform, source.transform.parent);

        // Seven 0.125 s frames make 0.875 s, which is past the 1 s clip's 0.67 s length at pitch
        // 1.5.
        Steps(7);
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void BusyTracksAreStolenByPriorityThenTimeLeftElseNone()
    {
        var audio = Audio();
        var sources = new List<AudioSource>();
        // The 32 plays take 32 different tracks. Track 10 has priority 0 and track 20 a 3 s clip,
        // while the rest have priority 1 and 5 s clips.
        for (int i = 0; i < 32; i++) sources.Add(audio.PlaySfx2D(Clip(i == 20 ? 3 : 5), priority: i == 10 ? 0 : 1));
        Assert.Equal(32, sources.Distinct().Count());

        // A priority 2 request takes the lowest priority track first, then the equal priority
        // track with the least time left. A priority 1 request finds no lower track and gets null.
        Assert.Same(sources[10], audio.PlaySfx2D(Clip(1), priority: 2));
        Assert.Same(sources[20], audio.PlaySfx2D(Clip(1), priority: 2));
        Assert.Null(audio.PlaySfx2D(Clip(1), priority: 1));
    }

    [Fact]
    public void SfxInfoPlaysAOneShotOnTheGivenSource()
    {
        var source = new GameObject("Source", typeof(AudioSource)).GetComponent<AudioSource>();
        // A 0.5 s clip at pitch 2 lasts 0.25 s, so three 0.125 s frames outlast it.
        new SfxInfo { clips = new List<AudioClip> { Clip(0.5f) }, minPitch = 2, maxPitch = 2 }.Play(source);

        Assert.Equal(2f, source.pitch);
        Assert.True(source.isPlaying);
        Steps(3);
        Assert.False(source.isPlaying);
    }
}
