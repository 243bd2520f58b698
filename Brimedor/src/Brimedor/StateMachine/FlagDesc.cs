/*
 * An empty asset type whose instances act as flags, compared by reference in state flag lists.
 */
using UnityEngine;

namespace Brimedor.StateMachine
{
    public class FlagDesc : ScriptableObject
    {
    }
}
