/*
 * A callback that takes a GameObject and an argument array and returns nothing.
 */
using UnityEngine;

public delegate void ResourceLoadHandle(GameObject pGameObject, object[] pArgs);
