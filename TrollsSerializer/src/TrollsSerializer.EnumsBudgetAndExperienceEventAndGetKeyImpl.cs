/*
 * Writes each of two enums as field 1 with a varint holding its int value, reads the int back as
 * the enum, and maps a CLR type to its key in the shared static knownTypes table.
 */
using System;
using ProtoBuf.Meta;
using TrollsModel;
using TrollsModel.Rules;

public sealed partial class TrollsSerializer:TypeModel {

	private static void Write(TrollsModel.Rules.BudgetType value, ProtoBuf.ProtoWriter dest) {
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
	}
	/// <summary>
	/// The incoming value argument is not used; the result is cast straight from the int read, so
	/// numbers with no named member come through as they are.
	/// </summary>
	private static TrollsModel.Rules.BudgetType Read(TrollsModel.Rules.BudgetType value, ProtoBuf.ProtoReader source) {
		TrollsModel.Rules.BudgetType result = default(TrollsModel.Rules.BudgetType);
		int num = source.ReadInt32();
		result = (TrollsModel.Rules.BudgetType)num;
		return result;
	}
	private static void Write(TrollsModel.Rules.ExperienceEventType value, ProtoBuf.ProtoWriter dest) {
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
	}
	private static TrollsModel.Rules.ExperienceEventType Read(TrollsModel.Rules.ExperienceEventType value, ProtoBuf.ProtoReader source) {
		TrollsModel.Rules.ExperienceEventType result = default(TrollsModel.Rules.ExperienceEventType);
		int num = source.ReadInt32();
		result = (TrollsModel.Rules.ExperienceEventType)num;
		return result;
	}
	
	protected override int GetKeyImpl(Type type) {
		int key;
		// A type missing from knownTypes yields -1, which protobuf-net's TypeModel reads as not
		// handled by this model.
		if (TrollsSerializer.knownTypes.TryGetValue(type, out key)) return key;
		return -1;
	}
}
