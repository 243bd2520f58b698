/*
 * Server timer kinds: Cooldown at 0 and Daily at 1.
 */
namespace TrollsModel.Rules
{
    public enum ServerTimerType
    {
        Cooldown = 0,
        Daily = 1,
    }
}
