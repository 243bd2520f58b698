/*
 * Named buff definition from protobuf-net data: its effects, status mask, buffs it removes,
 * visuals and the effects to apply on expiry; ToString defers to ToStringUtil.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class BuffRule : INamedRule {
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public List<BuffEffectRule> Effects;

		[ProtoMember(3)]
		public StatusEffectMask Status;

		[ProtoMember(4)]
		public List<string> RemovesBuffs;

		[ProtoMember(5)]
		public BuffFxRule Fx;

		[ProtoMember(6)]
		public List<ApplyEffectRule> OnExpired;

		public override string ToString () {
			return ToStringUtil.ToString (this);
		}
	}
}
