/*
 * Holds the one shared stack of panel entries that the UI code pushes to and pops from.
 */
using Brimedor;
using Brimedor.StateMachine;

public static class UIStack
{
    public static readonly FSMSTack<IPanel> Stack = new FSMSTack<IPanel>();
}
