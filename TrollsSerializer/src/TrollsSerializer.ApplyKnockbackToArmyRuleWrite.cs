/*
 * Converts three rule types to and from the protobuf wire format, with the steps for each field
 * written out by hand. Each Write checks the object's exact runtime type and then emits fields in
 * ascending field-number order. It leaves out any scalar that holds its default and any reference
 * that is null. Nested rules are written as length-delimited sub-items between StartSubItem and
 * EndSubItem, and each Read mirrors that with StartSubItem, a recursive Read and EndSubItem.
 * Because defaults are never written, a default value survives a round trip only when the object
 * being loaded into already holds that default.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Generated proto serializer for TrollsModel / Trolls.
/// </summary>
public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Only an exact ApplyKnockbackRule gets past the type check; a derived instance ends in
    /// ThrowUnexpectedSubtype instead of being written with this shape. Every nested Write call in
    /// this class sits behind a null check, and a null obj would fail at GetType.
    /// </summary>
    private static void Write(TrollsModel.Rules.ApplyKnockbackRule obj, ProtoBuf.ProtoWriter writer) { if (((object)obj).GetType() != typeof(TrollsModel.Rules.ApplyKnockbackRule)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ApplyKnockbackRule), ((object)obj).GetType()); } { bool cvalue = obj.Enabled;
                // False is the default and is skipped. Reading data without field 1 into an
                // instance that holds true leaves it true, so false does not always survive a
                // round trip.
                if (cvalue != false)
                {
                    // With the Variant wire type the header is the varint (1 << 3) | 0 = 8, and
                    // the bool follows as a single byte, 0 or 1.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteBoolean(cvalue, writer);
                } }
        { TrollsModel.Rules.TargetingRule tvalue = obj.Targeting;
                if (tvalue != null)
                {
                    // Field 2 uses the length-delimited wire type, so its header is (2 << 3) | 2 =
                    // 18.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    // StartSubItem reserves the length prefix and EndSubItem fills it in once the
                    // nested fields are written, so these three calls must stay paired and in this
                    // order.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tvalue, writer);
                    // Overload resolution by static type picks the TargetingRule Write here, not
                    // this method.
                    Write(tvalue, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                } }
        { float cvalue = obj.Distance;
                // The comparison treats 0 and -0 as equal, so both are skipped. NaN is written,
                // because NaN != 0f is true.
                if (cvalue != 0f)
                {
                    // Fixed32 gives the header (3 << 3) | 5 = 29, followed by the float's four
                    // IEEE 754 bytes in little-endian order.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
                    ProtoBuf.ProtoWriter.WriteSingle(cvalue, writer);
                } }
        { float cvalue = obj.Chance;
                if (cvalue != 0f)
                {
                    // Same scheme as Distance: the header for field 4 is (4 << 3) | 5 = 37.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, writer);
                    ProtoBuf.ProtoWriter.WriteSingle(cvalue, writer);
                } }
        { float cvalue = obj.Height;
                if (cvalue != 0f)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Fixed32, writer);
                    ProtoBuf.ProtoWriter.WriteSingle(cvalue, writer);
                } }
        { float cvalue = obj.Duration;
                if (cvalue != 0f)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Fixed32, writer);
                    ProtoBuf.ProtoWriter.WriteSingle(cvalue, writer);
                } }
        { float cvalue = obj.Delay;
                if (cvalue != 0f)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Fixed32, writer);
                    ProtoBuf.ProtoWriter.WriteSingle(cvalue, writer);
                } } }
    /// <summary>
    /// Loads into instance when one is passed in. Otherwise it creates the object on the first field seen,
    /// without running constructors or field initializers. Fields absent from the data are never
    /// assigned, so they keep whatever instance already held. Unknown field numbers are skipped, so data
    /// with extra fields still loads. It never returns null: if there are no fields at all, an
    /// empty object is still created at the end.
    /// </summary>
    private static TrollsModel.Rules.ApplyKnockbackRule Read(TrollsModel.Rules.ApplyKnockbackRule instance, ProtoBuf.ProtoReader reader) { int num; while ((num = reader.ReadFieldHeader()) > 0) { switch (num) { case 1: if (instance == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        // The new object is registered with the reader as soon as it exists,
                        // before any of its fields are filled.
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        // Later cases find instance non-null and skip this block, so at most one
                        // object is created per call.
                        instance = obj;
                    } { bool cvalue = reader.ReadBoolean();
                         // Every occurrence overwrites the field, so if field 1 appears twice the
                         // last value wins.
                         instance.Enabled = cvalue; } break; case 2: if (instance == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { var oldValue = instance.Targeting;
                        // Limits the nested Read to the sub-item's length, so that loop stops at
                        // the end of the sub-item rather than at the end of the outer message.
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        var value = Read(oldValue, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        // This guard keeps the existing Targeting whenever the nested Read yields
                        // null.
                        if (value != null)
                        {
                            instance.Targeting = value;
                        } } break; case 3: if (instance == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { float cvalue = reader.ReadSingle();
                         instance.Distance = cvalue; } break; case 4: if (instance == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { float cvalue = reader.ReadSingle();
                         instance.Chance = cvalue; } break; case 5: if (instance == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { float cvalue = reader.ReadSingle();
                         instance.Height = cvalue; } break; case 6: if (instance == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { float cvalue = reader.ReadSingle();
                         instance.Duration = cvalue; } break; case 7: if (instance == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { float cvalue = reader.ReadSingle();
                         // Unknown field numbers still cause the object to be created before the
                         // field is skipped. Data holding only unknown fields therefore yields an
                         // object, just as empty data does.
                         instance.Delay = cvalue; } break; default: if (instance == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { reader.SkipField(); } break; } }
        // This runs when no instance was passed and the loop saw no field at all. For example, a
        // zero-length sub-item still produces an object here.
        if (instance == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
            instance = obj; }
        return instance; }
    /// <summary>
    /// Same exact-type check as the knockback Write. It then writes fields 1 to 7 in order, with
    /// Projectile and Viking as nested sub-items.
    /// </summary>
    private static void Write(TrollsModel.Rules.ApplySpawnRule obj, ProtoBuf.ProtoWriter writer) { if (((object)obj).GetType() != typeof(TrollsModel.Rules.ApplySpawnRule)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ApplySpawnRule), ((object)obj).GetType()); } { bool cvalue = obj.Enabled;
                if (cvalue != false)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteBoolean(cvalue, writer);
                } }
        { TrollsModel.Rules.ProjectileRule tvalue = obj.Projectile;
                if (tvalue != null)
                {
                    // Header (2 << 3) | 2 = 18. The Projectile sub-item is framed the same way as
                    // Targeting above.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tvalue, writer);
                    Write(tvalue, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                } }
        { TrollsModel.Rules.SpawnVikingRule tvalue = obj.Viking;
                if (tvalue != null)
                {
                    // Viking uses field 3 with the same framing; overload resolution picks the
                    // SpawnVikingRule Write.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tvalue, writer);
                    Write(tvalue, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                } }
        { TrollsModel.Rules.ColumnSpawnType cvalue = obj.Column;
                // Default is the default and is not written. Loading data without field 4 leaves
                // Column untouched.
                if (cvalue != TrollsModel.Rules.ColumnSpawnType.Default)
                {
                    // The enum goes out as its int through WriteInt32. Under protobuf's int32
                    // encoding, a negative underlying value takes ten varint bytes.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32((int)cvalue, writer);
                } }
        { TrollsModel.Rules.RowSpawnType cvalue = obj.Row;
                // Row follows the same default-omission rule as Column, using field 5.
                if (cvalue != TrollsModel.Rules.RowSpawnType.Default)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32((int)cvalue, writer);
                } }
        { TrollsModel.Facing cvalue = obj.Facing;
                // Left is the default and is omitted. Only Right reaches the data, written as 1.
                if (cvalue != TrollsModel.Facing.Left)
                {
                    // Header (6 << 3) | 0 = 48, followed by the enum's underlying int as a varint.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32((int)cvalue, writer);
                } }
        { float cvalue = obj.Delay;
                if (cvalue != 0f)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Fixed32, writer);
                    ProtoBuf.ProtoWriter.WriteSingle(cvalue, writer);
                } } }
    private static TrollsModel.Rules.ApplySpawnRule Read(TrollsModel.Rules.ApplySpawnRule instance, ProtoBuf.ProtoReader reader) { int num; while ((num = reader.ReadFieldHeader()) > 0) { switch (num) { case 1: if (instance == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { bool cvalue = reader.ReadBoolean();
                         instance.Enabled = cvalue; } break; case 2: if (instance == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { var oldValue = instance.Projectile;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        var value = Read(oldValue, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (value != null)
                        {
                            instance.Projectile = value;
                        } } break; case 3: if (instance == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { var oldValue = instance.Viking;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        var value = Read(oldValue, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (value != null)
                        {
                            instance.Viking = value;
                        } } break; case 4: if (instance == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { int cvalue = reader.ReadInt32();
                         
                        // The int is cast without any range check. Any number read, including one
                        // that ColumnSpawnType does not name, becomes the stored value.
                        instance.Column = (TrollsModel.Rules.ColumnSpawnType)cvalue; } break; case 5: if (instance == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { int cvalue = reader.ReadInt32();
                         
                        // Row is cast the same way, with no check against the named RowSpawnType
                        // members.
                        instance.Row = (TrollsModel.Rules.RowSpawnType)cvalue; } break; case 6: if (instance == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { int cvalue = reader.ReadInt32();
                         
                        // Facing likewise takes whatever int the data holds.
                        instance.Facing = (TrollsModel.Facing)cvalue; } break; case 7: if (instance == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { float cvalue = reader.ReadSingle();
                         instance.Delay = cvalue; } break; default: if (instance == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    } { reader.SkipField(); } break; } }
        // Covers empty input when no instance was given, so this Read returns an object in every
        // path shown.
        if (instance == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
            instance = obj; }
        return instance; }
    /// <summary>
    /// Name is written only when non-null. An empty string still goes out as field 1 with length 0.
    /// </summary>
    private static void Write(TrollsModel.Rules.ArmyRule obj, ProtoBuf.ProtoWriter writer) { if (((object)obj).GetType() != typeof(TrollsModel.Rules.ArmyRule)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ArmyRule), ((object)obj).GetType()); } { string tvalue = obj.Name;
                if (tvalue != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(tvalue, writer);
                } }
        { int cvalue = obj.MaxUnits;
                // A zero count is omitted, and a negative count is written as a ten-byte varint.
                if (cvalue != 0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(cvalue, writer);
                } }
        { int cvalue = obj.MaxSpells;
                if (cvalue != 0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(cvalue, writer);
                } }
        { int cvalue = obj.MaxUltimates;
                if (cvalue != 0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(cvalue, writer);
                } }
        { List<string> list = obj.DefaultUnits;
                // Repeated strings are written unpacked: each element gets its own header and
                // value, in list order. A list of three names makes three field-5 entries, while
                // an empty list writes nothing, exactly as null does.
                if (list != null)
                {
                    // Unlike the array-backed fields from 11 on, list elements here go to
                    // WriteString with no null filter.
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(value, writer);
                    }
                } }
        { List<string> list = obj.DefaultSpells;
                if (list != null)
                {
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(value, writer);
                    }
                } }
        { List<string> list = obj.DefaultUltimates;
                if (list != null)
                {
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(value, writer);
                    }
                } }
        { List<string> list = obj.BannedUnits;
                if (list != null)
                {
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(value, writer);
                    }
                } }
        { List<string> list = obj.BannedSpells;
                if (list != null)
                {
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(value, writer);
                    }
                } }
        { List<string> list = obj.BannedUltimates;
                if (list != null)
                {
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(value, writer);
                    }
                } }
        { string[] repValue = obj.KeepCategories;
                // Fields 11 to 15 are read from arrays, and each repeats the pattern of skipping
                // null slots.
                if (repValue != null)
                {
                    foreach (string value in repValue)
                    {
                        // Skipping nulls changes positions: {"a", null, "b"} writes two field-11
                        // entries, so entries after the gap move up by one in the data.
                        if (value == null) continue;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(value, writer);
                    }
                } }
        { string[] repValue = obj.BannedCategories;
                if (repValue != null)
                {
                    foreach (string value in repValue)
                    {
                        if (value == null) continue;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(value, writer);
                    }
                } }
        { string[] repValue = obj.ForcedUnits;
                if (repValue != null)
                {
                    foreach (string value in repValue)
                    {
                        if (value == null) continue;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(value, writer);
                    }
                } }
        { string[] repValue = obj.ForcedSpells;
                if (repValue != null)
                {
                    foreach (string value in repValue)
                    {
                        if (value == null) continue;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(value, writer);
                    }
                } }
        { string[] repValue = obj.ForcedUltimates;
                if (repValue != null)
                {
                    foreach (string value in repValue)
                    {
                        if (value == null) continue;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(value, writer);
                    }
                } }
        { TrollsModel.Rules.UnitCharge[] repValue = obj.UnitCharges;
                // Each non-null UnitCharge becomes its own length-delimited sub-item under field
                // 16, and null slots are dropped as with the string arrays.
                if (repValue != null)
                {
                    foreach (TrollsModel.Rules.UnitCharge value in repValue)
                    {
                        if (value == null) continue;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, writer);
                        // Overload resolution picks the UnitCharge Write, framed by the token from
                        // the line before.
                        Write(value, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                } }
        { List<string> list = obj.HiddenUnits;
                // HiddenUnits is the last field. Its header (17 << 3) | 2 = 138 is above 127, so
                // that header takes two varint bytes rather than one.
                if (list != null)
                {
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.String, writer);
                        ProtoBuf.ProtoWriter.WriteString(value, writer);
                    }
                } } }
}
