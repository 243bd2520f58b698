/*
 * Hand-written protobuf-net encoders and decoders on the TrollsSerializer type model. One pair
 * turns an UpgradeId enum into a field-1 varint and back. The others turn string-keyed dictionary
 * entries, whose values are rule objects, into two-field messages. Each entry writer emits the key
 * as field 1 and the rule as a length-prefixed field 2, and hands the rule's body to the Write
 * overload for its type between StartSubItem and EndSubItem. Each entry reader loops over field
 * headers, seeds key and value from the pair passed in, calls the matching rule Read inside a
 * sub-item, and skips unknown fields.
 */
using System;
using System.Collections.Generic;

#pragma warning disable IDE1006

public sealed partial class TrollsSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// The value goes out as field 1 with wire type Variant, so the header byte is (1 &lt;&lt; 3) |
    /// 0 = 0x08. An UpgradeId whose underlying int is 3 is therefore written as the two bytes 0x08
    /// 0x03.
    /// </summary>
    private static void Write(TrollsModel.Rules.UpgradeId obj, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        // The cast keeps the underlying number unchanged. A negative value is written by
        // WriteInt32 as a sign-extended ten-byte varint, as the protobuf int32 encoding requires.
        int value = (int)obj;
        // The plain int goes out as a varint.
        global::ProtoBuf.ProtoWriter.WriteInt32(value, dest);
    }

    /// <summary>
    /// The incoming obj is ignored, and the result depends only on the next varint. The caller must
    /// already have consumed the field 1 header that Write puts before it.
    /// </summary>
    private static TrollsModel.Rules.UpgradeId Read(TrollsModel.Rules.UpgradeId obj, global::ProtoBuf.ProtoReader source)
    {
        // This default is overwritten at once and only gives result a definite value.
        TrollsModel.Rules.UpgradeId result = default(TrollsModel.Rules.UpgradeId);
        int num = source.ReadInt32();
        // There is no range check, so a number with no named UpgradeId member still becomes an
        // UpgradeId holding that number.
        result = (TrollsModel.Rules.UpgradeId)num;
        return result;
    }

    /// <summary>
    /// Both fields are optional on the wire, and a null key or null rule leaves its field out
    /// entirely. An entry with key "a" and a null rule produces only 0x0A 0x01 0x61, where 0x0A is
    /// (1 &lt;&lt; 3) | 2.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.AchievementRule> kvp, global::ProtoBuf.ProtoWriter dest)
    {
        var x = (string)kvp.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(x, dest); }
        var y = (TrollsModel.Rules.AchievementRule)kvp.Value;
        if (y != null)
        {
            // Header 0x12, which is (2 << 3) | 2, must come before StartSubItem. The token from
            // StartSubItem must go back to EndSubItem on the same writer so the nested bytes are
            // framed as one length-delimited value.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, dest);
            // y is typed as AchievementRule, so this call binds to the Write overload for that
            // rule rather than back to this entry writer.
            Write(y, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
    }
    /// <summary>
    /// Fields absent from the stream keep the values of the incoming kvp. A message holding only
    /// field 1 therefore returns that key paired with kvp.Value.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.AchievementRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.AchievementRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var key = kvp.Key;
        var value = kvp.Value;

        int field;
        // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends the
        // loop. Fields may arrive in any order and may repeat.
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    // A repeated field 1 replaces the earlier key, so the last one wins. A null
                    // string leaves the key as it was.
                    if (s != null) key = s;
                    break;
                case 2:
                    // The current value is passed as the seed, so on a repeated field 2 the second
                    // Read receives whatever the first one returned.
                    var z = value;
                    // StartSubItem and EndSubItem bracket the nested Read with one token, so the
                    // loop resumes right after the rule's bytes.
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    // A null result keeps the previous value rather than clearing it.
                    if (v != null) value = v;
                    break;

                default:
                    // Unknown field numbers are skipped according to the wire type of the header
                    // just read, so a message with extra fields still decodes.
                    source.SkipField();
                    break;
            }
        }
        // KeyValuePair cannot be changed in place, so a new pair is built from the accumulated key
        // and value.
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.AchievementRule>(key, value);
    }

    /// <summary>
    /// Uses the same layout as the AchievementRule entry: a field 1 string key and a field 2
    /// length-delimited BuffRule, each left out when null.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuffRule> kvp, global::ProtoBuf.ProtoWriter dest)
    {
        var x = (string)kvp.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(x, dest); }
        var y = (TrollsModel.Rules.BuffRule)kvp.Value;
        if (y != null)
        {
            // y is typed as BuffRule, so the call inside the sub-item binds to the BuffRule
            // overload of Write.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, dest);
            Write(y, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
    }
    /// <summary>
    /// Follows the same rules as the other entry readers: missing fields fall back to kvp, the last
    /// key wins, and unknown fields are skipped.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuffRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuffRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var key = kvp.Key;
        var value = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) key = s;
                    break;
                case 2:
                    var z = value;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // z has type BuffRule, so this binds to the Read overload taking a BuffRule.
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) value = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuffRule>(key, value);
    }

    /// <summary>
    /// An entry whose key and rule are both null writes no bytes. Reading it back yields whatever
    /// pair the reader was seeded with.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.CampaignRule> kvp, global::ProtoBuf.ProtoWriter dest)
    {
        var x = (string)kvp.Key;
        // WriteString emits the key as UTF-8 after a varint length, so key "ab" goes out as 0x0A
        // 0x02 0x61 0x62.
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(x, dest); }
        var y = (TrollsModel.Rules.CampaignRule)kvp.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, dest);
            Write(y, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
    }
    /// <summary>
    /// An empty sub-message makes the first ReadFieldHeader return 0, so the loop never runs and
    /// kvp comes back unchanged.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.CampaignRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.CampaignRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var key = kvp.Key;
        var value = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) key = s;
                    break;
                case 2:
                    var z = value;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    // A field 2 that yields null does not erase a rule decoded from an earlier
                    // field 2.
                    if (v != null) value = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.CampaignRule>(key, value);
    }
    /// <summary>
    /// BuildingRule entry writer. The key is written first, but the reader accepts the two fields
    /// in either order.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuildingRule> kvp, global::ProtoBuf.ProtoWriter dest)
    {
        var x = (string)kvp.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(x, dest); }
        var y = (TrollsModel.Rules.BuildingRule)kvp.Value;
        if (y != null)
        {
            // The length prefix for this field covers only the BuildingRule body, so a reader can
            // skip the whole rule with one SkipField.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, dest);
            Write(y, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
    }
    /// <summary>
    /// Rebuilds a BuildingRule entry, starting from the key and value of the incoming kvp.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuildingRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuildingRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var key = kvp.Key;
        var value = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) key = s;
                    break;
                case 2:
                    var z = value;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Binds to the BuildingRule Read overload, with the value seen so far as its
                    // starting object.
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) value = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuildingRule>(key, value);
    }

    /// <summary>
    /// LaneRule entry writer, with the same null handling: each null part is left out, not written
    /// as an empty field.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LaneRule> kvp, global::ProtoBuf.ProtoWriter dest)
    {
        var x = (string)kvp.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(x, dest); }
        var y = (TrollsModel.Rules.LaneRule)kvp.Value;
        if (y != null)
        {
            // The header must be written before StartSubItem, because the length prefix goes
            // between the header and the nested bytes.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, dest);
            Write(y, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
    }
    /// <summary>
    /// LaneRule entry reader. A stream holding field 2 twice decodes both, and the second decode is
    /// seeded with the first result.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LaneRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LaneRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var key = kvp.Key;
        var value = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) key = s;
                    break;
                case 2:
                    var z = value;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) value = v;
                    break;

                default:
                    // SkipField relies on the wire type from the header just read, so it is only
                    // valid directly after ReadFieldHeader.
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LaneRule>(key, value);
    }

    /// <summary>
    /// LevelRule entry writer. Two entries with the same key can both be written, since nothing
    /// here checks keys.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelRule> kvp, global::ProtoBuf.ProtoWriter dest)
    {
        var x = (string)kvp.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(x, dest); }
        var y = (TrollsModel.Rules.LevelRule)kvp.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, dest);
            Write(y, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
    }
    /// <summary>
    /// LevelRule entry reader. With key "k" in field 1 and no field 2, the result is ("k",
    /// kvp.Value).
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var key = kvp.Key;
        var value = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) key = s;
                    break;
                case 2:
                    var z = value;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // z has type LevelRule, so this resolves to the LevelRule Read overload.
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) value = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelRule>(key, value);
    }

    /// <summary>
    /// LevelTemplateRule entry writer. Only the rule goes inside a sub-item, while the key is a
    /// plain length-delimited string.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelTemplateRule> kvp, global::ProtoBuf.ProtoWriter dest)
    {
        var x = (string)kvp.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(x, dest); }
        var y = (TrollsModel.Rules.LevelTemplateRule)kvp.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, dest);
            // y is a LevelTemplateRule, so this binds to that rule's Write overload inside the
            // framed region.
            Write(y, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
    }
    /// <summary>
    /// LevelTemplateRule entry reader. Fields other than 1 and 2 are skipped instead of raising an
    /// error.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelTemplateRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelTemplateRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var key = kvp.Key;
        var value = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) key = s;
                    break;
                case 2:
                    var z = value;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) value = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelTemplateRule>(key, value);
    }

    /// <summary>
    /// ObjectiveRule entry writer, using the same field numbers 1 and 2 as every other entry writer
    /// here.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.ObjectiveRule> kvp, global::ProtoBuf.ProtoWriter dest)
    {
        var x = (string)kvp.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(x, dest); }
        var y = (TrollsModel.Rules.ObjectiveRule)kvp.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, dest);
            Write(y, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
    }
    /// <summary>
    /// ObjectiveRule entry reader. Key and value each keep their seeded value unless the stream
    /// supplies a non-null replacement.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.ObjectiveRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.ObjectiveRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var key = kvp.Key;
        var value = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) key = s;
                    break;
                case 2:
                    var z = value;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Binds to the ObjectiveRule Read overload, seeded with the current value.
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) value = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.ObjectiveRule>(key, value);
    }

    /// <summary>
    /// PowerCurveRule entry writer. A key of "p" with a non-null rule writes 0x0A 0x01 0x70, then
    /// 0x12, the rule length and the rule bytes.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.PowerCurveRule> kvp, global::ProtoBuf.ProtoWriter dest)
    {
        var x = (string)kvp.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(x, dest); }
        var y = (TrollsModel.Rules.PowerCurveRule)kvp.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, dest);
            Write(y, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
    }
    /// <summary>
    /// PowerCurveRule entry reader, with the same loop and fallback rules as the others.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.PowerCurveRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.PowerCurveRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var key = kvp.Key;
        var value = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) key = s;
                    break;
                case 2:
                    var z = value;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // z has type PowerCurveRule, so this calls the PowerCurveRule Read overload
                    // inside the sub-item.
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) value = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.PowerCurveRule>(key, value);
    }

    /// <summary>
    /// ResourceRule entry writer: field 1 holds the key string, field 2 holds the ResourceRule in a
    /// length-delimited sub-item, and each is left out when null.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.ResourceRule> kvp, global::ProtoBuf.ProtoWriter dest)
    {
        var x = (string)kvp.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(x, dest); }
        var y = (TrollsModel.Rules.ResourceRule)kvp.Value;
        if (y != null)
        {
            // The header, StartSubItem, the ResourceRule Write and EndSubItem must run in this
            // order to frame the rule as one field 2 value.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, dest);
            Write(y, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
    }
}
