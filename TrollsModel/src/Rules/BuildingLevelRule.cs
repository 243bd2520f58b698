/*
 * Per-level building data read through protobuf-net: currency production rate and capacity,
 * storage per currency, starting mojo, stats and upgrades. ToString builds a multi-line summary
 * that skips zero or empty values, and PostProcess fills the derived currency id before handing
 * the level to PostProcessUtil.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class BuildingLevelRule : IIndexedRule, ILevelUpgradeRule, INamedRule, IPostProcess {
		[ProtoMember(1)]
		public Currency Currency;

		/// <summary>
		/// Protobuf-net matches members by tag number, so tags here need not follow declaration
		/// order.
		/// </summary>
		[ProtoMember (15)]
		public List<LevelUpgradeRule> Upgrades { get; set; }

		[ProtoMember(2)]
		public float CurrencyPerSecond;

		[ProtoMember(3)]
		public int CurrencyCapacity;

		[ProtoMember(4)]
		public Dictionary<Currency, int> Storage;

		[ProtoMember(7)]
		public int MojoAtLevelStart;

		[ProtoMember(8)]
		public string Name { get; set; }

		[ProtoMember(9)]
		public int Index { get; set; }

		[ProtoMember(14)]
		public List<LevelStatRule> Stats { get; set; }

		[ProtoMember(12)]
		public int PrefabLevel;

		[ProtoMember(13)]
		public int CurrencyId;

		public override string ToString() {
			var sb = new StringBuilder();

			if (CurrencyPerSecond > 0) {
				// The rate is stored per second and shown per hour: 0.5 per second becomes 1800
				// Per Hour.
				sb.Append(Math.Round(CurrencyPerSecond * 3600)).Append(" ").Append(Currency).AppendLine(" Per Hour");
			}

			if (CurrencyCapacity > 0) {
				sb.Append(CurrencyCapacity).Append(" ").Append(Currency).AppendLine(" Capacity");
			}

			if (Storage != null && Storage.Count > 0) {
				foreach (var kvp in Storage) {
					sb.Append(kvp.Value).Append(" ").Append(kvp.Key).AppendLine(" Storage");
				}
			}

			if (MojoAtLevelStart > 0) {
				sb.Append(MojoAtLevelStart).AppendLine(" Mojo at Level Start");
			}

			sb.Append(PrefabLevel).AppendLine(" PrefabLevel");

			return sb.ToString();
		}

		public void PostProcess() {
			// CurrencyId is overwritten from the enum on each call, so any serialized value for it
			// is replaced.
			CurrencyId = (int)Currency;
			PostProcessUtil.PostProcess(this);
		}
	}
}
