// Stands in for UnityEngine.Input: the pointer, its button, the keys pressed this frame and the
// tilt, as the host sets them.
namespace UnityEngine
{
    public static class Input
    {
        internal static Vector3 _mousePosition = Vector3.zero;
        internal static bool _button, _buttonDown, _buttonUp;
        internal static readonly System.Collections.Generic.HashSet<KeyCode> _keysDown = new System.Collections.Generic.HashSet<KeyCode>();
        internal static Vector3 _acceleration = Vector3.zero;

        public static Vector3 mousePosition
        {
            get { return _mousePosition; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _button;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _buttonDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _buttonUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _keysDown.Contains(key);
        }

        public static Vector3 acceleration
        {
            get { return _acceleration; }
        }

        public static bool multiTouchEnabled { get; set; } = true;

        internal static void Clear()
        {
            _mousePosition = Vector3.zero;
            _button = _buttonDown = _buttonUp = false;
            _keysDown.Clear();
            _acceleration = Vector3.zero;
            multiTouchEnabled = true;
        }
    }
}
