/*
 * Column spawn kinds: Default at 0, and two off-screen sides.
 */
namespace TrollsModel.Rules
{
    public enum ColumnSpawnType
    {
        Default = 0,
        OffScreenLeft = 1,
        OffScreenRight = 2,
    }
}
