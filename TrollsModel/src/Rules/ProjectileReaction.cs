/*
 * Projectile reactions with fixed numbers. None is 0, so unset means no reaction.
 */
namespace TrollsModel.Rules
{
    public enum ProjectileReaction
    {
        None = 0,
        Impact = 1,
        Ignore = 2,
        Reflect = 3,
    }
}
