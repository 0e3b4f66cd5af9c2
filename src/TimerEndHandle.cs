/// <summary>
/// The handler a Timer calls once when its wait ends, with the arguments given to StartTimer.
/// </summary>
public delegate void TimerEndHandle(params object[] pArgs);
