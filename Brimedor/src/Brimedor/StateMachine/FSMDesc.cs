/*
 * Describes a finite state machine stored as an asset: a list of states, an initial state, an
 * optional parent state, and a switch that allows any transition. The current and previous state
 * are runtime-only fields, and the current state falls back to the initial state when it is unset.
 * FSMService switches states through ChangeState after checking CanGo. ResetState sends the
 * machine back to its initial state through FSMService.Go, so listeners and flag events fire.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.StateMachine
{
    public class FSMDesc : ScriptableObject
    {
        [NonSerialized]
        private string cachedName;

        [SerializeField]
        private StateDesc parent;

        [SerializeField]
        private StateDesc initialState;

        [SerializeField]
        private bool allowAllTransitions = true;

        [SerializeField]
        private List<StateDesc> states;

        [NonSerialized]
        private StateDesc previousState;

        [NonSerialized]
        private StateDesc currentState;

        /// <summary>
        /// The Unity object name is cached on the first read. The setter writes both the object
        /// name and the cache, so the two stay equal.
        /// </summary>
        public string Name
        {
            get
            {
                if ( string.IsNullOrEmpty( this.cachedName ) )
                {
                    this.cachedName = base.name;
                }

                return this.cachedName;
            }

            set
            {
                base.name = value;
                this.cachedName = value;
            }
        }

        public StateDesc Parent { get { return this.parent; } set { this.parent = value; } }

        public StateDesc InitialState { get { return this.initialState; } set { this.initialState = value; } }

        /// <summary>
        /// The default state is the same object as InitialState. IsInDefaultState compares against
        /// it by reference.
        /// </summary>
        public StateDesc DefaultState { get { return this.InitialState; } }

        public bool AllowAllTransitions { get { return this.allowAllTransitions; } set { this.allowAllTransitions = value; } }

        public List<StateDesc> States { get { return this.states; } set { this.states = value; } }

        public StateDesc PreviousState { get { return this.previousState; } set { this.previousState = value; } }

        /// <summary>
        /// A null current state is replaced by initialState when read. A fresh or reloaded instance
        /// therefore reports its initial state without any Go call.
        /// </summary>
        public StateDesc CurrentState
        {
            get
            {
                if ( this.currentState == null )
                {
                    this.currentState = this.initialState;
                }

                return this.currentState;
            }

            private set { this.currentState = value; }
        }

        /// <summary>
        /// Returns null, not an empty list, when there is no current state.
        /// </summary>
        public List<FlagDesc> CurrentFlags
        {
            get { return ( this.CurrentState != null ) ? this.CurrentState.Flags : null; }
        }

        /// <summary>
        /// Returns null both when there is no current state and when that state's name is empty.
        /// </summary>
        public string CurrentStateName
        {
            get { return ( this.CurrentState != null && !string.IsNullOrEmpty( this.CurrentState.Name ) ) ? this.CurrentState.Name : null; }
        }

        public bool IsInDefaultState
        {
            get
            {
                return this.CurrentState == this.DefaultState;
            }
        }

        /// <summary>
        /// Records the old state before switching. It does no transition check and raises no
        /// events, so a caller outside FSMService skips CanGo and every listener.
        /// </summary>
        public void ChangeState( StateDesc stateDesc )
        {
            this.PreviousState = this.CurrentState;
            this.CurrentState = stateDesc;
        }

        /// <summary>
        /// Goes through FSMService.Go rather than ChangeState. That way StateChanged and flag
        /// events fire, and child machines whose Parent is the state being left are reset too.
        /// </summary>
        public void ResetState()
        {
            if ( this.CurrentState != this.initialState )
            {
                FSMService.Go( this, this.initialState );
            }
        }

        /// <summary>
        /// Searches the list linearly by name, and the first match wins when two states share a
        /// name. A miss logs an error and returns null, which Go then rejects.
        /// </summary>
        public StateDesc StateByName( string stateName )
        {
            var state = this.States.FindFirstOrDefault( s => s.Name == stateName );
            if ( state != null )
            {
                return state;
            }

            Log.ErrorNullRef( "FSM", stateName + " in " + this + ".", null );
            return null;
        }

        /// <summary>
        /// With allowAllTransitions on, every pair passes, including null states. Otherwise
        /// fromState must list toState among its transitions, and a null state on either side logs
        /// an error and gives false.
        /// </summary>
        public bool CanGo( StateDesc fromState, StateDesc toState )
        {
            if ( this.allowAllTransitions )
            {
                return true;
            }

            if ( fromState != null )
            {
                if ( toState != null )
                {
                    return fromState.HasTransition( toState );
                }
                
                Log.ErrorNullRef( "FSM", "state '" + toState, null );
            }
            else
            {
                Log.ErrorNullRef( "FSM", "state '" + fromState, null );
            }

            return false;
        }

        /// <summary>
        /// Delegates to the current state, which is the initial state when none has been set.
        /// </summary>
        public bool HasFlag( FlagDesc flagDesc )
        {
            return this.CurrentState.HasFlag( flagDesc );
        }
    }
}
