/*
 * Defines one level's serialized settings and a dictionary that finishes loading them.
 * PostProcessRules first empties every PrevLevels list. It then names each level from its key and
 * adds that level to the PrevLevels of each level in its NextLevels. Last, it drops null entries.
 * PrevLevels is therefore derived data that is rebuilt on every run.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class LevelRule : INamedRule, IAnalytics
	{
		#region Constructor

		/// <summary>
		/// Runs only when a level is built in code; protobuf-net skips it, so PrevLevels can arrive
		/// null and the dictionary pass creates it.
		/// </summary>
		public LevelRule()
		{
			PrevLevels = new List<string>();
		}
		#endregion

		#region Properties

		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public bool AlwaysUnlocked;
		[ProtoMember(4)]
		public int EnemyLevel;
		[ProtoMember(5)]
		public List<string> Templates;
		[ProtoMember(6)]
		public List<string> NextLevels;
		[ProtoMember(7)]
		public List<string> PrevLevels { get; set; }
		[ProtoMember(8)]
		public LevelTemplateRule TemplateOverride;
		[ProtoMember(9)]
		public string GroupName;
		[ProtoMember(10)]
		public string SubGroupName;
		[ProtoMember(11)]
		public LevelContentType ContentType;
		[ProtoMember(15)]
		public LevelType Type { get; set; }
		[ProtoMember(16)]
		public int AnalyticsId { get; set; }
		[ProtoMember(17)]
		public bool Tutorial { get; set; }
		[ProtoMember(18)]
		public int LootLevel;
		[ProtoMember(19)]
		public int CostLevel;
		[ProtoMember(20)]
		public int Difficulty;
		#endregion

		public override string ToString()
		{
			// Formats as Name[EnemyLevel:Difficulty], e.g. L1[4:2].
			return Name + "[" + EnemyLevel + ":" + Difficulty + "]";
		}
	}

	public class LevelRuleDictionary : RuleDictionary<LevelRule>
	{
		public override void PostProcessRules()
		{
			// Clearing first stops a second run from adding the same predecessors twice.
			foreach (var value in this)
			{
				if (value.Value == null) continue;

				if (value.Value.PrevLevels == null)
				{
					value.Value.PrevLevels = new List<string>();
				}

				value.Value.PrevLevels.Clear();
			}

			// Null entries are gathered here and removed after the loop, because a dictionary
			// cannot be changed while it is being enumerated.
			List<string> removeKeys = new List<string>();
			foreach (var value in this)
			{
				if (value.Value == null)
				{
					// ignore nulls/comments
					removeKeys.Add(value.Key);
					continue;
				}

				LevelRule self = value.Value;
				string levelName = value.Key;

				self.Name = levelName;

				IPostProcess localization = value.Value as IPostProcess;
				if (localization != null) localization.PostProcess();

				if (self.NextLevels == null) continue;

				for (int nIndex = 0; nIndex < self.NextLevels.Count; nIndex++)
				{
					string next = self.NextLevels[nIndex];
					LevelRule levelNext;

					// Successor names that are not in the dictionary are skipped: A with
					// NextLevels [B, X] and no X is added only to B's PrevLevels.
					if (TryGetValue(next, out levelNext))
					{
						levelNext.PrevLevels.Add(levelName);
					}
				}
			}

			foreach (string key in removeKeys) Remove(key);
		}
	}
}
