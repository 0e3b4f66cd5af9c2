/// <summary>
/// What an asset file is built into once downloaded; AssetDispose.GetAssetType reads it off the
/// suffix.
/// </summary>
public enum AssetType
{
    TEXTURE,
    AUDIO,
    TEXT,
    MAT,
    UNITY3D,
}
