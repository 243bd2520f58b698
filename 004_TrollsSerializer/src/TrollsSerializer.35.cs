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
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Varint, b);
		switch (a) {
		case TrollsModel.Rules.BudgetType.Stipend:
			ProtoBuf.ProtoWriter.WriteInt32(0, b);
			break;
		case TrollsModel.Rules.BudgetType.NotEnough:
			ProtoBuf.ProtoWriter.WriteInt32(1, b);
			break;
		default:
			ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
			break;
		}
	}
	private static TrollsModel.Rules.BudgetType Read(TrollsModel.Rules.BudgetType a, ProtoBuf.ProtoReader b) {
		TrollsModel.Rules.BudgetType c = default(TrollsModel.Rules.BudgetType);
		// Only 0 and 1 are accepted; any other number throws rather than falling back to a
		// default.
		int d = b.ReadInt32();
		switch (d) {
		case 0:
			c = TrollsModel.Rules.BudgetType.Stipend;
			break;
		case 1:
			c = TrollsModel.Rules.BudgetType.NotEnough;
			break;
		default:
			b.ThrowEnumException(typeof(TrollsModel.Rules.BudgetType), d);
			break;
		}
		return c;
	}
	/// <summary>
	/// History is 0, Collection is 1 and DerivedA is 2. A new member needs a case here and in Read,
	/// or it throws.
	/// </summary>
	private static void Write(TrollsModel.Rules.ExperienceEventType a, ProtoBuf.ProtoWriter b) {
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Varint, b);
		switch (a) {
		case TrollsModel.Rules.ExperienceEventType.History:
			ProtoBuf.ProtoWriter.WriteInt32(0, b);
			break;
		case TrollsModel.Rules.ExperienceEventType.Collection:
			ProtoBuf.ProtoWriter.WriteInt32(1, b);
			break;
		case TrollsModel.Rules.ExperienceEventType.DerivedA:
			ProtoBuf.ProtoWriter.WriteInt32(2, b);
			break;
		default:
			ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
			break;
		}
	}
	private static TrollsModel.Rules.ExperienceEventType Read(TrollsModel.Rules.ExperienceEventType a, ProtoBuf.ProtoReader b) {
		TrollsModel.Rules.ExperienceEventType c = default(TrollsModel.Rules.ExperienceEventType);
		int d = b.ReadInt32();
		switch (d) {
		case 0:
			c = TrollsModel.Rules.ExperienceEventType.History;
			break;
		case 1:
			c = TrollsModel.Rules.ExperienceEventType.Collection;
			break;
		case 2:
			c = TrollsModel.Rules.ExperienceEventType.DerivedA;
			break;
		default:
			b.ThrowEnumException(typeof(TrollsModel.Rules.ExperienceEventType), d);
			break;
		}
		return c;
	}
	
	protected override int GetKeyImpl(Type a) {
		int b;
		// Types missing from knownTypes get -1, meaning no serializer key.
		if (TrollsSerializer.knownTypes.TryGetValue(a, out b)) return b;
		return -1;
	}
}
