/*
 * Acts as the global registry and driver for the state machine assets loaded from the Resources
 * folder "FSM" at startup. Go resolves machines and states by name or by reference, and rejects
 * null, unchanged or disallowed targets. It then resets child machines whose parent is the state
 * being left, switches the state, and raises StateChanged followed by FlagChanged for each flag
 * lost and gained. The listener helpers remove a delegate before adding it, so one delegate is
 * never subscribed twice. ClearStack empties the shared UI stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine;

namespace Brimedor.StateMachine
{
    public static class FSMService
    {
        /// <summary>
        /// Runs when the game loads and appends the loaded assets to FsmDescs in the order LoadAll
        /// returns them.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        [UsedImplicitly]
        public static void Initialize()
        {
            var fsms = Resources.LoadAll<FSMDesc>("FSM");
            FsmDescs.AddRange(fsms);
        }

        public static readonly List<FSMDesc> FsmDescs = new List<FSMDesc>();

        public static Action<FSMDesc, StateDesc> StateChanged;

        public static Action<FlagDesc, bool> FlagChanged; 
        
        /// <summary>
        /// Skips null entries and returns the first machine with the given name, or null when none
        /// matches.
        /// </summary>
        public static FSMDesc FSMByName( string fsmName )
        {
            return FsmDescs.FirstOrDefault(curr => curr != null && curr.Name == fsmName);
        }

        private static StateDesc CurrentState( string fsmName )
        {
            var fsm = FSMByName( fsmName );
            return fsm != null ? fsm.CurrentState : null;
        }

        /// <summary>
        /// Returns true when the named machine's current state name equals any of the given names.
        /// An empty list or an unknown machine gives false. For example, with current state Map,
        /// the names Shop and Map give true.
        /// </summary>
        public static bool IsCurrentState( string fsmName, params string[] stateName )
        {
            if (stateName == null || stateName.Length == 0)
            {
                return false;
            }

            var curr = CurrentState( fsmName );
            return curr != null && stateName.Contains(curr.Name);
        }

        /// <summary>
        /// Subscribes the listener once, then calls it straight away with the machine's current
        /// state so the caller starts in step. A null machine still leaves the listener subscribed
        /// but skips that first call.
        /// </summary>
        public static void AddStateChangedListener( Action<FSMDesc, StateDesc> listener, FSMDesc fsm )
        {
            FSMService.StateChanged -= listener;
            FSMService.StateChanged += listener;

            if ( fsm == null )
            {
                Log.WarnNullRef( "FSM", "FSMDescriptor", null );
                return;
            }

            listener( fsm, fsm.CurrentState );
        }
        
        public static void RemoveStateChangedListener( Action<FSMDesc, StateDesc> listener )
        {
            FSMService.StateChanged -= listener;
        }

        public static void AddStateChangedListener( Action<FSMDesc, StateDesc> listener)
        {
            FSMService.StateChanged -= listener;
            FSMService.StateChanged += listener;
        }

        public static void AddFlagChangedListener( Action<FlagDesc, bool> listener )
        {
            FSMService.FlagChanged -= listener;
            FSMService.FlagChanged += listener;
        }
        
        /// <summary>
        /// The context is stored on the FSMState before switching, so StateChanged handlers can
        /// read it. The bool result of Go is dropped.
        /// </summary>
        public static void Go( FSMState fsmState, object context = null )
        {
            fsmState.Context = context;
            FSMService.Go( fsmState.FSM, fsmState.State );
        }
        
        public static bool Go( string fsmName, string stateName )
        {
            var fsm = FSMService.FSMByName( fsmName );
            return FSMService.Go( fsm, stateName );
        }

        /// <summary>
        /// An unknown state name is logged by StateByName and then again as a null newState, and
        /// the method returns false.
        /// </summary>
        public static bool Go( FSMDesc fsm, string stateName )
        {
            if ( fsm == null )
            {
                Log.ErrorNullRef( "FSM", "fsm", null );
                return false;
            }
            var newState = fsm.StateByName( stateName );
            return FSMService.Go( fsm, newState );
        }

        /// <summary>
        /// Returns true only when the state actually changes. Child machines are reset before this
        /// machine switches, so their own Go calls run and fire their events first.
        /// </summary>
        public static bool Go( FSMDesc fsm, StateDesc newState )
        {
            if ( fsm == null )
            {
                Log.ErrorNullRef( "FSM", "fsm", null );
                return false;
            }

            if ( newState == null )
            {
                Log.ErrorNullRef( "FSM", "newState", null );
                return false;
            }

            var currentState = fsm.CurrentState;

            if ( currentState == newState )
            {
                return false;
            }

            if ( !fsm.CanGo( currentState, newState ) )
            {
                return false;
            }

            // reset second level states
            var prevState = currentState;

            // Machines whose Parent is the state being left return to their initial state. When
            // prevState is null, every machine without a parent is reset.
            FSMService.ResetChildren( prevState );

            fsm.ChangeState( newState );
            if ( FSMService.StateChanged != null && prevState != newState )
            {
                FSMService.StateChanged( fsm, newState );
            }

            // Flags of the old state that the new state lacks are reported as false, and flags
            // present in both raise nothing. For example, if A has flags x and y and B has y and
            // z, moving from A to B sends x false, then z true, and y stays silent.
            for ( int i = 0; prevState != null && i < prevState.Flags.Count; i++ )
            {
                var curr = prevState.Flags[ i ];

                if ( !fsm.CurrentState.HasFlag( curr ) && FSMService.FlagChanged != null )
                {
                    FSMService.FlagChanged( curr, false );
                }
            }

            // Flags gained by the new state are reported as true. When there was no previous
            // state, every flag of the new state is reported.
            for ( int i = 0; i < fsm.CurrentState.Flags.Count; i++ )
            {
                var curr = fsm.CurrentState.Flags[ i ];

                if ( ( prevState == null || !prevState.HasFlag( curr ) ) && FSMService.FlagChanged != null )
                {
                    FSMService.FlagChanged( curr, true );
                }
            }

            return true;
        }

        /// <summary>
        /// Each reset may in turn reset grandchildren, through the Go call inside ResetState.
        /// </summary>
        private static void ResetChildren( StateDesc prevState )
        {
            for ( int i = 0; i < FsmDescs.Count; i++ )
            {
                var curr = FsmDescs[ i ];

                if ( curr.Parent == prevState )
                {
                    curr.ResetState();
                }
            }
        }

        /// <summary>
        /// Pops one entry at a time, so each popped state's machine is reset and StackChanged fires
        /// after every pop.
        /// </summary>
        public static void ClearStack()
        {
            if (UIStack.Stack.Count == 0)
            {
                return;
            }

            while (UIStack.Stack.Count > 0)
            {
                UIStack.Stack.Pop();
            }
        }
    }
}
