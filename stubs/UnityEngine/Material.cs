// Stands in for UnityEngine.Material, Texture and Texture2D: assets that keep their colours and
// textures (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Material : Object
    {
        Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        // Materials are art: the host makes them blank.
        public Material()
        {
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture { get; set; }

        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color c;
            return _colors.TryGetValue(name, out c) ? c : Color.white;
        }

        internal override Object CloneAsset()
        {
            var m = (Material)base.CloneAsset();
            m._colors = new Dictionary<string, Color>(_colors);
            return m;
        }
    }
}
