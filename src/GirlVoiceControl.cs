/*
 * Keeps the latest awoken instance in a static field, so callers can tell whether one is in the
 * scene. Maps each voice type to an audio id played through AudioManager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 女孩的语音, 场景中有它时才说话
/// </summary>
public class GirlVoiceControl : MonoBehaviour
{
    public static GirlVoiceControl instance;

    private static readonly Dictionary<GirlVoiceType, int> m_VoiceAudio = new Dictionary<GirlVoiceType, int>
    {
        {GirlVoiceType.RuWanDao, 301}
    };

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        // The field is cleared only if it still points here, so a newer instance that already
        // replaced it stays registered.
        if (instance == this)
        {
            instance = null;
        }
    }

    public void Speak(GirlVoiceType pVoiceType)
    {
        // A voice type missing from m_VoiceAudio throws KeyNotFoundException.
        AudioManager.Instance.PlayAudio(m_VoiceAudio[pVoiceType], -1f);
    }
}
