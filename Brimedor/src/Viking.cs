using TrollsModel.Rules;

/// <summary>
/// An enemy unit. Unless it dies by its own hand, its death counts toward the stage's kill score,
/// collected mojo and the player's kill counts.
/// </summary>
public class Viking : Unit
{
    public override UnitSide Side
    {
        get { return UnitSide.Enemy; }
    }

    public void OnSpawn()
    {
        OnSpawn(-1f);
    }

    protected override void OnDie(DeathArgs args)
    {
        if (!args.Suicide)
        {
            Singleton<StageStats>.Instance.VikingKilled(this);
            Singleton<GameProgress>.Instance.VikingKilled(UnitRule);
        }
        base.OnDie(args);
    }
}
