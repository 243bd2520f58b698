/*
 * Serialized mapping from a PowerLevel to an EnemyLevel, which can be selected through
 * IPowerLevelFilter.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class PowerCurveEnemyLevelRule : IPowerLevelFilter
	{
		#region Properties

		[ProtoMember(1)]
		public int PowerLevel { get; set; }
		[ProtoMember(2)]
		public int EnemyLevel;

		#endregion
	}
}
