public sealed partial class TrollsSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Rebuilds a UnitAnimationRule from the fields of the current message, merging into obj when
    /// the caller passes one. Field 1 goes to Name, 2 to Idle, 3 to Death, 4 appends to
    /// PreviewAnimations, 6 to ReadyIdle and 7 to Spawn, while any other number, including 5, is
    /// skipped. The result is never null.
    /// </summary>
    private static global::TrollsModel.Rules.UnitAnimationRule Read(global::TrollsModel.Rules.UnitAnimationRule obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // ReadFieldHeader yields 0 once the current message or sub-item has no more fields, which
        // ends the loop; fields may arrive in any order, and a repeated scalar field simply
        // overwrites the earlier value.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            string tmp;
            switch (fieldNumber)
            {
                case 1:
                    // The instance is created lazily on the first field, without running a
                    // constructor, and is passed to NoteObject before any property is set, so the
                    // reader is told about the object it is filling.
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitAnimationRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitAnimationRule)), reader);
                    tmp = reader.ReadString();
                    // A null from ReadString leaves the existing Name as it was rather than
                    // clearing it.
                    if (tmp is not null) obj.Name = tmp;
                    break;
                case 2:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitAnimationRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitAnimationRule)), reader);
                    tmp = reader.ReadString();
                    if (tmp is not null) obj.Idle = tmp;
                    break;
                case 3:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitAnimationRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitAnimationRule)), reader);
                    tmp = reader.ReadString();
                    if (tmp is not null) obj.Death = tmp;
                    break;
                case 4:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitAnimationRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitAnimationRule)), reader);
                    // Entries are appended to the list already on the object, so merging into a
                    // rule that holds ["a"] and then reading the entries "b" and "c" gives
                    // ["a","b","c"].
                    var oldList = obj.PreviewAnimations;
                    var newList = oldList ?? new global::System.Collections.Generic.List<string>();
                    // The field number is kept so the loop below reads every consecutive
                    // occurrence of field 4 in one go; TryReadFieldHeader only consumes the next
                    // header when it carries this same number, otherwise the outer loop handles
                    // it.
                    int field = reader.FieldNumber;
                    do
                    {
                        newList.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(field));
                    // The property is assigned only when a new list had to be made because the
                    // object had none; an existing list was already filled in place.
                    if (!object.ReferenceEquals(oldList, newList)) obj.PreviewAnimations = newList;
                    break;
                case 6:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitAnimationRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitAnimationRule)), reader);
                    tmp = reader.ReadString();
                    if (tmp is not null) obj.ReadyIdle = tmp;
                    break;
                case 7:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitAnimationRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitAnimationRule)), reader);
                    tmp = reader.ReadString();
                    if (tmp is not null) obj.Spawn = tmp;
                    break;
                // Unknown field numbers are skipped according to their wire type, so data carrying
                // extra fields still reads; the object is still created so the result stays
                // non-null.
                default:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitAnimationRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitAnimationRule)), reader);
                    reader.SkipField();
                    break;
            }
        }
        // Covers a message with no fields at all: the caller still gets a fresh instance whose
        // properties keep their default values.
        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitAnimationRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitAnimationRule)), reader);
        return obj;
    }
    /// <summary>
    /// Writes a UnitBudgetLevelRule as field 1 (PowerLevel, varint) and field 2 (Budget, nested
    /// length-prefixed message). A zero PowerLevel or null Budget emits nothing, and the matching
    /// Read then leaves that property untouched.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.UnitBudgetLevelRule obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is handled; a subclass instance makes this throw instead of silently
        // dropping the fields the subclass adds.
        if (obj.GetType() != typeof(global::TrollsModel.Rules.UnitBudgetLevelRule)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.UnitBudgetLevelRule), obj.GetType());
        // serialize PowerLevel/* int*/ = int32
        var tmpPowerLevel = obj.PowerLevel;
        // Zero is the default and is omitted, so a PowerLevel of 0 costs no bytes and reads back
        // as 0 from a freshly created object.
        if (tmpPowerLevel != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpPowerLevel, writer);
        }
        else
        {
        }

        var tmpBudget/* global::TrollsModel.Rules.BudgetSelectionGroupRule*/ = obj.Budget;
        if (tmpBudget is null)
        {
        }
        else
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            // StartSubItem and EndSubItem bracket the nested write so Budget is framed with a
            // length prefix; the token from StartSubItem must be handed back to EndSubItem after
            // the overload for Budget's type has written its fields.
            var tok0 = global::ProtoBuf.ProtoWriter.StartSubItem(tmpBudget, writer);
            Write(tmpBudget, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok0, writer);
        }
    }
    /// <summary>
    /// Rebuilds a UnitBudgetLevelRule; field 1 sets PowerLevel and field 2 reads a nested Budget
    /// message, merging into any Budget already present.
    /// </summary>
    private static global::TrollsModel.Rules.UnitBudgetLevelRule Read(global::TrollsModel.Rules.UnitBudgetLevelRule obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitBudgetLevelRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitBudgetLevelRule)), reader);
                    // The value is read as a 32-bit integer and overwrites PowerLevel, so if field
                    // 1 appears twice the last value wins.
                    int val = reader.ReadInt32();
                    obj.PowerLevel = val;
                    break;
                case 2:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitBudgetLevelRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitBudgetLevelRule)), reader);
                    // Passing the current Budget lets the nested Read merge into it; when it is
                    // null the nested read starts from nothing.
                    var oldVal = obj.Budget;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    var newVal = Read(oldVal, reader);
                    // EndSubItem returns the reader to the outer message once the nested fields
                    // have been consumed; it must receive the token from the matching
                    // StartSubItem.
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
                    if (newVal is not null) obj.Budget = newVal;
                    break;
                default:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitBudgetLevelRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitBudgetLevelRule)), reader);
                    reader.SkipField();
                    break;
            }
        }
        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitBudgetLevelRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitBudgetLevelRule)), reader);
        return obj;
    }
    /// <summary>
    /// Writes a UnitCharge as field 1 (Name, length-prefixed string) and field 2 (Charges, varint),
    /// skipping a null Name and a zero Charges.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.UnitCharge obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::TrollsModel.Rules.UnitCharge)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.UnitCharge), obj.GetType());
        // serialize Name/* string*/ = string
        var tmpName = obj.Name;
        if (tmpName is null)
        {
        }
        else
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        // serialize Charges/* int*/ = int32
        var tmpCharges = obj.Charges;
        // A negative Charges is still written; as a plain int32 varint a value such as -1 takes
        // ten bytes on the wire.
        if (tmpCharges != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpCharges, writer);
        }
        else
        {
        }
    }
    /// <summary>
    /// Rebuilds a UnitCharge from fields 1 and 2; a null string read for Name leaves the old Name
    /// in place, while Charges is always overwritten by the value read.
    /// </summary>
    private static global::TrollsModel.Rules.UnitCharge Read(global::TrollsModel.Rules.UnitCharge obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            string tmp;
            switch (fieldNumber)
            {
                case 1:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitCharge)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitCharge)), reader);
                    tmp = reader.ReadString();
                    if (tmp is not null) obj.Name = tmp;
                    break;
                case 2:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitCharge)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitCharge)), reader);
                    int val = reader.ReadInt32();
                    obj.Charges = val;
                    break;
                default:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitCharge)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitCharge)), reader);
                    reader.SkipField();
                    break;
            }
        }
        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitCharge)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitCharge)), reader);
        return obj;
    }
    /// <summary>
    /// Writes a UnitDeathRule as up to ten fields: an enum, a string, a repeated string, a repeated
    /// nested message, a repeated float and five scalars. Every scalar equal to its default and
    /// every null reference or collection is left out entirely, so the reader only sees fields that
    /// carry a value.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.UnitDeathRule obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::TrollsModel.Rules.UnitDeathRule)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.UnitDeathRule), obj.GetType());
        // serialize Death/* global::TrollsModel.Rules.Death*/ = enum

        var tmpDeath = obj.Death;
        // The enum is compared with its default, underlying value 0, and written as its integer
        // value; an underlying value of 2, for example, is sent as varint 2 under field 1.
        if (tmpDeath != default(global::TrollsModel.Rules.Death))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32((int)tmpDeath, writer);
        }
        else
        {
        }

        // serialize Animation/* string*/ = string
        var tmpAnimation = obj.Animation;
        if (tmpAnimation is null)
        {
        }
        else
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpAnimation, writer);
        }
        // serialize HideRenderers/* System.Collections.Generic.List<string>*/ = repeated string
        var tmpHideRenderers = obj.HideRenderers;
        // Each string in HideRenderers gets its own field 3 header rather than one packed block;
        // an empty list writes nothing, the same as null.
        if (tmpHideRenderers is null)
        {
        }
        else
        {
            global::System.Collections.Generic.List<string> tmp = tmpHideRenderers;
            foreach (var item in tmp)
            {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(item, writer);
                }
        }
        // serialize Fx/* global::TrollsModel.Rules.DeathFxVisualRule[]*/ = repeated group DeathFxVisualRule
        var tmpFx/* global::TrollsModel.Rules.DeathFxVisualRule[]*/ = obj.Fx;
        if (tmpFx is null)
        {
        }
        else
        {
            foreach (var val in tmpFx) {
            // Null elements in Fx are skipped, so an array {a, null, b} is written as two field 4
            // entries and reads back as a two-element array.
            if (val is null) continue;
            {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
            // Each element is framed as its own length-prefixed sub-message, written by the
            // overload for DeathFxVisualRule.
            var tok0 = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok0, writer);
                }
            }
        }
        // serialize Color/* float[]*/ = repeated float
        var tmpColor/* float[]*/ = obj.Color;
        // A null Color writes nothing, and so does an empty array, since the loop then has no
        // items.
        if (tmpColor is null)
        {
        }
        else
        {
            foreach (var item in tmpColor)
            {
                // Colors are written unpacked: each float gets its own field 5 header followed by
                // four little-endian bytes, so an array of 4 values costs 4 headers plus 16 bytes.
                // The reader accepts this form as well as the packed form.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(item, writer);
            }
        }
        // serialize Decolor/* float*/ = float
        var tmpDecolor = obj.Decolor;
        // Floats are skipped when they equal 0; since -0.0f compares equal to 0 it is omitted too,
        // while NaN compares unequal and is written.
        if (tmpDecolor != default(float))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, writer);
            global::ProtoBuf.ProtoWriter.WriteSingle(tmpDecolor, writer);
        }
        else
        {
        }
        // serialize Overbright/* float*/ = float
        var tmpOverbright = obj.Overbright;
        if (tmpOverbright != default(float))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed32, writer);
            global::ProtoBuf.ProtoWriter.WriteSingle(tmpOverbright, writer);
        }
        else
        {
        }
        // serialize FadeWaitForClip/* bool*/ = bool
        var tmpFadeWaitForClip = obj.FadeWaitForClip;
        // false is the default and is omitted; true is written as varint 1.
        if (tmpFadeWaitForClip != default(bool))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteBoolean(tmpFadeWaitForClip, writer);
        }
        else
        {
        }
        // serialize FadeDelay/* float*/ = float
        var tmpFadeDelay = obj.FadeDelay;
        if (tmpFadeDelay != default(float))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Fixed32, writer);
            global::ProtoBuf.ProtoWriter.WriteSingle(tmpFadeDelay, writer);
        }
        else
        {
        }
        // serialize FadeDuration/* float*/ = float
        var tmpFadeDuration = obj.FadeDuration;
        if (tmpFadeDuration != default(float))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Fixed32, writer);
            global::ProtoBuf.ProtoWriter.WriteSingle(tmpFadeDuration, writer);
        }
        else
        {
        }
    }
    /// <summary>
    /// Rebuilds a UnitDeathRule by dispatching on each field number. Scalar fields overwrite,
    /// HideRenderers is appended to in place, and the arrays Fx and Color are replaced by new
    /// arrays holding the old contents followed by the newly read ones.
    /// </summary>
    private static global::TrollsModel.Rules.UnitDeathRule Read(global::TrollsModel.Rules.UnitDeathRule obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            int field;
            global::TrollsModel.Rules.DeathFxVisualRule[] oldArr;
            string tmp;
            switch (fieldNumber)
            {
                case 1:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitDeathRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitDeathRule)), reader);
                    // The raw integer is cast to Death without checking that it names a defined
                    // member, so an unknown number is kept as that number.
                    var val = reader.ReadInt32();
                    global::TrollsModel.Rules.Death death = default(global::TrollsModel.Rules.Death);
                    death = (global::TrollsModel.Rules.Death)val;
                    obj.Death = death;
                    break;
                case 2:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitDeathRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitDeathRule)), reader);
                    tmp = reader.ReadString();
                    if (tmp is not null) obj.Animation = tmp;
                    break;
                case 3:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitDeathRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitDeathRule)), reader);
                    var oldList = obj.HideRenderers;
                    var newList = oldList ?? new global::System.Collections.Generic.List<string>();
                    field = reader.FieldNumber;
                    do
                    {
                        newList.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(field));
                    if (!object.ReferenceEquals(oldList, newList)) obj.HideRenderers = newList;
                    break;
                case 4:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitDeathRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitDeathRule)), reader);
                    oldArr = obj.Fx;
                    // Elements are collected in a temporary list first because an array cannot
                    // grow; all consecutive field 4 entries are read before the array is rebuilt
                    // once.
                    var newList2 = new global::System.Collections.Generic.List<global::TrollsModel.Rules.DeathFxVisualRule>();
                    field = reader.FieldNumber;
                    do
                    {
                        var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing null means every element is read into a new instance rather than
                        // merged into an existing one.
                        var newItem = Read((global::TrollsModel.Rules.DeathFxVisualRule)null, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
                        newList2.Add(newItem);
                    } while (reader.TryReadFieldHeader(field));
                    // The new array holds the old elements first and the new ones after; with 2
                    // existing entries and 3 read, a 5-element array is built with the old at
                    // indexes 0 and 1 and the new at 2 to 4.
                    var oldArrLength = oldArr == null ? 0 : oldArr.Length;
                    var newArr2 = new global::TrollsModel.Rules.DeathFxVisualRule[oldArrLength + newList2.Count];
                    if (oldArrLength != 0) oldArr.CopyTo(newArr2, 0);
                    newList2.CopyTo(newArr2, oldArrLength);
                    if (newArr2 is not null) obj.Fx = newArr2;
                    break;
                case 5:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitDeathRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitDeathRule)), reader);
                    var oldArr2 = obj.Color;
                    var newList3 = new global::System.Collections.Generic.List<float>();
                    // Field 5 may arrive unpacked, one Fixed32 value per header, or packed, as a
                    // single length-delimited block of floats; the wire type tells which. Both
                    // forms are accepted, so data written unpacked by Write above reads the same
                    // as packed data.
                    if (reader.WireType is not global::ProtoBuf.WireType.String)
                    {
                        field = reader.FieldNumber;
                        do
                        {
                            newList3.Add(reader.ReadSingle());
                        } while (reader.TryReadFieldHeader(field));
                    }
                    else
                    {
                        // In the packed form HasSubValue reports whether bytes remain in the
                        // block; a 12-byte block, for example, yields three floats before
                        // EndSubItem closes it.
                        var tok = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Fixed32, reader)) newList3.Add(reader.ReadSingle());
                        global::ProtoBuf.ProtoReader.EndSubItem(tok, reader);
                    }
                    // Same append rule as Fx: existing colors keep their positions and the new
                    // values follow.
                    var oldArrLength2 = oldArr2 == null ? 0 : oldArr2.Length;
                    var newArr3 = new float[oldArrLength2 + newList3.Count];
                    if (oldArrLength2 != 0) oldArr2.CopyTo(newArr3, 0);
                    newList3.CopyTo(newArr3, oldArrLength2);
                    if (newArr3 is not null) obj.Color = newArr3;
                    break;
                case 6:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitDeathRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitDeathRule)), reader);
                    var val2 = reader.ReadSingle();
                    obj.Decolor = val2;
                    break;
                case 7:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitDeathRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitDeathRule)), reader);
                    val2 = reader.ReadSingle();
                    obj.Overbright = val2;
                    break;
                case 8:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitDeathRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitDeathRule)), reader);
                    // Read as a varint boolean; it overwrites any earlier value, so the last
                    // occurrence of field 8 wins.
                    var val3 = reader.ReadBoolean();
                    obj.FadeWaitForClip = val3;
                    break;
                case 9:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitDeathRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitDeathRule)), reader);
                    val2 = reader.ReadSingle();
                    obj.FadeDelay = val2;
                    break;
                case 10:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitDeathRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitDeathRule)), reader);
                    val2 = reader.ReadSingle();
                    obj.FadeDuration = val2;
                    break;
                default:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitDeathRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitDeathRule)), reader);
                    reader.SkipField();
                    break;
            }
        }
        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitDeathRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitDeathRule)), reader);
        return obj;
    }
}
