using System;
using System.Collections.Generic;

#pragma warning disable IDE1006

public sealed partial class TrollsSerializer : global::ProtoBuf.Meta.TypeModel
{
    private static void Write(TrollsModel.Rules.UpgradeId i, global::ProtoBuf.ProtoWriter o)
    {
        // The field number and wire type must stay field 1 varint for older data to keep decoding.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, o);
        int value = (int)i;
        // The plain int goes out as a varint.
        global::ProtoBuf.ProtoWriter.WriteInt32(value, o);
    }

    /// <summary>
    /// The incoming i is ignored, and the result depends only on the next varint. The caller must
    /// already have consumed the field 1 header that Write puts before it.
    /// </summary>
    private static TrollsModel.Rules.UpgradeId Read(TrollsModel.Rules.UpgradeId i, global::ProtoBuf.ProtoReader b)
    {
        TrollsModel.Rules.UpgradeId result = default(TrollsModel.Rules.UpgradeId);
        int num = b.ReadInt32();
        result = (TrollsModel.Rules.UpgradeId)num;
        return result;
    }

    /// <summary>
    /// This writes one keyed entry as a map-style pair: the key in field 1 as a string, and the
    /// rule in field 2 as a length-delimited sub-message.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.AchievementRule> a, global::ProtoBuf.ProtoWriter b)
    {
        var x = (string)a.Key;
        // A null key writes nothing, so on reading the entry keeps whatever key the reader starts
        // from.
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(x, b); }
        var y = (TrollsModel.Rules.AchievementRule)a.Value;
        // A null rule is likewise omitted rather than written as an empty message.
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
            // StartSubItem and EndSubItem must bracket the nested Write and share one token, so
            // the length prefix covers exactly the rule's bytes.
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, b);
            Write(y, b);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
        }
    }
    /// <summary>
    /// This reads one pair up to the end of its enclosing sub-message. It starts from the passed-in
    /// pair, so a field absent from the stream keeps the caller's key or value.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.AchievementRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.AchievementRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var a = kvp.Key;
        var b = kvp.Value;

        int field;
        // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends the
        // loop.
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    // A repeated key field overwrites the earlier one, and a null string leaves
                    // the previous key in place.
                    if (s != null) a = s;
                    break;
                case 2:
                    // The current value is passed into the nested Read, so a second field 2 merges
                    // into the rule already read instead of replacing it.
                    var z = b;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    // EndSubItem restores the outer message's read limit, so it must follow the
                    // nested Read before the next header is read.
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    // A null result keeps the prior value rather than clearing it.
                    if (v != null) b = v;
                    break;

                default:
                    // Unknown field numbers are skipped, so data carrying extra fields still
                    // decodes.
                    source.SkipField();
                    break;
            }
        }
        // KeyValuePair is immutable, so the decoded parts come back as a new pair.
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.AchievementRule>(a, b);
    }

    /// <summary>
    /// This uses the same pair layout as the AchievementRule entry, with BuffRule in field 2 and
    /// null key or value omitted.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuffRule> a, global::ProtoBuf.ProtoWriter b)
    {
        var x = (string)a.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(x, b); }
        var y = (TrollsModel.Rules.BuffRule)a.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, b);
            Write(y, b);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
        }
    }
    /// <summary>
    /// This uses the same merge, null and skip rules as the AchievementRule reader.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuffRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuffRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var a = kvp.Key;
        var b = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) a = s;
                    break;
                case 2:
                    var z = b;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) b = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuffRule>(a, b);
    }

    /// <summary>
    /// This uses the same pair layout as the AchievementRule entry, with CampaignRule in field 2
    /// and null key or value omitted.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.CampaignRule> a, global::ProtoBuf.ProtoWriter b)
    {
        var x = (string)a.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(x, b); }
        var y = (TrollsModel.Rules.CampaignRule)a.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, b);
            Write(y, b);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
        }
    }
    /// <summary>
    /// This uses the same merge, null and skip rules as the AchievementRule reader.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.CampaignRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.CampaignRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var a = kvp.Key;
        var b = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) a = s;
                    break;
                case 2:
                    var z = b;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) b = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.CampaignRule>(a, b);
    }
    /// <summary>
    /// This uses the same pair layout as the AchievementRule entry, with BuildingRule in field 2
    /// and null key or value omitted.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuildingRule> a, global::ProtoBuf.ProtoWriter b)
    {
        var x = (string)a.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(x, b); }
        var y = (TrollsModel.Rules.BuildingRule)a.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, b);
            Write(y, b);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
        }
    }
    /// <summary>
    /// This uses the same merge, null and skip rules as the AchievementRule reader.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuildingRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuildingRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var a = kvp.Key;
        var b = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) a = s;
                    break;
                case 2:
                    var z = b;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) b = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.BuildingRule>(a, b);
    }

    /// <summary>
    /// This uses the same pair layout as the AchievementRule entry, with LaneRule in field 2 and
    /// null key or value omitted.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LaneRule> a, global::ProtoBuf.ProtoWriter b)
    {
        var x = (string)a.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(x, b); }
        var y = (TrollsModel.Rules.LaneRule)a.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, b);
            Write(y, b);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
        }
    }
    /// <summary>
    /// This uses the same merge, null and skip rules as the AchievementRule reader.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LaneRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LaneRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var a = kvp.Key;
        var b = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) a = s;
                    break;
                case 2:
                    var z = b;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) b = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LaneRule>(a, b);
    }

    /// <summary>
    /// This uses the same pair layout as the AchievementRule entry, with LevelRule in field 2 and
    /// null key or value omitted.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelRule> a, global::ProtoBuf.ProtoWriter b)
    {
        var x = (string)a.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(x, b); }
        var y = (TrollsModel.Rules.LevelRule)a.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, b);
            Write(y, b);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
        }
    }
    /// <summary>
    /// This uses the same merge, null and skip rules as the AchievementRule reader.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var a = kvp.Key;
        var b = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) a = s;
                    break;
                case 2:
                    var z = b;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) b = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelRule>(a, b);
    }

    /// <summary>
    /// This uses the same pair layout as the AchievementRule entry, with LevelTemplateRule in field
    /// 2 and null key or value omitted.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelTemplateRule> a, global::ProtoBuf.ProtoWriter b)
    {
        var x = (string)a.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(x, b); }
        var y = (TrollsModel.Rules.LevelTemplateRule)a.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, b);
            Write(y, b);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
        }
    }
    /// <summary>
    /// This uses the same merge, null and skip rules as the AchievementRule reader.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelTemplateRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelTemplateRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var a = kvp.Key;
        var b = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) a = s;
                    break;
                case 2:
                    var z = b;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) b = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.LevelTemplateRule>(a, b);
    }

    /// <summary>
    /// This uses the same pair layout as the AchievementRule entry, with ObjectiveRule in field 2
    /// and null key or value omitted.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.ObjectiveRule> a, global::ProtoBuf.ProtoWriter b)
    {
        var x = (string)a.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(x, b); }
        var y = (TrollsModel.Rules.ObjectiveRule)a.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, b);
            Write(y, b);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
        }
    }
    /// <summary>
    /// This uses the same merge, null and skip rules as the AchievementRule reader.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.ObjectiveRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.ObjectiveRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var a = kvp.Key;
        var b = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) a = s;
                    break;
                case 2:
                    var z = b;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) b = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.ObjectiveRule>(a, b);
    }

    /// <summary>
    /// This uses the same pair layout as the AchievementRule entry, with PowerCurveRule in field 2
    /// and null key or value omitted.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.PowerCurveRule> a, global::ProtoBuf.ProtoWriter b)
    {
        var x = (string)a.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(x, b); }
        var y = (TrollsModel.Rules.PowerCurveRule)a.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, b);
            Write(y, b);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
        }
    }
    /// <summary>
    /// This uses the same merge, null and skip rules as the AchievementRule reader.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.PowerCurveRule> Read(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.PowerCurveRule> kvp, global::ProtoBuf.ProtoReader source)
    {
        var a = kvp.Key;
        var b = kvp.Value;

        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    var s = source.ReadString();
                    if (s != null) a = s;
                    break;
                case 2:
                    var z = b;
                    global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var v = Read(z, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (v != null) b = v;
                    break;

                default:
                    source.SkipField();
                    break;
            }
        }
        return new global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.PowerCurveRule>(a, b);
    }

    /// <summary>
    /// This uses the same pair layout as the AchievementRule entry, with ResourceRule in field 2
    /// and null key or value omitted.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, TrollsModel.Rules.ResourceRule> a, global::ProtoBuf.ProtoWriter b)
    {
        var x = (string)a.Key;
        if (x != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(x, b); }
        var y = (TrollsModel.Rules.ResourceRule)a.Value;
        if (y != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
            global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(y, b);
            Write(y, b);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, b);
        }
    }
}
