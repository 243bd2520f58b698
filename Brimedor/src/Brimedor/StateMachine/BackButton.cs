/*
 * Back button that pops the UI stack when clicked. While enabled, it shows its content only when
 * the stack holds more than one entry, re-checking on every FSM state change.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.StateMachine
{
    public class BackButton : AbstractButton
    {
        [SerializeField] private GameObject content;

        public FSMState FSMState { get; set; }

        [UsedImplicitly]
        public void Start()
        {
        }

        private void OnEnable()
        {
            if (content != null)
            {
                // Listens only when content is assigned, and passes the FSM of the assigned
                // FSMState, or null when none is set.
                FSMService.AddStateChangedListener(ActivateContent, FSMState != null ? FSMState.FSM : null);
            }
        }

        private void OnDisable()
        {
            if (content != null)
            {
                FSMService.RemoveStateChangedListener(ActivateContent);
            }
        }

        private void ActivateContent(FSMDesc fsmDesc, StateDesc stateDesc)
        {
            var activate = UIStack.Stack.Count > 1;

            content.SetActive(activate);
        }

        public override void OnClick()
        {
            UIStack.Stack.Pop();
        }

        public void UpdateLayer(int layer)
        {
            content.layer = layer;
        }

        public void SetActive(bool b)
        {
            content.SetActive(b);
        }
    }
}
