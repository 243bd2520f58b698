/*
 * Protobuf-serialized name with an integer weight.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class WeightedNameRule
	{
		[ProtoMember(1)]
		public string Name;

		[ProtoMember(2)]
		public int Weight;
	}
}
