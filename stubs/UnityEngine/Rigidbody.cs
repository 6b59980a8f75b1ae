// Stands in for UnityEngine.Rigidbody: it only keeps what is set on it (no physics solver).
namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezePosition = 14,
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
        }
    }
}
