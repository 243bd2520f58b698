/*
 * Upgrade identifiers numbered by declaration order, from None as 0 to VILLAGER as 43; inserting
 * or reordering members changes every later number, while appending keeps existing numbers.
 */
namespace TrollsModel.Rules
{
	public enum UpgradeId
	{
		None,
		Barracks,
		DragonDen,
		GemMine,
		GoldMine1,
		GoldMine2,
		GoldMine3,
		GoldStorage,
		Market,
		SupplyFarm1,
		SupplyFarm2,
		SupplyFarm3,
		SupplyStorage,
		TownHall,
		WizardTower,
		SpellFreeze,
		SpellPyroblast,
		SpellRoot,
		SpellShock,
		TrollDragonFire,
		TrollEmmaTrilane,
		TrollFighterBrute,
		TrollFuseBomb,
		TrollHildurBounce,
		TrollRockShield,
		TrollShamanLightning,
		TrollSlingshotFrost,
		TrollSlingshotMulti,
		TutorialPyroblast,
		TutorialRagnarok,
		UltimateRagnarok,
		DwarfCave,
		MojoHut,
		TrollCauldronFire,
		TrollRockMolten,
		TrollShamanFire,
		TrollFighterTank,
		SpellHammer,
		SpellFlameStrike,
		TrollDragonAcid,
		TrollHildurFrost,
		SpellHealingTotem,
		TrollFuseCannon,
		VILLAGER
	}
}
