/*
 * Always valid. Its action waits one frame, finishes, then removes itself from its unit's AI, so
 * it runs once.
 */
using System.Collections;

public class AppearanceAbility : Ability {
    public AppearanceAbility() {}

    public override bool IsValid(AbilityArgs args) {
        return true;
    }

    protected override void DoAction() {
        StartPausableCoroutine(Action());
    }

    private IEnumerator Action() {
        yield return null;

        OnFinishedAction();
        Unit.AI.RemoveAbility(this);
    }
}
