/*
 * Keeps a pool of AudioSource components on its own game object. Index 0 is driven by the Bgm
 * methods, and indices 1 and up serve sound effects. Awake calls Init to build the pool, and the
 * other methods index m_audioSources, so Init has to run first. The enable flags and volumes are
 * shared state: the Play methods read them when starting a clip, the setters push new values to
 * live sources, and switching a channel off stops its sources. Effects take a free source, while
 * per-clip pause, resume and stop find a source by the clip it last held.
 */
using UnityEngine;
using System.Collections;
using System;

public class OGAudioMgr : Singleton<OGAudioMgr>
{
    /// <summary>
    /// Init fills this with every AudioSource on the object, so any source already attached is
    /// included too.
    /// </summary>
    AudioSource[] m_audioSources;
    /// <summary>
    /// Init adds this many sources, so with 16 one source carries music and up to 15 effects can
    /// overlap.
    /// </summary>
    int m_maxAudioCount = 16;
    
    /// <summary>
    /// When false, PlaySfx still assigns the clip and settings but does not start the source, and
    /// PauseSfx returns at once.
    /// </summary>
    bool m_sfxEnabled = true;
    bool m_bgmEnabled = true;

    float m_sfxVolume = 1.0f;
    float m_bgmVolume = 1.0f;

    public OGAudioMgr ()
    {
        
    }

    public void Awake()
    {
        Init();
    }

    //methods
    public void Init()
    {
        for(int i=0; i < m_maxAudioCount; ++i)
        {
            this.gameObject.AddComponent<AudioSource>();
        }
        
        m_audioSources = this.gameObject.GetComponents<AudioSource>();
    }

    /// <summary>
    /// Starts at index 1 so the music source is never taken for an effect. It returns the first
    /// source that is not playing, or index 1 when all are busy, which cuts off the effect playing
    /// there.
    /// </summary>
    AudioSource GetAvailableSource()
    {
        for(int i=1; i < m_audioSources.Length; ++i)
        {
            AudioSource audioSrc = m_audioSources[i];
            if(audioSrc.isPlaying == false) 
                return audioSrc;
        }
        return m_audioSources[1];
    }

    /// <summary>
    /// Matches the clip each source last held, index 0 included, so a clip loaded as music is found
    /// too. Returns null when no source holds it, and the Pause, Resume and Stop callers then do
    /// nothing.
    /// </summary>
    AudioSource GetAudioSourceForClip(AudioClip audio)
    {
        for(int i=0; i < m_audioSources.Length; ++i)
        {
            AudioSource audioSrc = m_audioSources[i];
            if(audioSrc.clip == audio)
                return audioSrc;
        }
        return null;
    }

    /// <summary>
    /// Options alternate key and value, for example PlaySfx(clip, "pitch", 1.5f, "loop", true).
    /// Values are unboxed by cast, so pitch, volume and pan must be floats (a plain 1 throws
    /// InvalidCastException) and loop a bool.
    /// </summary>
    public void PlaySfx(AudioClip audio, params object[] options)
    {
        PlaySfx (audio, Hash (options));
    }

    void PlaySfx(AudioClip audio, Hashtable options)
    {
        AudioSource audioSource = GetAvailableSource ();
        if (audioSource != null) 
        {
            audioSource.clip = audio;

            // Each option left out is reset to its default, so no setting carries over from the
            // effect that used this source before.
            if(options.Contains("pitch")) audioSource.pitch = (float)options["pitch"];
            else audioSource.pitch = 1.0f;

            if(options.Contains("volume")) audioSource.volume = (float)options["volume"];
            else audioSource.volume = m_sfxVolume;

            if(options.Contains("loop")) audioSource.loop = (bool)options["loop"];
            else audioSource.loop = false;

            if(options.Contains("pan")) audioSource.panStereo = (float)options["pan"];
            else audioSource.panStereo = 0.0f;

            if(m_sfxEnabled)
                audioSource.Play();
        }
    }

    /// <summary>
    /// Always uses source 0 with the stored music volume, and resets pitch to 1, which undoes
    /// SetBgmPitch.
    /// </summary>
    public void PlayBgm(AudioClip audio, bool isLooping = true)
    {
        AudioSource audioSource = m_audioSources [0];
        if ( audioSource != null) 
        {
            audioSource.clip = audio;
            audioSource.loop = isLooping;
            audioSource.pitch = 1.0f;
            audioSource.volume = m_bgmVolume;

            if(m_bgmEnabled)
                audioSource.Play();
        }
    }

    public void SetBgmPitch(float pitch)
    {
        AudioSource audioSource = m_audioSources [0];
        if (audioSource != null) 
        {
            audioSource.pitch = pitch;
        }
    }

    public void PauseSfx(AudioClip audio)
    {
        if(m_sfxEnabled == false) return;
        AudioSource audioSource = GetAudioSourceForClip (audio);
        if (audioSource != null) 
        {
            audioSource.Pause();
        }
    }

