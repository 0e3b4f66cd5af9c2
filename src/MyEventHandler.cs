/// <summary>
/// Callback signature that takes a sender object and an EventArgsData payload.
/// </summary>
public delegate void MyEventHandler(object sender, EventArgsData e);
