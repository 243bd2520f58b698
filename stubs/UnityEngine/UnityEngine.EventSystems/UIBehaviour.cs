// Stand-in for UnityEngine.EventSystems.UIBehaviour: the base of the UI components, whose messages
// (Awake, OnEnable, Start) subclasses override; the loop calls them by name.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}
