/*
 * Attachment points with fixed numbers. None is 0, so an unset value means no attachment point.
 */
namespace TrollsModel.Rules
{
    public enum AttachmentPoint
    {
        None = 0,
        DamageNumber = 1,
        Healthbar = 2,
        Projectile = 3,
        OverheadIcon = 4,
        Ground = 5,
        Chest = 6,
        Head = 7,
        Back = 8,
        CENTER = 9,
    }
}
