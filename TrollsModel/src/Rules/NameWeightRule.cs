/*
 * Serialized weighting of names at a power level, with a separate RandomWeight.
 */
using System.Collections.Generic;
using ProtoBuf;
using TrollsModel;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class NameWeightRule : IPowerLevelFilter
	{
		#region Properties

		[ProtoMember(1)]
		public int PowerLevel { get; set; }
		[ProtoMember(2)]
		public int RandomWeight;
		[ProtoMember(3)]
		public Dictionary<string, int> NameWeights;
		#endregion

		#region Public methods

		/// <summary>
		/// Builds a rule with power level 0, RandomWeight 0 and one entry that maps the given name
		/// to weight 1.
		/// </summary>
		public static NameWeightRule CreateSingle(string name)
		{
			NameWeightRule rule = new NameWeightRule();
			rule.PowerLevel = 0;
			rule.RandomWeight = 0;
			rule.NameWeights = new Dictionary<string, int>();
			rule.NameWeights[name] = 1;
			return rule;
		}
		#endregion
	}
}
