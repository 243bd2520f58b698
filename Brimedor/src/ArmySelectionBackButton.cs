/*
 * A back button that pops the top UI stack entry when clicked. Its content is shown only while the
 * stack holds more than one entry and the top entry is the configured state.
 */
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine;

public class ArmySelectionBackButton : AbstractButton
{
    [SerializeField]
    private GameObject content;

    [SerializeField]
    private FSMState fsmState;
    
    #region Methods

    public void Awake()
    {
        base.Awake();

        if (content != null)
        {
            FSMService.AddStateChangedListener(ActivateContent, fsmState.FSM);
        }
    }

    private void ActivateContent(FSMDesc fsmDesc, StateDesc stateDesc)
    {
        // With one entry or fewer there is nothing to go back to, so the content stays hidden.
        bool activate = UIStack.Stack.Count > 1;
        if (activate)
        {
            var topState = UIStack.Stack.Peek();
            activate = topState != null && topState.Is(fsmState.FSM, fsmState.State);
        }

        content.SetActive(activate);
    }

    public override void OnClick()
    {
        UIStack.Stack.Pop();
    }

    #endregion
}
