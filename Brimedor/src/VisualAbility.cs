/// <summary>
/// Ability subclass whose DoAction only runs the base Ability action.
/// </summary>
public class VisualAbility : Ability
{
    protected override void DoAction()
    {
        base.DoAction();
    }
}
