/*
 * Converts string-keyed dictionary entries of several rule types, plus a set of enumerations, to
 * and from the protocol buffer wire format with direct ProtoWriter and ProtoReader calls. Each
 * entry is a small message in which field 1 is the key and field 2 is the value. Rule values are
 * nested as length-delimited sub-messages, handled by the Read or Write overload for that rule
 * type. Readers loop over field headers until the current message ends, keep the incoming pair's
 * key or value for any absent field, and skip unknown field numbers. Enumerations are written as
 * field 1 varints of their numeric value, and their readers consume only the varint.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TrollsModel.Rules;

public sealed partial class TrollsSerializer : TypeModel
{
	/// <summary>
	/// Rebuilds one entry after the caller has entered its sub-message, so ReadFieldHeader returns
	/// 0 at the entry's end and the loop stops there. The incoming pair seeds key and value, so a
	/// field missing from the data keeps whatever the caller passed in.
	/// </summary>
	private static KeyValuePair<string, UnlockRule> Read(KeyValuePair<string, UnlockRule> obj, ProtoReader source)
	{
		string key = obj.Key;
		UnlockRule value = obj.Value;
		int num;
		// Fields may arrive in any order and may repeat. A later occurrence overwrites an earlier
		// one, and unknown numbers go to SkipField so that extra fields do not stop the read.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			SubItemToken token;
			switch (num)
			{
			case 1:
			{
				string stringVal = source.ReadString();
				// A null string leaves the previous key in place instead of clearing it.
				if (stringVal == null)
				{
					break;
				}
				key = stringVal;
				break;
			}
			case 2:
			{
				UnlockRule obj3 = value;
				// StartSubItem reads the value's length prefix and limits the reader to those
				// bytes. EndSubItem must follow to return to the entry's own fields, and the two
				// calls have to balance or the rest of the stream is misread.
				token = ProtoReader.StartSubItem(source);
				// Passing the current value hands any existing object to the rule's reader, and
				// overload resolution on the argument type selects the UnlockRule Read.
				obj3 = Read(obj3, source);
				ProtoReader.EndSubItem(token, source);
				if (obj3 == null)
				{
					break;
				}
				value = obj3;
				break;
			}
			default:
				source.SkipField();
				break;
			}
		}
		// KeyValuePair is immutable, so the result is a new pair built from the collected key and
		// value.
		obj = new KeyValuePair<string, UnlockRule>(key, value);
		return obj;
	}

	/// <summary>
	/// Writes field 1 before field 2 and omits either one when it is null. An entry with key "ab"
	/// begins with bytes 0A 02 61 62: tag 0x0A is field 1 with wire type 2, and 2 is the UTF-8
	/// length.
	/// </summary>
	private static void Write(KeyValuePair<string, ConsumableItemRule> obj, ProtoWriter dest)
	{
		string key = obj.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(key, dest);
		}
		ConsumableItemRule value = obj.Value;
		if (value != null)
		{
			// WireType.String marks a length-delimited field here, because the rule is an embedded
			// message rather than text.
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			// The nested message's length is known only after the rule's Write has run, so
			// StartSubItem and EndSubItem bracket that call and nothing else may be written
			// between them.
			SubItemToken token = ProtoWriter.StartSubItem(value, dest);
			Write(value, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}

	/// <summary>
	/// Uses the same entry layout as the UnlockRule reader, with the value decoded by the
	/// ConsumableItemRule overload.
	/// </summary>
	private static KeyValuePair<string, ConsumableItemRule> Read(KeyValuePair<string, ConsumableItemRule> obj, ProtoReader source)
	{
		string key = obj.Key;
		ConsumableItemRule value = obj.Value;
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			SubItemToken token;
			switch (num)
			{
			case 1:
			{
				string stringVal = source.ReadString();
				if (stringVal == null)
				{
					break;
				}
				key = stringVal;
				break;
			}
			case 2:
			{
				ConsumableItemRule obj3 = value;
				token = ProtoReader.StartSubItem(source);
				obj3 = Read(obj3, source);
				ProtoReader.EndSubItem(token, source);
				// If the nested reader returns null, the value held before this field is kept.
				if (obj3 == null)
				{
					break;
				}
				value = obj3;
				break;
			}
			default:
				source.SkipField();
				break;
			}
		}
		obj = new KeyValuePair<string, ConsumableItemRule>(key, value);
		return obj;
	}

	/// <summary>
	/// With a null value only the key is written, so reading the entry back gives a pair whose
	/// value is whatever the reader was seeded with.
	/// </summary>
	private static void Write(KeyValuePair<string, LootRule> obj, ProtoWriter dest)
	{
		string key = obj.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(key, dest);
		}
		LootRule value = obj.Value;
		if (value != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(value, dest);
			Write(value, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}

	/// <summary>
	/// Mirrors the LootRule writer: field 1 supplies the key and field 2 is a nested LootRule
	/// message.
	/// </summary>
	private static KeyValuePair<string, LootRule> Read(KeyValuePair<string, LootRule> obj, ProtoReader source)
	{
		string key = obj.Key;
		LootRule value = obj.Value;
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			SubItemToken token;
			switch (num)
			{
			case 1:
			{
				string stringVal = source.ReadString();
				if (stringVal == null)
				{
					break;
				}
				key = stringVal;
				break;
			}
			case 2:
			{
				LootRule obj3 = value;
				token = ProtoReader.StartSubItem(source);
				obj3 = Read(obj3, source);
				ProtoReader.EndSubItem(token, source);
				if (obj3 == null)
				{
					break;
				}
				value = obj3;
				break;
			}
			default:
				source.SkipField();
				break;
			}
		}
		obj = new KeyValuePair<string, LootRule>(key, value);
		return obj;
	}

	private static void Write(KeyValuePair<string, ShardLootRule> obj, ProtoWriter dest)
	{
		string key = obj.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(key, dest);
		}
		ShardLootRule value = obj.Value;
		if (value != null)
		{
			// The tag byte for field 2 is 0x12, which is field number 2 shifted left three bits
			// and ORed with wire type 2.
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(value, dest);
			Write(value, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}

	/// <summary>
	/// Unknown field numbers, such as a field 3, are passed to SkipField, which uses the header's
	/// wire type to step over the payload.
	/// </summary>
	private static KeyValuePair<string, ShardLootRule> Read(KeyValuePair<string, ShardLootRule> obj, ProtoReader source)
	{
		string key = obj.Key;
		ShardLootRule value = obj.Value;
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			SubItemToken token;
			switch (num)
			{
			case 1:
			{
				string stringVal = source.ReadString();
				if (stringVal == null)
				{
					break;
				}
				key = stringVal;
				break;
			}
			case 2:
			{
				ShardLootRule obj3 = value;
				token = ProtoReader.StartSubItem(source);
				obj3 = Read(obj3, source);
				ProtoReader.EndSubItem(token, source);
				if (obj3 == null)
				{
					break;
				}
				value = obj3;
				break;
			}
			default:
				source.SkipField();
				break;
			}
		}
		obj = new KeyValuePair<string, ShardLootRule>(key, value);
		return obj;
	}

	/// <summary>
	/// When both key and value are null, this method writes no bytes at all.
	/// </summary>
	private static void Write(KeyValuePair<string, ProceduralPowerCurveRule> obj, ProtoWriter dest)
	{
		string key = obj.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(key, dest);
		}
		ProceduralPowerCurveRule value = obj.Value;
		if (value != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(value, dest);
			Write(value, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}

	/// <summary>
	/// Decodes field 2 through the ProceduralPowerCurveRule overload. The other fields follow the
	/// shared entry rules.
	/// </summary>
	private static KeyValuePair<string, ProceduralPowerCurveRule> Read(KeyValuePair<string, ProceduralPowerCurveRule> obj, ProtoReader source)
	{
		string key = obj.Key;
		ProceduralPowerCurveRule value = obj.Value;
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			SubItemToken token;
			switch (num)
			{
			case 1:
			{
				string stringVal = source.ReadString();
				if (stringVal == null)
				{
					break;
				}
				key = stringVal;
				break;
			}
			case 2:
			{
				ProceduralPowerCurveRule obj3 = value;
				token = ProtoReader.StartSubItem(source);
				obj3 = Read(obj3, source);
				ProtoReader.EndSubItem(token, source);
				if (obj3 == null)
				{
					break;
				}
				value = obj3;
				break;
			}
			default:
				source.SkipField();
				break;
			}
		}
		obj = new KeyValuePair<string, ProceduralPowerCurveRule>(key, value);
		return obj;
	}

	/// <summary>
	/// Duplicate keys are not detected here, because each call writes a single entry on its own.
	/// </summary>
	private static void Write(KeyValuePair<string, AssetBundleRule> obj, ProtoWriter dest)
	{
		string key = obj.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(key, dest);
		}
		AssetBundleRule value = obj.Value;
		if (value != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(value, dest);
			Write(value, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}

	/// <summary>
	/// A repeated field 2 within one entry replaces the value read earlier rather than merging with
	/// it.
	/// </summary>
	private static KeyValuePair<string, AssetBundleRule> Read(KeyValuePair<string, AssetBundleRule> obj, ProtoReader source)
	{
		string key = obj.Key;
		AssetBundleRule value = obj.Value;
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			SubItemToken token;
			switch (num)
			{
			case 1:
			{
				string stringVal = source.ReadString();
				if (stringVal == null)
				{
					break;
				}
				key = stringVal;
				break;
			}
			case 2:
			{
				AssetBundleRule obj3 = value;
				token = ProtoReader.StartSubItem(source);
				obj3 = Read(obj3, source);
				ProtoReader.EndSubItem(token, source);
				if (obj3 == null)
				{
					break;
				}
				value = obj3;
				break;
			}
			default:
				source.SkipField();
				break;
			}
		}
		obj = new KeyValuePair<string, AssetBundleRule>(key, value);
		return obj;
	}

	/// <summary>
	/// Uses the same two-field layout as the other rule entries, with the value encoded by the
	/// LevelCostRule writer.
	/// </summary>
	private static void Write(KeyValuePair<string, LevelCostRule> obj, ProtoWriter dest)
	{
		string key = obj.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(key, dest);
		}
		LevelCostRule value = obj.Value;
		if (value != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(value, dest);
			Write(value, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}

	/// <summary>
	/// Seeds key and value from obj, so an entry containing only field 1 returns obj's
	/// LevelCostRule unchanged.
	/// </summary>
	private static KeyValuePair<string, LevelCostRule> Read(KeyValuePair<string, LevelCostRule> obj, ProtoReader source)
	{
		string key = obj.Key;
		LevelCostRule value = obj.Value;
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			SubItemToken token;
			switch (num)
			{
			case 1:
			{
				string stringVal = source.ReadString();
				if (stringVal == null)
				{
					break;
				}
				key = stringVal;
				break;
			}
			case 2:
			{
				LevelCostRule obj3 = value;
				token = ProtoReader.StartSubItem(source);
				obj3 = Read(obj3, source);
				ProtoReader.EndSubItem(token, source);
				if (obj3 == null)
				{
					break;
				}
				value = obj3;
				break;
			}
			default:
				source.SkipField();
				break;
			}
		}
		obj = new KeyValuePair<string, LevelCostRule>(key, value);
		return obj;
	}

	/// <summary>
	/// The ServerStageRule value is nested as its own length-delimited message under field 2.
	/// </summary>
	private static void Write(KeyValuePair<string, ServerStageRule> obj, ProtoWriter dest)
	{
		string key = obj.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(key, dest);
		}
		ServerStageRule value = obj.Value;
		if (value != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(value, dest);
			Write(value, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}

	/// <summary>
	/// Follows the shared entry reading rules, with nested values decoded by the ServerStageRule
	/// overload.
	/// </summary>
	private static KeyValuePair<string, ServerStageRule> Read(KeyValuePair<string, ServerStageRule> obj, ProtoReader source)
	{
		string key = obj.Key;
		ServerStageRule value = obj.Value;
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			SubItemToken token;
			switch (num)
			{
			case 1:
			{
				string stringVal = source.ReadString();
				if (stringVal == null)
				{
					break;
				}
				key = stringVal;
				break;
			}
			case 2:
			{
				ServerStageRule obj3 = value;
				token = ProtoReader.StartSubItem(source);
				obj3 = Read(obj3, source);
				ProtoReader.EndSubItem(token, source);
				if (obj3 == null)
				{
					break;
				}
				value = obj3;
				break;
			}
			default:
				source.SkipField();
				break;
			}
		}
		obj = new KeyValuePair<string, ServerStageRule>(key, value);
		return obj;
	}

	/// <summary>
	/// The timer type goes out as its own number: Cooldown is 0 and Daily is 1.
	/// </summary>
	private static void Write(ServerTimerType obj, ProtoWriter dest)
	{
		// Tag 0x08 is field 1 with wire type 0, and the enumeration's integer follows it as a
		// varint.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32((int)obj, dest);
	}

	/// <summary>
	/// Reads only the varint payload, so the field header must already have been consumed by the
	/// caller.
	/// </summary>
	private static ServerTimerType Read(ServerTimerType obj, ProtoReader source)
	{
		// The value is not range-checked, so any integer in the data becomes a ServerTimerType,
		// even one with no named member.
		int num = source.ReadInt32();
		return (ServerTimerType)num;
		return obj;
	}

	/// <summary>
	/// Both key and value are value types, so both fields are always written, even when the value
	/// is 0. For example, LevelWon with 50 becomes field 1 = 1 and field 2 = 50.
	/// </summary>
	private static void Write(KeyValuePair<ExperienceEventType, int> obj, ProtoWriter dest)
	{
		ExperienceEventType key = obj.Key;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32((int)key, dest);
		int value = obj.Value;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt32(value, dest);
	}

	/// <summary>
	/// Seeding from obj means an entry without field 1 keeps obj's key, and one without field 2
	/// keeps obj's value, which is 0 when obj is the default pair.
	/// </summary>
	private static KeyValuePair<ExperienceEventType, int> Read(KeyValuePair<ExperienceEventType, int> obj, ProtoReader source)
	{
		ExperienceEventType key = obj.Key;
		int value = obj.Value;
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				// The integer is cast to the enumeration without any validation.
				int num2 = source.ReadInt32();
				key = (ExperienceEventType)num2;
				break;
			}
			case 2:
				value = source.ReadInt32();
				break;
			default:
				source.SkipField();
				break;
			}
		}
		obj = new KeyValuePair<ExperienceEventType, int>(key, value);
		return obj;
	}

	/// <summary>
	/// TrollsLost is 0 and MojoSpent is 1.
	/// </summary>
	private static void Write(StarCalculationRule.StageResultType obj, ProtoWriter dest)
	{
		// Uses the same shape as the timer writer: tag 0x08 followed by the numeric value as a
		// varint.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32((int)obj, dest);
	}

	private static StarCalculationRule.StageResultType Read(StarCalculationRule.StageResultType obj, ProtoReader source)
	{
		// Like the other enumeration readers, this consumes only the varint payload and never a
		// field header.
		int num = source.ReadInt32();
		return (StarCalculationRule.StageResultType)num;
		return obj;
	}

	private static void Write(TargetingType obj, ProtoWriter dest)
	{
		// Writes the field header together with the value, while the matching reader expects that
		// header to have been read already.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32((int)obj, dest);
	}

	private static TargetingType Read(TargetingType obj, ProtoReader source)
	{
		// Whatever integer was stored comes back unchecked as a TargetingType.
		int num = source.ReadInt32();
		return (TargetingType)num;
		return obj;
	}

	private static void Write(UnitSideTargeting obj, ProtoWriter dest)
	{
		// Writes the numeric value of the side selection under field 1.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32((int)obj, dest);
	}

	private static UnitSideTargeting Read(UnitSideTargeting obj, ProtoReader source)
	{
		// Reads the varint and casts it, leaving the header to the caller.
		int num = source.ReadInt32();
		return (UnitSideTargeting)num;
		return obj;
	}

	/// <summary>
	/// Like the other enumerations, this one is written as its plain numeric value with no range
	/// check, so combined or unlisted values are stored as they are and no exception is raised.
	/// </summary>
	private static void Write(TargetingFlag obj, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32((int)obj, dest);
	}

	private static TargetingFlag Read(TargetingFlag obj, ProtoReader source)
	{
		// Reads the varint and casts it straight back, so a combined value of 5 (bits 1 and 4 set)
		// returns as 5.
		return (TargetingFlag)source.ReadInt32();
	}

	private static void Write(TargetingSelectionType obj, ProtoWriter dest)
	{
		// Writes field 1 as a varint holding the selection type's number.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32((int)obj, dest);
	}

	private static TargetingSelectionType Read(TargetingSelectionType obj, ProtoReader source)
	{
		// Any stored integer becomes a TargetingSelectionType without checking.
		int num = source.ReadInt32();
		return (TargetingSelectionType)num;
		return obj;
	}

	private static void Write(HolidayEventType obj, ProtoWriter dest)
	{
		// Writes the holiday event type's number under field 1 as a varint.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32((int)obj, dest);
	}

	private static HolidayEventType Read(HolidayEventType obj, ProtoReader source)
	{
		// Reads only the varint, and the caller must already have consumed its header.
		int num = source.ReadInt32();
		return (HolidayEventType)num;
		return obj;
	}

	private static void Write(TimedContentCategory obj, ProtoWriter dest)
	{
		// Writes the category's number under field 1 with wire type 0.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32((int)obj, dest);
	}

	private static TimedContentCategory Read(TimedContentCategory obj, ProtoReader source)
	{
		// Casts the stored integer back to the category without a range check, just as the other
		// enumeration readers do.
		int num = source.ReadInt32();
		return (TimedContentCategory)num;
		return obj;
	}
}
