/// <summary>
/// Callback that receives a batch load's progress value and any extra arguments.
/// </summary>
public delegate void LoadBatchCallBack(float pProgress, params object[] pArgs);
