/*
 * Timed visual, sound, vibration and camera-shake cue positioned by a relative center, an
 * attachment point and visual offsets, read through protobuf-net; TargetingRule holds one as its
 * Fx.
 */
using System;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class FxRule : ITimedRule, ITypedRule {

		#region ITypedRule implementation

		public RuleType Type {
			get {
				return RuleType.Fx;
			}
		}

		#endregion
		[ProtoMember(1)]
		public string Visual;

		[ProtoMember(2)]
		public string Sound;

		[ProtoMember(4)]
		public bool Vibration;

		[ProtoMember(5)]
		public RelativeTargetingType CenterAt;

		[ProtoMember(6)]
		public float Delay { get; set; }

		[ProtoMember(7)]
		public string SoundTag;

		[ProtoMember(9)]
		public float VisualX;
		[ProtoMember(10)]
		public float VisualY;

		[ProtoMember(11)]
		public AttachmentPoint AttachmentPoint { get; set; }

		[ProtoMember (12)]
		public float CameraShake;
	}
}
