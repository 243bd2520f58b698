/*
 * Data record for a timed spawn that creates a projectile, a viking, or both, placed by column and
 * row spawn types and a facing.
 */
using System.Text;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class ApplySpawnRule : ITimedRule, ITypedRule {

		#region ITypedRule implementation

		public RuleType Type {
			get {
				return RuleType.ApplySpawn;
			}
		}

		/// <summary>
		/// A spawn with neither a projectile nor a viking has nothing to create and counts as
		/// invalid.
		/// </summary>
		public bool Valid {
			get {
				return Projectile != null || Viking != null;
			}
		}

		#endregion

		[ProtoMember(1)]
		public bool Enabled;

		[ProtoMember(2)]
		public ProjectileRule Projectile { get; set; }

		[ProtoMember(3)]
		public SpawnVikingRule Viking { get; set; }

		[ProtoMember(4)]
		public ColumnSpawnType Column { get; set; }

		[ProtoMember(5)]
		public RowSpawnType Row { get; set; }

		[ProtoMember(6)]
		public Facing Facing { get; set; }

		[ProtoMember(7)]
		public float Delay { get; set; }

		/// <summary>
		/// Each non-null part appends its own ToString, so a viking-only spawn prints Spawn_
		/// followed by the viking's Name.
		/// </summary>
		public override string ToString() {
			if (!Valid) {
				return "Spawn_INVALID";
			}

			StringBuilder sb = new StringBuilder();
			sb.Append("Spawn");
			
			if (Projectile != null) sb.Append("_").Append(Projectile);
			if (Viking != null) sb.Append("_").Append(Viking);

			return sb.ToString();
		}
	}
}
