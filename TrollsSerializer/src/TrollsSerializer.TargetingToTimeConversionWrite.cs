using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TrollsModel.Rules;

public sealed partial class TrollsSerializer : TypeModel
{
    private static void Write(TargetingRule a, ProtoWriter b)
    {
        // Only the exact TargetingRule type is accepted, because a subclass would lose its extra
        // fields. A subclass makes this throw instead. A null argument fails on the GetType call,
        // so callers check for null first, as the Fx branch below does.
        if (((object)a).GetType() != typeof(TargetingRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(TargetingRule), ((object)a).GetType());
        }
        var targetingRule = a;
        // Each field is written only when it differs from its default, so a default value takes no
        // bytes. The reader never assigns an absent field. It keeps whatever the target object
        // already holds, or the zeroed field of a freshly created object.
        if (targetingRule.Mode != TargetingType.Default)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32((int)targetingRule.Mode, b);
        }

        if (targetingRule.Side != UnitSideTargeting.Hostile)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32((int)targetingRule.Side, b);
        }

        // The float is widened to double for the compare. -0.0 equals 0.0, so it is dropped and
        // reads back as +0. NaN is not equal to zero, so it is written.
        if (targetingRule.BackRange != 0.0)
        {
            // Fixed32 is always four bytes. The header for field 5 is (5 << 3) | 5 = 45, which
            // fits in one byte.
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, b);
            ProtoWriter.WriteSingle(targetingRule.BackRange, b);
        }

        if (targetingRule.FrontRange != 0.0)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, b);
            ProtoWriter.WriteSingle(targetingRule.FrontRange, b);
        }

        if (targetingRule.Width != 0.0)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, b);
            ProtoWriter.WriteSingle(targetingRule.Width, b);
        }

        // Height is a plain varint. A negative value is sign-extended and takes ten bytes on the
        // wire.
        if (targetingRule.Height != 0)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, b);
            ProtoWriter.WriteInt32(targetingRule.Height, b);
        }

        // The flags are sent as a raw int with no check, so any bit combination round-trips, like
        // the enum fields above.
        if (targetingRule.VisualFlags != 0)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, b);
            ProtoWriter.WriteInt32((int)targetingRule.VisualFlags, b);
        }

        if (targetingRule.Selection != TargetingSelectionType.One)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, b);
            ProtoWriter.WriteInt32((int)targetingRule.Selection, b);
        }

        if (targetingRule.CenterAt != RelativeTargetingType.Target)
        {
            ProtoWriter.WriteFieldHeader(12, WireType.Variant, b);
            ProtoWriter.WriteInt32((int)targetingRule.CenterAt, b);
        }

        if (targetingRule.GroundTarget)
        {
            ProtoWriter.WriteFieldHeader(13, WireType.Variant, b);
            ProtoWriter.WriteBoolean(targetingRule.GroundTarget, b);
        }

        // Null and an empty list both write nothing, so they cannot be told apart after a round
        // trip.
        if (targetingRule.Categories != null)
        {
            // Repeated strings are written unpacked, with one header per item.
            foreach (var category in targetingRule.Categories)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.String, b);
                ProtoWriter.WriteString(category, b);
            }
        }

        // StartSubItem length-prefixes the nested message, so the reader can bound or skip it.
        if (targetingRule.Fx != null)
        {
            ProtoWriter.WriteFieldHeader(15, WireType.String, b);
            var token = ProtoWriter.StartSubItem(targetingRule.Fx, b);
            Write(targetingRule.Fx, b);
            ProtoWriter.EndSubItem(token, b);
        }

        // Field numbers from 16 up need a two-byte header: (16 << 3) | 0 = 128 does not fit in
        // seven bits. Each of these flags therefore costs three bytes when set, against two for
        // field 13.
        if (targetingRule.RowLock)
        {
            ProtoWriter.WriteFieldHeader(16, WireType.Variant, b);
            ProtoWriter.WriteBoolean(targetingRule.RowLock, b);
        }

        if (targetingRule.ColumnLock)
        {
            ProtoWriter.WriteFieldHeader(17, WireType.Variant, b);
            ProtoWriter.WriteBoolean(targetingRule.ColumnLock, b);
        }

        if (targetingRule.SkipPreviousTargets)
        {
            ProtoWriter.WriteFieldHeader(18, WireType.Variant, b);
            ProtoWriter.WriteBoolean(targetingRule.SkipPreviousTargets, b);
        }

        if (targetingRule.FlatProjectile)
        {
            ProtoWriter.WriteFieldHeader(20, WireType.Variant, b);
            ProtoWriter.WriteBoolean(targetingRule.FlatProjectile, b);
        }

        if (targetingRule.CheckReserved)
        {
            ProtoWriter.WriteFieldHeader(21, WireType.Variant, b);
            ProtoWriter.WriteBoolean(targetingRule.CheckReserved, b);
        }

        if (targetingRule.LaneLock)
        {
            ProtoWriter.WriteFieldHeader(22, WireType.Variant, b);
            ProtoWriter.WriteBoolean(targetingRule.LaneLock, b);
        }
    }

    /// <summary>
    /// When a is null, the object is created on the first field read. When a is given, fields
    /// present in the stream overwrite it and absent ones keep their value. The result is never
    /// null: an empty message still yields a new object.
    /// </summary>
    private static TargetingRule Read(TargetingRule a, ProtoReader b)
    {
        int num;
        // ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item, which
        // ends the loop.
        while ((num = b.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if (a == null)
                    {
                        // GetUninitializedObject runs no constructor or field initializer, so
                        // every member starts as zero, false or null. NoteObject registers the
                        // object with the reader before any of its fields are filled.
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    int num2 = b.ReadInt32();
                    a.Mode = (TargetingType)num2;

                    continue;
                case 2:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    int num3 = b.ReadInt32();
                    a.Side = (UnitSideTargeting)num3;

                    continue;
                case 5:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    float backRange = b.ReadSingle();
                    a.BackRange = backRange;
                    continue;
                case 6:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    float frontRange = b.ReadSingle();
                    a.FrontRange = frontRange;
                    continue;
                case 7:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    float width = b.ReadSingle();
                    a.Width = width;
                    continue;
                case 8:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    int height = b.ReadInt32();
                    a.Height = height;
                    continue;
                case 10:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    TargetingFlag visualFlags = (TargetingFlag)b.ReadInt32();
                    a.VisualFlags = visualFlags;
                    continue;
                case 11:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    int num4 = b.ReadInt32();
                    a.Selection = (TargetingSelectionType)num4;

                    continue;
                case 12:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    int num5 = b.ReadInt32();
                    a.CenterAt = (RelativeTargetingType)num5;

                    continue;
                case 13:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    bool groundTarget = b.ReadBoolean();
                    a.GroundTarget = groundTarget;
                    continue;
                case 14:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    // Items are appended to an existing list rather than replacing it, so reading
                    // into a populated object merges the lists.
                    var list = a.Categories;
                    var list2 = list;
                    if (list == null)
                    {
                        list = new List<string>();
                    }

                    // TryReadFieldHeader consumes a run of consecutive field 14 entries in one
                    // pass. Entries separated by other fields come back through this case and
                    // append to the same list.
                    int field = b.FieldNumber;
                    do
                    {
                        list.Add(b.ReadString());
                    } while (b.TryReadFieldHeader(field));

                    // The property is assigned only when a new list was created, since an existing
                    // list has already been filled in place.
                    list2 = list2 == list ? null : list;
                    if (list2 != null)
                    {
                        a.Categories = list2;
                    }

                    continue;
                case 15:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    // The existing Fx is passed in so the nested message merges into it. The
                    // property is replaced only by a non-null result.
                    FxRule fxRule = a.Fx;
                    var token = ProtoReader.StartSubItem(b);
                    FxRule fxRule2 = Read(fxRule, b);
                    ProtoReader.EndSubItem(token, b);
                    FxRule fxRule3 = fxRule2;
                    if (fxRule3 != null)
                    {
                        a.Fx = fxRule3;
                    }

                    continue;
                case 16:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    bool rowLock = b.ReadBoolean();
                    a.RowLock = rowLock;
                    continue;
                case 17:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    bool columnLock = b.ReadBoolean();
                    a.ColumnLock = columnLock;
                    continue;
                case 18:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    bool skipPreviousTargets = b.ReadBoolean();
                    a.SkipPreviousTargets = skipPreviousTargets;
                    continue;
                case 20:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    bool flatProjectile = b.ReadBoolean();
                    a.FlatProjectile = flatProjectile;
                    continue;
                case 21:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    bool checkReserved = b.ReadBoolean();
                    a.CheckReserved = checkReserved;
                    continue;
                case 22:
                    if (a == null)
                    {
                        var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    bool laneLock = b.ReadBoolean();
                    a.LaneLock = laneLock;
                    continue;
            }

            // An unknown field still forces the object into existence. Its bytes are then skipped
            // and dropped, so they are not kept for a later write.
            if (a == null)
            {
                var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
                ProtoReader.NoteObject(obj, b);
                a = obj;
            }

            b.SkipField();
        }

        if (a == null)
        {
            var obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule));
            ProtoReader.NoteObject(obj, b);
            a = obj;
        }

        return a;
    }

    /// <summary>
    /// Writes Name as field 1 and each unit as field 4. The same exact-type rule and the same
    /// non-null precondition apply as for TargetingRule.
    /// </summary>
    private static void Write(TileMapRule a, ProtoWriter b)
    {
        if (((object)a).GetType() != typeof(TileMapRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(TileMapRule), ((object)a).GetType());
        }
        var tileMapRule = a;
        if (tileMapRule.Name != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, b);
            ProtoWriter.WriteString(tileMapRule.Name, b);
        }

        if (tileMapRule.Units != null)
        {
            // Each unit is its own length-prefixed sub-item under field 4. Units are written in
            // list order, and the reader appends them in that order.
            foreach (var unit in tileMapRule.Units)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, b);
                var token = ProtoWriter.StartSubItem(unit, b);
                Write(unit, b);
                ProtoWriter.EndSubItem(token, b);
            }
        }
    }

    /// <summary>
    /// Follows the same lazy-creation and merge rules as the TargetingRule reader, and never
    /// returns null.
    /// </summary>
    private static TileMapRule Read(TileMapRule a, ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if (a == null)
                    {
                        var obj = (TileMapRule)BclHelpers.GetUninitializedObject(typeof(TileMapRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    string text = b.ReadString();
                    // A null result leaves any Name already on the object untouched.
                    if (text != null)
                    {
                        a.Name = text;
                    }
                    continue;
                case 4:
                    if (a == null)
                    {
                        var obj = (TileMapRule)BclHelpers.GetUninitializedObject(typeof(TileMapRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    var list = a.Units;
                    var list2 = list;
                    if (list == null)
                    {
                        list = new List<UnitSetupRule>();
                    }

                    int field = b.FieldNumber;
                    do
                    {
                        var list3 = list;
                        var token = ProtoReader.StartSubItem(b);
                        // Each element is read with null as the target, so it is never merged into
                        // a unit already in the list. New units are appended after any existing
                        // ones.
                        UnitSetupRule item = Read((UnitSetupRule)null, b);
                        ProtoReader.EndSubItem(token, b);
                        list3.Add(item);
                    } while (b.TryReadFieldHeader(field));

                    list2 = list2 == list ? null : list;
                    if (list2 != null)
                    {
                        a.Units = list2;
                    }

                    continue;
            }

            if (a == null)
            {
                var obj = (TileMapRule)BclHelpers.GetUninitializedObject(typeof(TileMapRule));
                ProtoReader.NoteObject(obj, b);
                a = obj;
            }

            b.SkipField();
        }

        if (a == null)
        {
            var obj = (TileMapRule)BclHelpers.GetUninitializedObject(typeof(TileMapRule));
            ProtoReader.NoteObject(obj, b);
            a = obj;
        }

        return a;
    }

    private static void Write(TileRule a, ProtoWriter b)
    {
        if (((object)a).GetType() != typeof(TileRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(TileRule), ((object)a).GetType());
        }
        var tileRule = a;
        // All three fields are flags. A TileRule with every flag false writes no bytes and reads
        // back as a fresh object with all flags false.
        if (tileRule.ReserveGrid)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
            ProtoWriter.WriteBoolean(tileRule.ReserveGrid, b);
        }

        if (tileRule.BlockVikings)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
            ProtoWriter.WriteBoolean(tileRule.BlockVikings, b);
        }

        if (tileRule.BlockFlatProjectileTargeting)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, b);
            ProtoWriter.WriteBoolean(tileRule.BlockFlatProjectileTargeting, b);
        }
    }

    /// <summary>
    /// Only fields 5 to 7 are recognised. Any other field creates the object if needed and is then
    /// skipped.
    /// </summary>
    private static TileRule Read(TileRule a, ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 5:
                    if (a == null)
                    {
                        var obj = (TileRule)BclHelpers.GetUninitializedObject(typeof(TileRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    bool reserveGrid = b.ReadBoolean();
                    a.ReserveGrid = reserveGrid;
                    continue;
                case 6:
                    if (a == null)
                    {
                        var obj = (TileRule)BclHelpers.GetUninitializedObject(typeof(TileRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    bool blockVikings = b.ReadBoolean();
                    a.BlockVikings = blockVikings;
                    continue;
                case 7:
                    if (a == null)
                    {
                        var obj = (TileRule)BclHelpers.GetUninitializedObject(typeof(TileRule));
                        ProtoReader.NoteObject(obj, b);
                        a = obj;
                    }

                    bool blockFlatProjectileTargeting = b.ReadBoolean();
                    a.BlockFlatProjectileTargeting = blockFlatProjectileTargeting;
                    continue;
            }

            if (a == null)
            {
                var obj = (TileRule)BclHelpers.GetUninitializedObject(typeof(TileRule));
                ProtoReader.NoteObject(obj, b);
                a = obj;
            }

            b.SkipField();
        }

        if (a == null)
        {
            var obj = (TileRule)BclHelpers.GetUninitializedObject(typeof(TileRule));
            ProtoReader.NoteObject(obj, b);
            a = obj;
        }

        return a;
    }

    private static void Write(TimeConversionRule a, ProtoWriter b)
    {
        if (((object)a).GetType() != typeof(TimeConversionRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(TimeConversionRule), ((object)a).GetType());
        }
        var timeConversionRule = a;
        // Zero prices are skipped and read back as zero. Example: GemsPerMinute = 300 is written
        // as header 0x08 followed by the varint AC 02, three bytes in all. A negative price takes
        // ten bytes.
        if (timeConversionRule.GemsPerMinute != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(timeConversionRule.GemsPerMinute, b);
        }

        if (timeConversionRule.GemsPerHour != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(timeConversionRule.GemsPerHour, b);
        }

        if (timeConversionRule.GemsPerDay != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
            ProtoWriter.WriteInt32(timeConversionRule.GemsPerDay, b);
        }

        if (timeConversionRule.GemsPerWeek != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            ProtoWriter.WriteInt32(timeConversionRule.GemsPerWeek, b);
        }
    }
}
