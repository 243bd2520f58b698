/*
 * Game modes: Default at 0 and Preplace at 1.
 */
namespace TrollsModel.Rules
{
    public enum GameMode
    {
        Default = 0,
        Preplace = 1,
    }
}
