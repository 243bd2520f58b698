/*
 * On click, passes this button to the OnClick of every configured FSMState, in list order.
 */
using System.Collections.Generic;
using Brimedor;
using UnityEngine;

namespace Brimedor.StateMachine
{
    public class SetStatesOnClick : AbstractButton
    {
        [SerializeField]
        private List<FSMState> fsmStates;

        public override void OnClick()
        {
            for ( int i = 0; i < fsmStates.Count; i++ )
            {
                var fsmState = this.fsmStates[ i ];
                fsmState.OnClick( this );
            }
        }
    }
}
