/// <summary>
/// This is called with whether the payment succeeded, plus extra arguments.
/// </summary>
public delegate void PayHandle(bool pSucceed, object[] pArgs);
