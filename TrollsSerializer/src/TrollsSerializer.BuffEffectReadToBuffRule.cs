/*
 * Converts buff rule objects to and from the protobuf wire format, using protobuf-net's
 * ProtoReader and ProtoWriter. BuffRule is the outermost type here: its Read hands each Effects
 * entry to the BuffEffectRule reader. Its Write and Read hand Fx to the BuffFxRule pair, which in
 * turn hands every visual to the BuffFxVisualRule pair, and each nested message is framed by
 * StartSubItem and EndSubItem. Every Read walks field headers until its message or sub-item ends,
 * builds its target lazily without a constructor, skips unknown fields and merges into any
 * instance it was given. Writers leave out null references and zero or default scalars, so those
 * members come back from a read at their zero value or at whatever the target already held.
 */
#pragma warning disable CS1591, CS0612, CS3021
public sealed partial class TrollsSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Fills a BuffEffectRule from the reader's current message and returns it, creating one when
    /// obj is null. Fields missing from the input leave the matching property untouched. When the
    /// same field appears twice, the later value wins, because each case simply overwrites the
    /// property.
    /// </summary>
    private static global::TrollsModel.Rules.BuffEffectRule Read(global::TrollsModel.Rules.BuffEffectRule obj, global::ProtoBuf.ProtoReader source)
    {
        global::TrollsModel.Rules.BuffEffectType __pbn__Type = default;
        global::TrollsModel.Rules.Death __pbn__Death = default;
        
        int num;
        // ReadFieldHeader returns the next field number, or 0 once the current message or sub-item
        // is used up. A positive result is therefore the loop's only way to continue.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    // Each case creates the object only when it first needs one. A caller that
                    // passes an existing instance gets its fields overwritten in place rather than
                    // replaced.
                    if(obj is null)
                    {
                        // GetUninitializedObject allocates without running any constructor or
                        // field initializer. Every member therefore starts at its CLR default
                        // (null, 0, false) until the input sets it.
                        obj = (global::TrollsModel.Rules.BuffEffectRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffEffectRule));
                        // Registers the new instance with the reader right away, before any of its
                        // fields are read, so the reader's object tracking can refer to it while
                        // the rest of the message is still being read.
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        // The wire integer is cast straight to the enum with no range check. A
                        // value such as 99 that matches no declared member is kept as that number
                        // rather than rejected.
                        int __pbn__type = source.ReadInt32();
                        __pbn__Type = (global::TrollsModel.Rules.BuffEffectType)__pbn__type;
                        obj.Type = __pbn__Type;
                    }
                    continue;
                case 2:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffEffectRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffEffectRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        int __pbn__flatBonus = source.ReadInt32();
                        obj.FlatBonus = __pbn__flatBonus;
                    }
                    continue;
                case 3:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffEffectRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffEffectRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        // Bonus is read as a 32-bit float, while the other numeric fields of this
                        // message are read as 32-bit integers.
                        float __pbn__bonus = source.ReadSingle();
                        obj.Bonus = __pbn__bonus;
                    }
                    continue;
                case 4:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffEffectRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffEffectRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        int __pbn__damagePerSecond = source.ReadInt32();
                        obj.DamagePerSecond = __pbn__damagePerSecond;
                    }
                    continue;
                case 5:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffEffectRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffEffectRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        int __pbn__healPerSecond = source.ReadInt32();
                        obj.HealPerSecond = __pbn__healPerSecond;
                    }
                    continue;
                case 6:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffEffectRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffEffectRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        int __pbn__death = source.ReadInt32();
                        __pbn__Death = (global::TrollsModel.Rules.Death)__pbn__death;
                        obj.Death = __pbn__Death;
                    }
                    continue;
                // Field numbers this reader does not know still create the object, and SkipField
                // then discards their payload whatever its wire type. This lets data carrying
                // extra fields load without error.
                default:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffEffectRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffEffectRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    source.SkipField();
                    continue;
            }
        }
        
        // Reached when the message had no fields at all, such as a zero-length sub-item. The
        // method still returns a fresh instance, never null.
        if(obj is null)
        {
            obj = (global::TrollsModel.Rules.BuffEffectRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffEffectRule));
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Writes a BuffFxRule's fields in ascending field-number order. Zero floats and null arrays or
    /// elements are left out, and each visual is written as a nested message.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.BuffFxRule obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted. A derived instance throws instead of being written,
        // because these field numbers carry no subtype information for a reader to rebuild it.
        if(obj.GetType() != typeof(global::TrollsModel.Rules.BuffFxRule))
        { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.BuffFxRule), obj.GetType()); }
        {
            float[] __pbn__Color = obj.Color;
            // Colour is written unpacked: every float gets its own field-1 header with a fixed
            // 4-byte value. Three channels therefore produce three header-value pairs instead of a
            // single length-prefixed block.
            if (__pbn__Color != null) foreach (float item in __pbn__Color)
            {
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
                    global::ProtoBuf.ProtoWriter.WriteSingle(item, dest);
                }
            }
        }
        {
            float __pbn__decolor = obj.Decolor;
            // A value equal to 0F is not written, and since -0F equals 0F, negative zero is
            // skipped as well. A reader then leaves Decolor at the target's default or existing
            // value.
            if (__pbn__decolor != 0F)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(__pbn__decolor, dest);
            }
        }
        {
            float __pbn__overbright = obj.Overbright;
            if (__pbn__overbright != 0F)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(__pbn__overbright, dest);
            }
        }
        {
            global::TrollsModel.Rules.BuffFxVisualRule[] __pbn__visuals = obj.Visuals;
            if (__pbn__visuals != null) foreach (global::TrollsModel.Rules.BuffFxVisualRule item in __pbn__visuals)
            {
                // Null entries are dropped rather than written, so an array of [a, null, b] reads
                // back as [a, b] and later positions shift down by one.
                if(item is null) continue; 
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                    // StartSubItem opens a length-delimited frame. Write then fills it with the
                    // visual's fields, and EndSubItem closes it with the token so the frame's
                    // length can be completed.
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
        }
        {
            // Same element handling as Visuals, under field 8, and it uses the same
            // BuffFxVisualRule writer.
            global::TrollsModel.Rules.BuffFxVisualRule[] __pbn__onExpired = obj.OnExpired;
            if (__pbn__onExpired != null) foreach (global::TrollsModel.Rules.BuffFxVisualRule item in __pbn__onExpired)
            {
                if(item is null) continue; 
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
        }
        
    }
    /// <summary>
    /// Fills a BuffFxRule, creating it when obj is null. The repeated fields are stored as arrays,
    /// so each run of them is appended by allocating a new, larger array.
    /// </summary>
    private static global::TrollsModel.Rules.BuffFxRule Read(global::TrollsModel.Rules.BuffFxRule obj, global::ProtoBuf.ProtoReader source)
    {
        
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffFxRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffFxRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        var oldVal = obj.Color;
                        var newVal = new global::System.Collections.Generic.List<float>();
                        // The reader accepts colours in both layouts. A length-delimited wire type
                        // means a packed block of fixed32 floats, read until the sub-item is
                        // exhausted. Anything else is taken as one unpacked float per header.
                        if(source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Fixed32, source))
                                newVal.Add(source.ReadSingle());
                            global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                        }
                        else
                        {
                            int fieldNum = source.FieldNumber;
                            // Reads the float already positioned, then keeps consuming headers
                            // only while they carry this same field number. A different field is
                            // left for the outer switch to handle.
                            do { newVal.Add(source.ReadSingle()); } while (source.TryReadFieldHeader(fieldNum));
                        }
                        // New values are appended after any existing ones instead of replacing
                        // them. With an existing Color of length 2 and a packed block of 3, lenOld
                        // is 2 and arr has length 5, with the old items at 0–1 and the new ones at
                        // 2–4.
                        var lenOld = oldVal?.Length ?? 0;
                        var arr = new float[lenOld + newVal.Count];
                        // Skipping the copy when lenOld is 0 also covers a null oldVal, which
                        // CopyTo could not be called on.
                        if(lenOld != 0) oldVal.CopyTo(arr, 0);
                        newVal.CopyTo(arr, lenOld);
                        obj.Color = arr;
                    }
                    continue;
                case 2:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffFxRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffFxRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        float __pbn__decolor = source.ReadSingle();
                        obj.Decolor = __pbn__decolor;
                    }
                    continue;
                case 3:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffFxRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffFxRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        float __pbn__overbright = source.ReadSingle();
                        obj.Overbright = __pbn__overbright;
                    }
                    continue;
                case 7:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffFxRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffFxRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        var oldVal = obj.Visuals;
                        var newVal = new global::System.Collections.Generic.List<global::TrollsModel.Rules.BuffFxVisualRule>();
                        int fieldNum = source.FieldNumber;
                        // Each element is its own length-delimited sub-item. Read gets a default
                        // (null) target, so every element is a new object. A second, non-adjacent
                        // run of field 7 comes back through this case and is appended after the
                        // first.
                        do { var tok = global::ProtoBuf.ProtoReader.StartSubItem(source); newVal.Add(Read(default(global::TrollsModel.Rules.BuffFxVisualRule), source)); global::ProtoBuf.ProtoReader.EndSubItem(tok, source); } while (source.TryReadFieldHeader(fieldNum));
                        var lenOld = oldVal?.Length ?? 0;
                        var arr = new global::TrollsModel.Rules.BuffFxVisualRule[lenOld + newVal.Count];
                        if(lenOld != 0) oldVal.CopyTo(arr, 0);
                        newVal.CopyTo(arr, lenOld);
                        obj.Visuals = arr;
                    }
                    continue;
                case 8:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffFxRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffFxRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        var oldVal = obj.OnExpired;
                        var newVal = new global::System.Collections.Generic.List<global::TrollsModel.Rules.BuffFxVisualRule>();
                        int fieldNum = source.FieldNumber;
                        // The same gather-and-append logic as Visuals, used for field 8 and stored
                        // in OnExpired.
                        do { var tok = global::ProtoBuf.ProtoReader.StartSubItem(source); newVal.Add(Read(default(global::TrollsModel.Rules.BuffFxVisualRule), source)); global::ProtoBuf.ProtoReader.EndSubItem(tok, source); } while (source.TryReadFieldHeader(fieldNum));
                        var lenOld = oldVal?.Length ?? 0;
                        var arr = new global::TrollsModel.Rules.BuffFxVisualRule[lenOld + newVal.Count];
                        if(lenOld != 0) oldVal.CopyTo(arr, 0);
                        newVal.CopyTo(arr, lenOld);
                        obj.OnExpired = arr;
                    }
                    continue;
                // Field numbers 4 to 6 are not handled by this reader, so they land here and are
                // skipped along with any other unknown field.
                default:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffFxRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffFxRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    source.SkipField();
                    continue;
            }
        }
        
        if(obj is null)
        {
            obj = (global::TrollsModel.Rules.BuffFxRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffFxRule));
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Writes a visual as at most two fields, the Visual string and the AttachmentPoint enum as a
    /// varint. Nothing is emitted for a null string or a default enum, so an all-default visual
    /// becomes an empty sub-item.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.BuffFxVisualRule obj, global::ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(global::TrollsModel.Rules.BuffFxVisualRule))
        { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.BuffFxVisualRule), obj.GetType()); }
        {
            string __pbn__visual = obj.Visual;
            // Only null is skipped. An empty string is still written, as a field with zero length,
            // and reads back as an empty string rather than null.
            if (__pbn__visual != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(__pbn__visual, dest);
            }
        }
        {
            global::TrollsModel.Rules.AttachmentPoint __pbn__attachmentPoint = obj.AttachmentPoint;
            // Skipping the default value, numerically 0, means a reader sees no field 2 and the
            // property stays at its zero value, which round-trips to the same result.
            if (__pbn__attachmentPoint != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32((int)__pbn__attachmentPoint, dest);
            }
        }
        
    }
    /// <summary>
    /// Fills a BuffFxVisualRule, creating it when obj is null. Both fields simply overwrite the
    /// property, so a repeated field keeps its last value.
    /// </summary>
    private static global::TrollsModel.Rules.BuffFxVisualRule Read(global::TrollsModel.Rules.BuffFxVisualRule obj, global::ProtoBuf.ProtoReader source)
    {
        global::TrollsModel.Rules.AttachmentPoint __pbn__AttachmentPoint = default;
        
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffFxVisualRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffFxVisualRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        string __pbn__visual = source.ReadString();
                        // Only a non-null read result overwrites Visual, so any value already held
                        // is replaced only by actual text from the input.
                        if (__pbn__visual != null)
                        {
                            obj.Visual = __pbn__visual;
                        }
                    }
                    continue;
                case 2:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffFxVisualRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffFxVisualRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        // Wire value 0 is accepted here, even though the writer never sends the
                        // zero value.
                        int __pbn__attachmentPoint = source.ReadInt32();
                        __pbn__AttachmentPoint = (global::TrollsModel.Rules.AttachmentPoint)__pbn__attachmentPoint;
                        obj.AttachmentPoint = __pbn__AttachmentPoint;
                    }
                    continue;
                default:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffFxVisualRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffFxVisualRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    source.SkipField();
                    continue;
            }
        }
        
        if(obj is null)
        {
            obj = (global::TrollsModel.Rules.BuffFxVisualRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffFxVisualRule));
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Writes a BuffRule's name, effects, status mask, removed-buff names, optional Fx sub-message
    /// and expiry effects, in field order 1 to 6. The three nested types each go through their own
    /// Write overload, framed as sub-items.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.BuffRule obj, global::ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(global::TrollsModel.Rules.BuffRule))
        { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.BuffRule), obj.GetType()); }
        {
            string __pbn__name = obj.Name;
            if (__pbn__name != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(__pbn__name, dest);
            }
        }
        {
            global::System.Collections.Generic.List<global::TrollsModel.Rules.BuffEffectRule> __pbn__effects = obj.Effects;
            // Each entry of Effects becomes its own field-2 sub-item, written in list order. A
            // reader appends them back in the same order.
            if (__pbn__effects != null) foreach (var subItem in __pbn__effects)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(subItem, dest);
                Write(subItem, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }
        {
            global::TrollsModel.Rules.StatusEffectMask __pbn__status = obj.Status;
            // Status goes out as a single varint holding the enum's integer value, so a
            // combination of flags travels as one number. Zero is omitted.
            if (__pbn__status != default)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32((int)__pbn__status, dest);
            }
        }
        {
            global::System.Collections.Generic.List<string> __pbn__removesBuffs = obj.RemovesBuffs;
            // Every name becomes a separate field-4 string. The reader below collects consecutive
            // occurrences back into RemovesBuffs in order.
            if (__pbn__removesBuffs != null) foreach (string item in __pbn__removesBuffs)
            {
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(item, dest);
                }
            }
        }
        {
            global::TrollsModel.Rules.BuffFxRule __pbn__Fx = obj.Fx;
            // Fx is written as one length-delimited sub-item only when it is set. A null Fx
            // produces no field 5, and a reader then keeps whatever Fx the target already holds.
            if (__pbn__Fx != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(__pbn__Fx, dest);
                Write(__pbn__Fx, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }
        {
            global::System.Collections.Generic.List<global::TrollsModel.Rules.ApplyEffectRule> __pbn__onExpired = obj.OnExpired;
            // The expiry effects are written one sub-item per entry under field 6, through the
            // ApplyEffectRule overload of Write.
            if (__pbn__onExpired != null) foreach (var subItem in __pbn__onExpired)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(subItem, dest);
                Write(subItem, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }
        
    }
    /// <summary>
    /// Fills a BuffRule, creating it when obj is null. Unlike BuffFxRule, its repeated fields are
    /// lists, and they are extended in place instead of being rebuilt as arrays.
    /// </summary>
    private static global::TrollsModel.Rules.BuffRule Read(global::TrollsModel.Rules.BuffRule obj, global::ProtoBuf.ProtoReader source)
    {
        
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        string __pbn__name = source.ReadString();
                        if (__pbn__name != null)
                        {
                            obj.Name = __pbn__name;
                        }
                    }
                    continue;
                case 2:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        var oldVal = obj.Effects;
                        // An existing Effects list is reused and appended to directly. A new list
                        // is created only when the property was null, so prior contents survive
                        // and any outside holder of the list sees the additions.
                        var newVal = oldVal ?? new global::System.Collections.Generic.List<global::TrollsModel.Rules.BuffEffectRule>();
                        int fieldNum = source.FieldNumber;
                        do { var tok = global::ProtoBuf.ProtoReader.StartSubItem(source); newVal.Add(Read(default(global::TrollsModel.Rules.BuffEffectRule), source)); global::ProtoBuf.ProtoReader.EndSubItem(tok, source); } while (source.TryReadFieldHeader(fieldNum));
                        // The property is assigned only when a list was created here. Reusing the
                        // existing list needs no setter call, because the additions already went
                        // into it.
                        if (!ReferenceEquals(oldVal, newVal)) obj.Effects = newVal;
                    }
                    continue;
                case 3:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        // The mask is cast from the wire integer with no validation, so bits that
                        // match no declared flag are kept as they are.
                        global::TrollsModel.Rules.StatusEffectMask __pbn__status = (global::TrollsModel.Rules.StatusEffectMask)source.ReadInt32();
                        obj.Status = __pbn__status;
                    }
                    continue;
                case 4:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        var oldVal = obj.RemovesBuffs;
                        var newVal = oldVal ?? new global::System.Collections.Generic.List<string>();
                        int fieldNum = source.FieldNumber;
                        // Consecutive field-4 strings are gathered into one list. A later,
                        // separate run re-enters this case and appends to the same list.
                        do { newVal.Add(source.ReadString()); } while (source.TryReadFieldHeader(fieldNum));
                        if (!ReferenceEquals(oldVal, newVal)) obj.RemovesBuffs = newVal;
                    }
                    continue;
                case 5:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        var __pbn__Fx = obj.Fx;
                        var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // The current Fx is passed as the target, so the sub-message's fields
                        // merge into the existing BuffFxRule. Its arrays are extended, not
                        // replaced, and a new one is created only if Fx was null.
                        global::TrollsModel.Rules.BuffFxRule newVal = Read(__pbn__Fx, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                        // Read always returns an instance, even for an empty sub-item, so in
                        // practice Fx ends up set whenever field 5 is present.
                        if (newVal != null) obj.Fx = newVal;
                    }
                    continue;
                case 6:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    {
                        var oldVal = obj.OnExpired;
                        var newVal = oldVal ?? new global::System.Collections.Generic.List<global::TrollsModel.Rules.ApplyEffectRule>();
                        int fieldNum = source.FieldNumber;
                        // Each expiry effect is read from its own sub-item into a fresh object and
                        // added to the reused or newly created list, the same pattern as Effects.
                        do { var tok = global::ProtoBuf.ProtoReader.StartSubItem(source); newVal.Add(Read(default(global::TrollsModel.Rules.ApplyEffectRule), source)); global::ProtoBuf.ProtoReader.EndSubItem(tok, source); } while (source.TryReadFieldHeader(fieldNum));
                        if (!ReferenceEquals(oldVal, newVal)) obj.OnExpired = newVal;
                    }
                    continue;
                default:
                    if(obj is null)
                    {
                        obj = (global::TrollsModel.Rules.BuffRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffRule));
                        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                    }
                    // Unknown field numbers are skipped, and the object still exists afterwards,
                    // so a message made only of unknown fields yields an empty BuffRule.
                    source.SkipField();
                    continue;
            }
        }
        
        // An empty message still returns a new BuffRule. Its lists and Fx stay null, since no case
        // ran to create them.
        if(obj is null)
        {
            obj = (global::TrollsModel.Rules.BuffRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.BuffRule));
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
}

#pragma warning restore CS1591, CS0612, CS3021
