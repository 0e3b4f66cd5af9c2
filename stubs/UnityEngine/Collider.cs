// Part of the stand-in for the Unity engine: the base of colliders (there is no physics; hosts send the
// collision messages).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
}
