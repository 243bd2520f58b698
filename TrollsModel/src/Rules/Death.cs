/*
 * Death kinds with fixed numbers up to 10. Because Regular is 0 and None is 1, an unset field
 * means Regular rather than None.
 */
namespace TrollsModel.Rules
{
    public enum Death
    {
        Regular = 0,
        None = 1,
        Freeze = 2,
        Burning = 3,
        Electrocute = 4,
        Squash = 5,
        LastStand = 6,
        BARF = 7,
        EXPLODE = 8,
        DirectHealthLoss = 9,
        Terminated = 10,
    }
}
