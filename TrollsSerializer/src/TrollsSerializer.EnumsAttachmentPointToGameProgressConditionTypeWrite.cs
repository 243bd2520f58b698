using System.Collections.Generic;
using ProtoBuf.Meta;

public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Writes an attachment point as its own number.
    /// </summary>
    static void Write(TrollsModel.Rules.AttachmentPoint value, global::ProtoBuf.ProtoWriter dest)
    {
        // Each enum is wrapped as field 1 with varint wire type. The matching Read does not read
        // this header, so the caller must consume it first.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    static TrollsModel.Rules.AttachmentPoint Read(TrollsModel.Rules.AttachmentPoint value, global::ProtoBuf.ProtoReader source)
    {
        // ReadInt32 consumes one varint, and the header must already have been consumed by the
        // caller.
        int raw = source.ReadInt32();
        value = (TrollsModel.Rules.AttachmentPoint)raw;
        return value;
    }

    static void Write(TrollsModel.Rules.BuffConditionType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    static TrollsModel.Rules.BuffConditionType Read(TrollsModel.Rules.BuffConditionType value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        value = (TrollsModel.Rules.BuffConditionType)raw;
        return value;
    }

    static void Write(TrollsModel.Rules.BuffEffectType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    static TrollsModel.Rules.BuffEffectType Read(TrollsModel.Rules.BuffEffectType value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        value = (TrollsModel.Rules.BuffEffectType)raw;
        return value;
    }

    /// <summary>
    /// The mask is written as its raw integer, as the other enums are. Any combination of flag bits
    /// passes, including bits that have no named member, and nothing here raises an error. A mask
    /// of 5 becomes header byte 0x08 followed by the varint byte 0x05.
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
    /// The pair is written as two fields: the currency under field 1 as its own number, and the
    /// amount under field 2. Both fields are always written, even when the amount is zero. Gold
    /// with 250 becomes the bytes 08 01 10 FA 01: header 0x08, currency 1, header 0x10, then 250 as
    /// the varint FA 01.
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
                // Field 1 holds the currency's own number.
                case 1:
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

    static void Write(TrollsModel.Rules.ConsumableItemType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    static TrollsModel.Rules.ConsumableItemType Read(TrollsModel.Rules.ConsumableItemType value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        value = (TrollsModel.Rules.ConsumableItemType)raw;
        return value;
    }

    /// <summary>
    /// The value is always written, even for 0.
    /// </summary>
    static void Write(TrollsModel.Rules.RelativeTargetingType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    static TrollsModel.Rules.RelativeTargetingType Read(TrollsModel.Rules.RelativeTargetingType value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        value = (TrollsModel.Rules.RelativeTargetingType)raw;
        return value;
    }

    static void Write(TrollsModel.Rules.GameProgressConditionType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

}
