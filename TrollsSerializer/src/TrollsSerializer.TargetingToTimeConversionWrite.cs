/*
 * Converts four rule types to and from the protobuf wire format inside a partial TypeModel class:
 * TargetingRule, TileMapRule and TileRule in both directions, and TimeConversionRule in the write
 * direction only. Each Write emits a field only when its value differs from the default named in
 * its check. Each Read loops over field headers until the message ends, creating its instance
 * lazily and filling it. Nested messages (TargetingRule.Fx, TileMapRule.Units) are framed with
 * StartSubItem/EndSubItem and handed to the Write or Read overload for their own type. Every field
 * number a Write uses must match a case in the Read for the same type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TrollsModel.Rules;

public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Emits TargetingRule as (field header, value) pairs in ascending field order and omits each
    /// value equal to the default named beside it, so a rule left at all those defaults produces an
    /// empty message. obj must be non-null, because calling GetType() on null throws before
    /// anything is written.
    /// </summary>
    private static void Write(TargetingRule obj, ProtoWriter writer)
    {
        // Only the exact type is accepted, since only TargetingRule's own members are written
        // here; an instance of a derived class goes to ThrowUnexpectedSubtype instead.
        if (((object)obj).GetType() != typeof(TargetingRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(TargetingRule), ((object)obj).GetType());
        }
        var targetingRule = obj;
        // Enum fields are compared to a named member, not to zero, so a Mode of
        // TargetingType.Default is never sent, and on reading the absent field keeps whatever
        // value the receiving object already holds.
        if (targetingRule.Mode != TargetingType.Default)
        {
            // The header for field 1 as a varint is the single byte (1 << 3) | 0 = 8, so a Mode
            // whose underlying value is 3 is written as the two bytes 8, 3.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32((int)targetingRule.Mode, writer);
        }

        // Side is omitted only when it is Hostile, so restoring Hostile on a round trip depends on
        // the receiving object already holding that value.
        if (targetingRule.Side != UnitSideTargeting.Hostile)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32((int)targetingRule.Side, writer);
        }

        // The float is compared with the double 0.0, and negative zero also compares equal, so
        // -0.0 is not written and reads back as whatever the instance held.
        if (targetingRule.BackRange != 0.0)
        {
            // Fixed32 stores the float as four bytes after the header byte (5 << 3) | 5 = 45, so a
            // BackRange of 2.5 always costs five bytes whatever its magnitude.
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(targetingRule.BackRange, writer);
        }

        if (targetingRule.FrontRange != 0.0)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(targetingRule.FrontRange, writer);
        }

        if (targetingRule.Width != 0.0)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(targetingRule.Width, writer);
        }

        // Height is sent as a varint, and WriteInt32 sign-extends negative values, so -1 takes ten
        // bytes while 1 takes one.
        if (targetingRule.Height != 0)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteInt32(targetingRule.Height, writer);
        }

        // The flags are sent as a raw int with no check, so any bit combination round-trips, like
        // the enum fields above.
        if (targetingRule.VisualFlags != 0)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoWriter.WriteInt32((int)targetingRule.VisualFlags, writer);
        }

        // Selection is omitted when it is One and CenterAt when it is Target; as with Mode and
        // Side, absence means the receiver keeps its value, not that the value is zero.
        if (targetingRule.Selection != TargetingSelectionType.One)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoWriter.WriteInt32((int)targetingRule.Selection, writer);
        }

        if (targetingRule.CenterAt != RelativeTargetingType.Target)
        {
            ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
            ProtoWriter.WriteInt32((int)targetingRule.CenterAt, writer);
        }

        // Bools are written only when true, so false is represented by absence, and a message from
        // this method never resets a true value to false on reading.
        if (targetingRule.GroundTarget)
        {
            ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(targetingRule.GroundTarget, writer);
        }

        // A null list and an empty list both produce no field-14 entries, so Read cannot tell them
        // apart. Each string becomes its own field-14 entry, in list order.
        if (targetingRule.Categories != null)
        {
            foreach (var category in targetingRule.Categories)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
                ProtoWriter.WriteString(category, writer);
            }
        }

        if (targetingRule.Fx != null)
        {
            // Fx goes out as a length-delimited nested message. The header uses WireType.String,
            // StartSubItem reserves the length, the FxRule overload of Write fills the body, and
            // EndSubItem, given the same token, settles the length; these calls must stay in this
            // order and pair up one to one.
            ProtoWriter.WriteFieldHeader(15, WireType.String, writer);
            var token = ProtoWriter.StartSubItem(targetingRule.Fx, writer);
            Write(targetingRule.Fx, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        if (targetingRule.RowLock)
        {
            // Field numbers from 16 upward need two header bytes: (16 << 3) | 0 = 128 does not fit
            // in seven bits, so this header is written as 0x80 0x01.
            ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(targetingRule.RowLock, writer);
        }

        if (targetingRule.ColumnLock)
        {
            ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(targetingRule.ColumnLock, writer);
        }

        if (targetingRule.SkipPreviousTargets)
        {
            ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(targetingRule.SkipPreviousTargets, writer);
        }

        if (targetingRule.FlatProjectile)
        {
            // Field 19 is never written and Read has no case for it, and the same holds for fields
            // 3, 4 and 9.
            ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(targetingRule.FlatProjectile, writer);
        }

        if (targetingRule.CheckReserved)
        {
            ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(targetingRule.CheckReserved, writer);
        }

        if (targetingRule.LaneLock)
        {
            ProtoWriter.WriteFieldHeader(22, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(targetingRule.LaneLock, writer);
        }
    }

    /// <summary>
    /// When instance is null, the object is created on the first field read. When instance is given, fields
    /// present in the stream overwrite it and absent ones keep their value. The result is never
    /// null: an empty message still yields a new object.
    /// </summary>
    private static TargetingRule Read(TargetingRule instance, ProtoReader reader)
    {
        int num;
        // Each pass reads one header; a value of zero or less marks the end of the message or
        // sub-item and leaves the loop.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    // Every case repeats this lazy creation so the object exists only once a field
                    // arrives. GetUninitializedObject runs no constructor, so members absent from
                    // the stream keep their zero values, not any initializer defaults. NoteObject
                    // registers the new object with the reader before any field is assigned.
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    // The int is cast to the enum with no range check, so a value the enum does
                    // not define is stored as-is.
                    int num2 = reader.ReadInt32();
                    instance.Mode = (TargetingType)num2;

                    continue;
                case 2:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    int num3 = reader.ReadInt32();
                    instance.Side = (UnitSideTargeting)num3;

                    continue;
                case 5:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    // ReadSingle consumes the four Fixed32 bytes written for fields 5 to 7.
                    float backRange = reader.ReadSingle();
                    instance.BackRange = backRange;
                    continue;
                case 6:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    float frontRange = reader.ReadSingle();
                    instance.FrontRange = frontRange;
                    continue;
                case 7:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    float width = reader.ReadSingle();
                    instance.Width = width;
                    continue;
                case 8:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    int height = reader.ReadInt32();
                    instance.Height = height;
                    continue;
                case 10:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    // The cast applies no check, so any combination of bits read is stored
                    // unchanged.
                    TargetingFlag visualFlags = (TargetingFlag)reader.ReadInt32();
                    instance.VisualFlags = visualFlags;
                    continue;
                case 11:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    int num4 = reader.ReadInt32();
                    instance.Selection = (TargetingSelectionType)num4;

                    continue;
                case 12:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    int num5 = reader.ReadInt32();
                    instance.CenterAt = (RelativeTargetingType)num5;

                    continue;
                case 13:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    bool groundTarget = reader.ReadBoolean();
                    instance.GroundTarget = groundTarget;
                    continue;
                case 14:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    // list2 keeps the list the instance held on entry, so the code can later tell
                    // whether a new list was created.
                    var list = instance.Categories;
                    var list2 = list;
                    // When a list already exists, new strings are appended to it, so reading into
                    // a populated instance merges the entries instead of replacing them.
                    if (list == null)
                    {
                        list = new List<string>();
                    }

                    // TryReadFieldHeader consumes the next header only if it is field 14 again, so
                    // a run of adjacent entries is read in one pass. A later, non-adjacent
                    // field-14 entry comes back through this case and appends to the list stored
                    // the first time.
                    int field = reader.FieldNumber;
                    do
                    {
                        list.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(field));

                    // Only a newly created list is stored. For example, if Categories is null and
                    // the stream holds "a" and "b", the new list ["a","b"] is assigned; if
                    // Categories is ["x"], it becomes ["x","a","b"] with no assignment.
                    list2 = list2 == list ? null : list;
                    if (list2 != null)
                    {
                        instance.Categories = list2;
                    }

                    continue;
                case 15:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    // The existing Fx, if any, is passed to Read so that nested fields merge into
                    // it, and the sub-item token limits that Read to the nested message's bytes.
                    FxRule fxRule = instance.Fx;
                    var token = ProtoReader.StartSubItem(reader);
                    FxRule fxRule2 = Read(fxRule, reader);
                    ProtoReader.EndSubItem(token, reader);
                    FxRule fxRule3 = fxRule2;
                    // Fx is replaced only by a non-null result, so a null result leaves the
                    // current Fx in place.
                    if (fxRule3 != null)
                    {
                        instance.Fx = fxRule3;
                    }

                    continue;
                case 16:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    bool rowLock = reader.ReadBoolean();
                    instance.RowLock = rowLock;
                    continue;
                case 17:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    bool columnLock = reader.ReadBoolean();
                    instance.ColumnLock = columnLock;
                    continue;
                case 18:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    bool skipPreviousTargets = reader.ReadBoolean();
                    instance.SkipPreviousTargets = skipPreviousTargets;
                    continue;
                case 20:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    bool flatProjectile = reader.ReadBoolean();
                    instance.FlatProjectile = flatProjectile;
                    continue;
                case 21:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    bool checkReserved = reader.ReadBoolean();
                    instance.CheckReserved = checkReserved;
                    continue;
                case 22:
                    if (instance == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    bool laneLock = reader.ReadBoolean();
                    instance.LaneLock = laneLock;
                    continue;
            }

            // Reached only for field numbers without a case: 3, 4, 9, 19, or anything above 22.
            // The instance is still created, so a message holding only unknown fields yields a new
            // object, and SkipField discards the value according to its wire type.
            if (instance == null)
            {
                var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                ProtoReader.NoteObject(obj, reader);
                instance = obj;
            }

            reader.SkipField();
        }

        // An empty message never enters the loop body, so the object is created here instead.
        if (instance == null)
        {
            var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
            ProtoReader.NoteObject(obj, reader);
            instance = obj;
        }

        return instance;
    }

    /// <summary>
    /// Writes Name as field 1 and each entry of Units as a nested field-4 message; a null Name or a
    /// null Units list writes nothing for that field. The exact-type check and the non-null
    /// requirement on obj work as in the TargetingRule Write.
    /// </summary>
    private static void Write(TileMapRule obj, ProtoWriter writer)
    {
        if (((object)obj).GetType() != typeof(TileMapRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(TileMapRule), ((object)obj).GetType());
        }
        var tileMapRule = obj;
        if (tileMapRule.Name != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(tileMapRule.Name, writer);
        }

        if (tileMapRule.Units != null)
        {
            foreach (var unit in tileMapRule.Units)
            {
                // Each unit gets its own header and length-prefixed sub-item, so a list of three
                // units yields three separate field-4 entries.
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                var token = ProtoWriter.StartSubItem(unit, writer);
                Write(unit, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Uses the same lazy-creation and skip pattern as the TargetingRule Read, with cases only for
    /// field 1 (Name) and field 4 (Units).
    /// </summary>
    private static TileMapRule Read(TileMapRule instance, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if (instance == null)
                    {
                        var obj = (TileMapRule)BclHelpers.GetUninitializedObject(typeof(TileMapRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    string text = reader.ReadString();
                    // Name is assigned only for a non-null string, so a null result leaves the
                    // current Name unchanged.
                    if (text != null)
                    {
                        instance.Name = text;
                    }
                    continue;
                case 4:
                    if (instance == null)
                    {
                        var obj = (TileMapRule)BclHelpers.GetUninitializedObject(typeof(TileMapRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    var list = instance.Units;
                    var list2 = list;
                    if (list == null)
                    {
                        list = new List<UnitSetupRule>();
                    }

                    int field = reader.FieldNumber;
                    do
                    {
                        var list3 = list;
                        var token = ProtoReader.StartSubItem(reader);
                        // Each element is read with a null instance, so every field-4 entry
                        // produces a fresh UnitSetupRule instead of merging into an existing
                        // element; the sub-item token limits that Read to the element's bytes.
                        UnitSetupRule item = Read((UnitSetupRule)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        list3.Add(item);
                    } while (reader.TryReadFieldHeader(field));

                    // As with Categories, elements are appended to an existing Units list, and
                    // only a newly created list is assigned back.
                    list2 = list2 == list ? null : list;
                    if (list2 != null)
                    {
                        instance.Units = list2;
                    }

                    continue;
            }

            if (instance == null)
            {
                var obj = (TileMapRule)BclHelpers.GetUninitializedObject(typeof(TileMapRule));
                ProtoReader.NoteObject(obj, reader);
                instance = obj;
            }

            reader.SkipField();
        }

        if (instance == null)
        {
            var obj = (TileMapRule)BclHelpers.GetUninitializedObject(typeof(TileMapRule));
            ProtoReader.NoteObject(obj, reader);
            instance = obj;
        }

        return instance;
    }

    /// <summary>
    /// TileRule carries three flags in fields 5 to 7, each written only when true, so a TileRule
    /// with all three false serializes as an empty message.
    /// </summary>
    private static void Write(TileRule obj, ProtoWriter writer)
    {
        if (((object)obj).GetType() != typeof(TileRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(TileRule), ((object)obj).GetType());
        }
        var tileRule = obj;
        if (tileRule.ReserveGrid)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(tileRule.ReserveGrid, writer);
        }

        if (tileRule.BlockVikings)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(tileRule.BlockVikings, writer);
        }

        if (tileRule.BlockFlatProjectileTargeting)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(tileRule.BlockFlatProjectileTargeting, writer);
        }
    }

    /// <summary>
    /// Fields 5, 6 and 7 are read and anything else is skipped. The empty message written for an
    /// all-false TileRule returns a new instance straight from GetUninitializedObject, with no
    /// field assigned.
    /// </summary>
    private static TileRule Read(TileRule instance, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 5:
                    if (instance == null)
                    {
                        var obj = (TileRule)BclHelpers.GetUninitializedObject(typeof(TileRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    bool reserveGrid = reader.ReadBoolean();
                    instance.ReserveGrid = reserveGrid;
                    continue;
                case 6:
                    if (instance == null)
                    {
                        var obj = (TileRule)BclHelpers.GetUninitializedObject(typeof(TileRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    bool blockVikings = reader.ReadBoolean();
                    instance.BlockVikings = blockVikings;
                    continue;
                case 7:
                    if (instance == null)
                    {
                        var obj = (TileRule)BclHelpers.GetUninitializedObject(typeof(TileRule));
                        ProtoReader.NoteObject(obj, reader);
                        instance = obj;
                    }

                    bool blockFlatProjectileTargeting = reader.ReadBoolean();
                    instance.BlockFlatProjectileTargeting = blockFlatProjectileTargeting;
                    continue;
            }

            if (instance == null)
            {
                var obj = (TileRule)BclHelpers.GetUninitializedObject(typeof(TileRule));
                ProtoReader.NoteObject(obj, reader);
                instance = obj;
            }

            reader.SkipField();
        }

        if (instance == null)
        {
            var obj = (TileRule)BclHelpers.GetUninitializedObject(typeof(TileRule));
            ProtoReader.NoteObject(obj, reader);
            instance = obj;
        }

        return instance;
    }

    /// <summary>
    /// Writes four whole-number rates as varint fields 1 to 4, each omitted when it is 0. For
    /// example, GemsPerMinute 5 with the others 0 gives the two bytes 0x08 0x05.
    /// </summary>
    private static void Write(TimeConversionRule obj, ProtoWriter writer)
    {
        if (((object)obj).GetType() != typeof(TimeConversionRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(TimeConversionRule), ((object)obj).GetType());
        }
        var timeConversionRule = obj;
        if (timeConversionRule.GemsPerMinute != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(timeConversionRule.GemsPerMinute, writer);
        }

        if (timeConversionRule.GemsPerHour != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(timeConversionRule.GemsPerHour, writer);
        }

        if (timeConversionRule.GemsPerDay != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(timeConversionRule.GemsPerDay, writer);
        }

        // A negative rate is still written, and as a sign-extended varint it takes ten bytes after
        // its header.
        if (timeConversionRule.GemsPerWeek != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(timeConversionRule.GemsPerWeek, writer);
        }
    }
}
