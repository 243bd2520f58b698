/*
 * Level content kinds, from Normal at 0 to Tutorial at 3.
 */
namespace TrollsModel.Rules
{
    public enum LevelContentType
    {
        Normal = 0,
        Special = 1,
        Boss = 2,
        Tutorial = 3,
    }
}
