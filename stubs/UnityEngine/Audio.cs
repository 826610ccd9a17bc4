// Stand-in for Unity's AudioSource and AudioClip (silent playback that keeps time).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class AudioClip : Object
{
    public float length { get; internal set; }
}

public class AudioSource : Behaviour
{
    AudioClip playClip;
    float vol = 1f;
    double position;
    internal bool playing, paused, listed;

    // Changing the clip stops the source, as in Unity.
    public AudioClip clip
    {
        get => playClip;
        set { if ((object)playClip != value) Stop(); playClip = value; }
    }

    public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
    public float pitch { get; set; } = 1f;
    public bool loop { get; set; }
    public bool mute { get; set; }
    public bool isPlaying => playing && !paused;

    public float time
    {
        get => (float)position;
        set => position = Math.Max(0f, playClip != null ? Math.Min(value, playClip.length) : value);
    }

    // Resumes after Pause; otherwise starts the clip from its beginning (only on an active scene source).
    public void Play()
    {
        if (playClip == null || go == null || go.isAsset || destroyed || !go.activeSelf || !enabled) return;
        if (paused) { paused = false; Engine.Listen(this); return; }
        playing = true;
        position = 0;
        Engine.Listen(this);
        Engine.RaiseSoundStarted(this);
    }

    public void Pause() { if (playing) paused = true; }
    public void Stop() { playing = paused = false; position = 0; }

    // One frame of real time; returns false once the source no longer plays.
    internal bool Advance(float seconds)
    {
        if (!isPlaying || destroyed || playClip == null) return false;
        position += (double)seconds * Math.Abs(pitch);
        double len = playClip.length;
        if (position >= len)
        {
            if (loop && len > 0) position %= len;
            else { Stop(); return false; }
        }
        return true;
    }

    internal override void Deactivated() => Stop();
    internal override void Removing() => Stop();
    internal override void EnabledChanged() { if (!enabled) Stop(); }

    internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
    {
        base.CopyFrom(src, map);
        var a = (AudioSource)src;
        playClip = a.playClip; vol = a.vol; pitch = a.pitch; loop = a.loop; mute = a.mute;
    }
}
