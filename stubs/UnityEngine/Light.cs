// Stands in for UnityEngine.Light: it keeps its colour and intensity.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }
}
