// Part of the stand-in for the Unity engine: a rigid body that keeps its velocity (there is no
// physics step, so nothing moves it by itself).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void MoveRotation(Quaternion rot)
        {
            transform.rotation = rot;
        }

        public void AddForce(Vector3 force)
        {
            if (!isKinematic && mass > 0f)
            {
                velocity += force * Time.fixedDeltaTime / mass;
            }
        }
    }
}
