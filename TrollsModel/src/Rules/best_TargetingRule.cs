/*
 * Targeting data read through protobuf-net: an area or range shape around a center, a side and
 * selection mode, lock flags, categories and an optional Fx cue, plus lane-swap parameters for
 * abilities. TargetingRule.ToString prints only the shape fields that matter for its Mode.
 */
using System.Text;
using System.Collections.Generic;
using System.Linq;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class AbilityParametersSwapLaneRule {

		public enum AbilityParametersSwapLaneMode { Default, LaneRange, EnemyLane };

		[ProtoMember (1)]
		public AbilityParametersSwapLaneMode Mode { get; set; }

		[ProtoMember (2)]
		public int MinLane { get; set; }

		[ProtoMember (3)]
		public int MaxLane { get; set; }

		[ProtoMember (4)]
		public int TargetColumn { get; set; }
	}

	[ProtoContract(SkipConstructor = true)]
	public class TargetingRule {
		[ProtoMember(1)]
		public TargetingType Mode;

		[ProtoMember(2)]
		public UnitSideTargeting Side;

		/// <summary>
		/// With SkipConstructor set, these initializers apply only to instances built with new; a
		/// deserialized rule keeps default values for members absent from the data.
		/// </summary>
		[ProtoMember(5)]
		public float BackRange = 0;

		[ProtoMember(6)]
		public float FrontRange = 1;

		[ProtoMember(7)]
		public float Width = 1;

		[ProtoMember(8)]
		public int Height = 1;

		[ProtoMember(10)]
		public TargetingFlag VisualFlags = TargetingFlag.None;

		[ProtoMember(11)]
		public TargetingSelectionType Selection;

		[ProtoMember(12)]
		public RelativeTargetingType CenterAt = RelativeTargetingType.Target;

		[ProtoMember(13)]
		public bool GroundTarget;

		[ProtoMember(14)]
		public List<string> Categories { get; set; }

		[ProtoMember(15)]
		public FxRule Fx { get; set; }

		[ProtoMember(16)]
		public bool RowLock { get; set; }

		[ProtoMember(17)]
		public bool ColumnLock { get; set; }

		[ProtoMember(18)]
		public bool SkipPreviousTargets { get; set; }

		[ProtoMember(20)]
		public bool FlatProjectile { get; set; }

		[ProtoMember(21)]
		public bool CheckReserved { get; set; }

		[ProtoMember(22)]
		public bool LaneLock { get; set; }

		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			sb.Append("{").Append(Mode);
			// Self mode omits Side from the text.
			if(Mode != TargetingType.Self) {
				sb.Append(", ").Append(Side);
			}
			// Mode Area with Width 3, Height 2 and CenterAt Target adds Area=(3x2),
			// CenterAt=Target; modes not listed here add no shape text.
			switch (Mode) {
			case TargetingType.TriLane:
			case TargetingType.Range:
				sb.Append(", Range=").Append(BackRange).Append("-").Append(FrontRange);
				break;
			case TargetingType.RandomOffset:
			case TargetingType.Area:
			case TargetingType.Grid:
				sb.Append(", Area=(").Append(Width).Append("x").Append(Height).Append("), CenterAt=" + CenterAt);
				break;
			default:
				break;
			}
			sb.Append(", Selection=").Append(Selection);
			if (FlatProjectile) {
				sb.Append(", FlatProjectile");
			}
			return sb.Append("}").ToString();
		}
	}
}
