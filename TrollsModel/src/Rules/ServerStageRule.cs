/*
 * Two serialized records with no logic. One is a named stage that gives loot, shard loot and cost
 * as strings, along with their loot and cost levels and campaign and chapter names. The other is a
 * supply cost tied to a power level through IPowerLevelFilter.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ServerStageRule : INamedRule
	{
		#region Properties
		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(4)]
		public string Loot { get; set; }
		[ProtoMember(5)]
		public string ShardLoot { get; set; }
		[ProtoMember(6)]
		public string Cost { get; set; }
		[ProtoMember(7)]
		public string CampaignName { get; set; }
		[ProtoMember(8)]
		public string ChapterName { get; set; }
		[ProtoMember(9)]
		public int LootLevel { get; set; }
		[ProtoMember(10)]
		public int CostLevel { get; set; }
		#endregion
	}

	[ProtoContract(SkipConstructor = true)]
	public class SupplyCostRule : IPowerLevelFilter
	{
		#region Properties

		[ProtoMember(1)]
		public int PowerLevel { get; set; }
		[ProtoMember(2)]
		public int SupplyCost { get; set; }

		#endregion
	}
}
