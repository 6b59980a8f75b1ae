// Stands in for UnityEngine.ScriptableObject: a data asset (the game's text config derives from it).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
