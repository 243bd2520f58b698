/*
 * Reads AbilityRule from the protobuf wire format, and both writes and reads AchievementLevelRule,
 * inside a partial TypeModel whose other Read and Write overloads handle the nested rule types.
 * Each Read loops over field headers and sends each field number to one property. It reads nested
 * messages and repeated entries by calling the matching overload between StartSubItem and
 * EndSubItem, and skips numbers it does not know. Write emits AchievementLevelRule properties in
 * ascending field order and leaves out zero integers and null strings, so a Read of that output
 * gets those values from the defaults of an object built without a constructor. All state travels
 * in the reader or writer passed in.
 */
#pragma warning disable CS1591 // Disable warnings for undocumented public elements (Placed here for sanity.)

using System;
using ProtoBuf.Meta;

public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Fills an AbilityRule from the current message of source, merging into instance when one is
    /// passed. When instance is null, a new one is created the first time any field header is seen,
    /// including an unknown one. The instance is then returned. Nested Targeting, Condition,
    /// SwapLaneParameters, PlayAnimationParameters and While values, and the three effect lists,
    /// are read by the overloads matching their static property types.
    /// </summary>
    private static TrollsModel.Rules.AbilityRule Read(TrollsModel.Rules.AbilityRule instance, ProtoBuf.ProtoReader source) {
        int fieldNumber;
        // ReadFieldHeader returns a number of zero or less once the current message or sub-item is
        // used up, which ends the loop. Fields may arrive in any order, and a field that appears
        // twice is handled twice.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    // Every case repeats this null check so the object exists before the first
                    // property is set, whichever field number comes first on the wire.
                    if (instance == null) {
                        // The object is created without running a constructor, so field
                        // initializers do not run. Properties not present on the wire stay at
                        // zero, false or null.
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        // Registers the new object with the reader before any of its nested
                        // content is read.
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // A null result leaves Name unchanged, so an existing value on a passed-in
                    // instance survives. An empty string does overwrite it.
                    var tmp = source.ReadString();
                    if (tmp != null) instance.Name = tmp;
                    break;
                }
                case 3: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Scalar floats are assigned without a check. If field 3 appears twice, the
                    // later value wins, for example 0.5 then 1.2 leaves ChargeUp at 1.2.
                    var tmp = source.ReadSingle();
                    instance.ChargeUp = tmp;
                    break;
                }
                case 4: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.Duration = tmp;
                    break;
                }
                case 5: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.Cooldown = tmp;
                    break;
                }
                case 6: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.CastTime = tmp;
                    break;
                }
                case 7: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // ReadInt32 decodes the varint payload into a signed 32-bit value, which is
                    // stored as read with no range check.
                    var tmp = source.ReadInt32();
                    instance.MultiAction = tmp;
                    break;
                }
                case 8: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.FinishTime = tmp;
                    break;
                }
                // Field 9 has no case here, and neither do 2, 22, 24 and 33. Those numbers fall
                // through to the default branch and are skipped.
                case 10: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.MeleeFrontRange = tmp;
                    break;
                }
                case 11: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.MeleeBackRange = tmp;
                    break;
                }
                case 12: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.AttackSpeedBonus = tmp;
                    break;
                }
                case 13: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.MoveSpeedBonus = tmp;
                    break;
                }
                case 14: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.DamageBonus = tmp;
                    break;
                }
                case 15: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Repeated ApplyEffectRule entries. newEffects remembers the list the instance
                    // already had, so the code can tell afterwards whether a new list was made.
                    var effects = instance.Effects;
                    var newEffects = effects;
                    // Only a missing list is replaced with a fresh one. An existing list is
                    // appended to in place, so entries already in it are kept.
                    if (effects == null) effects = new System.Collections.Generic.List<TrollsModel.Rules.ApplyEffectRule>();
                    // Holds the field number just read, so the loop below keeps consuming entries
                    // only while the next header repeats that same number.
                    var delegatedFieldNumber = source.FieldNumber;
                    // The do-while reads the first entry unconditionally, because its header was
                    // already consumed by the outer loop.
                    do {
                        var effects_sub = effects;
                        // StartSubItem bounds the reader to this entry's length-delimited bytes,
                        // so the inner Read stops at its end. EndSubItem must follow to restore
                        // the outer limit.
                        var token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // Passing null makes every entry a new object rather than a merge into an
                        // earlier one.
                        var effects_sub_inner = Read((TrollsModel.Rules.ApplyEffectRule)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        effects_sub.Add(effects_sub_inner);
                    } while (source.TryReadFieldHeader(delegatedFieldNumber));
                    // If the list existed before, nothing is reassigned since it was changed in
                    // place. Otherwise the new list is stored. Example: Effects is null and three
                    // consecutive field-15 entries arrive, so one new list of three is assigned. A
                    // later field-15 run after other fields appends to that same list.
                    newEffects = object.ReferenceEquals(newEffects, effects) ? (System.Collections.Generic.List<TrollsModel.Rules.ApplyEffectRule>)null : effects;
                    if (newEffects != null) instance.Effects = newEffects;
                    break;
                }
                case 16: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Same repeated-entry pattern as Effects, for field 16. Consecutive entries
                    // are gathered in one loop, and a list that already exists is extended rather
                    // than replaced.
                    var onFinished = instance.OnFinished;
                    var newOnFinished = onFinished;
                    if (onFinished == null) onFinished = new System.Collections.Generic.List<TrollsModel.Rules.ApplyEffectRule>();
                    var delegatedFieldNumber = source.FieldNumber;
                    do {
                        var onFinished_sub = onFinished;
                        var token = ProtoBuf.ProtoReader.StartSubItem(source);
                        var onFinished_sub_inner = Read((TrollsModel.Rules.ApplyEffectRule)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        onFinished_sub.Add(onFinished_sub_inner);
                    } while (source.TryReadFieldHeader(delegatedFieldNumber));
                    newOnFinished = object.ReferenceEquals(newOnFinished, onFinished) ? (System.Collections.Generic.List<TrollsModel.Rules.ApplyEffectRule>)null : onFinished;
                    if (newOnFinished != null) instance.OnFinished = newOnFinished;
                    break;
                }
                case 17: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.InitCooldown = tmp;
                    break;
                }
                case 18: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Decodes the varint as a boolean, with any non-zero value read as true.
                    var tmp = source.ReadBoolean();
                    instance.Continuous = tmp;
                    break;
                }
                case 19: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.ContinuousTickDuration = tmp;
                    break;
                }
                case 20: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // The current Targeting value, possibly null, is handed to its Read overload.
                    // An existing object is merged into rather than replaced. A null one yields a
                    // new object from that overload.
                    var tmp = instance.Targeting;
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    tmp = Read(tmp, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    // The result is stored back only when non-null, so an existing value is never
                    // cleared here.
                    if (tmp != null) instance.Targeting = tmp;
                    break;
                }
                case 21: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.Chance = tmp;
                    break;
                }
                case 23: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // OnCast uses the same repeated-entry handling as Effects and OnFinished,
                    // keyed to field 23.
                    var onCast = instance.OnCast;
                    var newOnCast = onCast;
                    if (onCast == null) onCast = new System.Collections.Generic.List<TrollsModel.Rules.ApplyEffectRule>();
                    var delegatedFieldNumber = source.FieldNumber;
                    do {
                        var onCast_sub = onCast;
                        var token = ProtoBuf.ProtoReader.StartSubItem(source);
                        var onCast_sub_inner = Read((TrollsModel.Rules.ApplyEffectRule)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        onCast_sub.Add(onCast_sub_inner);
                    } while (source.TryReadFieldHeader(delegatedFieldNumber));
                    newOnCast = object.ReferenceEquals(newOnCast, onCast) ? (System.Collections.Generic.List<TrollsModel.Rules.ApplyEffectRule>)null : onCast;
                    if (newOnCast != null) instance.OnCast = newOnCast;
                    break;
                }
                case 25: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadString();
                    if (tmp != null) instance.Logic = tmp;
                    break;
                }
                case 26: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadString();
                    if (tmp != null) instance.VisualName = tmp;
                    break;
                }
                case 27: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Condition is merged the same way as Targeting: read inside a bounded
                    // sub-item and stored back only when the result is not null.
                    var tmp = instance.Condition;
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    tmp = Read(tmp, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (tmp != null) instance.Condition = tmp;
                    break;
                }
                case 28: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // SwapLaneParameters follows the same merge-into-existing pattern as the other
                    // nested messages.
                    var tmp = instance.SwapLaneParameters;
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    tmp = Read(tmp, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (tmp != null) instance.SwapLaneParameters = tmp;
                    break;
                }
                case 29: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = instance.PlayAnimationParameters;
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    tmp = Read(tmp, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (tmp != null) instance.PlayAnimationParameters = tmp;
                    break;
                }
                case 30: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // While is the nested message for field 30, read and stored back with the same
                    // null check.
                    var tmp = instance.While;
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    tmp = Read(tmp, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (tmp != null) instance.While = tmp;
                    break;
                }
                case 31: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // ContinuousTickCount is a plain int32, assigned as read with no lower bound.
                    var tmp = source.ReadInt32();
                    instance.ContinuousTickCount = tmp;
                    break;
                }
                case 32: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadInt32();
                    instance.Level = tmp;
                    break;
                }
                case 34: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.RandomInitCooldown = tmp;
                    break;
                }
                case 35: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    instance.RandomCooldown = tmp;
                    break;
                }
                case 36: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadSingle();
                    // GlobalCooldown is the last known field, 36. Higher numbers go to the default
                    // branch.
                    instance.GlobalCooldown = tmp;
                    break;
                }
                // Unknown field numbers still create the instance, then SkipField discards the
                // payload according to its wire type. Data from other layouts is ignored rather
                // than rejected.
                default: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.SkipField();
                    break;
                }
            }
        }
        // Covers an empty message where the loop never ran. The method then returns a blank object
        // instead of null, so a caller adding the result to a list never adds null from this path.
        if (instance == null) {
            instance = (TrollsModel.Rules.AbilityRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AbilityRule));
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        // Returns the passed-in object when one was given, otherwise the newly created one.
        return instance;
    }
    /// <summary>
    /// Writes the fields of one AchievementLevelRule to dest, in ascending field order 1, 4, 5, 6,
    /// 15, 16, 22, 23, 24, matching the numbers its Read overload expects.
    /// </summary>
    private static void Write(TrollsModel.Rules.AchievementLevelRule obj, ProtoBuf.ProtoWriter dest) {
        // Only the exact type is accepted. A derived type makes ThrowUnexpectedSubtype throw
        // before any bytes are written, since no subtype fields could be written.
        if (((object)obj).GetType() != typeof(TrollsModel.Rules.AchievementLevelRule)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.AchievementLevelRule), ((object)obj).GetType());
        }
        var val_Count = obj.Count;
        // Zero is left out, which costs nothing on reading: a missing field 1 leaves Count at zero
        // on a constructor-less object. Example: Count 0 and MinLevel 5 emit only field 4.
        if (val_Count != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_Count, dest);
        }
        var val_MinLevel = obj.MinLevel;
        if (val_MinLevel != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_MinLevel, dest);
        }
        var val_Name = obj.Name;
        // Only null is left out. An empty string is still written as a zero-length field 5, and on
        // reading it overwrites Name with an empty string rather than leaving null.
        if (val_Name != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(val_Name, dest);
        }
        var val_Index = obj.Index;
        if (val_Index != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_Index, dest);
        }
        var val_Unlock = obj.Unlock;
        if (val_Unlock != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(val_Unlock, dest);
        }
        var val_Conditions = obj.Conditions;
        // A null list writes nothing, and so does an empty one. Each element becomes its own
        // field-16 entry, and Read gathers consecutive entries back into one list.
        if (val_Conditions != null) {
            var val_Conditions_elem = val_Conditions;
            foreach (var val_elem in val_Conditions_elem) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, dest);
                // StartSubItem marks a length-prefixed block. The nested Write fills it, and
                // EndSubItem closes it, so Read can bound each element with StartSubItem.
                var token = ProtoBuf.ProtoWriter.StartSubItem(val_elem, dest);
                // Resolves to the GameProgressConditionRule overload by the element's static type.
                Write(val_elem, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        var val_Loot = obj.Loot;
        if (val_Loot != null) {
            // Loot, like Name, Unlock and ShardLoot, is written whenever it is not null.
            ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(val_Loot, dest);
        }
        var val_LootLevel = obj.LootLevel;
        // LootLevel is skipped at zero, the same rule as Count, MinLevel and Index.
        if (val_LootLevel != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_LootLevel, dest);
        }
        var val_ShardLoot = obj.ShardLoot;
        if (val_ShardLoot != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(val_ShardLoot, dest);
        }
    }
    /// <summary>
    /// Reads back what Write above produces, merging into instance when one is passed. Otherwise it
    /// creates one on the first header or at the end. It handles the same nine field numbers and
    /// skips all others.
    /// </summary>
    private static TrollsModel.Rules.AchievementLevelRule Read(TrollsModel.Rules.AchievementLevelRule instance, ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AchievementLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementLevelRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Count, MinLevel, Index and LootLevel are read as signed int32 varints and
                    // assigned directly, so a repeated field keeps its last value.
                    var tmp = source.ReadInt32();
                    instance.Count = tmp;
                    break;
                }
                case 4: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AchievementLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementLevelRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadInt32();
                    instance.MinLevel = tmp;
                    break;
                }
                case 5: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AchievementLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementLevelRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // A null result keeps any earlier Name. This matches Write, which never emits
                    // a null string.
                    var tmp = source.ReadString();
                    if (tmp != null) instance.Name = tmp;
                    break;
                }
                case 6: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AchievementLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementLevelRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadInt32();
                    instance.Index = tmp;
                    break;
                }
                case 15: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AchievementLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementLevelRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadString();
                    if (tmp != null) instance.Unlock = tmp;
                    break;
                }
                case 16: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AchievementLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementLevelRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Field 16 entries are gathered into Conditions. Consecutive entries are read
                    // in one loop, and an existing list is extended in place instead of being
                    // replaced.
                    var conditions = instance.Conditions;
                    var newConditions = conditions;
                    // A new list is created only when Conditions is null, and it is then assigned
                    // below.
                    if (conditions == null) conditions = new System.Collections.Generic.List<TrollsModel.Rules.GameProgressConditionRule>();
                    var delegatedFieldNumber = source.FieldNumber;
                    do {
                        var conditions_sub = conditions;
                        var token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // Each element is read fresh from null by the GameProgressConditionRule
                        // overload within its own sub-item bounds.
                        var conditions_sub_inner = Read((TrollsModel.Rules.GameProgressConditionRule)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        conditions_sub.Add(conditions_sub_inner);
                    } while (source.TryReadFieldHeader(delegatedFieldNumber));
                    // The property is set only when this call created the list. An existing list
                    // was already changed in place.
                    newConditions = object.ReferenceEquals(newConditions, conditions) ? (System.Collections.Generic.List<TrollsModel.Rules.GameProgressConditionRule>)null : conditions;
                    if (newConditions != null) instance.Conditions = newConditions;
                    break;
                }
                case 22: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AchievementLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementLevelRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadString();
                    if (tmp != null) instance.Loot = tmp;
                    break;
                }
                case 23: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AchievementLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementLevelRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    var tmp = source.ReadInt32();
                    instance.LootLevel = tmp;
                    break;
                }
                case 24: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AchievementLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementLevelRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // ShardLoot, field 24, is the highest number handled here.
                    var tmp = source.ReadString();
                    if (tmp != null) instance.ShardLoot = tmp;
                    break;
                }
                // Unknown numbers, including the gaps between 6 and 15, create the instance if
                // needed and are then skipped.
                default: {
                    if (instance == null) {
                        instance = (TrollsModel.Rules.AchievementLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementLevelRule));
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.SkipField();
                    break;
                }
            }
        }
        // An empty message still yields a non-null AchievementLevelRule with every property at its
        // uninitialized default.
        if (instance == null) {
            instance = (TrollsModel.Rules.AchievementLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementLevelRule));
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
}
