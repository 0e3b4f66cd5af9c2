/// <summary>
/// Callback that receives a finished load's AssetResOut, from which CreateGameObject makes an
/// instance, plus any extra arguments.
/// </summary>
public delegate void LoadCallBack(AssetResOut pAssetResOut, params object[] pArgs);
