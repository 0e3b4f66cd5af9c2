// Stand-in for NGUI (third-party Unity UI kit): EventDelegate, a callback kept in NGUI's event lists (onFinished...).
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    public bool oneShot = false;
    Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback == null)
        {
            return false;
        }
        mCallback();
        return true;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    /// <summary>
    /// Runs every delegate of the list in order; one-shot ones are removed after they ran. A callback
    /// may remove entries from the list while it runs.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        EventDelegate[] copy = list.ToArray();
        for (int i = 0; i < copy.Length; i++)
        {
            if (!list.Contains(copy[i]))
            {
                continue;
            }
            copy[i].Execute();
            if (copy[i].oneShot)
            {
                list.Remove(copy[i]);
            }
        }
    }

    /// <summary>
    /// Adds the callback once: adding one that is already there returns the existing entry.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].mCallback == callback)
            {
                return list[i];
            }
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].mCallback == callback)
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
