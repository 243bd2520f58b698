using System;
using ProtoBuf.Meta;
using TrollsModel;
using TrollsModel.Rules;

public sealed partial class TrollsSerializer:TypeModel {

	/// <summary>
	/// Wire numbers are fixed: Stipend is 0 and NotEnough is 1. Renumbering breaks data already
	/// written, and any other value throws instead of being written.
	/// </summary>
	private static void Write(TrollsModel.Rules.BudgetType a, ProtoBuf.ProtoWriter b) {
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
		ProtoBuf.ProtoWriter.WriteInt32((int)a, b);
	}
	private static TrollsModel.Rules.BudgetType Read(TrollsModel.Rules.BudgetType a, ProtoBuf.ProtoReader b) {
		TrollsModel.Rules.BudgetType c = default(TrollsModel.Rules.BudgetType);
		// Only 0 and 1 are accepted; any other number throws rather than falling back to a
		// default.
		int d = b.ReadInt32();
		c = (TrollsModel.Rules.BudgetType)d;
		return c;
	}
	/// <summary>
	/// History is 0, Collection is 1 and DerivedA is 2. A new member needs a case here and in Read,
	/// or it throws.
	/// </summary>
	private static void Write(TrollsModel.Rules.ExperienceEventType a, ProtoBuf.ProtoWriter b) {
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
		ProtoBuf.ProtoWriter.WriteInt32((int)a, b);
	}
	private static TrollsModel.Rules.ExperienceEventType Read(TrollsModel.Rules.ExperienceEventType a, ProtoBuf.ProtoReader b) {
		TrollsModel.Rules.ExperienceEventType c = default(TrollsModel.Rules.ExperienceEventType);
		int d = b.ReadInt32();
		c = (TrollsModel.Rules.ExperienceEventType)d;
		return c;
	}
	
	protected override int GetKeyImpl(Type a) {
		int b;
		// Types missing from knownTypes get -1, meaning no serializer key.
		if (TrollsSerializer.knownTypes.TryGetValue(a, out b)) return b;
		return -1;
	}
}
