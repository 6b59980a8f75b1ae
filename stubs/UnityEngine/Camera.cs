// Stands in for UnityEngine.Camera: a plain orthographic mapping between the world and the screen,
// each direction the inverse of the other.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // Half the view's height in world units (host-set; Unity's default).
        public float orthographicSize = 5f;

        // x, y in pixels from the bottom left; z the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = 2f * orthographicSize;
            float w = h * Screen.width / Screen.height;
            return new Vector3((local.x / w + 0.5f) * Screen.width, (local.y / h + 0.5f) * Screen.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = 2f * orthographicSize;
            float w = h * Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width - 0.5f) * w, (position.y / Screen.height - 0.5f) * h, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
