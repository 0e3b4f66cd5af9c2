using UnityEngine;

/// <summary>
/// Test script on the main camera: shows the frame rate.
/// </summary>
public class Test : MonoBehaviour
{
    private int m_Frames;
    private float m_Time;
    private float m_Fps;

    void Update()
    {
        m_Frames++;
        m_Time += Time.deltaTime;
        if (m_Time >= 1)
        {
            m_Fps = m_Frames / m_Time;
            m_Frames = 0;
            m_Time = 0;
        }
    }

    void OnGUI()
    {
        GUILayout.Label("FPS: " + m_Fps.ToString("F1"));
    }
}
