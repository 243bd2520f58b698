/*
 * Holds one named rule's army-building limits as a protobuf contract. It sets caps on units,
 * spells and ultimates, and keeps lists of default, banned, forced and hidden names, kept and
 * banned categories, and unit charges. It has no logic of its own. protobuf-net skips the
 * constructor when reading, so any list or array missing from the data can stay null, and readers
 * must check for that.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ArmyRule : INamedRule
	{

		#region Properties

		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public int MaxUnits;
		[ProtoMember(3)]
		public int MaxSpells;
		[ProtoMember(4)]
		public int MaxUltimates;

		[ProtoMember(5)]
		public List<string> DefaultUnits;
		[ProtoMember(6)]
		public List<string> DefaultSpells;
		[ProtoMember(7)]
		public List<string> DefaultUltimates;

		[ProtoMember(8)]
		public List<string> BannedUnits;
		[ProtoMember(9)]
		public List<string> BannedSpells;
		[ProtoMember(10)]
		public List<string> BannedUltimates;

		[ProtoMember(11)]
		public string[] KeepCategories;
		[ProtoMember(12)]
		public string[] BannedCategories;

		[ProtoMember(13)]
		public string[] ForcedUnits;
		[ProtoMember(14)]
		public string[] ForcedSpells;
		[ProtoMember(15)]
		public string[] ForcedUltimates;

		[ProtoMember(16)]
		public UnitCharge[] UnitCharges;

		[ProtoMember(17)]
		public List<string> HiddenUnits;
		#endregion
	}
}
