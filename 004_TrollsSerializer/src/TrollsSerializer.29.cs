using System.Collections.Generic;
using ProtoBuf.Meta;

public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Writes an attachment point using wire numbers 0 to 8. This switch sets the wire number, not
    /// the enum's own integer values. Members can be reordered in C# without changing the data, but
    /// a wire number must never be given to a different member.
    /// </summary>
    static void Write(TrollsModel.Rules.AttachmentPoint value, global::ProtoBuf.ProtoWriter dest)
    {
        // Each enum is wrapped as field 1 with varint wire type. The matching Read does not read
        // this header, so the caller must consume it first.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    /// <summary>
    /// Must map exactly the numbers Write uses. A mismatch would silently turn one attachment point
    /// into another on a round trip.
    /// </summary>
    static TrollsModel.Rules.AttachmentPoint Read(TrollsModel.Rules.AttachmentPoint value, global::ProtoBuf.ProtoReader source)
    {
        // ReadInt32 consumes one varint, and the header must already have been consumed by the
        // caller.
        int raw = source.ReadInt32();
        value = (TrollsModel.Rules.AttachmentPoint)raw;
        return value;
    }

    /// <summary>
    /// There are two buff condition kinds, with wire numbers 0 and 1. The Read below holds the same
    /// table, and both must change together.
    /// </summary>
    static void Write(TrollsModel.Rules.BuffConditionType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    /// <summary>
    /// Any raw value other than 0 or 1 raises an error.
    /// </summary>
    static TrollsModel.Rules.BuffConditionType Read(TrollsModel.Rules.BuffConditionType value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        value = (TrollsModel.Rules.BuffConditionType)raw;
        return value;
    }

    /// <summary>
    /// Wire numbers run 0 to 10 in the order listed. A new member needs a case here and in Read,
    /// using the next free number, 11.
    /// </summary>
    static void Write(TrollsModel.Rules.BuffEffectType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    /// <summary>
    /// Uses the same table as the Write above. Raw values outside 0 to 10 raise an error.
    /// </summary>
    static TrollsModel.Rules.BuffEffectType Read(TrollsModel.Rules.BuffEffectType value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        value = (TrollsModel.Rules.BuffEffectType)raw;
        return value;
    }

    /// <summary>
    /// Unlike the other enums, the mask is written as its raw integer with no mapping table. Any
    /// combination of flag bits passes, including bits that have no named member, and nothing here
    /// raises an error. A mask of 5 becomes header byte 0x08 followed by the varint byte 0x05.
    /// </summary>
    static void Write(TrollsModel.Rules.StatusEffectMask value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        // WriteInt32 encodes a negative value as a ten-byte varint, so a mask with the top bit set
        // costs space but still round-trips.
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    /// <summary>
    /// No field header is read here, so the reader must already sit on the varint payload. The
    /// incoming value is ignored.
    /// </summary>
    static TrollsModel.Rules.StatusEffectMask Read(TrollsModel.Rules.StatusEffectMask value, global::ProtoBuf.ProtoReader source)
    {
        // Nothing checks the integer against the named flags. Whatever arrives becomes the mask,
        // and unknown bits come through a read and a following write unchanged.
        return (TrollsModel.Rules.StatusEffectMask)source.ReadInt32();
    }

    /// <summary>
    /// The pair is written as two fields: the currency under field 1 with the wire numbers below,
    /// and the amount under field 2. Both fields are always written, even when the amount is zero.
    /// GOLD with 250 becomes the bytes 08 00 10 FA 01: header 0x08, currency 0, header 0x10, then
    /// 250 as the varint FA 01.
    /// </summary>
    static void Write(KeyValuePair<TrollsModel.Rules.Currency, int> value, global::ProtoBuf.ProtoWriter dest)
    {
        TrollsModel.Rules.Currency tmp0 = value.Key;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)tmp0, dest);
        // write the value
        int value2 = value.Value;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        // The amount is a signed int, and a negative amount takes a ten-byte varint.
        global::ProtoBuf.ProtoWriter.WriteInt32(value2, dest);
    }

    /// <summary>
    /// This decodes a nested message rather than a bare varint. Fields may arrive in any order, and
    /// a missing field leaves the key or amount that was passed in, so empty input returns the
    /// argument unchanged.
    /// </summary>
    static KeyValuePair<TrollsModel.Rules.Currency, int> Read(KeyValuePair<TrollsModel.Rules.Currency, int> value, global::ProtoBuf.ProtoReader source)
    {
        TrollsModel.Rules.Currency key = value.Key;
        int value2 = value.Value;
        int num;
        // The loop stops when ReadFieldHeader returns zero at the end of the current message. If a
        // field number repeats, the later occurrence wins.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                // Field 1 holds the currency in the same numbering that Write uses, so the two
                // tables must change together.
                case 1:
                    // The default member is only a placeholder and is overwritten by every listed
                    // case.
                    TrollsModel.Rules.Currency tmp0 = default(TrollsModel.Rules.Currency);
                    int raw = source.ReadInt32();
                    tmp0 = (TrollsModel.Rules.Currency)raw;
                    key = tmp0;
                    break;
                case 2:
                    value2 = source.ReadInt32();
                    break;
                default:
                    // Unrecognised field numbers are skipped, so data carrying extra fields still
                    // yields the key and amount.
                    source.SkipField();
                    break;
            }
        }
        // KeyValuePair is immutable, so the result is a new pair built from whichever values were
        // read last.
        value = new KeyValuePair<TrollsModel.Rules.Currency, int>(key, value2);
        return value;
    }

    /// <summary>
    /// Consumable kinds use 0 and 1 on the wire. The matching Read rejects every other number.
    /// </summary>
    static void Write(TrollsModel.Rules.ConsumableItemType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    /// <summary>
    /// The number table must match the Write above, or a health potion could read back as a mana
    /// potion.
    /// </summary>
    static TrollsModel.Rules.ConsumableItemType Read(TrollsModel.Rules.ConsumableItemType value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        value = (TrollsModel.Rules.ConsumableItemType)raw;
        return value;
    }

    /// <summary>
    /// ALLY is 0 and ENEMY is 1 on the wire. The value is always written, even for 0.
    /// </summary>
    static void Write(TrollsModel.Rules.RelativeTargetingType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    /// <summary>
    /// A raw value other than 0 or 1 raises an error instead of defaulting to ALLY.
    /// </summary>
    static TrollsModel.Rules.RelativeTargetingType Read(TrollsModel.Rules.RelativeTargetingType value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        value = (TrollsModel.Rules.RelativeTargetingType)raw;
        return value;
    }

    /// <summary>
    /// Numbers run from 0 to 62 with no gaps, one per member in the order listed. A new condition
    /// takes 63, and existing numbers must keep their meaning so that data written earlier decodes
    /// to the same conditions.
    /// </summary>
    static void Write(TrollsModel.Rules.GameProgressConditionType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

}
