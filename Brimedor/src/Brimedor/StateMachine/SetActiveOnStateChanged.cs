/*
 * Shows the listed game objects only while a configured machine is in one of its listed states.
 * Awake subscribes to FSMService.StateChanged and replays each configured machine's current state,
 * so the objects start in the right state. Later changes arrive through the event. UpdatePanel
 * replaces the controlled objects with a single panel and re-applies the current states.
 */
using System.Collections.Generic;
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine;

namespace Brimedor.StateMachine
{
    public class SetActiveOnStateChanged : BehaviourExt
    {
        [SerializeField]
        private List<FSMStates> fsmStates;

        [SerializeField]
        private List<GameObject> gameObjects = new List<GameObject>();
        
        [SerializeField]
        private bool debug;

        public void Awake()
        {
            this.VerifyStates();
            FSMService.AddStateChangedListener(this.OnStateChanged);

            for ( int i = 0; i < this.fsmStates.Count; i++ )
            {
                var curr = this.fsmStates[ i ];

                // The current state is replayed here because the event reports only later changes.
                this.OnStateChanged( curr.FSM, curr.FSM.CurrentState );
            }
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

        private void OnStateChanged( FSMDesc fsmDescriptor, StateDesc toState )
        {
            if ( this.gameObjects == null || this.gameObjects.Count == 0 )
            {
                return;
            }

            // Every entry that matches the machine calls SetActive. With two entries for the same
            // machine, the last one decides.
            for ( int i = 0; i < this.fsmStates.Count; i++ )
            {
                var fsmState = this.fsmStates[ i ];

                // Events for machines that are not configured leave the objects as they are.
                if ( fsmState.FSM != fsmDescriptor )
                {
                    continue;
                }

                var curr = fsmState.States.Contains( toState );
                this.SetActive( curr );
            }
        }

        private void SetActive( bool toggle )
        {
            for ( int i = 0; i < this.gameObjects.Count; i++ )
            {
                GameObject curr = this.gameObjects[ i ];
                curr.SetActive( toggle );
            }
        }

        public void UpdatePanel(GameObject panel)
        {
            // Replaces the whole list rather than adding to it, so the objects controlled before
            // are no longer touched.
            this.gameObjects = new List<GameObject> { panel };

            for (int i = 0; i < this.fsmStates.Count; i++)
            {
                var curr = this.fsmStates[i];

                this.OnStateChanged(curr.FSM, curr.FSM.CurrentState);
            }
        }
    }
}
