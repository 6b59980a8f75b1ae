// Stands in for the UnityEngine.UI namespace: four scripts import it but use none of its types, so
// only the namespace is declared.
namespace UnityEngine.UI
{
    internal static class UINamespace
    {
    }
}
