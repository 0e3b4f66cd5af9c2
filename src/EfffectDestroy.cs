/*
 * Adds Time.deltaTime each frame, so a slowed timeScale stretches the lifetime.
 */
using UnityEngine;

/// <summary>
/// DesTime秒后销毁所在的对象
/// </summary>
public class EfffectDestroy : MonoBehaviour
{
    public float DesTime;
    private float m_Time;

    void Update()
    {
        m_Time += Time.deltaTime;
        if (m_Time >= DesTime)
        {
            Destroy(gameObject);
            enabled = false;
        }
    }
}
