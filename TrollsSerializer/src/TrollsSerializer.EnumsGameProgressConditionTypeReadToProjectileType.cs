/*
 * Turns several rules enums and two budget dictionary entry shapes into protobuf wire data and
 * back. Each enum writer emits field 1 as a varint of the enum's integer value, and each enum
 * reader reads only that varint, leaving header handling to the caller. The pair writers put the
 * BudgetType key in field 1 and each list element in field 2. The pair readers start from the
 * incoming pair, loop over field headers until the reader returns 0, and skip unknown fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// The serializer for the game's code-base.
/// </summary>
public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Reads only the varint value. The caller must already have consumed the field header. The
    /// parameter is not used and serves only to select this overload.
    /// </summary>
    private static TrollsModel.Rules.GameProgressConditionType Read(TrollsModel.Rules.GameProgressConditionType value, ProtoReader reader)
    {
        TrollsModel.Rules.GameProgressConditionType result = default(TrollsModel.Rules.GameProgressConditionType);
        int raw = reader.ReadInt32();
        // The cast has no range check, so any int on the wire, including one that names no member,
        // becomes the result.
        result = (TrollsModel.Rules.GameProgressConditionType)raw;
        return result;
    }

    /// <summary>
    /// Writes field 1 as a varint holding the member's own number.
    /// </summary>
    private static void Write(TrollsModel.Rules.LevelContentType value, ProtoWriter writer)
    {
        // Field 1 with varint wire type gives tag byte 0x08, so a member numbered 3 is written as
        // 08 03.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32((int)value, writer);
    }

    /// <summary>
    /// Mirrors the writer: it reads one varint and casts it, without reading a header or checking
    /// the range.
    /// </summary>
    private static TrollsModel.Rules.LevelContentType Read(TrollsModel.Rules.LevelContentType value, ProtoReader reader)
    {
        TrollsModel.Rules.LevelContentType result = default(TrollsModel.Rules.LevelContentType);
        int raw = reader.ReadInt32();
        result = (TrollsModel.Rules.LevelContentType)raw;
        return result;
    }

    /// <summary>
    /// Same layout as the other enum writers: header 0x08, then the member number as a varint.
    /// </summary>
    private static void Write(TrollsModel.Rules.TemplateLayer value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32((int)value, writer);
    }

    /// <summary>
    /// Expects the reader to be positioned on the value, with the header already read.
    /// </summary>
    private static TrollsModel.Rules.TemplateLayer Read(TrollsModel.Rules.TemplateLayer value, ProtoReader reader)
    {
        TrollsModel.Rules.TemplateLayer result = default(TrollsModel.Rules.TemplateLayer);
        int raw = reader.ReadInt32();
        result = (TrollsModel.Rules.TemplateLayer)raw;
        return result;
    }

    /// <summary>
    /// Same one-field layout: tag 0x08, then the varint.
    /// </summary>
    private static void Write(TrollsModel.Rules.GameMode value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32((int)value, writer);
    }

    /// <summary>
    /// The header must already be consumed.
    /// </summary>
    private static TrollsModel.Rules.GameMode Read(TrollsModel.Rules.GameMode value, ProtoReader reader)
    {
        TrollsModel.Rules.GameMode result = default(TrollsModel.Rules.GameMode);
        int raw = reader.ReadInt32();
        result = (TrollsModel.Rules.GameMode)raw;
        return result;
    }

    /// <summary>
    /// Writes the key first, then one length-prefixed field 2 entry per rule in list order. A key
    /// of 3 with two rules gives 08 03 12 &lt;len&gt; ... 12 &lt;len&gt; ....
    /// </summary>
    private static void Write(KeyValuePair<TrollsModel.Rules.BudgetType, List<TrollsModel.Rules.UnitBudgetLevelRule>> pair, ProtoWriter writer)
    {
        TrollsModel.Rules.BudgetType key = pair.Key;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32((int)key, writer);
        List<TrollsModel.Rules.UnitBudgetLevelRule> items = pair.Value;
        // A null list and an empty list both produce only the key. A reader starting with no list
        // then returns null for either one.
        if (items != null)
        {
            foreach (TrollsModel.Rules.UnitBudgetLevelRule item in items)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                // The token ties this start to the EndSubItem below, so the length prefix covers
                // exactly the bytes the nested Write emits. Every start needs its matching end.
                SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// The key and list default to the incoming pair's values, so a field that never appears keeps
    /// what the caller passed in. A list passed in is appended to, not replaced.
    /// </summary>
    private static KeyValuePair<TrollsModel.Rules.BudgetType, List<TrollsModel.Rules.UnitBudgetLevelRule>> Read(KeyValuePair<TrollsModel.Rules.BudgetType, List<TrollsModel.Rules.UnitBudgetLevelRule>> pair, ProtoReader reader)
    {
        TrollsModel.Rules.BudgetType key = pair.Key;
        List<TrollsModel.Rules.UnitBudgetLevelRule> items = pair.Value;
        int field;
        // Runs until ReadFieldHeader returns 0 or less, which ends the current item or stream.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                {
                    TrollsModel.Rules.BudgetType readKey = default(TrollsModel.Rules.BudgetType);
                    int raw = reader.ReadInt32();
                    readKey = (TrollsModel.Rules.BudgetType)raw;
                    // If field 1 appears more than once, the last value wins.
                    key = readKey;
                    break;
                }
                case 2:
                {
                    // The list is created only when the first field 2 arrives, so data without any
                    // rule leaves it null.
                    if (items == null)
                    {
                        items = new List<TrollsModel.Rules.UnitBudgetLevelRule>();
                    }
                    // The inner loop drains a run of consecutive field 2 entries.
                    // TryReadFieldHeader consumes the next header only when it carries this same
                    // field number; otherwise control returns to the outer loop.
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // The null cast picks the UnitBudgetLevelRule overload and passes no
                        // existing instance.
                        TrollsModel.Rules.UnitBudgetLevelRule item = Read((TrollsModel.Rules.UnitBudgetLevelRule)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        items.Add(item);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    break;
                }
                default:
                    // Skipping unknown fields lets data that carries extra fields still load.
                    reader.SkipField();
                    break;
            }
        }

        // KeyValuePair is an immutable struct, so a new pair is built from the collected key and
        // list.
        pair = new KeyValuePair<TrollsModel.Rules.BudgetType, List<TrollsModel.Rules.UnitBudgetLevelRule>>(key, items);
        return pair;
    }

    /// <summary>
    /// Enum written as field 1 varint, matching the reader below.
    /// </summary>
    private static void Write(TrollsModel.Rules.LootContentType value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32((int)value, writer);
    }

    /// <summary>
    /// The header must already be consumed.
    /// </summary>
    private static TrollsModel.Rules.LootContentType Read(TrollsModel.Rules.LootContentType value, ProtoReader reader)
    {
        TrollsModel.Rules.LootContentType result = default(TrollsModel.Rules.LootContentType);
        int raw = reader.ReadInt32();
        result = (TrollsModel.Rules.LootContentType)raw;
        return result;
    }

    /// <summary>
    /// Writes the member number under tag 0x08.
    /// </summary>
    private static void Write(TrollsModel.Rules.ModifyGlobalType value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32((int)value, writer);
    }

    /// <summary>
    /// Reads and casts one varint, with no header read and no range check.
    /// </summary>
    private static TrollsModel.Rules.ModifyGlobalType Read(TrollsModel.Rules.ModifyGlobalType value, ProtoReader reader)
    {
        TrollsModel.Rules.ModifyGlobalType result = default(TrollsModel.Rules.ModifyGlobalType);
        int raw = reader.ReadInt32();
        result = (TrollsModel.Rules.ModifyGlobalType)raw;
        return result;
    }

    /// <summary>
    /// Same field 1 varint layout as the other enum writers.
    /// </summary>
    private static void Write(TrollsModel.Rules.ObjectiveType value, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32((int)value, writer);
    }

    /// <summary>
    /// Expects the header to be consumed already, then reads and casts one varint.
    /// </summary>
    private static TrollsModel.Rules.ObjectiveType Read(TrollsModel.Rules.ObjectiveType value, ProtoReader reader)
    {
        TrollsModel.Rules.ObjectiveType result = default(TrollsModel.Rules.ObjectiveType);
        int raw = reader.ReadInt32();
        result = (TrollsModel.Rules.ObjectiveType)raw;
        return result;
    }

    /// <summary>
    /// Same shape as the rule-list pair writer, but each value is a plain varint in field 2 instead
    /// of a nested item.
    /// </summary>
    private static void Write(KeyValuePair<TrollsModel.Rules.BudgetType, List<int>> pair, ProtoWriter writer)
    {
        TrollsModel.Rules.BudgetType key = pair.Key;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32((int)key, writer);
        List<int> values = pair.Value;
        // A null or empty list writes only the key.
        if (values != null)
        {
            foreach (int item in values)
            {
                // Each int gets its own header (tag 0x10) and is not packed. With key Special and
                // values [5, 7], the output is 08 01 10 05 10 07. A negative int is written as a
                // 10-byte varint.
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(item, writer);
            }
        }
    }

    /// <summary>
    /// Same defaults as the rule-list reader: it starts from the incoming key and list and appends
    /// to a list passed in.
    /// </summary>
    private static KeyValuePair<TrollsModel.Rules.BudgetType, List<int>> Read(KeyValuePair<TrollsModel.Rules.BudgetType, List<int>> pair, ProtoReader reader)
    {
        TrollsModel.Rules.BudgetType key = pair.Key;
        List<int> values = pair.Value;
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                {
                    TrollsModel.Rules.BudgetType readKey = default(TrollsModel.Rules.BudgetType);
                    int raw = reader.ReadInt32();
                    readKey = (TrollsModel.Rules.BudgetType)raw;
                    key = readKey;
                    break;
                }
                case 2:
                {
                    if (values == null)
                    {
                        values = new List<int>();
                    }
                    // Both encodings of a repeated int are accepted. Unpacked values arrive as
                    // separate varint fields, while packed values arrive as one length-delimited
                    // block.
                    if (reader.WireType != WireType.String)
                    {
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            values.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        // Packed form: 12 02 05 07 is one field 2 block of length 2 holding the
                        // values 5 and 7, which are read until the block ends.
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            values.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                }
                default:
                    reader.SkipField();
                    break;
            }
        }

        // Rebuilt because the struct's key and value can't be changed in place.
        pair = new KeyValuePair<TrollsModel.Rules.BudgetType, List<int>>(key, values);
        return pair;
    }

    /// <summary>
    /// Appending a new member with the next number keeps older data readable.
    /// </summary>
    private static void Write(TrollsModel.Rules.ProjectileType value, ProtoWriter writer)
    {
        // Writes tag 0x08, then the member number as a varint.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32((int)value, writer);
    }

    /// <summary>
    /// The header must already be consumed.
    /// </summary>
    private static TrollsModel.Rules.ProjectileType Read(TrollsModel.Rules.ProjectileType value, ProtoReader reader)
    {
        TrollsModel.Rules.ProjectileType result = default(TrollsModel.Rules.ProjectileType);
        int raw = reader.ReadInt32();
        // Any int on the wire becomes the result, even one that names no ProjectileType member.
        result = (TrollsModel.Rules.ProjectileType)raw;
        return result;
    }
}
