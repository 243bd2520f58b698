/*
 * Two horizontal directions, with Left as 0 and Right as 1.
 */
namespace TrollsModel
{
    public enum Facing
    {
        Left = 0,
        Right = 1,
    }
}
