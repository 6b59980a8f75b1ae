// Stands in for UnityEngine.Behaviour: a component that can be enabled or disabled; for a
// MonoBehaviour that brings OnEnable or OnDisable.
using System;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (!value && this is Animator)
                    ((Animator)this).StopClip();
                var mb = this as MonoBehaviour;
                if (mb == null || ReferenceEquals(_gameObject, null))
                    return;
                if (value)
                    Host.Activate(mb);
                else
                    Host.Deactivate(mb);
            }
        }
    }
}
