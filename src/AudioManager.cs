/*
 * Plays sound effects and music by table id: PlayAudio looks up the Audio row, loads its clip from
 * Resources and routes it by play mode. One-shot sounds share one AudioSource on the AudioOnce
 * object created in Init. Looping sounds and music each take an AudioInfo entry from AudioList,
 * reusing a free one or creating a new GameObject when none is free. StopAudio and StopAll return
 * entries to the pool by clearing their clip and flag. SetMute and SetNormal pause or resume audio
 * through AudioListener, and Init must run before any one-shot sound plays.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool entry that pairs an AudioSource with the table id and play mode it last played. audioUsed
/// is set when a loop starts on it and cleared by StopAudio or StopAll, and only entries with it
/// false are handed out again.
/// </summary>
public class AudioInfo
{
    public int audioId;
    public AudioPlayMode audioPlayMode;
    public AudioSource audioSource;
    public bool audioUsed;

    public AudioInfo(int pAudioId, AudioPlayMode pAudioPlayMode, AudioSource pAudioSource, bool pAudioUsed)
    {
        audioId = pAudioId;
        audioPlayMode = pAudioPlayMode;
        audioSource = pAudioSource;
        audioUsed = pAudioUsed;
    }
}

public class AudioManager : ManagerBase
{
    /// <summary>
    /// 挂上去的AudioSource
    /// </summary>
    public AudioSource[] mAudioSource;
    /// <summary>
    /// 他自己的AudioSource
    /// </summary>
    public List<AudioInfo> AudioList = new List<AudioInfo>();
    /// <summary>
    /// 加速音效
    /// </summary>
    public GameObject Accelerator;

    /// <summary>
    /// Holds the single AudioSource used by every one-shot sound. It is created in Init, so
    /// one-shot playback before Init fails on a null reference.
    /// </summary>
    private GameObject AudioOnce;
    
    /// <summary>
    /// 角色音效列表
    /// </summary>
    public static List<AudioObj> AudioObjList = new List<AudioObj>();

    /// <summary>
    /// 当前背景音乐的编号
    /// </summary>
    public int CurBgAudioId = 0;

    /// <summary>
    /// 当前单次播放的Audio组件
    /// </summary>
    public AudioSource curAudioSourceOneShot;

    public static AudioManager Instance = new AudioManager(); 
	public override void Init () 
    {
        base.Init();
        BirthAccelAudio();
        BirthAudiOnce();
	}

    private void BirthAudiOnce()
    {
        AudioOnce = new GameObject();
        AudioOnce.name = "AudioOnce";
        AudioOnce.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Creates the accelerator object with an AudioObj and an AudioSource. AudioObj's Start runs
    /// later, finds that AudioSource and loads the Config.AccelAudio clip itself.
    /// </summary>
    private void BirthAccelAudio()
    {
        Accelerator = new GameObject();
        Accelerator.name = "Audio_Accelerator";
        Accelerator.AddComponent<AudioObj>();
        int audioId = Config.AccelAudio;
        AudioPlayMode audioPlayMode = (AudioPlayMode)CsvTable<Audio>.GetRow(audioId).PlayMode;
        AudioSource audioSource = Accelerator.AddComponent<AudioSource>();
        AudioInfo audioInfo = new AudioInfo(audioId, audioPlayMode, audioSource, false);
    }

    /// <summary>
    /// Creates a fresh GameObject with its own AudioSource for one pool entry, which DoPlayAudio
    /// then adds to AudioList.
    /// </summary>
    private AudioInfo BirthAudio(int pAudioId)
    {
        GameObject audioObj = new GameObject();
        audioObj.name = "Audio";
        AudioPlayMode audioPlayMode = (AudioPlayMode)CsvTable<Audio>.GetRow(pAudioId).PlayMode;
        AudioSource audioSource = audioObj.AddComponent<AudioSource>();
        return new AudioInfo(pAudioId, audioPlayMode, audioSource, false);
    }

    /// <summary>
    /// Returns the first entry in list order that is not in use and not AudioSp, or null when none
    /// is free. The value passed in is never returned.
    /// </summary>
    private AudioInfo AudioAvailable(AudioInfo pAudioInfo)
    {
        bool hasFind = false;
        foreach (AudioInfo ai in AudioList)
        {
            if (!ai.audioUsed && ai.audioPlayMode != AudioPlayMode.AudioSp)
            {
                pAudioInfo = ai;
                hasFind = true;
                break;
            }
        }
        if (!hasFind)
        {
            pAudioInfo = null;
        }
        return pAudioInfo;
    }

    /// <summary>
    /// An id of 0 or below plays nothing and returns null, and a volume of -1 means the table's
    /// Volume column is used. The loaded clip is returned even when its play mode routes it
    /// nowhere.
    /// </summary>
    public AudioClip PlayAudio(int pAudioId, float volume = -1)
    {
        if (pAudioId <= 0)
            return null;

        Audio audioRow = CsvTable<Audio>.GetRow(pAudioId);
        if (audioRow == null)
        {
            Debug.LogError("audio is null of " + pAudioId);
            return null;
        }
        AudioClip audioClipObject = Resources.Load(audioRow.AssetPath, typeof(AudioClip)) as AudioClip;
        DoPlayAudio(pAudioId, audioClipObject, volume);
        return audioClipObject;
    }

    public void StopCurAudioOneShot()
    {
        if (curAudioSourceOneShot != null)
        {
            curAudioSourceOneShot.Stop();
        }
    }

    private void DoPlayAudio(int pAudioId, AudioClip pAudioClip, float volume)
    {
        // Play modes other than AudioOnce, AudioLoop and MusicLoop match neither branch and play
        // nothing.
        AudioPlayMode audioPlayMode = (AudioPlayMode)CsvTable<Audio>.GetRow(pAudioId).PlayMode;
        if (volume == -1)
        {
            volume = CsvTable<Audio>.GetRow(pAudioId).Volume;
        }
        if (audioPlayMode == AudioPlayMode.AudioOnce)
        {
            AudioPlayOnce(pAudioClip, volume);
        }
        else if (audioPlayMode == AudioPlayMode.AudioLoop || audioPlayMode == AudioPlayMode.MusicLoop)
        {
            // The placeholder only fills AudioAvailable's parameter; what comes back is a reused
            // free entry or null.
            AudioInfo audioInfo = new AudioInfo(-1, AudioPlayMode.AudioLoop, null, false);
            audioInfo = AudioAvailable(audioInfo);
            if (audioInfo == null)
            {
                audioInfo = BirthAudio(pAudioId);
                AudioList.Add(audioInfo);
            }
            else
            {
                // A reused entry is relabelled so that SetVolume and StopAudio find it by the new
                // id.
                audioInfo.audioId = pAudioId;
                audioInfo.audioPlayMode = audioPlayMode;
            }

            AudioPlayLoop(pAudioClip, audioInfo, volume);
        }
    }

    /// <summary>
    /// 单次的一般是攻击音效
    /// </summary>
    private void AudioPlayOnce(AudioClip pClip, float pVol)
    {
        if (!pClip)
            return;
        // PlayOneShot lets several clips overlap on this one source, so StopCurAudioOneShot stops
        // all of them at once.
        AudioSource audioSource = AudioOnce.GetComponent<AudioSource>();
        curAudioSourceOneShot = audioSource;
        if (!audioSource)
            return;

        audioSource.PlayOneShot(pClip, pVol);
    }
    /// <summary>
    /// 一般是背景和引擎音效
    /// </summary>
    private void AudioPlayLoop(AudioClip pClip, AudioInfo pAudioInfo, float pVol)
    {
        // With a null clip the entry stays unused, so it remains available for reuse even if it
        // was just added to AudioList.
        if (!pClip)
            return;
        AudioSource audioSource = pAudioInfo.audioSource;
        audioSource.GetComponent<AudioSource>().loop = true;
        audioSource.volume = pVol;
        audioSource.GetComponent<AudioSource>().clip = pClip;
        audioSource.GetComponent<AudioSource>().Play();
        pAudioInfo.audioUsed = true;
    }

    public void SetVolume(int audioId, float volume)
    {
        // Matches every entry holding that id, including stopped ones, since stopping keeps the
        // id.
        foreach (AudioInfo ai in AudioList)
        {
            if (ai.audioId == audioId)
            {
                ai.audioSource.GetComponent<AudioSource>().volume = volume;
            }
        }
    }

    /// <summary>
    /// Clearing the clip and the flag puts the entry back in the pool for the next loop request.
    /// </summary>
    public void StopAudio(int pAudioId)
    {
        foreach (AudioInfo ai in AudioList)
        {
            if (ai.audioId == pAudioId && ai.audioPlayMode != AudioPlayMode.AudioOnce)
            {
                ai.audioSource.GetComponent<AudioSource>().clip = null;
                ai.audioSource.GetComponent<AudioSource>().Stop();
                ai.audioUsed = false;
            }
        }
    }

    public void StopAll()
    {
        foreach (AudioInfo ai in AudioList)
        {
            if (ai.audioPlayMode != AudioPlayMode.AudioOnce)
            {
                ai.audioSource.GetComponent<AudioSource>().clip = null;
                ai.audioSource.GetComponent<AudioSource>().Stop();
                ai.audioUsed = false;
            }
        }
    }

    /// <summary>
    /// AudioListener.pause pauses audio game-wide, not only the sources of this manager.
    /// </summary>
    public static void SetMute()
    {
        AudioListener.pause = true;
    }

    public static void SetNormal()
    {
        AudioListener.pause = false;
    }
}
