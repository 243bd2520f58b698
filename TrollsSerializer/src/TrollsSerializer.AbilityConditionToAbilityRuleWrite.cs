/*
 * Hand-written protobuf encoding for ability rule types, built on protobuf-net's ProtoWriter and
 * ProtoReader. Each Write method first insists on the exact runtime type. It then emits a field
 * only when its value differs from the default (non-zero, true or non-null), so an all-default
 * object encodes to zero bytes. Nested rules are written as length-prefixed sub-items by calling
 * the matching Write overload between StartSubItem and EndSubItem. Each Read method loops over
 * field headers, creates the instance on the first field (or after the loop if there were none),
 * and skips unknown field numbers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TrollsModel.Rules;

public sealed partial class TrollsSerializer : TypeModel
{
    private static void Write(AbilityConditionRule value, ProtoWriter writer)
    {
        // The comparison is exact, so a subclass instance is rejected through
        // ThrowUnexpectedSubtype and its base fields are not written.
        if (value.GetType() != typeof(AbilityConditionRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(AbilityConditionRule), value.GetType());
        }

        AbilityConditionType type = value.Type;
        // Condition type 0 is the default and is never written.
        if (type != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            int typeValue = (int)type;
            ProtoWriter.WriteInt32(typeValue, writer);
        }

        // False is the default, so only true is written; on read, an absent field leaves Once
        // false because the uninitialized object starts zeroed.
        bool once = value.Once;
        if (once)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(once, writer);
        }

        float conditionValue = value.Value;
        // -0f compares equal to 0f and is therefore omitted as well, while NaN is not equal to 0f
        // and is written.
        if (conditionValue != 0f)
        {
            // Fixed32 puts the float's four IEEE 754 bytes on the wire, not a varint.
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(conditionValue, writer);
        }

        string buffName = value.BuffName;
        if (buffName != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(buffName, writer);
        }
    }

    /// <summary>
    /// The caller may pass an existing instance to merge into. Fields found in the stream overwrite
    /// its properties, and fields that are absent leave them unchanged.
    /// </summary>
    private static AbilityConditionRule Read(AbilityConditionRule value, ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends the
        // loop.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                // GetUninitializedObject runs no constructor and no field initializers, so every
                // field not found in the stream stays zero, false or null.
                AbilityConditionRule created = (AbilityConditionRule)BclHelpers.GetUninitializedObject(typeof(AbilityConditionRule));
                // NoteObject registers the new instance with the reader right after creation,
                // before any fields are assigned.
                ProtoReader.NoteObject(created, reader);
                value = created;
            }

            switch (field)
            {
                case 1:
                    int typeValue = reader.ReadInt32();
                    value.Type = (AbilityConditionType)typeValue;
                    break;
                case 2:
                    value.Once = reader.ReadBoolean();
                    break;
                case 3:
                    value.Value = reader.ReadSingle();
                    break;
                case 4:
                    string buffName = reader.ReadString();
                    // A null result leaves the current BuffName in place instead of clearing it.
                    if (buffName != null)
                    {
                        value.BuffName = buffName;
                    }
                    break;
                default:
                    // Unknown field numbers are skipped rather than rejected, so data carrying
                    // extra fields still loads.
                    reader.SkipField();
                    break;
            }
        }

        // This branch handles an empty message. For example, a condition with Type 0, Once false,
        // Value 0 and BuffName null writes no bytes, so the loop never runs, and a fresh instance
        // is returned here rather than null.
        if (value == null)
        {
            AbilityConditionRule created = (AbilityConditionRule)BclHelpers.GetUninitializedObject(typeof(AbilityConditionRule));
            ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Only field 1 exists, so a null Animation produces an empty sub-message.
    /// </summary>
    private static void Write(AbilityParametersPlayAnimationRule value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(AbilityParametersPlayAnimationRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(AbilityParametersPlayAnimationRule), value.GetType());
        }

        string animation = value.Animation;
        if (animation != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(animation, writer);
        }
    }

    /// <summary>
    /// Same lazy-creation pattern as the condition reader, with one known field.
    /// </summary>
    private static AbilityParametersPlayAnimationRule Read(AbilityParametersPlayAnimationRule value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                AbilityParametersPlayAnimationRule created = (AbilityParametersPlayAnimationRule)BclHelpers.GetUninitializedObject(typeof(AbilityParametersPlayAnimationRule));
                ProtoReader.NoteObject(created, reader);
                value = created;
            }

            if (field == 1)
            {
                string animation = reader.ReadString();
                if (animation != null)
                {
                    value.Animation = animation;
                }
            }
            else
            {
                reader.SkipField();
            }
        }

        if (value == null)
        {
            AbilityParametersPlayAnimationRule created = (AbilityParametersPlayAnimationRule)BclHelpers.GetUninitializedObject(typeof(AbilityParametersPlayAnimationRule));
            ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// All four fields are int32 varints, each omitted when zero.
    /// </summary>
    private static void Write(AbilityParametersSwapLaneRule value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(AbilityParametersSwapLaneRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(AbilityParametersSwapLaneRule), value.GetType());
        }

        AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode mode = value.Mode;
        if (mode != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            int modeValue = (int)mode;
            // Mode 0 is the default and is not written.
            ProtoWriter.WriteInt32(modeValue, writer);
        }

        // A negative int32 written as a Variant is sign-extended to ten bytes under protobuf
        // rules, so a MinLane of -1 costs ten bytes plus its header.
        int minLane = value.MinLane;
        if (minLane != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(minLane, writer);
        }

        int maxLane = value.MaxLane;
        if (maxLane != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(maxLane, writer);
        }

        int targetColumn = value.TargetColumn;
        if (targetColumn != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(targetColumn, writer);
        }
    }

    /// <summary>
    /// A missing lane field keeps the zero from the uninitialized object, which matches the writer
    /// omitting zeros.
    /// </summary>
    private static AbilityParametersSwapLaneRule Read(AbilityParametersSwapLaneRule value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                AbilityParametersSwapLaneRule created = (AbilityParametersSwapLaneRule)BclHelpers.GetUninitializedObject(typeof(AbilityParametersSwapLaneRule));
                ProtoReader.NoteObject(created, reader);
                value = created;
            }

            switch (field)
            {
                case 1:
                    int modeValue = reader.ReadInt32();
                    value.Mode = (AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode)modeValue;
                    break;
                case 2:
                    value.MinLane = reader.ReadInt32();
                    break;
                case 3:
                    value.MaxLane = reader.ReadInt32();
                    break;
                case 4:
                    value.TargetColumn = reader.ReadInt32();
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }

        if (value == null)
        {
            AbilityParametersSwapLaneRule created = (AbilityParametersSwapLaneRule)BclHelpers.GetUninitializedObject(typeof(AbilityParametersSwapLaneRule));
            ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Field numbers are written in ascending order. Numbers 2, 9, 22, 24 and 33 are not emitted
    /// here, and a reader using the skip-on-default pattern passes over them.
    /// </summary>
    private static void Write(AbilityRule value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(AbilityRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(AbilityRule), value.GetType());
        }

        string name = value.Name;
        if (name != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(name, writer);
        }

        // Each float goes through WriteSingleField, which drops zeros exactly like the inline
        // checks in the other writers.
        WriteSingleField(3, value.ChargeUp, writer);
        WriteSingleField(4, value.Duration, writer);
        WriteSingleField(5, value.Cooldown, writer);
        WriteSingleField(6, value.CastTime, writer);

        int multiAction = value.MultiAction;
        if (multiAction != 0)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteInt32(multiAction, writer);
        }

        WriteSingleField(8, value.FinishTime, writer);
        WriteSingleField(10, value.MeleeFrontRange, writer);
        WriteSingleField(11, value.MeleeBackRange, writer);
        WriteSingleField(12, value.AttackSpeedBonus, writer);
        WriteSingleField(13, value.MoveSpeedBonus, writer);
        WriteSingleField(14, value.DamageBonus, writer);

        // Effects and OnFinished share one helper and differ only in field number. A null list and
        // an empty list both produce no bytes, so a reader cannot tell them apart.
        WriteEffects(15, value.Effects, writer);
        WriteEffects(16, value.OnFinished, writer);

        WriteSingleField(17, value.InitCooldown, writer);

        bool continuous = value.Continuous;
        if (continuous)
        {
            ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(continuous, writer);
        }

        WriteSingleField(19, value.ContinuousTickDuration, writer);

        // The order header, StartSubItem, Write, EndSubItem is required. StartSubItem opens the
        // length-delimited region and EndSubItem completes its length, so skipping EndSubItem
        // would leave the outer message malformed.
        TargetingRule targeting = value.Targeting;
        if (targeting != null)
        {
            ProtoWriter.WriteFieldHeader(20, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(targeting, writer);
            // Overload resolution picks the Write method whose parameter is TargetingRule, based
            // on the static type of targeting.
            Write(targeting, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        WriteSingleField(21, value.Chance, writer);

        WriteEffects(23, value.OnCast, writer);

        string logic = value.Logic;
        if (logic != null)
        {
            ProtoWriter.WriteFieldHeader(25, WireType.String, writer);
            ProtoWriter.WriteString(logic, writer);
        }

        string visualName = value.VisualName;
        if (visualName != null)
        {
            ProtoWriter.WriteFieldHeader(26, WireType.String, writer);
            ProtoWriter.WriteString(visualName, writer);
        }

        // Condition and While are both AbilityConditionRule and reuse the same writer,
        // distinguished only by field numbers 27 and 30.
        AbilityConditionRule condition = value.Condition;
        if (condition != null)
        {
            ProtoWriter.WriteFieldHeader(27, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(condition, writer);
            Write(condition, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        AbilityParametersSwapLaneRule swapLaneParameters = value.SwapLaneParameters;
        if (swapLaneParameters != null)
        {
            ProtoWriter.WriteFieldHeader(28, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(swapLaneParameters, writer);
            Write(swapLaneParameters, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        AbilityParametersPlayAnimationRule playAnimationParameters = value.PlayAnimationParameters;
        if (playAnimationParameters != null)
        {
            ProtoWriter.WriteFieldHeader(29, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(playAnimationParameters, writer);
            Write(playAnimationParameters, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        AbilityConditionRule whileCondition = value.While;
        if (whileCondition != null)
        {
            ProtoWriter.WriteFieldHeader(30, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(whileCondition, writer);
            Write(whileCondition, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        int continuousTickCount = value.ContinuousTickCount;
        if (continuousTickCount != 0)
        {
            ProtoWriter.WriteFieldHeader(31, WireType.Variant, writer);
            ProtoWriter.WriteInt32(continuousTickCount, writer);
        }

        int level = value.Level;
        if (level != 0)
        {
            ProtoWriter.WriteFieldHeader(32, WireType.Variant, writer);
            ProtoWriter.WriteInt32(level, writer);
        }

        WriteSingleField(34, value.RandomInitCooldown, writer);
        WriteSingleField(35, value.RandomCooldown, writer);
        WriteSingleField(36, value.GlobalCooldown, writer);
    }

    /// <summary>
    /// Worked example: a Cooldown of 1.5f in field 5 writes tag (5 &lt;&lt; 3) | 5 = 45, one varint
    /// byte, followed by four float bytes. For field 36 the tag is (36 &lt;&lt; 3) | 5 = 293, which
    /// needs two varint bytes.
    /// </summary>
    private static void WriteSingleField(int fieldNumber, float fieldValue, ProtoWriter writer)
    {
        if (fieldValue != 0f)
        {
            ProtoWriter.WriteFieldHeader(fieldNumber, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(fieldValue, writer);
        }
    }

    /// <summary>
    /// Elements are written as an unpacked repeated message: each element gets its own header and
    /// its own length-prefixed sub-item. A reader therefore sees the field number once per element,
    /// in list order.
    /// </summary>
    private static void WriteEffects(int fieldNumber, List<ApplyEffectRule> effects, ProtoWriter writer)
    {
        if (effects == null)
        {
            return;
        }

        foreach (ApplyEffectRule effect in effects)
        {
            // WireType.String is the protobuf length-delimited wire type, used here for embedded
            // messages rather than text.
            ProtoWriter.WriteFieldHeader(fieldNumber, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(effect, writer);
            Write(effect, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }
}
