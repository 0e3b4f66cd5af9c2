// Part of the stand-in for the Unity engine: a private field that Unity saves with the object.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
