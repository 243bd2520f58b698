/*
 * Whether targeting aims at hostile or friendly sides; Hostile is zero, the default.
 */
namespace TrollsModel.Rules
{
	public enum UnitSideTargeting
	{
		Hostile,
		Friendly
	}
}
