/*
 * Protobuf-serialized trigger condition holding only a category name string.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class TriggerConditionRule
	{
		[ProtoMember(1)]
		public string Category;
	}
}
