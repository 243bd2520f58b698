/*
 * Contract that tests whether an entity matches and reports the targeting selection type used.
 */
using TrollsModel.Rules;
using UnityEngine;

public interface IEntityMatcher
{
	bool Match(Entity entity);
    TargetingSelectionType Selection { get; }
}
