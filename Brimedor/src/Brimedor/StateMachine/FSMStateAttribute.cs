/*
 * Declares an empty class with no members, data or behaviour.
 */
namespace Brimedor.StateMachine
{
    public class FSMStateAttribute
    {
    }
}
