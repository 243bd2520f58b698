/*
 * Damage kinds: Physical at 0, Magical at 1 and Untyped at 2.
 */
namespace TrollsModel.Rules
{
    public enum DamageType
    {
        Physical = 0,
        Magical = 1,
        Untyped = 2,
    }
}
