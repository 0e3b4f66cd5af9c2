/*
 * One cache entry holding either a Unity Object or a text string, depending on the constructor
 * used, together with the group used for group unloads.
 */
using UnityEngine;

public class CacheObject
{
    public int assetGroup;//归属的组
    public Object assetObject;
    public string text;

    public CacheObject(Object pObject, int pAssetGroup)
    {
        this.assetObject = pObject;
        this.assetGroup = pAssetGroup;
    }

    public CacheObject(string pText, int pAssetGroup)
    {
        this.text = pText;
        this.assetGroup = pAssetGroup;
    }
}
