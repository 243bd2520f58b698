/*
 * Experience event kinds, used as keys for per-event experience amounts.
 */
namespace TrollsModel.Rules
{
    public enum ExperienceEventType
    {
        AchievementCollected = 0,
        LevelWon = 1,
        UpgradeCollected = 2,
    }
}
