/*
 * A state asset that holds the states it may move to and the flags that apply while it is current,
 * with a cached name. FSMDesc.CanGo checks Transitions, and FSMService compares the Flags of the
 * old and new states to raise flag events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.StateMachine
{
    public class StateDesc : ScriptableObject
    {
        [SerializeField]
        private List<StateDesc> transitions;

        [SerializeField]
        private List<FlagDesc> flags;

        [NonSerialized]
        private string cachedName;

        public List<StateDesc> Transitions { get { return this.transitions; } set { this.transitions = value; } }

        public List<FlagDesc> Flags { get { return this.flags; } set { this.flags = value; } }

        /// <summary>
        /// Caches the Unity object name on the first read. The setter writes both the object name
        /// and the cache so they stay equal.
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

        /// <summary>
        /// This is O(n) in the number of transitions.
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool HasTransition( StateDesc state )
        {
            return this.transitions.Contains(state);
        }

        /// <summary>
        /// Does a linear, reference-based search of this state's flag list.
        /// </summary>
        public bool HasFlag( FlagDesc flag )
        {
            return this.Flags.Contains(flag);
        }
    }
}
