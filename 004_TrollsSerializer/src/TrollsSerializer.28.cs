using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class TrollsSerializer : TypeModel {
	private static TrollsModel.Push.ActionId Read(TrollsModel.Push.ActionId value, ProtoReader reader) {
		// ReadInt32 reads the varint as a 32-bit int. The switch then maps each accepted number to
		// the member with the same numeric value, so the mapping is the identity.
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Push.ActionId) 0;
			case 1: return (TrollsModel.Push.ActionId) 1;
			case 2: return (TrollsModel.Push.ActionId) 2;
			case 3: return (TrollsModel.Push.ActionId) 3;
			case 4: return (TrollsModel.Push.ActionId) 4;
			case 5: return (TrollsModel.Push.ActionId) 5;
			// ThrowEnumException throws, so the return after it is never reached. It is there only
			// because the compiler requires every path of a value-returning method to return. A
			// number outside 0 to 5 therefore stops the read instead of yielding an unnamed
			// ActionId.
			default: reader.ThrowEnumException(typeof(TrollsModel.Push.ActionId), number); return default(TrollsModel.Push.ActionId);
		}
	}

	/// <summary>
	/// The write side matches the read. The numeric value is emitted as it is, so any value,
	/// declared or not, makes the round trip through Write and Read unchanged.
	/// </summary>
	private static void Write(TrollsModel.Rules.UpgradeType value, ProtoWriter writer) {
		// Every enum in this file is written as field 1 with varint wire type, so the tag byte is
		// (1 << 3) | 0 = 0x08. For example, UpgradeType 3 becomes the two bytes 0x08 0x03.
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		// A negative value is accepted here too. As a protobuf int32 it is sign-extended and takes
		// ten bytes on the wire rather than one.
		ProtoWriter.WriteInt32((int) value, writer);
	}
	/// <summary>
	/// Unlike the other enums, this read has no range check. Any 32-bit number on the wire is cast
	/// straight to UpgradeType, even one no member declares, and the caller gets that raw value
	/// back without an error. Code that switches on the result needs its own fallback for unknown
	/// numbers.
	/// </summary>
	private static TrollsModel.Rules.UpgradeType Read(TrollsModel.Rules.UpgradeType value, ProtoReader reader) => (TrollsModel.Rules.UpgradeType) reader.ReadInt32();
	/// <summary>
	/// The wire number is always the member's own numeric value, so renumbering a Currency member
	/// changes what stored data means. A new member needs a case in both this Write and the Read
	/// below. Without the Write case, writing that member throws. Without the Read case, data
	/// carrying it cannot be read back.
	/// </summary>
	private static void Write(TrollsModel.Rules.Currency value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			case (TrollsModel.Rules.Currency) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Rules.Currency) 1: ProtoWriter.WriteInt32(1, writer); break;
			case (TrollsModel.Rules.Currency) 2: ProtoWriter.WriteInt32(2, writer); break;
			case (TrollsModel.Rules.Currency) 3: ProtoWriter.WriteInt32(3, writer); break;
			case (TrollsModel.Rules.Currency) 4: ProtoWriter.WriteInt32(4, writer); break;
			// Any Currency value not listed, such as one made by casting an arbitrary int, is
			// refused here and is not written.
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	/// <summary>
	/// Only 0 to 4 are accepted. Zero is a listed member, so a field read as 0 comes back as that
	/// member, which equals default(Currency).
	/// </summary>
	private static TrollsModel.Rules.Currency Read(TrollsModel.Rules.Currency value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Rules.Currency) 0;
			case 1: return (TrollsModel.Rules.Currency) 1;
			case 2: return (TrollsModel.Rules.Currency) 2;
			case 3: return (TrollsModel.Rules.Currency) 3;
			case 4: return (TrollsModel.Rules.Currency) 4;
			default: reader.ThrowEnumException(typeof(TrollsModel.Rules.Currency), number); return default(TrollsModel.Rules.Currency);
		}
	}

	private static void Write(TrollsModel.Push.PushType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			case (TrollsModel.Push.PushType) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Push.PushType) 1: ProtoWriter.WriteInt32(1, writer); break;
			case (TrollsModel.Push.PushType) 2: ProtoWriter.WriteInt32(2, writer); break;
			case (TrollsModel.Push.PushType) 3: ProtoWriter.WriteInt32(3, writer); break;
			case (TrollsModel.Push.PushType) 4: ProtoWriter.WriteInt32(4, writer); break;
			case (TrollsModel.Push.PushType) 5: ProtoWriter.WriteInt32(5, writer); break;
			case (TrollsModel.Push.PushType) 6: ProtoWriter.WriteInt32(6, writer); break;
			case (TrollsModel.Push.PushType) 7: ProtoWriter.WriteInt32(7, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	/// <summary>
	/// The Read cases mirror the Write cases above one for one. Keeping the two lists identical is
	/// what lets every PushType that can be written also be read back.
	/// </summary>
	private static TrollsModel.Push.PushType Read(TrollsModel.Push.PushType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Push.PushType) 0;
			case 1: return (TrollsModel.Push.PushType) 1;
			case 2: return (TrollsModel.Push.PushType) 2;
			case 3: return (TrollsModel.Push.PushType) 3;
			case 4: return (TrollsModel.Push.PushType) 4;
			case 5: return (TrollsModel.Push.PushType) 5;
			case 6: return (TrollsModel.Push.PushType) 6;
			case 7: return (TrollsModel.Push.PushType) 7;
			default: reader.ThrowEnumException(typeof(TrollsModel.Push.PushType), number); return default(TrollsModel.Push.PushType);
		}
	}

	/// <summary>
	/// PushSource accepts only 0 and 1 in either direction; any other number throws on write and on
	/// read.
	/// </summary>
	private static void Write(TrollsModel.Push.PushSource value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			case (TrollsModel.Push.PushSource) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Push.PushSource) 1: ProtoWriter.WriteInt32(1, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	private static TrollsModel.Push.PushSource Read(TrollsModel.Push.PushSource value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Push.PushSource) 0;
			case 1: return (TrollsModel.Push.PushSource) 1;
			default: reader.ThrowEnumException(typeof(TrollsModel.Push.PushSource), number); return default(TrollsModel.Push.PushSource);
		}
	}

	private static void Write(TrollsModel.Rules.AbilityConditionType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			case (TrollsModel.Rules.AbilityConditionType) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Rules.AbilityConditionType) 1: ProtoWriter.WriteInt32(1, writer); break;
			case (TrollsModel.Rules.AbilityConditionType) 2: ProtoWriter.WriteInt32(2, writer); break;
			case (TrollsModel.Rules.AbilityConditionType) 3: ProtoWriter.WriteInt32(3, writer); break;
			case (TrollsModel.Rules.AbilityConditionType) 4: ProtoWriter.WriteInt32(4, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	private static TrollsModel.Rules.AbilityConditionType Read(TrollsModel.Rules.AbilityConditionType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Rules.AbilityConditionType) 0;
			case 1: return (TrollsModel.Rules.AbilityConditionType) 1;
			case 2: return (TrollsModel.Rules.AbilityConditionType) 2;
			case 3: return (TrollsModel.Rules.AbilityConditionType) 3;
			case 4: return (TrollsModel.Rules.AbilityConditionType) 4;
			default: reader.ThrowEnumException(typeof(TrollsModel.Rules.AbilityConditionType), number); return default(TrollsModel.Rules.AbilityConditionType);
		}
	}

	/// <summary>
	/// Only modes 0 to 2 are accepted, both when writing and when reading.
	/// </summary>
	private static void Write(TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			case (TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode) 1: ProtoWriter.WriteInt32(1, writer); break;
			case (TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode) 2: ProtoWriter.WriteInt32(2, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	private static TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode Read(TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode) 0;
			case 1: return (TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode) 1;
			case 2: return (TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode) 2;
			default: reader.ThrowEnumException(typeof(TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode), number); return default(TrollsModel.Rules.AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode);
		}
	}

	private static void Write(TrollsModel.Rules.AchievementType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		// AchievementType covers 0 to 15. Every number in this range fits in one varint byte, so
		// 15 is written as 0x08 0x0F, two bytes in all.
		switch(value) {
			case (TrollsModel.Rules.AchievementType) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Rules.AchievementType) 1: ProtoWriter.WriteInt32(1, writer); break;
			case (TrollsModel.Rules.AchievementType) 2: ProtoWriter.WriteInt32(2, writer); break;
			case (TrollsModel.Rules.AchievementType) 3: ProtoWriter.WriteInt32(3, writer); break;
			case (TrollsModel.Rules.AchievementType) 4: ProtoWriter.WriteInt32(4, writer); break;
			case (TrollsModel.Rules.AchievementType) 5: ProtoWriter.WriteInt32(5, writer); break;
			case (TrollsModel.Rules.AchievementType) 6: ProtoWriter.WriteInt32(6, writer); break;
			case (TrollsModel.Rules.AchievementType) 7: ProtoWriter.WriteInt32(7, writer); break;
			case (TrollsModel.Rules.AchievementType) 8: ProtoWriter.WriteInt32(8, writer); break;
			case (TrollsModel.Rules.AchievementType) 9: ProtoWriter.WriteInt32(9, writer); break;
			case (TrollsModel.Rules.AchievementType) 10: ProtoWriter.WriteInt32(10, writer); break;
			case (TrollsModel.Rules.AchievementType) 11: ProtoWriter.WriteInt32(11, writer); break;
			case (TrollsModel.Rules.AchievementType) 12: ProtoWriter.WriteInt32(12, writer); break;
			case (TrollsModel.Rules.AchievementType) 13: ProtoWriter.WriteInt32(13, writer); break;
			case (TrollsModel.Rules.AchievementType) 14: ProtoWriter.WriteInt32(14, writer); break;
			case (TrollsModel.Rules.AchievementType) 15: ProtoWriter.WriteInt32(15, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	private static TrollsModel.Rules.AchievementType Read(TrollsModel.Rules.AchievementType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Rules.AchievementType) 0;
			case 1: return (TrollsModel.Rules.AchievementType) 1;
			case 2: return (TrollsModel.Rules.AchievementType) 2;
			case 3: return (TrollsModel.Rules.AchievementType) 3;
			case 4: return (TrollsModel.Rules.AchievementType) 4;
			case 5: return (TrollsModel.Rules.AchievementType) 5;
			case 6: return (TrollsModel.Rules.AchievementType) 6;
			case 7: return (TrollsModel.Rules.AchievementType) 7;
			case 8: return (TrollsModel.Rules.AchievementType) 8;
			case 9: return (TrollsModel.Rules.AchievementType) 9;
			case 10: return (TrollsModel.Rules.AchievementType) 10;
			case 11: return (TrollsModel.Rules.AchievementType) 11;
			case 12: return (TrollsModel.Rules.AchievementType) 12;
			case 13: return (TrollsModel.Rules.AchievementType) 13;
			case 14: return (TrollsModel.Rules.AchievementType) 14;
			case 15: return (TrollsModel.Rules.AchievementType) 15;
			default: reader.ThrowEnumException(typeof(TrollsModel.Rules.AchievementType), number); return default(TrollsModel.Rules.AchievementType);
		}
	}

	/// <summary>
	/// LevelType accepts 0 to 6. A member added past 6 must get a case here and in the Read below,
	/// or it will throw on both sides.
	/// </summary>
	private static void Write(TrollsModel.Rules.LevelType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			case (TrollsModel.Rules.LevelType) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Rules.LevelType) 1: ProtoWriter.WriteInt32(1, writer); break;
			case (TrollsModel.Rules.LevelType) 2: ProtoWriter.WriteInt32(2, writer); break;
			case (TrollsModel.Rules.LevelType) 3: ProtoWriter.WriteInt32(3, writer); break;
			case (TrollsModel.Rules.LevelType) 4: ProtoWriter.WriteInt32(4, writer); break;
			case (TrollsModel.Rules.LevelType) 5: ProtoWriter.WriteInt32(5, writer); break;
			case (TrollsModel.Rules.LevelType) 6: ProtoWriter.WriteInt32(6, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	private static TrollsModel.Rules.LevelType Read(TrollsModel.Rules.LevelType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Rules.LevelType) 0;
			case 1: return (TrollsModel.Rules.LevelType) 1;
			case 2: return (TrollsModel.Rules.LevelType) 2;
			case 3: return (TrollsModel.Rules.LevelType) 3;
			case 4: return (TrollsModel.Rules.LevelType) 4;
			case 5: return (TrollsModel.Rules.LevelType) 5;
			case 6: return (TrollsModel.Rules.LevelType) 6;
			default: reader.ThrowEnumException(typeof(TrollsModel.Rules.LevelType), number); return default(TrollsModel.Rules.LevelType);
		}
	}

	private static void Write(TrollsModel.Rules.AttackType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			case (TrollsModel.Rules.AttackType) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Rules.AttackType) 1: ProtoWriter.WriteInt32(1, writer); break;
			case (TrollsModel.Rules.AttackType) 2: ProtoWriter.WriteInt32(2, writer); break;
			case (TrollsModel.Rules.AttackType) 3: ProtoWriter.WriteInt32(3, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	private static TrollsModel.Rules.AttackType Read(TrollsModel.Rules.AttackType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Rules.AttackType) 0;
			case 1: return (TrollsModel.Rules.AttackType) 1;
			case 2: return (TrollsModel.Rules.AttackType) 2;
			case 3: return (TrollsModel.Rules.AttackType) 3;
			default: reader.ThrowEnumException(typeof(TrollsModel.Rules.AttackType), number); return default(TrollsModel.Rules.AttackType);
		}
	}

	/// <summary>
	/// Death uses the same 0 to 6 range as LevelType, but the two lists are separate and must be
	/// kept in step with their own enum.
	/// </summary>
	private static void Write(TrollsModel.Rules.Death value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			case (TrollsModel.Rules.Death) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Rules.Death) 1: ProtoWriter.WriteInt32(1, writer); break;
			case (TrollsModel.Rules.Death) 2: ProtoWriter.WriteInt32(2, writer); break;
			case (TrollsModel.Rules.Death) 3: ProtoWriter.WriteInt32(3, writer); break;
			case (TrollsModel.Rules.Death) 4: ProtoWriter.WriteInt32(4, writer); break;
			case (TrollsModel.Rules.Death) 5: ProtoWriter.WriteInt32(5, writer); break;
			case (TrollsModel.Rules.Death) 6: ProtoWriter.WriteInt32(6, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	private static TrollsModel.Rules.Death Read(TrollsModel.Rules.Death value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Rules.Death) 0;
			case 1: return (TrollsModel.Rules.Death) 1;
			case 2: return (TrollsModel.Rules.Death) 2;
			case 3: return (TrollsModel.Rules.Death) 3;
			case 4: return (TrollsModel.Rules.Death) 4;
			case 5: return (TrollsModel.Rules.Death) 5;
			case 6: return (TrollsModel.Rules.Death) 6;
			default: reader.ThrowEnumException(typeof(TrollsModel.Rules.Death), number); return default(TrollsModel.Rules.Death);
		}
	}

	/// <summary>
	/// DamageType accepts only 0 to 2.
	/// </summary>
	private static void Write(TrollsModel.Rules.DamageType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			case (TrollsModel.Rules.DamageType) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Rules.DamageType) 1: ProtoWriter.WriteInt32(1, writer); break;
			case (TrollsModel.Rules.DamageType) 2: ProtoWriter.WriteInt32(2, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	private static TrollsModel.Rules.DamageType Read(TrollsModel.Rules.DamageType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Rules.DamageType) 0;
			case 1: return (TrollsModel.Rules.DamageType) 1;
			case 2: return (TrollsModel.Rules.DamageType) 2;
			default: reader.ThrowEnumException(typeof(TrollsModel.Rules.DamageType), number); return default(TrollsModel.Rules.DamageType);
		}
	}

	private static void Write(TrollsModel.Rules.ProjectileReaction value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			case (TrollsModel.Rules.ProjectileReaction) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Rules.ProjectileReaction) 1: ProtoWriter.WriteInt32(1, writer); break;
			case (TrollsModel.Rules.ProjectileReaction) 2: ProtoWriter.WriteInt32(2, writer); break;
			case (TrollsModel.Rules.ProjectileReaction) 3: ProtoWriter.WriteInt32(3, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	private static TrollsModel.Rules.ProjectileReaction Read(TrollsModel.Rules.ProjectileReaction value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Rules.ProjectileReaction) 0;
			case 1: return (TrollsModel.Rules.ProjectileReaction) 1;
			case 2: return (TrollsModel.Rules.ProjectileReaction) 2;
			case 3: return (TrollsModel.Rules.ProjectileReaction) 3;
			default: reader.ThrowEnumException(typeof(TrollsModel.Rules.ProjectileReaction), number); return default(TrollsModel.Rules.ProjectileReaction);
		}
	}

	private static void Write(TrollsModel.Rules.ColumnSpawnType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			case (TrollsModel.Rules.ColumnSpawnType) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Rules.ColumnSpawnType) 1: ProtoWriter.WriteInt32(1, writer); break;
			case (TrollsModel.Rules.ColumnSpawnType) 2: ProtoWriter.WriteInt32(2, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	private static TrollsModel.Rules.ColumnSpawnType Read(TrollsModel.Rules.ColumnSpawnType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Rules.ColumnSpawnType) 0;
			case 1: return (TrollsModel.Rules.ColumnSpawnType) 1;
			case 2: return (TrollsModel.Rules.ColumnSpawnType) 2;
			default: reader.ThrowEnumException(typeof(TrollsModel.Rules.ColumnSpawnType), number); return default(TrollsModel.Rules.ColumnSpawnType);
		}
	}

	private static void Write(TrollsModel.Rules.RowSpawnType value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			// RowSpawnType has a single accepted value, 0. Writing or reading any other number
			// throws, so a second member cannot be stored until cases for it are added here and in
			// the Read below.
			case (TrollsModel.Rules.RowSpawnType) 0: ProtoWriter.WriteInt32(0, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	private static TrollsModel.Rules.RowSpawnType Read(TrollsModel.Rules.RowSpawnType value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Rules.RowSpawnType) 0;
			default: reader.ThrowEnumException(typeof(TrollsModel.Rules.RowSpawnType), number); return default(TrollsModel.Rules.RowSpawnType);
		}
	}

	/// <summary>
	/// Facing accepts only 0 and 1. A Facing cast from any other int fails on write, and such a
	/// number in stored data fails on read.
	/// </summary>
	private static void Write(TrollsModel.Facing value, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Varint, writer);
		switch(value) {
			case (TrollsModel.Facing) 0: ProtoWriter.WriteInt32(0, writer); break;
			case (TrollsModel.Facing) 1: ProtoWriter.WriteInt32(1, writer); break;
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	private static TrollsModel.Facing Read(TrollsModel.Facing value, ProtoReader reader) {
		int number = reader.ReadInt32();
		switch(number) {
			case 0: return (TrollsModel.Facing) 0;
			case 1: return (TrollsModel.Facing) 1;
			default: reader.ThrowEnumException(typeof(TrollsModel.Facing), number); return default(TrollsModel.Facing);
		}
	}
}
