/*
 * Serialized record that gives an enemy Count for a PowerLevel, and can be selected through
 * IPowerLevelFilter.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class EnemyCountRule : IPowerLevelFilter
	{
		#region Properties

		[ProtoMember(1)]
		public int PowerLevel { get; set; }
		[ProtoMember(3)]
		public int Count;

		#endregion
	}
}
