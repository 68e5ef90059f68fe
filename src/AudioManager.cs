/*
 * Plays audio from a name-to-clip map that AddClips fills from AudioClipPrefab components, and
 * each lookup tries the static preName prefix before the bare name. Awake loads two saved volume
 * levels and adds four AudioSources: one for one-shot effects, one for a looping effect, and two
 * music sources that swap roles so a new track can crossfade with the old. Effect volume is the
 * saved effect level times avController.effectVolume times rateVolume, and music volume is built
 * the same way from musicVolume. Pause and restart are volume fades run as coroutines that share
 * the bgPause flag, and a change to the music level or rateVolume stops them all. Awake must run,
 * and avController must be assigned, before any play call or volume read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



///处理音频逻辑
[SLua.CustomLuaClass]
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last AudioManager to wake is the one other classes reach.
    /// </summary>
    public static AudioManager instance;
    /// <summary>
    /// Prefix tried first by GetAudioClip, letting prefixed clips override bare ones.
    /// </summary>
    public static string preName = "";
    public AudioVolumeController avController;
    /// <summary>
    /// Keyed by AudioClip.name; when two clips share a name, the first one added is kept.
    /// </summary>
    private Dictionary<string, AudioClip> clipMap = new Dictionary<string, AudioClip>();
    private AudioSource effectAudioSource;
    private AudioSource effectLoopAudioSource;
    private AudioSource currMusicAudioSource;
    private AudioSource fadeMusicAudioSource;
    /// <summary>
    /// Priority of the effect last started on effectAudioSource; it is never reset, but it only
    /// matters while that source is still playing.
    /// </summary>
    private int effectLevel = 1;
    /// <summary>
    /// True from a pause fade until a restart fade begins; each fade loop checks it every frame and
    /// quits once the other one has taken over.
    /// </summary>
    private bool bgPause;
    private float mGlobalVolume = 1;
    private float mGlobalEffectVolume = 1;
    private float mRateVolume = 1;
    /// <summary>
    /// Seconds taken by every music fade and crossfade.
    /// </summary>
    private float fadeTime = 2.0f;

    void Awake()
    {
        instance = this;
        // Falls back to 1 when nothing has been saved yet.
        mGlobalVolume = PlayerPrefs.GetFloat("mGlobalVolume", 1);
        mGlobalEffectVolume = PlayerPrefs.GetFloat("mGlobalEffectVolume", 1);
        // The sources exist only from here on, so a call on this component before Awake meets null
        // fields.
        effectAudioSource = gameObject.AddComponent<AudioSource>();
        effectLoopAudioSource = gameObject.AddComponent<AudioSource>();
        currMusicAudioSource = gameObject.AddComponent<AudioSource>();
        fadeMusicAudioSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 加载语音
    /// </summary>
    public void AddClips(GameObject o)
    {
        // Objects without an AudioClipPrefab add nothing.
        var asp = o.GetComponent<AudioClipPrefab>();
        if (asp == null)
        {
            return;
        }
        for (int i = 0; i < asp.audioClips.Length; ++i)
        {
            var v = asp.audioClips[i];
            if (v == null)
            {
                continue;
            }
            var k = v.name;
            // A clip whose name is already present is skipped rather than replacing the stored
            // one.
            if (!clipMap.ContainsKey(k))
            {
                clipMap.Add(k, v);
            }
        }
    }

    public AudioClip GetAudioClip(string n)
    {
        AudioClip clip = null;
        // Example: with preName "en_" and n "click", the key "en_click" is tried first, then
        // "click".
        var pn = preName + n;
        if (clipMap.ContainsKey(pn))
        {
            clip = clipMap[pn];
        }
        if (clip == null)
        {
            if (clipMap.ContainsKey(n))
            {
                clip = clipMap[n];
            }
        }
        if (clip == null)
        {
            return null;
        }
        return clip;
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlayEffectLoop(string n, float v)
    {
        AudioClip clip = GetAudioClip(n);
        if (clip == null)
        {
            return;
        }
        // The current loop is stopped first, so each call replaces it. Its volume is fixed here
        // and changes again only through the effectVolume setter.
        effectLoopAudioSource.Stop();
        effectLoopAudioSource.loop = true;
        effectLoopAudioSource.pitch = 1;
        effectLoopAudioSource.volume = effectVolume * v;
        effectLoopAudioSource.clip = clip;
        effectLoopAudioSource.Play();
    }

    public void StopEffectLoop()
    {
        effectLoopAudioSource.Stop();
    }

    public void PlayEffect(string n, float v, int effectLevel = 1)
    {
        AudioClip clip = GetAudioClip(n);
        if (clip == null)
        {
            return;
        }
        // A request is dropped only while a one-shot is still sounding and its level is below the
        // stored one. Example: with a level 2 sound playing, a level 1 request is ignored, while a
        // level 2 request plays on top of it.
        if (effectAudioSource.isPlaying && effectLevel < this.effectLevel)
        {
            return;
        }
        this.effectLevel = effectLevel;
        effectAudioSource.pitch = 1;
        effectAudioSource.volume = effectVolume * v;
        effectAudioSource.PlayOneShot(clip);
    }

    public void PlayEffectStopPrev(string n, float v, int effectLevel = 1)
    {
        AudioClip clip = GetAudioClip(n);
        if (clip == null)
        {
            return;
        }
        if (effectAudioSource.isPlaying && effectLevel < this.effectLevel)
        {
            return;
        }
        this.effectLevel = effectLevel;
        // Unlike PlayEffect, this stops whatever the effect source is playing before starting the
        // new clip.
        effectAudioSource.Stop();
        effectAudioSource.pitch = 1;
        effectAudioSource.volume = effectVolume * v;
        effectAudioSource.clip = clip;
        effectAudioSource.Play();
    }

    public void StopEffect()
    {
        effectAudioSource.Stop();
    }

    public void PlayMusic(string name)
    {
        // Asking for the track already on the current source does not restart it.
        if (currMusicAudioSource.clip != null && currMusicAudioSource.clip == GetAudioClip(name))
        {
            return;
        }
        StartCoroutine(YieldPlayMusic(name, true));
    }

    public void StopMusic()
    {
        // Only the current source stops; bgPause and any fade source that is still crossfading are
        // left as they are.
        currMusicAudioSource.Stop();
    }

    public void PauseMusic()
    {
        StartCoroutine(YieldPauseMusic());
    }

    public void RestartMusic()
    {
        StartCoroutine(YieldRestartMusic());
    }

    /// <summary>
    /// Fades the current source from its present volume to zero without pausing playback. Example:
    /// old 0.8, one second into a 2 s fade gives delta 0.5, Lerp 0.4, so the volume is 0.8 - 0.4 =
    /// 0.4. Does nothing if already paused.
    /// </summary>
    IEnumerator YieldPauseMusic()
    {
        if (!bgPause)
        {
            bgPause = true;
            float startTime = Time.time;
            float old = currMusicAudioSource.volume;
            while (true)
            {
                if (!bgPause)
                {// force break
                    break;
                }
                var delta = Time.time - startTime;
                delta = delta / fadeTime;
                if (delta > 1)
                {
                    delta = 1f;
                }
                var v = Mathf.Lerp(0, old, delta);
                currMusicAudioSource.volume = old - v;
                // delta is clamped to exactly 1 above, so this equality ends the loop on the last
                // step.
                if (delta == 1)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }

    /// <summary>
    /// Fades the current source from its present volume back to soundVolume, which is read again
    /// each frame. Does nothing unless music is paused.
    /// </summary>
    IEnumerator YieldRestartMusic()
    {
        if (bgPause)
        {
            bgPause = false;
            float startTime = Time.time;
            float old = currMusicAudioSource.volume;
            while (true)
            {
                if (bgPause)
                {//force break
                    break;
                }
                var delta = Time.time - startTime;
                delta = delta / fadeTime;
                if (delta > 1)
                {
                    delta = 1f;
                }
                var v = Mathf.Lerp(old, soundVolume, delta);
                currMusicAudioSource.volume = v;
                if (delta == 1)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }

    IEnumerator YieldPlayMusic(string name, bool fade = true)
    {
        AudioClip clip = GetAudioClip(name);
        if (clip == null)
        {
            yield break;
        }
        // While paused, a new track starts right away on the current source at its faded volume,
        // so a later RestartMusic fades it in.
        if (bgPause)
        {
            currMusicAudioSource.clip = clip;
            currMusicAudioSource.loop = true;
            currMusicAudioSource.Play();
            yield break;
        }
        if (!fade)
        {
            currMusicAudioSource.clip = clip;
            currMusicAudioSource.loop = true;
            currMusicAudioSource.Play();
            currMusicAudioSource.volume = soundVolume;
        }
        else
        {
            // The two sources trade roles: the old track becomes the fade source and the new clip
            // starts on the other.
            var tempSource = currMusicAudioSource;
            currMusicAudioSource = fadeMusicAudioSource;
            fadeMusicAudioSource = tempSource;
            currMusicAudioSource.clip = clip;
            currMusicAudioSource.loop = true;
            currMusicAudioSource.Play();
            float startTime = Time.time;
            while (true)
            {
                var delta = Time.time - startTime;
                delta = delta / fadeTime;
                if (delta > 1)
                {
                    delta = 1f;
                }
                // The new track rises from 0 to soundVolume while the old one falls from
                // soundVolume to 0, whatever volume it had. Example: soundVolume 0.8 at delta 0.25
                // gives 0.2 and 0.6.
                var v = Mathf.Lerp(0, soundVolume, delta);
                currMusicAudioSource.volume = v;
                fadeMusicAudioSource.volume = soundVolume - v;
                if (delta == 1)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
            fadeMusicAudioSource.Stop();
        }
    }

    /// <summary>
    /// The setter takes only the saved global level, not the product the getter returns. Example:
    /// level 0.5, musicVolume 0.8, rate 1 gives 0.4.
    /// </summary>
    public float soundVolume
    {
        get
        {
            return mGlobalVolume * avController.musicVolume * rateVolume;
        }
        set
        {
            if (mGlobalVolume != value)
            {
                mGlobalVolume = value;
                PlayerPrefs.SetFloat("mGlobalVolume", value);
                // Cancels every running fade or crossfade, stops the outgoing track, and snaps the
                // current one straight to the new volume.
                StopAllCoroutines();
                fadeMusicAudioSource.Stop();
                currMusicAudioSource.volume = mGlobalVolume * avController.musicVolume * rateVolume;
            }
        }
    }

    /// <summary>
    /// Only the looping source is updated at once; the one-shot source picks up the new level on
    /// its next PlayEffect call.
    /// </summary>
    public float effectVolume
    {
        get
        {
            return mGlobalEffectVolume * avController.effectVolume * rateVolume;
        }
        set
        {
            if (mGlobalEffectVolume != value)
            {
                mGlobalEffectVolume = value;
                PlayerPrefs.SetFloat("mGlobalEffectVolume", value);
                effectLoopAudioSource.volume = mGlobalEffectVolume * avController.effectVolume * rateVolume;
            }
        }
    }

    public float rateVolume
    {
        get
        {
            return mRateVolume;
        }
        set
        {
            if (mRateVolume != value)
            {
                mRateVolume = value;
                var globalVolume = mGlobalVolume;
                var globalEffectVolume = mGlobalEffectVolume;
                // Setting both levels to -1 makes the inequality checks in both setters pass, so
                // each one reapplies its saved level with the new rate. As a side effect both
                // levels are saved again and all music fades stop.
                mGlobalVolume = -1;
                mGlobalEffectVolume = -1;
                effectVolume = globalEffectVolume;
                soundVolume = globalVolume;
            }
        }
    }
}
