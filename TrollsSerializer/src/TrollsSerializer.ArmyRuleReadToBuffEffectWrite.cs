/*
 * Encodes and decodes game rule objects in the protocol buffer wire format, with one static Write
 * and one static Read overload per rule type, all on the TrollsSerializer partial class built on
 * protobuf-net's TypeModel. Each Write first checks that the object is exactly the declared type.
 * It then emits fields in ascending field-number order and leaves out any field that holds its
 * default: null, zero, or one named enum member. Each Read loops over field headers, creates its
 * target lazily without running a constructor, dispatches on field number, and skips numbers it
 * does not know. Repeated fields merge into what the object already holds, and nested messages are
 * bracketed by StartSubItem and EndSubItem around the matching overload, so each call consumes or
 * produces exactly one message body on the shared reader or writer.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

// Read for key 31 (ArmyRule), Write and Read for keys 32 (AssetBundleRule) to 36
// (BuffConditionRule), Write for key 37 (BuffEffectRule).
public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Fills an ArmyRule from one message body. obj is either an instance to merge into or null to
    /// create one. ReadFieldHeader returns zero or less at the end of the current message, which
    /// ends the loop. Scalar fields overwrite the current value. List-typed repeated fields append
    /// in place. Array-typed repeated fields are rebuilt as the existing items followed by the
    /// newly read ones.
    /// </summary>
    static TrollsModel.Rules.ArmyRule Read(TrollsModel.Rules.ArmyRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    // The instance is created on the first field seen, through
                    // GetUninitializedObject, so no ArmyRule constructor or field initializer
                    // runs. NoteObject then registers the new instance with the reader. Every case
                    // repeats this guard because any field number may arrive first.
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    // A null string from the reader leaves the current Name as it is rather than
                    // clearing it.
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Overwrites any earlier value, so if field 2 appears twice in one body, the
                    // later value wins.
                    obj.MaxUnits = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MaxSpells = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MaxUltimates = reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // oldVal5 keeps the list reference held before reading, so that after the loop
                    // the code can tell whether a new list had to be created.
                    List<string> tmp5 = obj.DefaultUnits, oldVal5 = tmp5;
                    if (tmp5 == null) tmp5 = new List<string>();
                    int key5 = reader.FieldNumber;
                    // Reads consecutive field-5 entries in one pass. TryReadFieldHeader consumes
                    // the next header only when it carries the same field number; any other header
                    // is left for the outer loop. Field-5 entries separated by other fields
                    // re-enter this case and keep appending.
                    do
                    {
                        tmp5.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key5));
                    // If DefaultUnits was already non-null, the items went into that same list, so
                    // oldVal5 becomes null and the setter is skipped. Only a list created here is
                    // assigned back. Example: an existing ["a"] plus entries "b" and "c" gives
                    // ["a","b","c"] in the same list object.
                    oldVal5 = oldVal5 == tmp5 ? null : tmp5;
                    if (oldVal5 != null) obj.DefaultUnits = oldVal5;
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<string> tmp6 = obj.DefaultSpells, oldVal6 = tmp6;
                    if (tmp6 == null) tmp6 = new List<string>();
                    int key6 = reader.FieldNumber;
                    do
                    {
                        tmp6.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key6));
                    oldVal6 = oldVal6 == tmp6 ? null : tmp6;
                    if (oldVal6 != null) obj.DefaultSpells = oldVal6;
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<string> tmp7 = obj.DefaultUltimates, oldVal7 = tmp7;
                    if (tmp7 == null) tmp7 = new List<string>();
                    int key7 = reader.FieldNumber;
                    do
                    {
                        tmp7.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key7));
                    oldVal7 = oldVal7 == tmp7 ? null : tmp7;
                    if (oldVal7 != null) obj.DefaultUltimates = oldVal7;
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<string> tmp8 = obj.BannedUnits, oldVal8 = tmp8;
                    if (tmp8 == null) tmp8 = new List<string>();
                    int key8 = reader.FieldNumber;
                    do
                    {
                        tmp8.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key8));
                    oldVal8 = oldVal8 == tmp8 ? null : tmp8;
                    if (oldVal8 != null) obj.BannedUnits = oldVal8;
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<string> tmp9 = obj.BannedSpells, oldVal9 = tmp9;
                    if (tmp9 == null) tmp9 = new List<string>();
                    int key9 = reader.FieldNumber;
                    do
                    {
                        tmp9.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key9));
                    oldVal9 = oldVal9 == tmp9 ? null : tmp9;
                    if (oldVal9 != null) obj.BannedSpells = oldVal9;
                    break;
                case 10:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<string> tmp10 = obj.BannedUltimates, oldVal10 = tmp10;
                    if (tmp10 == null) tmp10 = new List<string>();
                    int key10 = reader.FieldNumber;
                    do
                    {
                        tmp10.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key10));
                    oldVal10 = oldVal10 == tmp10 ? null : tmp10;
                    if (oldVal10 != null) obj.BannedUltimates = oldVal10;
                    break;
                case 11:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // An array cannot grow, so new entries are first gathered in list11 and then
                    // joined with the old array into a fresh one.
                    string[] tmp11 = obj.KeepCategories;
                    List<string> list11 = new List<string>();
                    int key11 = reader.FieldNumber;
                    do
                    {
                        list11.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key11));
                    // Example: KeepCategories holds 2 items and 3 field-11 entries arrive.
                    // length11 is 2 and array11 gets 5 slots; the old items fill indexes 0–1 and
                    // the new ones 2–4. A null array counts as length 0, so only the new entries
                    // are kept.
                    int length11 = tmp11 == null ? 0 : tmp11.Length;
                    string[] array11 = new string[length11 + list11.Count];
                    if (length11 != 0) tmp11.CopyTo(array11, 0);
                    list11.CopyTo(array11, length11);
                    // A new array is assigned every time this case runs, so the property's
                    // reference always changes, even when old items were carried over.
                    obj.KeepCategories = array11;
                    break;
                case 12:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string[] tmp12 = obj.BannedCategories;
                    List<string> list12 = new List<string>();
                    int key12 = reader.FieldNumber;
                    do
                    {
                        list12.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key12));
                    int length12 = tmp12 == null ? 0 : tmp12.Length;
                    string[] array12 = new string[length12 + list12.Count];
                    if (length12 != 0) tmp12.CopyTo(array12, 0);
                    list12.CopyTo(array12, length12);
                    obj.BannedCategories = array12;
                    break;
                case 13:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string[] tmp13 = obj.ForcedUnits;
                    List<string> list13 = new List<string>();
                    int key13 = reader.FieldNumber;
                    do
                    {
                        list13.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key13));
                    int length13 = tmp13 == null ? 0 : tmp13.Length;
                    string[] array13 = new string[length13 + list13.Count];
                    if (length13 != 0) tmp13.CopyTo(array13, 0);
                    list13.CopyTo(array13, length13);
                    obj.ForcedUnits = array13;
                    break;
                case 14:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string[] tmp14 = obj.ForcedSpells;
                    List<string> list14 = new List<string>();
                    int key14 = reader.FieldNumber;
                    do
                    {
                        list14.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key14));
                    int length14 = tmp14 == null ? 0 : tmp14.Length;
                    string[] array14 = new string[length14 + list14.Count];
                    if (length14 != 0) tmp14.CopyTo(array14, 0);
                    list14.CopyTo(array14, length14);
                    obj.ForcedSpells = array14;
                    break;
                case 15:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string[] tmp15 = obj.ForcedUltimates;
                    List<string> list15 = new List<string>();
                    int key15 = reader.FieldNumber;
                    do
                    {
                        list15.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key15));
                    int length15 = tmp15 == null ? 0 : tmp15.Length;
                    string[] array15 = new string[length15 + list15.Count];
                    if (length15 != 0) tmp15.CopyTo(array15, 0);
                    list15.CopyTo(array15, length15);
                    obj.ForcedUltimates = array15;
                    break;
                case 16:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // UnitCharges uses the same array-merging steps as the string arrays above,
                    // but each element is a nested message rather than a string.
                    TrollsModel.Rules.UnitCharge[] tmp16 = obj.UnitCharges;
                    List<TrollsModel.Rules.UnitCharge> list16 = new List<TrollsModel.Rules.UnitCharge>();
                    int key16 = reader.FieldNumber;
                    do
                    {
                        // StartSubItem limits the reader to this element's bytes. Read with a null
                        // target then builds a fresh UnitCharge from those bytes, and EndSubItem
                        // returns the reader to the enclosing ArmyRule message. The three calls
                        // must stay in this order and stay paired.
                        SubItemToken token16 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.UnitCharge item16 = Read((TrollsModel.Rules.UnitCharge)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token16, reader);
                        list16.Add(item16);
                    } while (reader.TryReadFieldHeader(key16));
                    int length16 = tmp16 == null ? 0 : tmp16.Length;
                    TrollsModel.Rules.UnitCharge[] array16 = new TrollsModel.Rules.UnitCharge[length16 + list16.Count];
                    if (length16 != 0) tmp16.CopyTo(array16, 0);
                    list16.CopyTo(array16, length16);
                    obj.UnitCharges = array16;
                    break;
                case 17:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // HiddenUnits follows the same in-place append rule as DefaultUnits, keyed on
                    // field 17.
                    List<string> tmp17 = obj.HiddenUnits, oldVal17 = tmp17;
                    if (tmp17 == null) tmp17 = new List<string>();
                    int key17 = reader.FieldNumber;
                    do
                    {
                        tmp17.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key17));
                    oldVal17 = oldVal17 == tmp17 ? null : tmp17;
                    if (oldVal17 != null) obj.HiddenUnits = oldVal17;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Unknown field numbers are skipped according to their wire type, so a body
                    // carrying extra fields still reads. The object is created first, so even a
                    // body made only of unknown fields yields the same registered instance.
                    reader.SkipField();
                    break;
            }
        // A body with no fields at all reaches here with obj still null when none was passed in,
        // so this method never returns null.
        if (obj == null) { obj = (TrollsModel.Rules.ArmyRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ArmyRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes an AssetBundleRule using field numbers 1, 4 and 5 only. Numbers 2 and 3 have no
    /// member in this layout.
    /// </summary>
    static void Write(TrollsModel.Rules.AssetBundleRule obj, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact AssetBundleRule type passes; any subclass instance is handed to
        // ThrowUnexpectedSubtype, because this method writes none of a subclass's own members. obj
        // must not be null, since GetType is called on it.
        if (obj.GetType() != typeof(TrollsModel.Rules.AssetBundleRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.AssetBundleRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        // A null Name writes nothing. Read then leaves Name as the target already holds it, which
        // for a freshly created object is null.
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        string[] tmpAssetBundles;
        tmpAssetBundles = obj.AssetBundles;
        if (tmpAssetBundles != null)
        {
            // Each element gets its own field-4 header, one string per field. A null or empty
            // array writes nothing, so reading into a fresh object leaves AssetBundles null in
            // both cases.
            foreach (string item in tmpAssetBundles)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
        string tmpClientVersion;
        tmpClientVersion = obj.ClientVersion;
        if (tmpClientVersion != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpClientVersion, writer);
        }
    }
    /// <summary>
    /// Reads the fields written above. Incoming numbers 2 and 3 fall to the default case and are
    /// skipped.
    /// </summary>
    static TrollsModel.Rules.AssetBundleRule Read(TrollsModel.Rules.AssetBundleRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.AssetBundleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AssetBundleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.AssetBundleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AssetBundleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Same array merge as ArmyRule's arrays: existing bundles first, then the
                    // entries read in this pass.
                    string[] tmp4 = obj.AssetBundles;
                    List<string> list4 = new List<string>();
                    int key4 = reader.FieldNumber;
                    do
                    {
                        list4.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key4));
                    int length4 = tmp4 == null ? 0 : tmp4.Length;
                    string[] array4 = new string[length4 + list4.Count];
                    if (length4 != 0) tmp4.CopyTo(array4, 0);
                    list4.CopyTo(array4, length4);
                    obj.AssetBundles = array4;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.AssetBundleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AssetBundleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp5 = reader.ReadString();
                    // A null string leaves ClientVersion as the target already holds it.
                    if (tmp5 != null) obj.ClientVersion = tmp5;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.AssetBundleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AssetBundleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.AssetBundleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AssetBundleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes an AttachedUnitRule as a string unit name (field 1) and an enum attachment point
    /// (field 2).
    /// </summary>
    static void Write(TrollsModel.Rules.AttachedUnitRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.AttachedUnitRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.AttachedUnitRule), obj.GetType());
        string tmpUnit;
        tmpUnit = obj.Unit;
        if (tmpUnit != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpUnit, writer);
        }
        TrollsModel.Rules.AttachmentPoint tmpAttachmentPoint;
        tmpAttachmentPoint = obj.AttachmentPoint;
        // AttachmentPoint.None counts as the default and is left out. On read, an absent field 2
        // leaves AttachmentPoint as the target already holds it.
        if (tmpAttachmentPoint != TrollsModel.Rules.AttachmentPoint.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            // The enum goes out as its underlying int in varint form. A negative value would take
            // ten bytes, as int32 varints do in protobuf.
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpAttachmentPoint, writer);
        }
    }
    static TrollsModel.Rules.AttachedUnitRule Read(TrollsModel.Rules.AttachedUnitRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.AttachedUnitRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AttachedUnitRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Unit = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.AttachedUnitRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AttachedUnitRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Any int from the stream is cast to AttachmentPoint with no check that it
                    // names a defined member.
                    obj.AttachmentPoint = (TrollsModel.Rules.AttachmentPoint)reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.AttachedUnitRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AttachedUnitRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.AttachedUnitRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AttachedUnitRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a BattleRule. Floats are written as four-byte Fixed32 values and ints as varints, in
    /// field order 1 through 9.
    /// </summary>
    static void Write(TrollsModel.Rules.BattleRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.BattleRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.BattleRule), obj.GetType());
        float tmpResurrectionFactor;
        tmpResurrectionFactor = obj.ResurrectionFactor;
        // The zero test also treats -0.0f as equal to 0, so negative zero is omitted as well. NaN
        // compares unequal to zero and is therefore written.
        if (tmpResurrectionFactor != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpResurrectionFactor, writer);
        }
        List<string> tmpGenericAbilityTags;
        tmpGenericAbilityTags = obj.GenericAbilityTags;
        if (tmpGenericAbilityTags != null)
        {
            // Tags are written one field-2 header per item. An empty list writes nothing, so a
            // reader sees the same result as for a null list.
            foreach (string item in tmpGenericAbilityTags)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
        float tmpVikingWarningDistance;
        tmpVikingWarningDistance = obj.VikingWarningDistance;
        if (tmpVikingWarningDistance != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpVikingWarningDistance, writer);
        }
        string tmpSellAvailableAfterStage;
        tmpSellAvailableAfterStage = obj.SellAvailableAfterStage;
        if (tmpSellAvailableAfterStage != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpSellAvailableAfterStage, writer);
        }
        int tmpMojoPerTick;
        tmpMojoPerTick = obj.MojoPerTick;
        // MojoPerTick of 0 is not written, so on read the target keeps whatever it held.
        if (tmpMojoPerTick != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMojoPerTick, writer);
        }
        float tmpMojoSellFactor;
        tmpMojoSellFactor = obj.MojoSellFactor;
        if (tmpMojoSellFactor != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpMojoSellFactor, writer);
        }
        float tmpCooldownSellFactor;
        tmpCooldownSellFactor = obj.CooldownSellFactor;
        if (tmpCooldownSellFactor != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpCooldownSellFactor, writer);
        }
        List<float> tmpStarDamageMultipliers;
        tmpStarDamageMultipliers = obj.StarDamageMultipliers;
        if (tmpStarDamageMultipliers != null)
        {
            // Float lists are written unpacked, with one Fixed32 header per value. Read's first
            // branch for fields 8 and 9 handles this form directly.
            foreach (float item in tmpStarDamageMultipliers)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(item, writer);
            }
        }
        List<float> tmpStarHealthMultipliers;
        tmpStarHealthMultipliers = obj.StarHealthMultipliers;
        if (tmpStarHealthMultipliers != null)
        {
            foreach (float item in tmpStarHealthMultipliers)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(item, writer);
            }
        }
    }
    /// <summary>
    /// Reads a BattleRule under the same merge rules as the other Read overloads. Its float lists
    /// also accept the packed encoding.
    /// </summary>
    static TrollsModel.Rules.BattleRule Read(TrollsModel.Rules.BattleRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.BattleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BattleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ResurrectionFactor = reader.ReadSingle();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.BattleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BattleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // GenericAbilityTags is appended in place when it already exists; otherwise a
                    // new list is created and assigned.
                    List<string> tmp2 = obj.GenericAbilityTags, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<string>();
                    int key2 = reader.FieldNumber;
                    do
                    {
                        tmp2.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key2));
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.GenericAbilityTags = oldVal2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.BattleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BattleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.VikingWarningDistance = reader.ReadSingle();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.BattleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BattleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp4 = reader.ReadString();
                    if (tmp4 != null) obj.SellAvailableAfterStage = tmp4;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.BattleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BattleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MojoPerTick = reader.ReadInt32();
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.BattleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BattleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MojoSellFactor = reader.ReadSingle();
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.BattleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BattleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.CooldownSellFactor = reader.ReadSingle();
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.BattleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BattleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<float> tmp8 = obj.StarDamageMultipliers, oldVal8 = tmp8;
                    if (tmp8 == null) tmp8 = new List<float>();
                    // A repeated float can arrive unpacked, one Fixed32 field per value, or packed
                    // as one length-delimited block with wire type String. Both forms are accepted
                    // and produce the same list.
                    if (reader.WireType != WireType.String)
                    {
                        int key8 = reader.FieldNumber;
                        do
                        {
                            tmp8.Add(reader.ReadSingle());
                        } while (reader.TryReadFieldHeader(key8));
                    }
                    else
                    {
                        // Packed example: values 1.5 and 2.0 arrive as one field-8 header with a
                        // length of 8, followed by two four-byte floats. HasSubValue keeps
                        // returning true until those 8 bytes are used, so two values are added.
                        SubItemToken token8 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(WireType.Fixed32, reader))
                        {
                            tmp8.Add(reader.ReadSingle());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token8, reader);
                    }
                    // As with the string lists, an existing StarDamageMultipliers list has been
                    // extended in place and is not reassigned. Only a newly created list is set on
                    // the object.
                    oldVal8 = oldVal8 == tmp8 ? null : tmp8;
                    if (oldVal8 != null) obj.StarDamageMultipliers = oldVal8;
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.BattleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BattleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<float> tmp9 = obj.StarHealthMultipliers, oldVal9 = tmp9;
                    if (tmp9 == null) tmp9 = new List<float>();
                    if (reader.WireType != WireType.String)
                    {
                        int key9 = reader.FieldNumber;
                        do
                        {
                            tmp9.Add(reader.ReadSingle());
                        } while (reader.TryReadFieldHeader(key9));
                    }
                    else
                    {
                        SubItemToken token9 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(WireType.Fixed32, reader))
                        {
                            tmp9.Add(reader.ReadSingle());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token9, reader);
                    }
                    oldVal9 = oldVal9 == tmp9 ? null : tmp9;
                    if (oldVal9 != null) obj.StarHealthMultipliers = oldVal9;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.BattleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BattleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.BattleRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BattleRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a BudgetSelectionGroupRule, which can hold child rules of its own type in Single,
    /// Multiple and Unique. Each child is written depth-first by this same method inside its own
    /// sub-item, so the nesting in the output follows the nesting of the tree.
    /// </summary>
    static void Write(TrollsModel.Rules.BudgetSelectionGroupRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.BudgetSelectionGroupRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.BudgetSelectionGroupRule), obj.GetType());
        List<TrollsModel.Rules.BudgetSelectionGroupRule> tmpSingle;
        tmpSingle = obj.Single;
        if (tmpSingle != null)
        {
            foreach (TrollsModel.Rules.BudgetSelectionGroupRule item in tmpSingle)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // StartSubItem opens a length-delimited block for the child, and EndSubItem closes
                // it once the child's fields are written. Each token must be closed before the
                // next sibling starts.
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        List<TrollsModel.Rules.BudgetSelectionGroupRule> tmpMultiple;
        tmpMultiple = obj.Multiple;
        if (tmpMultiple != null)
        {
            foreach (TrollsModel.Rules.BudgetSelectionGroupRule item in tmpMultiple)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        string tmpSelect;
        tmpSelect = obj.Select;
        if (tmpSelect != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpSelect, writer);
        }
        float tmpChanceWeight;
        tmpChanceWeight = obj.ChanceWeight;
        // The three weights and Chance are each omitted when exactly zero; a reader then leaves
        // those members as the target already holds them.
        if (tmpChanceWeight != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpChanceWeight, writer);
        }
        float tmpChance;
        tmpChance = obj.Chance;
        if (tmpChance != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpChance, writer);
        }
        float tmpBudgetWeight;
        tmpBudgetWeight = obj.BudgetWeight;
        if (tmpBudgetWeight != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpBudgetWeight, writer);
        }
        float tmpRandomChildBudgetWeight;
        tmpRandomChildBudgetWeight = obj.RandomChildBudgetWeight;
        if (tmpRandomChildBudgetWeight != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpRandomChildBudgetWeight, writer);
        }
        List<TrollsModel.Rules.BudgetSelectionGroupRule> tmpUnique;
        tmpUnique = obj.Unique;
        if (tmpUnique != null)
        {
            foreach (TrollsModel.Rules.BudgetSelectionGroupRule item in tmpUnique)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        int tmpUniqueCount;
        tmpUniqueCount = obj.UniqueCount;
        // UniqueCount of 0 is not written, like the other zero-valued scalars.
        if (tmpUniqueCount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpUniqueCount, writer);
        }
    }
    /// <summary>
    /// Reads a BudgetSelectionGroupRule, recursing into this same overload for every nested child.
    /// Each nested call receives a null target, so every child becomes a new instance rather than
    /// being merged into an existing one.
    /// </summary>
    static TrollsModel.Rules.BudgetSelectionGroupRule Read(TrollsModel.Rules.BudgetSelectionGroupRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.BudgetSelectionGroupRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BudgetSelectionGroupRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.BudgetSelectionGroupRule> tmp1 = obj.Single, oldVal1 = tmp1;
                    if (tmp1 == null) tmp1 = new List<TrollsModel.Rules.BudgetSelectionGroupRule>();
                    int key1 = reader.FieldNumber;
                    do
                    {
                        // The sub-item token confines the recursive Read to this child's bytes. As
                        // a result, the child's loop ends at the child's end and does not consume
                        // the parent's remaining fields.
                        SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.BudgetSelectionGroupRule item1 = Read((TrollsModel.Rules.BudgetSelectionGroupRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token1, reader);
                        tmp1.Add(item1);
                    } while (reader.TryReadFieldHeader(key1));
                    // Existing Single lists grow in place. Example: a parent already holding one
                    // child that reads two more field-1 entries ends with three children in the
                    // same list.
                    oldVal1 = oldVal1 == tmp1 ? null : tmp1;
                    if (oldVal1 != null) obj.Single = oldVal1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.BudgetSelectionGroupRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BudgetSelectionGroupRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.BudgetSelectionGroupRule> tmp2 = obj.Multiple, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<TrollsModel.Rules.BudgetSelectionGroupRule>();
                    int key2 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.BudgetSelectionGroupRule item2 = Read((TrollsModel.Rules.BudgetSelectionGroupRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        tmp2.Add(item2);
                    } while (reader.TryReadFieldHeader(key2));
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.Multiple = oldVal2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.BudgetSelectionGroupRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BudgetSelectionGroupRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp3 = reader.ReadString();
                    if (tmp3 != null) obj.Select = tmp3;
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.BudgetSelectionGroupRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BudgetSelectionGroupRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ChanceWeight = reader.ReadSingle();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.BudgetSelectionGroupRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BudgetSelectionGroupRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Chance = reader.ReadSingle();
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.BudgetSelectionGroupRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BudgetSelectionGroupRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.BudgetWeight = reader.ReadSingle();
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.BudgetSelectionGroupRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BudgetSelectionGroupRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.RandomChildBudgetWeight = reader.ReadSingle();
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.BudgetSelectionGroupRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BudgetSelectionGroupRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.BudgetSelectionGroupRule> tmp8 = obj.Unique, oldVal8 = tmp8;
                    if (tmp8 == null) tmp8 = new List<TrollsModel.Rules.BudgetSelectionGroupRule>();
                    int key8 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token8 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.BudgetSelectionGroupRule item8 = Read((TrollsModel.Rules.BudgetSelectionGroupRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token8, reader);
                        tmp8.Add(item8);
                    } while (reader.TryReadFieldHeader(key8));
                    oldVal8 = oldVal8 == tmp8 ? null : tmp8;
                    if (oldVal8 != null) obj.Unique = oldVal8;
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.BudgetSelectionGroupRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BudgetSelectionGroupRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Overwrites UniqueCount with the last value read.
                    obj.UniqueCount = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.BudgetSelectionGroupRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BudgetSelectionGroupRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.BudgetSelectionGroupRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BudgetSelectionGroupRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a BuffConditionRule: a condition type (field 1) and a list of buff names (field 2).
    /// </summary>
    static void Write(TrollsModel.Rules.BuffConditionRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.BuffConditionRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.BuffConditionRule), obj.GetType());
        TrollsModel.Rules.BuffConditionType tmpType;
        tmpType = obj.Type;
        // BuffConditionType.HasBuff is treated as the default and is not written. A reader seeing
        // no field 1 leaves Type as the target already holds it.
        if (tmpType != TrollsModel.Rules.BuffConditionType.HasBuff)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpType, writer);
        }
        List<string> tmpBuffs;
        tmpBuffs = obj.Buffs;
        if (tmpBuffs != null)
        {
            foreach (string item in tmpBuffs)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
    }
    static TrollsModel.Rules.BuffConditionRule Read(TrollsModel.Rules.BuffConditionRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.BuffConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuffConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Any int is cast to BuffConditionType without a check against the defined
                    // members.
                    obj.Type = (TrollsModel.Rules.BuffConditionType)reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.BuffConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuffConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Buff names are appended to an existing list, or to a new one that is then
                    // assigned.
                    List<string> tmp2 = obj.Buffs, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<string>();
                    int key2 = reader.FieldNumber;
                    do
                    {
                        tmp2.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key2));
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.Buffs = oldVal2;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.BuffConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuffConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.BuffConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuffConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a BuffEffectRule's six fields in number order. The enum members AttackSpeed and
    /// Regular count as defaults and are left out, along with zero-valued numbers.
    /// </summary>
    static void Write(TrollsModel.Rules.BuffEffectRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.BuffEffectRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.BuffEffectRule), obj.GetType());
        TrollsModel.Rules.BuffEffectType tmpType;
        tmpType = obj.Type;
        if (tmpType != TrollsModel.Rules.BuffEffectType.AttackSpeed)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpType, writer);
        }
        int tmpFlatBonus;
        tmpFlatBonus = obj.FlatBonus;
        // FlatBonus is an int sent as a varint in field 2, while Bonus (field 3) is a float sent
        // as four fixed bytes. The two are separate members and are compared against zero
        // separately.
        if (tmpFlatBonus != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpFlatBonus, writer);
        }
        float tmpBonus;
        tmpBonus = obj.Bonus;
        if (tmpBonus != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpBonus, writer);
        }
        int tmpDamagePerSecond;
        tmpDamagePerSecond = obj.DamagePerSecond;
        // DamagePerSecond and HealPerSecond are each omitted when zero, so an effect carrying only
        // one of them writes just that field.
        if (tmpDamagePerSecond != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpDamagePerSecond, writer);
        }
        int tmpHealPerSecond;
        tmpHealPerSecond = obj.HealPerSecond;
        if (tmpHealPerSecond != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpHealPerSecond, writer);
        }
        TrollsModel.Rules.Death tmpDeath;
        tmpDeath = obj.Death;
        // Death.Regular is the omitted default; any other member goes out as its int value in
        // field 6.
        if (tmpDeath != TrollsModel.Rules.Death.Regular)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpDeath, writer);
        }
    }
}
