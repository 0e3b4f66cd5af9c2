using System;

/// <summary>
/// Event arguments of the boss notifications; listeners read the values in Args by position.
/// </summary>
public class EventArgsData : EventArgs
{
    public object[] Args;

    public EventArgsData(params object[] pArgs)
    {
        Args = pArgs;
    }
}
