/*
 * Protobuf-serialized world-map focus on a named target: float delays and durations around a
 * scroll, plus a flag to mark it viewed.
 */
using ProtoBuf;

namespace TrollsModel.TutorialRules
{
	[ProtoContract(SkipConstructor = true)]
	public class WorldmapFocusRule
	{
		[ProtoMember(1)]
		public string TargetName;

		[ProtoMember(2)]
		public float PreScrollDelay;

		[ProtoMember(3)]
		public float ScrollDuration;

		[ProtoMember(4)]
		public float PostScrollDelay;

		[ProtoMember(5)]
		public float ActivationDuration;

		[ProtoMember(6)]
		public bool SetTargetViewed;
	}
}
