/*
 * Attack kinds with fixed numbers, from Melee at 0 to ContinuousMelee at 3.
 */
namespace TrollsModel.Rules
{
    public enum AttackType
    {
        Melee = 0,
        Ranged = 1,
        Reactive = 2,
        ContinuousMelee = 3,
    }
}
