/*
 * Which side targeting is relative to: Target at 0 or Source at 1.
 */
namespace TrollsModel.Rules
{
    public enum RelativeTargetingType
    {
        Target = 0,
        Source = 1,
    }
}
