using System;
using System.Collections.Generic;

/// <summary>
/// Generated proto serializer for TrollsModel / Trolls.
/// </summary>
public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Only the exact type is accepted. A subclass instance throws here, because only the fields
    /// declared on this type would be written and any extra state would be dropped without notice.
    /// </summary>
    private static void Write(TrollsModel.Rules.ApplyKnockbackRule a, ProtoBuf.ProtoWriter b) { if (((object)a).GetType() != typeof(TrollsModel.Rules.ApplyKnockbackRule)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ApplyKnockbackRule), ((object)a).GetType()); } { bool cvalue = a.Enabled;
                if (cvalue != false)
                {
                    // False is the default and is never written. Only true reaches the data, as a
                    // one-byte varint after the header.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                    ProtoBuf.ProtoWriter.WriteBoolean(cvalue, b);
                } }
        { TrollsModel.Rules.TargetingRule tvalue = a.Targeting;
                if (tvalue != null)
                {
                    // A nested message is length-delimited. A null Targeting writes nothing, and
                    // loading then leaves the property unchanged.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
                    // StartSubItem and EndSubItem must stay paired around the nested write,
                    // because the token ties the length prefix to its contents.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tvalue, b);
                    Write(tvalue, b);
                    ProtoBuf.ProtoWriter.EndSubItem(token, b);
                } }
        { float cvalue = a.Distance;
                // 0f is omitted. So is -0f, because -0f == 0f, and it loads back as an untouched
                // field. NaN compares unequal to 0f and is therefore written.
                if (cvalue != 0f)
                {
                    // Floats are written as Fixed32, four bytes whatever the value. For example,
                    // 0.5f costs a one-byte header plus four bytes.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, b);
                    ProtoBuf.ProtoWriter.WriteSingle(cvalue, b);
                } }
        { float cvalue = a.Chance;
                if (cvalue != 0f)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, b);
                    ProtoBuf.ProtoWriter.WriteSingle(cvalue, b);
                } }
        { float cvalue = a.Height;
                if (cvalue != 0f)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Fixed32, b);
                    ProtoBuf.ProtoWriter.WriteSingle(cvalue, b);
                } }
        { float cvalue = a.Duration;
                if (cvalue != 0f)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Fixed32, b);
                    ProtoBuf.ProtoWriter.WriteSingle(cvalue, b);
                } }
        { float cvalue = a.Delay;
                if (cvalue != 0f)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Fixed32, b);
                    ProtoBuf.ProtoWriter.WriteSingle(cvalue, b);
                } } }
    /// <summary>
    /// Loads into a when one is passed in. Otherwise it creates the object on the first field seen,
    /// without running constructors or field initializers. Fields absent from the data are never
    /// assigned, so they keep whatever a already held. Unknown field numbers are skipped, so data
    /// with extra fields still loads. It never returns null: if there are no fields at all, an
    /// empty object is still created at the end.
    /// </summary>
    private static TrollsModel.Rules.ApplyKnockbackRule Read(TrollsModel.Rules.ApplyKnockbackRule a, ProtoBuf.ProtoReader b) { int num; while ((num = b.ReadFieldHeader()) > 0) { switch (num) { case 1: if (a == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        // The new object is registered with the reader as soon as it exists,
                        // before any field is assigned, so the reader can track it.
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { bool cvalue = b.ReadBoolean();
                         a.Enabled = cvalue; } break; case 2: if (a == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { var oldValue = a.Targeting;
                        var token = ProtoBuf.ProtoReader.StartSubItem(b);
                        var value = Read(oldValue, b);
                        ProtoBuf.ProtoReader.EndSubItem(token, b);
                        if (value != null)
                        {
                            a.Targeting = value;
                        } } break; case 3: if (a == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { float cvalue = b.ReadSingle();
                         a.Distance = cvalue; } break; case 4: if (a == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { float cvalue = b.ReadSingle();
                         a.Chance = cvalue; } break; case 5: if (a == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { float cvalue = b.ReadSingle();
                         a.Height = cvalue; } break; case 6: if (a == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { float cvalue = b.ReadSingle();
                         a.Duration = cvalue; } break; case 7: if (a == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { float cvalue = b.ReadSingle();
                         a.Delay = cvalue; } break; default: if (a == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { b.SkipField(); } break; } }
        if (a == null) { var obj = (TrollsModel.Rules.ApplyKnockbackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyKnockbackRule));
            ProtoBuf.ProtoReader.NoteObject(obj, b);
            a = obj; }
        return a; }
    /// <summary>
    /// The same exact-type rule applies as for ApplyKnockbackRule. A subclass throws.
    /// </summary>
    private static void Write(TrollsModel.Rules.ApplySpawnRule a, ProtoBuf.ProtoWriter b) { if (((object)a).GetType() != typeof(TrollsModel.Rules.ApplySpawnRule)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ApplySpawnRule), ((object)a).GetType()); } { bool cvalue = a.Enabled;
                if (cvalue != false)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
                    ProtoBuf.ProtoWriter.WriteBoolean(cvalue, b);
                } }
        { TrollsModel.Rules.ProjectileRule tvalue = a.Projectile;
                if (tvalue != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tvalue, b);
                    Write(tvalue, b);
                    ProtoBuf.ProtoWriter.EndSubItem(token, b);
                } }
        { TrollsModel.Rules.SpawnVikingRule tvalue = a.Viking;
                if (tvalue != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tvalue, b);
                    Write(tvalue, b);
                    ProtoBuf.ProtoWriter.EndSubItem(token, b);
                } }
        { TrollsModel.Rules.ColumnSpawnType cvalue = a.Column;
                // Default is the default and is not written. Loading data without field 4 leaves
                // Column untouched.
                if (cvalue != TrollsModel.Rules.ColumnSpawnType.Default)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
                    ProtoBuf.ProtoWriter.WriteInt32((int)cvalue, b);
                } }
        { TrollsModel.Rules.RowSpawnType cvalue = a.Row;
                if (cvalue != TrollsModel.Rules.RowSpawnType.Default)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
                    ProtoBuf.ProtoWriter.WriteInt32((int)cvalue, b);
                } }
        { TrollsModel.Facing cvalue = a.Facing;
                // Left is the default and is omitted. Only Right reaches the data, written as 1.
                if (cvalue != TrollsModel.Facing.Left)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
                    ProtoBuf.ProtoWriter.WriteInt32((int)cvalue, b);
                } }
        { float cvalue = a.Delay;
                // Same float rule as above: 0f and -0f are omitted, and any other value, NaN
                // included, is written as four bytes.
                if (cvalue != 0f)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Fixed32, b);
                    ProtoBuf.ProtoWriter.WriteSingle(cvalue, b);
                } } }
    /// <summary>
    /// Same load rules as the knockback reader: create on first field, keep unassigned fields, skip
    /// unknown numbers, never return null.
    /// </summary>
    private static TrollsModel.Rules.ApplySpawnRule Read(TrollsModel.Rules.ApplySpawnRule a, ProtoBuf.ProtoReader b) { int num; while ((num = b.ReadFieldHeader()) > 0) { switch (num) { case 1: if (a == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { bool cvalue = b.ReadBoolean();
                         a.Enabled = cvalue; } break; case 2: if (a == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { var oldValue = a.Projectile;
                        var token = ProtoBuf.ProtoReader.StartSubItem(b);
                        var value = Read(oldValue, b);
                        ProtoBuf.ProtoReader.EndSubItem(token, b);
                        if (value != null)
                        {
                            a.Projectile = value;
                        } } break; case 3: if (a == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { var oldValue = a.Viking;
                        var token = ProtoBuf.ProtoReader.StartSubItem(b);
                        var value = Read(oldValue, b);
                        ProtoBuf.ProtoReader.EndSubItem(token, b);
                        if (value != null)
                        {
                            a.Viking = value;
                        } } break; case 4: if (a == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { int cvalue = b.ReadInt32();
                         
                        a.Column = (TrollsModel.Rules.ColumnSpawnType)cvalue; } break; case 5: if (a == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { int cvalue = b.ReadInt32();
                         
                        a.Row = (TrollsModel.Rules.RowSpawnType)cvalue; } break; case 6: if (a == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { int cvalue = b.ReadInt32();
                         
                        a.Facing = (TrollsModel.Facing)cvalue; } break; case 7: if (a == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { float cvalue = b.ReadSingle();
                         a.Delay = cvalue; } break; default: if (a == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
                        ProtoBuf.ProtoReader.NoteObject(obj, b);
                        a = obj;
                    } { b.SkipField(); } break; } }
        if (a == null) { var obj = (TrollsModel.Rules.ApplySpawnRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplySpawnRule));
            ProtoBuf.ProtoReader.NoteObject(obj, b);
            a = obj; }
        return a; }
    /// <summary>
    /// Field numbers 1 to 17 must match the Read side. Reusing or renumbering one makes existing
    /// data load into the wrong field.
    /// </summary>
    private static void Write(TrollsModel.Rules.ArmyRule a, ProtoBuf.ProtoWriter b) { if (((object)a).GetType() != typeof(TrollsModel.Rules.ArmyRule)) { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ArmyRule), ((object)a).GetType()); } { string tvalue = a.Name;
                // Only a null Name is skipped. Any other string is written with a length prefix.
                if (tvalue != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
                    ProtoBuf.ProtoWriter.WriteString(tvalue, b);
                } }
        { int cvalue = a.MaxUnits;
                // Zero is the omitted default. Negative values are still written, and a negative
                // Int32 varint takes ten bytes. For example, MaxUnits = -1 costs eleven bytes with
                // its header.
                if (cvalue != 0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
                    ProtoBuf.ProtoWriter.WriteInt32(cvalue, b);
                } }
        { int cvalue = a.MaxSpells;
                if (cvalue != 0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
                    ProtoBuf.ProtoWriter.WriteInt32(cvalue, b);
                } }
        { int cvalue = a.MaxUltimates;
                if (cvalue != 0)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
                    ProtoBuf.ProtoWriter.WriteInt32(cvalue, b);
                } }
        { List<string> list = a.DefaultUnits;
                // Each element gets its own field-5 header and is not packed, so list order is
                // kept. A null list and an empty list both write nothing and cannot be told apart
                // on load. Elements are not null-checked here, unlike the array fields from field
                // 11 on.
                if (list != null)
                {
                    // The list is enumerated directly, so changing it during the write throws from
                    // the enumerator.
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
                        ProtoBuf.ProtoWriter.WriteString(value, b);
                    }
                } }
        { List<string> list = a.DefaultSpells;
                if (list != null)
                {
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, b);
                        ProtoBuf.ProtoWriter.WriteString(value, b);
                    }
                } }
        { List<string> list = a.DefaultUltimates;
                if (list != null)
                {
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, b);
                        ProtoBuf.ProtoWriter.WriteString(value, b);
                    }
                } }
        { List<string> list = a.BannedUnits;
                if (list != null)
                {
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, b);
                        ProtoBuf.ProtoWriter.WriteString(value, b);
                    }
                } }
        { List<string> list = a.BannedSpells;
                if (list != null)
                {
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, b);
                        ProtoBuf.ProtoWriter.WriteString(value, b);
                    }
                } }
        { List<string> list = a.BannedUltimates;
                if (list != null)
                {
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, b);
                        ProtoBuf.ProtoWriter.WriteString(value, b);
                    }
                } }
        { string[] repValue = a.KeepCategories;
                // Like the lists, a null or empty array writes nothing.
                if (repValue != null)
                {
                    foreach (string value in repValue)
                    {
                        // Null entries are dropped. An array of "a", null, "b" loads back with two
                        // entries, so later positions shift by one.
                        if (value == null) continue;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, b);
                        ProtoBuf.ProtoWriter.WriteString(value, b);
                    }
                } }
        { string[] repValue = a.BannedCategories;
                if (repValue != null)
                {
                    foreach (string value in repValue)
                    {
                        if (value == null) continue;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, b);
                        ProtoBuf.ProtoWriter.WriteString(value, b);
                    }
                } }
        { string[] repValue = a.ForcedUnits;
                if (repValue != null)
                {
                    foreach (string value in repValue)
                    {
                        if (value == null) continue;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, b);
                        ProtoBuf.ProtoWriter.WriteString(value, b);
                    }
                } }
        { string[] repValue = a.ForcedSpells;
                if (repValue != null)
                {
                    foreach (string value in repValue)
                    {
                        if (value == null) continue;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, b);
                        ProtoBuf.ProtoWriter.WriteString(value, b);
                    }
                } }
        { string[] repValue = a.ForcedUltimates;
                if (repValue != null)
                {
                    foreach (string value in repValue)
                    {
                        if (value == null) continue;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, b);
                        ProtoBuf.ProtoWriter.WriteString(value, b);
                    }
                } }
        { TrollsModel.Rules.UnitCharge[] repValue = a.UnitCharges;
                // Each charge is its own length-delimited message under field 16. The array order
                // is kept.
                if (repValue != null)
                {
                    foreach (TrollsModel.Rules.UnitCharge value in repValue)
                    {
                        // A null charge is dropped rather than written as an empty message, so the
                        // loaded array can be shorter than the saved one.
                        if (value == null) continue;
                        ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, b);
                        // The token must be passed back to EndSubItem unchanged so the nested
                        // length is closed at the right point.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value, b);
                        Write(value, b);
                        ProtoBuf.ProtoWriter.EndSubItem(token, b);
                    }
                } }
        { List<string> list = a.HiddenUnits;
                // Field 17 is written last. As with the other lists, a null or empty HiddenUnits
                // writes nothing, and elements are not null-checked.
                if (list != null)
                {
                    foreach (string value in list)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.String, b);
                        ProtoBuf.ProtoWriter.WriteString(value, b);
                    }
                } } }
}
