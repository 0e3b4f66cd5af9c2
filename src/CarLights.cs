/*
 * Holds a left/right pair of headlight objects and a pair of brake-light objects, and switches
 * them by activating or deactivating those GameObjects. Each switch does nothing until the
 * matching setter has built its array, and it skips any slot whose object is null or destroyed.
 * The timed brake-light variant pairs with TurnOffBrakeLights(object), which TimeManager calls
 * back and which then unregisters itself.
 */
using UnityEngine;

public class CarLights
{

    GameObject[] m_HeadLights;
    GameObject[] m_BrakeLights;

    public CarLights()
    {
    }

    /// <summary>
    /// Replaces any earlier pair; index 0 is left and index 1 is right.
    /// </summary>
    public void SetHeadLights(GameObject left, GameObject right)
    {
        m_HeadLights = new GameObject[2];
        m_HeadLights[0] = left;
        m_HeadLights[1] = right;
    }

    public void SetBrakeLights(GameObject left, GameObject right)
    {
        m_BrakeLights = new GameObject[2];
        m_BrakeLights[0] = left;
        m_BrakeLights[1] = right;
    }

    public void TurnOnHeadLights()
    {
        if (m_HeadLights == null)
        {
            return;
        }
        if (m_HeadLights[0])
        {
            m_HeadLights[0].SetActive(true);
        }
        if (m_HeadLights[1])
        {
            m_HeadLights[1].SetActive(true);
        }
    }

    public void TurnOffHeadLights()
    {
        if (m_HeadLights == null)
        {
            return;
        }
        if (m_HeadLights[0])
        {
            m_HeadLights[0].SetActive(false);
        }
        if (m_HeadLights[1])
        {
            m_HeadLights[1].SetActive(false);
        }
    }

    public void TurnOnBrakeLights()
    {
        if (m_BrakeLights == null)
        {
            return;
        }
        if (m_BrakeLights[0])
        {
            m_BrakeLights[0].SetActive(true);
        }
        if (m_BrakeLights[1])
        {
            m_BrakeLights[1].SetActive(true);
        }
    }

    public void TurnOffBrakeLights()
    {
        if (m_BrakeLights == null)
        {
            return;
        }
        if (m_BrakeLights[0])
        {
            m_BrakeLights[0].SetActive(false);
        }
        if (m_BrakeLights[1])
        {
            m_BrakeLights[1].SetActive(false);
        }
    }
    /// <summary>
    /// The lights turn on now, and TurnOffBrakeLights(object) is registered with TimeManager,
    /// passing time, so that they go off later.
    /// </summary>
    public void TurnOnBrakeLights(float time)
    {
        if (m_BrakeLights == null)
        {
            return;
        }
        if (m_BrakeLights[0])
        {
            m_BrakeLights[0].SetActive(true);
        }
        if (m_BrakeLights[1])
        {
            m_BrakeLights[1].SetActive(true);
        }
        TimeManager.AddTimeBack(new TimeBackHandle(TurnOffBrakeLights), 0, time, 1);
    }
    /// <summary>
    /// Has the TimeBackHandle shape; removing itself afterwards keeps the callback from firing
    /// again.
    /// </summary>
    public void TurnOffBrakeLights(object args)
    {
        if (m_BrakeLights == null)
        {
            return;
        }
        if (m_BrakeLights[0])
        {
            m_BrakeLights[0].SetActive(false);
        }
        if (m_BrakeLights[1])
        {
            m_BrakeLights[1].SetActive(false);
        }
        TimeManager.RemoveTimeBack(TurnOffBrakeLights);
    }
    /// <summary>
    /// Daytime switches the headlights off and night switches them on.
    /// </summary>
    public void ShowHeadLights(bool isDay)
    {
        if (isDay)
        {
            TurnOffHeadLights();
        }
        else
        {
            TurnOnHeadLights();
        }
    }

}
