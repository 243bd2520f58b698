/*
 * Converts each enum in the model to and from the protobuf wire format as a plain varint. The
 * serializer picks among the overloads of Write and Read by the enum type of the first argument.
 * Each Write emits a field header for field 1 with wire type Variant, then the enum's int value.
 * Each Read decodes only a varint and casts it back to the enum, so the caller must have consumed
 * the field header first. None of the methods keep any state.
 */
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class TrollsSerializer : TypeModel {
	/// <summary>
	/// The value argument is never read; it only lets the compiler choose this overload by enum
	/// type, so callers may pass default.
	/// </summary>
	private static TrollsModel.Push.ActionId Read(TrollsModel.Push.ActionId value, ProtoReader reader) {
		// ReadInt32 reads the varint as a 32-bit int, which is cast to the member with the same
		// number.
		int number = reader.ReadInt32();
		return (TrollsModel.Push.ActionId)number;
	}

	private static void Write(TrollsModel.Rules.UpgradeType value, ProtoWriter writer) {
		// Field 1 with wire type Variant gives the header byte (1 << 3) | 0 = 0x08, so a member
		// numbered 3 is written as the two bytes 0x08 0x03.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		// A member with a negative number takes ten bytes on the wire, because protobuf
		// sign-extends a negative int32 to 64 bits before varint encoding.
		ProtoWriter.WriteInt32((int) value, writer);
	}
	/// <summary>
	/// Like the other enums here, this read has no range check. Any 32-bit number on the wire is
	/// cast straight to UpgradeType, even one no member declares, and the caller gets that raw
	/// value back without an error. Code that switches on the result needs its own fallback for
	/// unknown numbers.
	/// </summary>
	private static TrollsModel.Rules.UpgradeType Read(TrollsModel.Rules.UpgradeType value, ProtoReader reader) => (TrollsModel.Rules.UpgradeType) reader.ReadInt32();
	/// <summary>
	/// The wire number is always the member's own numeric value, so renumbering a Currency member
	/// changes what stored data means.
	/// </summary>
	private static void Write(TrollsModel.Rules.Currency value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	/// <summary>
	/// A field read as 0 comes back as Currency.None, which equals default(Currency).
	/// </summary>
	private static TrollsModel.Rules.Currency Read(TrollsModel.Rules.Currency value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Rules.Currency)number;
	}

	/// <summary>
	/// Write and Read for one enum must stay in step: Write adds the field 1 header, while Read
	/// takes only the value that follows it.
	/// </summary>
	private static void Write(TrollsModel.Push.PushType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static TrollsModel.Push.PushType Read(TrollsModel.Push.PushType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Push.PushType)number;
	}

	/// <summary>
	/// Values are written even when they equal zero, so a zero PushSource still costs the header
	/// byte and one value byte.
	/// </summary>
	private static void Write(TrollsModel.Push.PushSource value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static TrollsModel.Push.PushSource Read(TrollsModel.Push.PushSource value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Push.PushSource)number;
	}

	/// <summary>
	/// The header's wire type has to stay Variant, since the matching Read decodes the value with
	/// ReadInt32, which expects a varint.
	/// </summary>
	private static void Write(TrollsModel.Rules.AbilityConditionType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static TrollsModel.Rules.AbilityConditionType Read(TrollsModel.Rules.AbilityConditionType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Rules.AbilityConditionType)number;
	}

	private static void Write(TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	/// <summary>
	/// No check against the declared modes is made here, so an unknown number read from the wire
	/// comes back as an undeclared mode value.
	/// </summary>
	private static TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode Read(TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode)number;
	}

	private static void Write(TrollsModel.Rules.AchievementType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static TrollsModel.Rules.AchievementType Read(TrollsModel.Rules.AchievementType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Rules.AchievementType)number;
	}

	/// <summary>
	/// Field number and wire type are fixed in code rather than taken from the value, so every
	/// LevelType is written with the same header.
	/// </summary>
	private static void Write(TrollsModel.Rules.LevelType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static TrollsModel.Rules.LevelType Read(TrollsModel.Rules.LevelType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Rules.LevelType)number;
	}

	private static void Write(TrollsModel.Rules.AttackType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static TrollsModel.Rules.AttackType Read(TrollsModel.Rules.AttackType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Rules.AttackType)number;
	}

	private static void Write(TrollsModel.Rules.Death value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static TrollsModel.Rules.Death Read(TrollsModel.Rules.Death value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Rules.Death)number;
	}

	/// <summary>
	/// DamageType goes through the same two calls as the other enums, and its byte count grows with
	/// its number: values 0 to 127 take one byte after the header.
	/// </summary>
	private static void Write(TrollsModel.Rules.DamageType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static TrollsModel.Rules.DamageType Read(TrollsModel.Rules.DamageType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Rules.DamageType)number;
	}

	private static void Write(TrollsModel.Rules.ProjectileReaction value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static TrollsModel.Rules.ProjectileReaction Read(TrollsModel.Rules.ProjectileReaction value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Rules.ProjectileReaction)number;
	}

	/// <summary>
	/// ColumnSpawnType and RowSpawnType are separate enums with separate overloads, so passing one
	/// where the other is expected needs an explicit cast.
	/// </summary>
	private static void Write(TrollsModel.Rules.ColumnSpawnType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static TrollsModel.Rules.ColumnSpawnType Read(TrollsModel.Rules.ColumnSpawnType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Rules.ColumnSpawnType)number;
	}

	private static void Write(TrollsModel.Rules.RowSpawnType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static TrollsModel.Rules.RowSpawnType Read(TrollsModel.Rules.RowSpawnType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Rules.RowSpawnType)number;
	}

	/// <summary>
	/// Facing sits directly under TrollsModel rather than Rules or Push, yet it is encoded the same
	/// way, a field 1 header followed by the int value.
	/// </summary>
	private static void Write(TrollsModel.Facing value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}
	/// <summary>
	/// For the bytes 0x08 0x02, the caller reads the 0x08 header and this method reads 0x02,
	/// returning (Facing)2.
	/// </summary>
	private static TrollsModel.Facing Read(TrollsModel.Facing value, ProtoReader reader) {
		int number = reader.ReadInt32();
		return (TrollsModel.Facing)number;
	}
}
