using UnityEngine;

/// <summary>
/// Component singleton: the first use of instance makes a GameObject named after T, adds T to it
/// and calls Init.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_Instance;

    public static T instance
    {
        get
        {
            // A destroyed instance compares equal to null, so it is made again.
            if (m_Instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                m_Instance = go.AddComponent<T>();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }

    public virtual void Init()
    {
    }
}
