/*
 * Unit layers with values 0 to 6 in order, then Corpse 14 and Back 15.
 */
namespace TrollsModel.Rules
{
	public enum UnitLayer
	{
		Front,
		Projectile,
		TileFront,
		SpecialViking,
		Viking,
		Troll,
		LargeViking,
		Corpse = 14,
		Back = 15
	}
}
