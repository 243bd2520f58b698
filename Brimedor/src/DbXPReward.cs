/*
 * Lists a unit's current experience and level after a reward, one entry per unit.
 */
using System.Collections.Generic;

public class DbXPReward
{
    public List<DbUnitXPReward> UnitXPReward;

    public DbXPReward()
    {
    }
}

public class DbUnitXPReward
{
    public int UnitId;
    public int UnitXP_Now;
    public int UnitLevel_Now;

    public DbUnitXPReward()
    {
    }
}
