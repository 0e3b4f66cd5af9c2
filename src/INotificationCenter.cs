using System.Collections.Generic;

/// <summary>
/// Named events: a subclass puts each of its events into eventTable, and listeners add or remove
/// their handlers by name.
/// </summary>
public class INotificationCenter
{
    protected Dictionary<string, MyEventHandler> eventTable = new Dictionary<string, MyEventHandler>();

    public void AddEventHandler(string name, MyEventHandler handler)
    {
        if (!eventTable.ContainsKey(name))
        {
            eventTable[name] = null;
        }
        eventTable[name] += handler;
    }

    public void RemoveEventHandler(string name, MyEventHandler handler)
    {
        if (eventTable.ContainsKey(name))
        {
            eventTable[name] -= handler;
        }
    }

    // 派发事件
    public void PostNotification(string name, object sender, params object[] pArgs)
    {
        MyEventHandler handler;
        if (eventTable.TryGetValue(name, out handler) && handler != null)
        {
            handler(sender, new EventArgsData(pArgs));
        }
    }
}
