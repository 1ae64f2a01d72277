/*
 * Plays short sound effects from a fixed pool of audio sources. Initialize must run before
 * PlaySfx2D, as it creates the pool; the SfxInfo overload picks clip and pitch, and the clip
 * overload claims or steals a source.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Velsazo {

  [Serializable]
  public class SfxInfo {
    public List<AudioClip> clips;
    public float volume = 1f;
    public float minPitch = 1f;
    public float maxPitch = 1f;
    public void Play(AudioSource source, float volume = 1f, float pitch = -1f) {
      var clip = VoHelp.PickRandom(clips);
      // A pitch of -1 means pick one at random between minPitch and maxPitch.
      source.pitch =  pitch == -1f ? UnityEngine.Random.Range(minPitch, maxPitch) : pitch;
      source.PlayOneShot(clip, this.volume * volume);
    }
  }

  public class VoAudio : SingletonManager<VoAudio> {

    public float musicVolume = 1f;
    public float sfxVolume = 1f;

    class Track {
      public AudioSource source;
      public int priority;

      public Track() {
        var go = new GameObject("AudioSource", new Type[] { typeof(AudioSource) });
        source = go.GetComponent<AudioSource>();
        priority = 0;
        go.transform.SetParent(I.transform);
      }
    }

    // Always try use one unless we're playing like a TON of sfx
    const int kMaxTracks = 32;
    List<Track> tracks;

    public void Initialize() {
      // Make sfx sources
      tracks = new List<Track>();
      for (int i = 0; i < kMaxTracks; i++) tracks.Add(new Track());
    }

    public AudioSource PlaySfx2D(SfxInfo info, float volume = 1f, float pan = 0f, int priority = 0) {
      var clip = VoHelp.PickRandom(info.clips);
      var pitch = UnityEngine.Random.Range(info.minPitch, info.maxPitch);
      volume *= info.volume;
      return PlaySfx2D(clip, volume, pitch, pan, priority);
    }

    public AudioSource PlaySfx2D(AudioClip clip, float volume = 1f, float pitch = 1f, float pan = 0f, int priority = 0) {
      // Look for a track that's lower priority than us, or finished already
      Track track = null;
      // An idle source wins at once; otherwise the busy source with the lowest priority below ours
      // is taken, ties going to the one with least time left. Example: busy priorities 2, 1, 1 and
      // a request at 3 take a priority-1 track.
      foreach (var t in tracks) {
        if (!t.source.isPlaying) {
          track = t;
          break;
        }
        if (t.priority >= priority) continue;
        if (track == null || t.priority < track.priority) {
          track = t;
          continue;
        }
        // Potentially steal a track..
        if (t.priority == track.priority && GetTimeLeft(t) < GetTimeLeft(track)) {
          track = t;
        }
      }
      // Every source is busy at equal or higher priority, so nothing plays.
      if (track == null) return null;

      // Got a track
      track.priority = priority;
      track.source.clip = clip;
      track.source.volume = volume;
      track.source.pitch = pitch;
      track.source.panStereo = pan;
      track.source.spatialBlend = 0f; // 2D oh my god
      track.source.Play();
      return track.source;
    }

    private float GetTimeLeft(Track track) {
      // Seconds remaining, from clip length minus playback position.
      return track.source.clip.length - track.source.time;
    }
  }
}
