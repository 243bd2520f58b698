/*
 * Protobuf record giving a resistance value for one damage type, plus a list of FxRule entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class DamageTypeResistance
	{
		[ProtoMember(1)]
		public DamageType DamageType { get; set; }

		[ProtoMember(2)]
		public float Resistance { get; set; }

		[ProtoMember(3)]
		public List<FxRule> Fx { get; set; }
	}
}
