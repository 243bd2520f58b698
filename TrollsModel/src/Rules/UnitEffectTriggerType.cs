/*
 * Event kinds used by TriggerRule.Type; None is zero, the default.
 */
namespace TrollsModel.Rules
{
	public enum UnitEffectTriggerType
	{
		None,
		Spawn,
		Death,
		Injured
	}
}
