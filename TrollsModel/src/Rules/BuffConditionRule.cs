/*
 * Protobuf record of a buff condition type and the buff names it covers.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class BuffConditionRule
	{
		[ProtoMember(1)]
		public BuffConditionType Type { get; set; }

		[ProtoMember(2)]
		public List<string> Buffs;
	}
}
