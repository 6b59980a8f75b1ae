// Stands in for UnityEngine.Renderer and MeshRenderer: what an object is drawn with (nothing is
// drawn); the material is kept as set.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material _material;

        public Material material
        {
            get { return _material; }
            set { _material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
