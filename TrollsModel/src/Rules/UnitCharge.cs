/*
 * Protobuf-serialized pairing of a name with a charge count.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class UnitCharge
	{
		[ProtoMember(1)]
		public string Name;

		[ProtoMember(2)]
		public int Charges;
	}
}
