// Part of the stand-in for the Unity engine: an animator controller asset (only its name).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
