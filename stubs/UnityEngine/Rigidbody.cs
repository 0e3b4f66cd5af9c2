// Part of the stand-in for the Unity engine: a rigid body that keeps its velocity (there is no
// physics step, so nothing moves it by itself).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void MoveRotation(Quaternion rot)
        {
            transform.rotation = rot;
        }
    }
}
