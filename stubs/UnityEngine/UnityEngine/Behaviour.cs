// Stand-in for UnityEngine.Behaviour: a component that can be enabled or disabled. A
// MonoBehaviour's OnEnable/OnDisable follow the flag (Lifecycle).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                MonoBehaviour script = this as MonoBehaviour;
                if (script != null)
                {
                    Lifecycle.EnabledChanged(script);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && owner != null && owner.activeInHierarchy; }
        }
    }
}
