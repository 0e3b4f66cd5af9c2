/*
 * Test component: pressing K starts the GameObject's AudioSource clip as a loop and, in a
 * coroutine, raises its pitch by Rate at even intervals.
 */
using UnityEngine;
using System.Collections;

public class PicthTest : MonoBehaviour 
{
    public float MaxPitch;
    public float MinPitch;
    public float AnimTime;
    public float Rate;

    private AudioSource m_AudioSource;
    private AudioClip m_AudioClip;
    
    // Use this for initialization
    void Start()
    {
        m_AudioSource = GetComponent<AudioSource>();
        if (!m_AudioSource)
            return;

        m_AudioClip = m_AudioSource.GetComponent<AudioSource>().clip;
        if (!m_AudioClip)
            return;

        m_AudioSource.GetComponent<AudioSource>().loop = true;
        m_AudioSource.GetComponent<AudioSource>().pitch = MinPitch;

    }

    // Update is called once per frame
    void Update()
    {        
        if (Input.GetKeyDown(KeyCode.K))
        {
            m_AudioSource.GetComponent<AudioSource>().Play();

            StartCoroutine(PitchChange());
        }
    }

    IEnumerator PitchChange()
    {
        // Steps = (MaxPitch - MinPitch) / Rate. MaxPitch 1.7, MinPitch 0.9, Rate 0.1 and AnimTime
        // 2 give 8 steps 0.25 s apart, ending at 1.7.
        float _rateTime = AnimTime / ((MaxPitch - MinPitch) / Rate);

        while (AnimTime > 0)
        {
            yield return new WaitForSeconds(_rateTime);

            // AnimTime is spent in place, so the field is at or below zero after one run.
            AnimTime -= _rateTime;
            m_AudioSource.GetComponent<AudioSource>().pitch += Rate;
        }

    }

}
