/*
 * Shows a set of game objects only while the top entry of the UI stack is one of the configured
 * machine states. The component subscribes to StackChanged while enabled, and re-evaluates at once
 * on both enable and disable. VerifyStates only logs warnings for null machines or null states in
 * the configured lists. OnStackChanged compares the top entry's machine and state with each
 * configured entry, then activates or deactivates all the listed objects together.
 */
using System.Collections.Generic;
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine;

namespace Brimedor.StateMachine
{
    public class SetActiveOnStackChanged : BehaviourExt
    {
        [SerializeField]
        private List<FSMStates> fsmStates;

        [SerializeField]
        private List<GameObject> gameObjects = new List<GameObject>();

        public void OnEnable()
        {
            this.VerifyStates();
            // The listener is removed before it is added, so re-enabling the component never
            // doubles the subscription.
            UIStack.Stack.StackChanged -= this.OnStackChanged;
            UIStack.Stack.StackChanged += this.OnStackChanged;
            
            this.OnStackChanged();
        }

        public void OnDisable()
        {
            this.VerifyStates();
            UIStack.Stack.StackChanged -= this.OnStackChanged;
            
            // Runs after unsubscribing: the objects take the value for the current top entry but
            // no longer follow later stack changes.
            this.OnStackChanged();
        }

        private void VerifyStates()
        {
            for ( int i = 0; i < this.fsmStates.Count; i++ )
            {
                var curr = this.fsmStates[ i ];

                if ( curr.FSM == null )
                {
                    Log.WarnNullRef("States", "a fsm in ActiveInStates is null [" + i + "]", this );
                }

                for ( int j = 0; j < curr.States.Count; j++ )
                {
                    var currState = curr.States[ j ];

                    if ( currState == null )
                    {
                        Log.WarnNullRef("States", "a state in ActiveInStates is null [" + i + "][" + j + "]", this );
                    }
                }
            }
        }

        private void OnStackChanged()
        {
            // Without objects to control there is nothing to update.
            if (this.gameObjects == null || this.gameObjects.Count == 0)
            {
                return;
            }

            // An empty stack gives a null top entry, which leaves the flag false and hides every
            // object.
            var currEntry = UIStack.Stack.Peek();
            var curr = false;
            if (currEntry != null)
            {
                for ( int i = 0; i < this.fsmStates.Count; i++ )
                {
                    var fsmState = this.fsmStates[ i ];

                    // Entries for other machines are skipped. Entries for the top's machine are
                    // checked until one whose state list contains the top state is found.
                    if ( fsmState.FSM != currEntry.FSM )
                    {
                        continue;
                    }

                    curr = fsmState.States.Contains( currEntry.State );
                    if ( curr )
                    {
                        break;
                    }
                }
            }
            this.SetActive(curr);
        }

        private void SetActive(bool toggle)
        {
            for ( int i = 0; i < this.gameObjects.Count; i++ )
            {
                GameObject curr = this.gameObjects[ i ];
                curr.SetActive( toggle );
            }
        }
    }
}
