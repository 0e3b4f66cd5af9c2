/*
 * Drives the accelerator loop whose pitch follows the player's speed. Start loads the
 * Config.AccelAudio clip onto this GameObject's AudioSource as a loop at minimum pitch, and
 * PlayAudio starts it. PitchChange maps a speed fraction to a pitch that Update applies every
 * frame until StopAudio or PauseAudio runs.
 */
using UnityEngine;

public class AudioObj : MonoBehaviour 
{
    /// <summary>
    /// Pitch range; PitchChange clamps only the upper end, and the lower end is the starting pitch.
    /// </summary>
    private const float m_MaxPitch = 1.7f;
    private const float m_MinPitch = 0.9f;

    private int AudioId;
    private AudioClip m_AudioClip;
    private AudioSource m_AudioSource;

    private float m_Pitch;
    private bool isAudioPlay;

    public AudioObj()
    {

    }

    void Start()
    {
        AudioId = Config.AccelAudio;
        Init();
    }

    public void Init()
    {
        // Expects the AudioSource on the same GameObject; in AudioManager it is added before Start
        // runs.
        m_AudioSource = GetComponent<AudioSource>();
        LoadAudio(true);
    }

    void Update()
    {
        if (isAudioPlay)
        {
            m_AudioSource.GetComponent<AudioSource>().pitch = m_Pitch; 
        }
    }

    void LoadAudio(bool pPlayRightNow)
    {
        string strPath = CsvTable<Audio>.GetRow(AudioId).AssetPath;
        DoFinishLoadAudio(strPath, pPlayRightNow);
    }

    void DoFinishLoadAudio(string pPath, bool pPlayRightNow)
    {
        m_AudioClip = Resources.Load(pPath, typeof(AudioClip)) as AudioClip;
        if (pPlayRightNow)
        {
            m_AudioSource.GetComponent<AudioSource>().clip = m_AudioClip;
        }
        // Without a clip the loop, volume and pitch settings are skipped, and PlayAudio, StopAudio
        // and PauseAudio all return early.
        if (!m_AudioSource.GetComponent<AudioSource>().clip)
            return;

        m_AudioSource.playOnAwake = false;
        m_AudioSource.GetComponent<AudioSource>().loop = true;
        m_AudioSource.GetComponent<AudioSource>().volume = CsvTable<Audio>.GetRow(Config.AccelAudio).Volume;
        m_AudioSource.GetComponent<AudioSource>().pitch = m_MinPitch;

    }

    public void PlayAudio()
    {
        Character c = PlayerManager.GetPlayer();
        // Plays nothing while there is no player or the player is hidden.
        if (c == null || c.InHide())
            return;
        if (!m_AudioSource)
            return;
        if (!m_AudioSource.GetComponent<AudioSource>().clip)
            return;

        m_AudioSource.GetComponent<AudioSource>().Play();
    }

    public void StopAudio()
    {
        if (!m_AudioSource)
            return;

        if (!m_AudioSource.GetComponent<AudioSource>().clip)
            return;

        m_AudioSource.GetComponent<AudioSource>().Stop();
        isAudioPlay = false;
    }

    public void PauseAudio()
    {
        if (!m_AudioSource)
            return;

        if (!m_AudioSource.GetComponent<AudioSource>().clip)
            return;

        m_AudioSource.GetComponent<AudioSource>().Pause();
        isAudioPlay = false;
    }

    public void PitchChange(float pMoveSpeedPer)
    {
        isAudioPlay = true;
        // Example: 0.5 gives 0.9 + 0.5 = 1.4, while 1.0 would give 1.9 and is held at 1.7. Setting
        // isAudioPlay also switches on the per-frame pitch updates.
        m_Pitch = m_MinPitch + pMoveSpeedPer;
        if (m_Pitch >= m_MaxPitch)
        {
            m_Pitch = m_MaxPitch;
        }
    }
  
}
