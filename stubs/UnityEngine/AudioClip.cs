// Stands in for UnityEngine.AudioClip: a sound asset, known here by its name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
