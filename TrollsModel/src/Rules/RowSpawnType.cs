/*
 * Row spawn kinds, with only Default at 0, the value every unset field takes.
 */
namespace TrollsModel.Rules
{
    public enum RowSpawnType
    {
        Default = 0,
    }
}