    public void PauseBgm()
    {
        AudioSource audioSource = m_audioSources [0];
        if (audioSource != null) 
        {
            audioSource.Pause();
        }
    }

    public void PauseAll()
    {
        foreach (AudioSource audioSrc in m_audioSources) 
        {
            audioSrc.Pause ();
        }
    }

    public void ResumeSfx(AudioClip audio)
    {
        AudioSource audioSource = GetAudioSourceForClip (audio);
        if (audioSource != null) 
        {
            audioSource.Play();
        }
    }

    public void ResumeBgm()
    {
        AudioSource audioSource = m_audioSources [0];
        if (audioSource != null) 
        {
            audioSource.Play();
        }
    }

    /// <summary>
    /// Unpauses by index: source 0 only while music is enabled, the others only while effects are
    /// enabled.
    /// </summary>
    public void ResumeAll(AudioClip audio)
    {
        for(int i=0; i < m_audioSources.Length; ++i)
        {
            AudioSource audioSrc = m_audioSources[i];
            if(i == 0 ? m_bgmEnabled : m_sfxEnabled)
                audioSrc.UnPause ();
        }
    }

    public void StopSFX(AudioClip audio)
    {
        AudioSource audioSource = GetAudioSourceForClip (audio);
        if (audioSource != null) 
        {
            audioSource.Stop();
        }
    }

    public void StopBgm()
    {
        AudioSource audioSource = m_audioSources [0];
        if (audioSource != null) 
        {
            audioSource.Stop();
        }
    }

    public void StopAllSfx()
    {
        for(int i=1; i < m_audioSources.Length; ++i)
        {
            AudioSource audioSrc = m_audioSources[i];
            audioSrc.Stop();
        }
    }

    public void StopAll()
    {
        foreach (AudioSource audioSrc in m_audioSources) 
        {
            audioSrc.Stop ();
        }
    }

    public void SetBGMVolume(float volume)
    {
        m_bgmVolume = volume;
        
        AudioSource audioSource = m_audioSources [0];
        if (audioSource != null) 
        {
            audioSource.volume = m_bgmVolume;
        }
    }
    
    /// <summary>
    /// Overwrites the volume of every effect source, including a per-call volume given to PlaySfx,
    /// and becomes the default for later effects.
    /// </summary>
    public void SetSFXVolume(float volume)
    {
        m_sfxVolume = volume;
        
        for(int i=1; i < m_audioSources.Length; ++i)
        {
            AudioSource audioSrc = m_audioSources[i];
            if(audioSrc != null)
            {
                audioSrc.volume = m_sfxVolume;
            }
        }
    }

    /// <summary>
    /// Enabling plays source 0 with whatever clip it last held. Disabling stops it, so a later
    /// enable starts the clip over.
    /// </summary>
    public void EnabledBgm(bool isEnabled)
    {
        if ((m_audioSources == null) ||(m_audioSources.Length <= 0)) return;

        if (isEnabled)
        {
            m_bgmEnabled = true;

            AudioSource audioSource = m_audioSources[0];
            audioSource.Play();
        }
        else
        {
            m_bgmEnabled = false;

            AudioSource audioSource = m_audioSources[0];
            audioSource.Stop();
        }
    }

    /// <summary>
    /// Enabling only lets later PlaySfx calls play. Effects stopped while disabled are not
    /// restarted.
    /// </summary>
    public void EnabledSfx(bool isEnabled)
    {
        if (isEnabled)
        {
            m_sfxEnabled = true;
        }
        else
        {
            m_sfxEnabled = false;

            for(int i=1; i < m_audioSources.Length; ++i)
            {
                AudioSource audioSrc = m_audioSources[i];
                audioSrc.Stop();
            }
        }
    }

    public void EnabledAll(bool isEnabled)
    {
        EnabledSfx(isEnabled);
        EnabledBgm(isEnabled);
    }

    /// <summary>
    /// Pairs args[0] with args[1], args[2] with args[3] and so on, and returns null for an odd
    /// count. A repeated key makes Hashtable.Add throw ArgumentException.
    /// </summary>
    Hashtable Hash(params object[] args)
    {
        // make sure the variables are in parameter sets
        if (args.Length % 2 == 1)
        {
            return null;
        }
        else
        {
            //setting the parameters in object
            Hashtable hash = new Hashtable();
            for (int parameterSet = 0; parameterSet < args.Length; parameterSet = parameterSet + 2)
            {
                hash.Add(args[parameterSet] as string, args[parameterSet + 1]);
            }
            return hash;
        }
    }
    
    public bool isBgmEnabled()
    {
        return m_bgmEnabled;
    }
    
    public bool isSfxEnabled()
    {
        return m_sfxEnabled;
    }
}
