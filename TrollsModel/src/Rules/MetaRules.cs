/*
 * Serialized level pricing: a named LevelCostRule holds a list of entries, and each entry gives a
 * supply cost and a ticket cost.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class LevelCostEntryRule
	{
		#region Properties

		[ProtoMember(3)]
		public int SupplyCost { get; set; }
		[ProtoMember(4)]
		public int TicketCost { get; set; }

		#endregion
	}

	[ProtoContract(SkipConstructor = true)]
	public class LevelCostRule : INamedRule
	{
		#region Properties
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(5)]
		public List<LevelCostEntryRule> Entries;
		#endregion
	}
}
