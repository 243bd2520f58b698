/*
 * Named protobuf rule holding three integer weights, labelled primary, secondary and random, under
 * tags 4 to 6.
 */
namespace TrollsModel.Rules
{
	[ProtoBuf.ProtoContract(SkipConstructor = true)]
	public class NormalEnemyWeightRule : INamedRule
	{
		[ProtoBuf.ProtoMember(1)]
		public string Name { get; set; }
		
		[ProtoBuf.ProtoMember(4)]
		public int PrimaryWeight;
		
		[ProtoBuf.ProtoMember(5)]
		public int SecondaryWeight;
		
		[ProtoBuf.ProtoMember(6)]
		public int RandomWeight;
	}
}
