/*
 * Holds one scheduled enemy spawn: the unit rule set at construction, with settable level, time
 * and lane.
 */
using TrollsModel.Rules;

public class SpawnTime
{
    public SpawnTime(UnitRule enemyRule, int level)
    {
        EnemyRule = enemyRule;
        Level = level;
    }

    public float Time { get; set; }

    public int Lane { get; set; }

    public int Level { get; set; }

    public UnitRule EnemyRule { get; private set; }
}
