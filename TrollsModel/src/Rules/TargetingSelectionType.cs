/*
 * Target selection modes with fixed numbers, from One at 0 to Units at 10. Unset values mean One.
 */
namespace TrollsModel.Rules
{
    public enum TargetingSelectionType
    {
        One = 0,
        All = 1,
        Random = 2,
        First = 3,
        Left = 4,
        Right = 5,
        Forward = 6,
        Closest = 7,
        FURTHEST_NOT_FLYING = 8,
        LeftmostDamage = 9,
        Units = 10,
    }
}
