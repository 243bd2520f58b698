using System;
using ProtoBuf.Meta;
using TrollsModel;
using TrollsModel.Rules;

public sealed partial class TrollsSerializer:TypeModel {

	private static void Write(TrollsModel.Rules.BudgetType a, ProtoBuf.ProtoWriter b) {
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
		ProtoBuf.ProtoWriter.WriteInt32((int)a, b);
	}
	private static TrollsModel.Rules.BudgetType Read(TrollsModel.Rules.BudgetType a, ProtoBuf.ProtoReader b) {
		TrollsModel.Rules.BudgetType c = default(TrollsModel.Rules.BudgetType);
		int d = b.ReadInt32();
		c = (TrollsModel.Rules.BudgetType)d;
		return c;
	}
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
