/// <summary>
/// The loading stage that EventKey.LoadAsset reports as done.
/// </summary>
public enum LoadAssetType
{
    Csv,
    MainAsset,
}
