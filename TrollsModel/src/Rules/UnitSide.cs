/*
 * Sides a unit can be on; None is zero and the default.
 */
namespace TrollsModel.Rules
{
	public enum UnitSide
	{
		None,
		Player,
		Enemy,
		Neutral
	}
}
