/*
 * Rule kinds with fixed numbers, from ApplyAttack at 0 to ModifyGlobal at 6.
 */
namespace TrollsModel.Rules
{
    public enum RuleType
    {
        ApplyAttack = 0,
        ApplyBuff = 1,
        ApplyHeal = 2,
        ApplyKnockback = 3,
        ApplySpawn = 4,
        Fx = 5,
        ModifyGlobal = 6,
    }
}
