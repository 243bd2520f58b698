/*
 * Decodes UnitRule and UnitSetupRule messages from a protobuf-net ProtoReader and encodes
 * UnitSetupRule and UnitSoundRule messages to a ProtoWriter. Each Read loops over field headers
 * and switches on the field number. It creates the target object lazily with
 * GetUninitializedObject, so no constructor runs, and registers it with NoteObject before any
 * member is assigned. Nested messages are decoded by other Read overloads of this partial class,
 * each call wrapped in a StartSubItem/EndSubItem pair that must match. Each Write rejects subtypes
 * and then emits only non-default members in ascending field order, while Read accepts fields in
 * any order and skips unknown numbers.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
public sealed partial class TrollsSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Merges the current message into obj, or into a new instance when obj is null, and returns
    /// that instance. Members whose fields are absent from the data keep their previous values.
    /// Repeated fields append to existing collections instead of replacing them.
    /// </summary>
    private static global::TrollsModel.Rules.UnitRule Read(global::TrollsModel.Rules.UnitRule obj, global::ProtoBuf.ProtoReader reader)
    {
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Each case ends with continue so control goes back to read the next header.
        while (reader.ReadFieldHeader() > 0)
            switch (reader.FieldNumber)
            {
                case 1:
                    {
                        {
                            // Lazy creation appears in every case so the object exists before its
                            // first member is assigned. The instance is registered with the reader
                            // via NoteObject right after it is allocated and before it is filled.
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var __tmp = reader.ReadString();
                            // The null check means a null read leaves the existing Name untouched
                            // instead of clearing it.
                            if (!(__tmp is null)) obj.Name = __tmp;
                        }
                        continue;
                    }
                case 2:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var __tmp = reader.ReadString();
                            if (!(__tmp is null)) obj.IconName = __tmp;
                        }
                        continue;
                    }
                case 3:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            // The existing list is reused when present, so entries from the data
                            // are appended. For example, a Levels list that already holds 2 items
                            // ends with 5 after 3 repeated field-3 entries.
                            var oldVal = obj.Levels;
                            var newVal = oldVal;
                            newVal ??= new global::System.Collections.Generic.List<global::TrollsModel.Rules.UnitLevelRule>();
                            // The field number is saved so the loop below can tell whether the
                            // next header still belongs to this repeated field.
                            var fieldNumber = reader.FieldNumber;
                            // The first header was already consumed by the outer loop, so a
                            // do-while reads at least one element. TryReadFieldHeader consumes the
                            // next header only when it matches fieldNumber. A later run of field 3
                            // that follows some other field re-enters this case and appends to the
                            // same list.
                            do
                            {
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                                // Passing default makes the nested Read build a fresh
                                // UnitLevelRule for each element instead of merging into a shared
                                // one.
                                var item = Read(default(global::TrollsModel.Rules.UnitLevelRule), reader);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                newVal.Add(item);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            // When the list already existed, oldVal equals newVal, so newVal
                            // becomes null and the setter is not called because the list was
                            // filled in place. Only a list created on the line above is assigned
                            // to Levels.
                            newVal = oldVal != newVal ? newVal : default;
                            if (!(newVal is null)) obj.Levels = newVal;
                        }
                        continue;
                    }
                case 4:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var __tmp = reader.ReadString();
                            if (!(__tmp is null)) obj.Prefab = __tmp;
                        }
                        continue;
                    }
                case 5:
                    {
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                        // The enum is read as a plain Int32. If field 5 appears more than once,
                        // the last value wins.
                        var sideValue = reader.ReadInt32();
                        var side = default(global::TrollsModel.Rules.UnitSide);
                        side = (global::TrollsModel.Rules.UnitSide)sideValue;
                        obj.Side = side;
                        continue;
                    }
                case 6:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                    // Scalar fields overwrite the member on every occurrence, so with duplicates
                    // the last one read wins.
                    obj.SortOrder = reader.ReadInt32();
                    continue;
                case 7:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                    // Like Side, Layer and ProjectileReaction, this value is cast with no range
                    // check. Any int from the data, such as 99, is stored as a UnitClass.
                    obj.Class = (global::TrollsModel.Rules.UnitClass)reader.ReadInt32();
                    continue;
                case 8:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                    // Width and Height are read as 32-bit floats and assigned directly, with no
                    // range or NaN check.
                    obj.Width = reader.ReadSingle();
                    continue;
                case 9:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                    obj.Height = reader.ReadSingle();
                    continue;
                case 10:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            // Categories follows the same append-or-create pattern as Levels.
                            // Strings are read inline without a sub-item.
                            var oldVal = obj.Categories;
                            var newVal = oldVal;
                            newVal ??= new global::System.Collections.Generic.List<string>();
                            var fieldNumber = reader.FieldNumber;
                            do
                            {
                                // Each repeated entry is appended as it is read, so duplicate
                                // category strings are kept as separate items.
                                newVal.Add(reader.ReadString());
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            newVal = oldVal != newVal ? newVal : default;
                            if (!(newVal is null)) obj.Categories = newVal;
                        }
                        continue;
                    }
                case 14:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var __tmp = reader.ReadString();
                            if (!(__tmp is null)) obj.ImpactSoundTag = __tmp;
                        }
                        continue;
                    }
                case 17:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var oldVal = obj.Renderers;
                            var newVal = oldVal;
                            // Renderers uses the same append-or-create pattern. Each entry is a
                            // KeyValuePair sub-message decoded by another Read overload.
                            newVal ??= new global::System.Collections.Generic.Dictionary<string, string>();
                            var fieldNumber = reader.FieldNumber;
                            do
                            {
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                                var item = Read(default(global::System.Collections.Generic.KeyValuePair<string, string>), reader);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, string>>)newVal).Add(item);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            // As with the lists, an existing dictionary is filled in place and not
                            // reassigned. Only a newly created one is stored in Renderers.
                            newVal = oldVal != newVal ? newVal : default;
                            if (!(newVal is null)) obj.Renderers = newVal;
                        }
                        continue;
                    }
                case 20:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Passing the current Animations lets the nested Read merge into the
                            // existing object instead of replacing it. Its result is assigned
                            // back, so a property that was null picks up the instance the nested
                            // Read returns.
                            var __tmp = Read(obj.Animations, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if (!(__tmp is null)) obj.Animations = __tmp;
                        }
                        continue;
                    }
                case 22:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                    // VikingSpawnXOffset is read as a 32-bit float, and the last occurrence wins.
                    obj.VikingSpawnXOffset = reader.ReadSingle();
                    continue;
                case 27:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Sounds is merged the same way as Animations, inside its own
                            // StartSubItem/EndSubItem pair.
                            var __tmp = Read(obj.Sounds, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if (!(__tmp is null)) obj.Sounds = __tmp;
                        }
                        continue;
                    }
                case 29:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Tile is merged the same way as Animations.
                            var __tmp = Read(obj.Tile, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if (!(__tmp is null)) obj.Tile = __tmp;
                        }
                        continue;
                    }
                case 31:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                    // Selectable and Immovable are read as booleans and overwritten on each
                    // occurrence.
                    obj.Selectable = reader.ReadBoolean();
                    continue;
                case 32:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var oldVal = obj.Textures;
                            var newVal = oldVal;
                            // Textures follows the Levels pattern. Each UnitTexture element is
                            // read into a fresh instance and appended.
                            newVal ??= new global::System.Collections.Generic.List<global::TrollsModel.Rules.UnitTexture>();
                            var fieldNumber = reader.FieldNumber;
                            do
                            {
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                                var item = Read(default(global::TrollsModel.Rules.UnitTexture), reader);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                newVal.Add(item);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            newVal = oldVal != newVal ? newVal : default;
                            if (!(newVal is null)) obj.Textures = newVal;
                        }
                        continue;
                    }
                case 33:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // AttachedUnit is a single nested message merged into its existing
                            // value, like Animations.
                            var __tmp = Read(obj.AttachedUnit, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if (!(__tmp is null)) obj.AttachedUnit = __tmp;
                        }
                        continue;
                    }
                case 34:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                    obj.Immovable = reader.ReadBoolean();
                    continue;
                case 35:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var __tmp = reader.ReadString();
                            if (!(__tmp is null)) obj.OfferIconName = __tmp;
                        }
                        continue;
                    }
                case 36:
                    {
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                        // The Layer value goes through the same unchecked Int32-to-enum cast as
                        // Side.
                        var layerValue = reader.ReadInt32();
                        var layer = default(global::TrollsModel.Rules.UnitLayer);
                        layer = (global::TrollsModel.Rules.UnitLayer)layerValue;
                        obj.Layer = layer;
                        continue;
                    }
                case 37:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var oldVal = obj.Deaths;
                            var newVal = oldVal;
                            // Deaths follows the Levels pattern. Each UnitDeathRule element is
                            // read into a fresh instance and appended.
                            newVal ??= new global::System.Collections.Generic.List<global::TrollsModel.Rules.UnitDeathRule>();
                            var fieldNumber = reader.FieldNumber;
                            do
                            {
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                                var item = Read(default(global::TrollsModel.Rules.UnitDeathRule), reader);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                newVal.Add(item);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            newVal = oldVal != newVal ? newVal : default;
                            if (!(newVal is null)) obj.Deaths = newVal;
                        }
                        continue;
                    }
                case 39:
                    {
                        {
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                            var __tmp = reader.ReadString();
                            // TutorialStage keeps its previous value when the read yields null,
                            // like the other string fields.
                            if (!(__tmp is null)) obj.TutorialStage = __tmp;
                        }
                        continue;
                    }
                case 40:
                    {
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                        // ProjectileReaction is read as an Int32 and cast to its enum like Side
                        // and Layer.
                        var reactionValue = reader.ReadInt32();
                        var reaction = default(global::TrollsModel.Rules.ProjectileReaction);
                        reaction = (global::TrollsModel.Rules.ProjectileReaction)reactionValue;
                        obj.ProjectileReaction = reaction;
                        continue;
                    }
                default:
                    {
                        // Any number without a case, such as 11 or 38, lands here. The object is
                        // still created, so a message made only of unknown fields still yields an
                        // instance.
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
                        // SkipField consumes the field's payload according to its wire type, so
                        // the next ReadFieldHeader starts on a real header.
                        reader.SkipField();
                        continue;
                    }
            }
        // This check covers an empty message, where the loop never ran, so the method still
        // returns a non-null UnitRule.
        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitRule)), reader);
        return obj;
    }

    /// <summary>
    /// Writes the members of a UnitSetupRule as protobuf fields 1 to 10 and 12. The type check
    /// throws for any derived type, so only exact UnitSetupRule instances are encoded. Calling
    /// GetType on a null obj throws NullReferenceException, so callers must pass an instance.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.UnitSetupRule obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::TrollsModel.Rules.UnitSetupRule)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.UnitSetupRule), obj.GetType());

        {
            var __tmp = obj.Unit;
            // A null Unit is omitted entirely. The Read below then leaves Unit at whatever the
            // target already held.
            if (!(__tmp is null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp, writer);
            }
        }
        {
            var __tmp = obj.Level;
            // Zero values are not written. Reading into a fresh instance still restores 0 because
            // GetUninitializedObject leaves ints at 0, but merging into an existing object keeps
            // its old Level.
            if (__tmp != 0)
            {
                // Int32 goes out as a varint under the Variant wire type, which matches ReadInt32
                // in the Read below.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__tmp, writer);
            }
        }
        {
            var __tmp = obj.Count;
            if (__tmp != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__tmp, writer);
            }
        }
        {
            // Coordinates use the same skip-if-zero rule. Under the protobuf varint encoding, a
            // negative value such as -1 takes ten bytes.
            var __tmp = obj.X0;
            if (__tmp != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__tmp, writer);
            }
        }
        {
            var __tmp = obj.Y0;
            if (__tmp != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__tmp, writer);
            }
        }
        {
            var __tmp = obj.X1;
            if (__tmp != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__tmp, writer);
            }
        }
        {
            var __tmp = obj.Y1;
            if (__tmp != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__tmp, writer);
            }
        }
        {
            var __tmp = obj.AlignToGrid;
            // Only true is written. False matches the default a fresh instance gets on read.
            if (__tmp)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(__tmp, writer);
            }
        }
        {
            var __tmp = obj.HealthPercent;
            // Zero is omitted, and because -0F == 0F is true, negative zero is omitted too. NaN
            // differs from 0F, so it is written as four Fixed32 bytes.
            if (__tmp != 0F)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Fixed32, writer);
                global::ProtoBuf.ProtoWriter.WriteSingle(__tmp, writer);
            }
        }
        {
            var __tmp = obj.RandomCount;
            if (__tmp != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(__tmp, writer);
            }
        }
        {
            // ShowInArmy uses field 12 because 11 is not assigned. An incoming field 11 is not
            // handled by the Read below and goes to SkipField.
            var __tmp = obj.ShowInArmy;
            if (__tmp)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(__tmp, writer);
            }
        }
    }

    /// <summary>
    /// Merges a UnitSetupRule message into obj, or into a new uninitialized instance when obj is
    /// null. All handled fields are scalars or strings, so no sub-items are opened. Field numbers
    /// match the Write above.
    /// </summary>
    private static global::TrollsModel.Rules.UnitSetupRule Read(global::TrollsModel.Rules.UnitSetupRule obj, global::ProtoBuf.ProtoReader reader)
    {
        while (reader.ReadFieldHeader() > 0)
            switch (reader.FieldNumber)
            {
                case 1:
                    {
                        {
                            // The same lazy creation and NoteObject registration as in the
                            // UnitRule reader happens before the first assignment.
                            if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
                            var __tmp = reader.ReadString();
                            if (!(__tmp is null)) obj.Unit = __tmp;
                        }
                        continue;
                    }
                case 2:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
                    // Every numeric field is plain last-wins. For example, data holding Level 2
                    // and then Level 5 leaves Level at 5.
                    obj.Level = reader.ReadInt32();
                    continue;
                case 3:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
                    obj.Count = reader.ReadInt32();
                    continue;
                case 4:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
                    obj.X0 = reader.ReadInt32();
                    continue;
                case 5:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
                    obj.Y0 = reader.ReadInt32();
                    continue;
                case 6:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
                    obj.X1 = reader.ReadInt32();
                    continue;
                case 7:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
                    obj.Y1 = reader.ReadInt32();
                    continue;
                case 8:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
                    obj.AlignToGrid = reader.ReadBoolean();
                    continue;
                case 9:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
                    // HealthPercent is read as a 32-bit float and stored without clamping to any
                    // percent range.
                    obj.HealthPercent = reader.ReadSingle();
                    continue;
                case 10:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
                    obj.RandomCount = reader.ReadInt32();
                    continue;
                case 12:
                    if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
                    // Field 12 is the last number handled. Anything higher, and 11, falls to the
                    // default case.
                    obj.ShowInArmy = reader.ReadBoolean();
                    continue;
                default:
                    {
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
                        // Unknown fields are skipped instead of rejected, so data holding extra
                        // fields still reads.
                        reader.SkipField();
                        continue;
                    }
            }
        // Like the UnitRule reader, this guarantees a non-null result even for a message with no
        // fields.
        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = (global::TrollsModel.Rules.UnitSetupRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UnitSetupRule)), reader);
        return obj;
    }

    /// <summary>
    /// Writes the five string members of a UnitSoundRule as fields 1 to 5, all with the String wire
    /// type. The same exact-type check applies as in the UnitSetupRule writer.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.UnitSoundRule obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::TrollsModel.Rules.UnitSoundRule)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.UnitSoundRule), obj.GetType());

        {
            var __tmp = obj.Name;
            // Only null is omitted. Any non-null string, including one of length zero, is written
            // with its length prefix.
            if (!(__tmp is null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp, writer);
            }
        }
        {
            var __tmp = obj.Spawn;
            if (!(__tmp is null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp, writer);
            }
        }
        {
            var __tmp = obj.Death;
            if (!(__tmp is null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp, writer);
            }
        }
        {
            // Celebrate follows the same null-skip rule as the other sound strings, under field 4.
            var __tmp = obj.Celebrate;
            if (!(__tmp is null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp, writer);
            }
        }
        {
            // Select is field 5, the highest number this writer emits for a UnitSoundRule.
            var __tmp = obj.Select;
            if (!(__tmp is null))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp, writer);
            }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
