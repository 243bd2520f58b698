using System;

namespace TrollsModel.Rules
{
	/// <summary>
	/// Each type is a distinct bit, so masks can test several types at once. None is the empty mask.
	/// </summary>
	[Flags]
	public enum UpgradeType
	{
		Unit = 0x1,
		Spell = 0x2,
		Building = 0x4,
		Ultimate = 0x8,
		BattleCampaign = 0x10,
		Warchief = 0x20,
		Worker = 0x40,
		None = 0x0
	}
}
