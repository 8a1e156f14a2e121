/*
 * Plays sound effects through three AudioSources passed to Init, looking each sound up by its
 * ENSound value and returning quietly when no data or clip exists. Destroy and core sounds are
 * one-shots, while the loop source plays one repeating clip under a play/stop counter. Init must
 * run before any other call, since the sources are set only there.
 */
using UnityEngine;

public class AudioManager
{
    private static AudioManager m_Instance;


    private AudioSource m_DestroySound;
    private AudioSource m_CoreSound;
    private AudioSource m_LoopSound;

    private int m_LoopCount;
    public static AudioManager Instance
    {
        get
        {
            // The constructor also stores itself, so any later new AudioManager() replaces the
            // shared instance.
            if (m_Instance == null)
            {
                m_Instance = new AudioManager();
            }
            return m_Instance;
        }
    }

    public AudioManager()
    {
        m_Instance = this;
    }

    public void Init(AudioSource destroySound, AudioSource coreSound, AudioSource loopSound)
    {
        m_LoopCount = 0;
        m_DestroySound = destroySound;
        m_CoreSound = coreSound;
        m_LoopSound = loopSound;
    }
    // 设置值实时生效
    public void SetSoundVolume(float val)
    {
        m_DestroySound.volume = val;
        m_CoreSound.volume = val;
        // PlayLoopSound replaces the loop source's volume with the clip's own, so this value holds
        // only until the next loop starts.
        m_LoopSound.volume = val;
    }

    public void PlayDestroySound(ENSound id)
    {
        AudioScriptableData data = ResourceManager.Instance.AudioScriptable.GetAudioData((int)id);
        if (data == null || data.Clip == null)
        {
            return;
        }
        m_DestroySound.clip = data.Clip;
        m_DestroySound.loop = false;
        m_DestroySound.PlayOneShot(data.Clip, data.Volume);
    }
    public void PlayCoreSound(ENSound id)
    {
        AudioScriptableData data = ResourceManager.Instance.AudioScriptable.GetAudioData((int)id);
        if (data == null || data.Clip == null)
        {
            return;
        }
        m_CoreSound.clip = data.Clip;
        m_CoreSound.loop = false;
        m_CoreSound.PlayOneShot(data.Clip, data.Volume);
    }
    public void PlayLoopSound(ENSound id)
    {
        AudioScriptableData data = ResourceManager.Instance.AudioScriptable.GetAudioData((int)id);
        if (data == null || data.Clip == null)
        {
            return;
        }
        m_LoopSound.clip = data.Clip;
        m_LoopSound.volume = data.Volume;
        m_LoopSound.loop = true;
        m_LoopSound.Play();
        // The count rises on every call though only one clip plays; two calls leave a count of 2
        // with only the second clip sounding.
        ++m_LoopCount;
    }

    public void StopLoopSound()
    {
        if (m_LoopCount > 0)
        {
            // Each stop halts the single loop source at once; with a count of 2, the first stop
            // silences it and only drops the count to 1.
            m_LoopSound.Stop();
            --m_LoopCount;
        }
    }

	public void PlayOneShot(ENSound id) 
    {
		AudioScriptableData data = ResourceManager.Instance.AudioScriptable.GetAudioData((int)id);
        if (data == null || data.Clip == null)
        {
            return;
        }
        m_CoreSound.PlayOneShot(data.Clip, data.Volume);
	}
}
