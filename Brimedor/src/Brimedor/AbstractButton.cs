/*
 * Binds a Unity Button's onClick to the subclass's OnClick in Awake. AddListener appends a
 * handler, while SetListener removes every click handler, OnClick included, before adding its one.
 * Both do nothing when no Button is assigned.
 */
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor
{
    public abstract class AbstractButton : AbstractSelectable<Button, UnityAction>
    {
        public void Awake()
        {
            AddListener(OnClick);
        }

        public override void AddListener(UnityAction action)
        {
            if (Selectable != null)
            {
                Selectable.onClick.AddListener(action);
            }
        }

        public override void SetListener(UnityAction action)
        {
            if (Selectable == null)
            {
                return;
            }

            Selectable.onClick.RemoveAllListeners();
            Selectable.onClick.AddListener(action);
        }

        public abstract void OnClick();
    }
}
