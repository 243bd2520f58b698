/*
 * Named protobuf rule giving a scene name and an integer sort order.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor=true)]
	public class SceneRule : INamedRule, ISortOrder
	{
		[ProtoMember(1)]
		public string Name { get; set; }
		
		[ProtoMember(2)]
		public int SortOrder { get; set; }
	}
}
