// Stands in for TMPro.TextMeshPro: a text label in the world. It keeps its text and colour; the
// host's screen lists the active ones.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;

        // True while the label is enabled on an object active in the hierarchy.
        public bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }
}
