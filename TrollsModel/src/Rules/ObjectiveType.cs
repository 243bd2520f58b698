/*
 * Objective kinds: Default at 0 and Timed at 1.
 */
namespace TrollsModel.Rules
{
    public enum ObjectiveType
    {
        Default = 0,
        Timed = 1,
    }
}
