/// <summary>
/// The handler type for TimeManager callbacks; it receives the argument array given to AddTimeBack.
/// </summary>
public delegate void TimeBackHandle(params object[] pArgs);
