/*
 * Converts a group of rule objects to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader, with static Write methods that emit numbered fields and static Read
 * methods that fill objects from them. Each Write rejects subclasses, leaves out null and default
 * members, and nests child rules as length-prefixed sub-messages by calling another Write between
 * StartSubItem and EndSubItem. Each Read loops over field headers until the reader reports 0,
 * creates its target lazily with GetUninitializedObject and registers it with NoteObject, updates
 * any object passed in, and skips unrecognised field numbers. Every Read shown returns a non-null
 * object, even for an empty message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class TrollsSerializer : TypeModel
{
    #pragma warning disable CS1591, CS0612, CS3021

    /// <summary>
    /// Fills a TimeConversionRule where fields 1 to 4 set GemsPerMinute, GemsPerHour, GemsPerDay
    /// and GemsPerWeek, and any other number is skipped. A non-null obj is updated in place, so
    /// members whose field is absent keep their current values. With a null obj the rule is built
    /// on the first header. Example: a message holding only field 3 with value 24 yields a new rule
    /// with GemsPerDay 24 and the other three still at the zeroed defaults of an uninitialized
    /// object.
    /// </summary>
    private static global::TrollsModel.Rules.TimeConversionRule Read(global::TrollsModel.Rules.TimeConversionRule obj, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        // ReadFieldHeader returns the next field number, or 0 at the end of the message or of the
        // enclosing sub-item, which ends the loop. If the same number appears twice, the later
        // value overwrites the earlier one.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            int num2;
            if (num == 1)
            {
                // The object is made on the first field, whichever branch that is.
                // GetUninitializedObject runs no constructor or field initializer, so every member
                // starts zeroed or null. NoteObject registers the new instance with the reader
                // before any member is set.
                if (obj == null)
                {
                    global::TrollsModel.Rules.TimeConversionRule timeConversionRule = (global::TrollsModel.Rules.TimeConversionRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimeConversionRule));
                    global::ProtoBuf.ProtoReader.NoteObject(timeConversionRule, reader);
                    obj = timeConversionRule;
                }
                // The int is stored as read, with no range check, so negative values pass straight
                // through to the property.
                num2 = reader.ReadInt32();
                obj.GemsPerMinute = num2;
            }
            else if (num == 2)
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.TimeConversionRule timeConversionRule2 = (global::TrollsModel.Rules.TimeConversionRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimeConversionRule));
                    global::ProtoBuf.ProtoReader.NoteObject(timeConversionRule2, reader);
                    obj = timeConversionRule2;
                }
                num2 = reader.ReadInt32();
                obj.GemsPerHour = num2;
            }
            else if (num == 3)
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.TimeConversionRule timeConversionRule3 = (global::TrollsModel.Rules.TimeConversionRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimeConversionRule));
                    global::ProtoBuf.ProtoReader.NoteObject(timeConversionRule3, reader);
                    obj = timeConversionRule3;
                }
                num2 = reader.ReadInt32();
                obj.GemsPerDay = num2;
            }
            else if (num == 4)
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.TimeConversionRule timeConversionRule4 = (global::TrollsModel.Rules.TimeConversionRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimeConversionRule));
                    global::ProtoBuf.ProtoReader.NoteObject(timeConversionRule4, reader);
                    obj = timeConversionRule4;
                }
                num2 = reader.ReadInt32();
                obj.GemsPerWeek = num2;
            }
            else
            {
                // An unknown field number still forces the object to exist before SkipField moves
                // past that field's payload. A message holding only unknown fields therefore
                // yields an empty rule rather than null.
                if (obj == null)
                {
                    global::TrollsModel.Rules.TimeConversionRule timeConversionRule5 = (global::TrollsModel.Rules.TimeConversionRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimeConversionRule));
                    global::ProtoBuf.ProtoReader.NoteObject(timeConversionRule5, reader);
                    obj = timeConversionRule5;
                }
                reader.SkipField();
            }
        }
        // obj can still be null here only when no header was read at all, as for a zero-length
        // sub-message. An empty rule is then returned, so callers never receive null.
        if (obj == null)
        {
            global::TrollsModel.Rules.TimeConversionRule timeConversionRule6 = (global::TrollsModel.Rules.TimeConversionRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimeConversionRule));
            global::ProtoBuf.ProtoReader.NoteObject(timeConversionRule6, reader);
            obj = timeConversionRule6;
        }
        return obj;
    }

    /// <summary>
    /// Writes a TimedContentRule. Only the exact type is accepted, and a subclass throws before any
    /// byte is written. Members equal to 0, null, Daily or None are left out of the
    /// output.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.TimedContentRule obj, global::ProtoBuf.ProtoWriter writer)
    {
        // obj must be non-null, because calling GetType on null throws NullReferenceException
        // before the subtype check runs.
        if (obj.GetType() != typeof(global::TrollsModel.Rules.TimedContentRule))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.TimedContentRule), obj.GetType());
        }
        string name = obj.Name;
        if (name != null)
        {
            // WireType.String marks a length-delimited field. An empty Name is still written as a
            // zero-length string and reads back as empty, and only a null Name is left out.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(name, writer);
        }
        global::TrollsModel.Rules.TimedContentCategory category = obj.Category;
        // Daily is never written. A reader then sees no field 2 and leaves Category at the zeroed
        // value of a freshly created object.
        if (category != global::TrollsModel.Rules.TimedContentCategory.Daily)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32((int)category, writer);
        }
        int num = obj.DaysSinceAccountCreation;
        // A zero count is not written. A reader building a fresh object leaves the member zeroed,
        // so 0 survives the round trip without costing any bytes. A negative count goes out
        // through WriteInt32 as a Variant, which under protobuf's int32 encoding takes ten bytes.
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
        }
        int num2 = obj.DaysSinceLastPremiumPurchase;
        // Same omission rule as DaysSinceAccountCreation: 0 is absent from the output, and any
        // other value, negative included, is written as field 4.
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, writer);
        }
        global::TrollsModel.Rules.YearlyTimedContentRule yearly = obj.Yearly;
        if (yearly != null)
        {
            // StartSubItem opens a length-prefixed block, the nested Write emits the yearly rule's
            // own fields inside it, and EndSubItem closes it with the token StartSubItem returned.
            // Each StartSubItem needs its matching EndSubItem before the next outer field is
            // written, or the lengths of the enclosing message come out wrong.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(yearly, writer);
            TrollsSerializer.Write(yearly, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        global::TrollsModel.Rules.WeeklyTimedContentRule weekly = obj.Weekly;
        if (weekly != null)
        {
            // Weekly is framed the same way under field 7. Field numbers 5 and 8 are not written
            // by this method, and the matching Read passes them to SkipField like any other
            // unknown number.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(weekly, writer);
            TrollsSerializer.Write(weekly, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token2, writer);
        }
        string campaign = obj.Campaign;
        if (campaign != null)
        {
            // Campaign follows the same rule as Name: null is left out, and an empty string is
            // written and reads back as empty.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(campaign, writer);
        }
        int chapterIndex = obj.ChapterIndex;
        // As with the day counts, ChapterIndex 0 is left out, so a reader cannot tell a stored 0
        // from a missing field.
        if (chapterIndex != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(chapterIndex, writer);
        }
        global::TrollsModel.Rules.HolidayEventType holidayEvent = obj.HolidayEvent;
        // None, value 0, is skipped the same way Daily is for field 2.
        if (holidayEvent != global::TrollsModel.Rules.HolidayEventType.None)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32((int)holidayEvent, writer);
        }
    }

    /// <summary>
    /// Reads fields 1, 2, 3, 4, 6, 7, 9, 10 and 11, the numbers Write emits, in whatever order they
    /// arrive, and skips every other number. A passed-in rule is updated in place. Members whose
    /// field is missing keep their current values, which for a freshly created rule are zero or
    /// null.
    /// </summary>
    private static global::TrollsModel.Rules.TimedContentRule Read(global::TrollsModel.Rules.TimedContentRule obj, global::ProtoBuf.ProtoReader reader)
    {
        // These locals only carry each enum value from its cast to the setter. Both are assigned
        // in their branch before being read, so the defaults set here are never used.
        global::TrollsModel.Rules.TimedContentCategory timedContentCategory = default(global::TrollsModel.Rules.TimedContentCategory);
        global::TrollsModel.Rules.HolidayEventType holidayEventType = default(global::TrollsModel.Rules.HolidayEventType);
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            string value;
            if (num == 1)
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.TimedContentRule timedContentRule = (global::TrollsModel.Rules.TimedContentRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimedContentRule));
                    global::ProtoBuf.ProtoReader.NoteObject(timedContentRule, reader);
                    obj = timedContentRule;
                }
                value = reader.ReadString();
                // Only a non-null result replaces Name. Campaign under field 9 uses the same
                // guard.
                if (value != null)
                {
                    obj.Name = value;
                }
            }
            else
            {
                int num2;
                if (num == 2)
                {
                    if (obj == null)
                    {
                        global::TrollsModel.Rules.TimedContentRule timedContentRule2 = (global::TrollsModel.Rules.TimedContentRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimedContentRule));
                        global::ProtoBuf.ProtoReader.NoteObject(timedContentRule2, reader);
                        obj = timedContentRule2;
                    }
                    num2 = reader.ReadInt32();
                    // The cast accepts any int, so a wire value that matches no named
                    // TimedContentCategory member is stored unchanged rather than rejected.
                    timedContentCategory = (global::TrollsModel.Rules.TimedContentCategory)num2;
                    global::TrollsModel.Rules.TimedContentCategory v = timedContentCategory;
                    obj.Category = v;
                }
                else if (num == 3)
                {
                    if (obj == null)
                    {
                        global::TrollsModel.Rules.TimedContentRule timedContentRule3 = (global::TrollsModel.Rules.TimedContentRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimedContentRule));
                        global::ProtoBuf.ProtoReader.NoteObject(timedContentRule3, reader);
                        obj = timedContentRule3;
                    }
                    num2 = reader.ReadInt32();
                    obj.DaysSinceAccountCreation = num2;
                }
                else if (num == 4)
                {
                    if (obj == null)
                    {
                        global::TrollsModel.Rules.TimedContentRule timedContentRule4 = (global::TrollsModel.Rules.TimedContentRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimedContentRule));
                        global::ProtoBuf.ProtoReader.NoteObject(timedContentRule4, reader);
                        obj = timedContentRule4;
                    }
                    num2 = reader.ReadInt32();
                    obj.DaysSinceLastPremiumPurchase = num2;
                }
                else if (num == 6)
                {
                    if (obj == null)
                    {
                        global::TrollsModel.Rules.TimedContentRule timedContentRule5 = (global::TrollsModel.Rules.TimedContentRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimedContentRule));
                        global::ProtoBuf.ProtoReader.NoteObject(timedContentRule5, reader);
                        obj = timedContentRule5;
                    }
                    // The current Yearly is passed to Read as the target, and only a non-null
                    // result replaces the member. StartSubItem limits the reader to the nested
                    // message so that the inner loop sees 0 at its end, and EndSubItem returns the
                    // reader to the enclosing message. The two must bracket the call in this
                    // order.
                    global::TrollsModel.Rules.YearlyTimedContentRule yearly = obj.Yearly;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::TrollsModel.Rules.YearlyTimedContentRule obj2 = TrollsSerializer.Read(yearly, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    global::TrollsModel.Rules.YearlyTimedContentRule value2 = obj2;
                    if (value2 != null)
                    {
                        obj.Yearly = value2;
                    }
                }
                else if (num == 7)
                {
                    if (obj == null)
                    {
                        global::TrollsModel.Rules.TimedContentRule timedContentRule6 = (global::TrollsModel.Rules.TimedContentRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimedContentRule));
                        global::ProtoBuf.ProtoReader.NoteObject(timedContentRule6, reader);
                        obj = timedContentRule6;
                    }
                    // Same bracketing as Yearly, applied to Weekly under field 7, with the
                    // existing Weekly passed in as the target.
                    global::TrollsModel.Rules.WeeklyTimedContentRule weekly = obj.Weekly;
                    global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::TrollsModel.Rules.WeeklyTimedContentRule obj3 = TrollsSerializer.Read(weekly, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    global::TrollsModel.Rules.WeeklyTimedContentRule value3 = obj3;
                    if (value3 != null)
                    {
                        obj.Weekly = value3;
                    }
                }
                else if (num == 9)
                {
                    if (obj == null)
                    {
                        global::TrollsModel.Rules.TimedContentRule timedContentRule7 = (global::TrollsModel.Rules.TimedContentRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimedContentRule));
                        global::ProtoBuf.ProtoReader.NoteObject(timedContentRule7, reader);
                        obj = timedContentRule7;
                    }
                    value = reader.ReadString();
                    if (value != null)
                    {
                        obj.Campaign = value;
                    }
                }
                else if (num == 10)
                {
                    if (obj == null)
                    {
                        global::TrollsModel.Rules.TimedContentRule timedContentRule8 = (global::TrollsModel.Rules.TimedContentRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimedContentRule));
                        global::ProtoBuf.ProtoReader.NoteObject(timedContentRule8, reader);
                        obj = timedContentRule8;
                    }
                    num2 = reader.ReadInt32();
                    // Read ChapterIndex as a plain int; a later field 10 overwrites an earlier
                    // one.
                    obj.ChapterIndex = num2;
                }
                else if (num == 11)
                {
                    if (obj == null)
                    {
                        global::TrollsModel.Rules.TimedContentRule timedContentRule9 = (global::TrollsModel.Rules.TimedContentRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimedContentRule));
                        global::ProtoBuf.ProtoReader.NoteObject(timedContentRule9, reader);
                        obj = timedContentRule9;
                    }
                    num2 = reader.ReadInt32();
                    // Any int is cast to HolidayEventType without a range check, just as Category
                    // is under field 2.
                    holidayEventType = (global::TrollsModel.Rules.HolidayEventType)num2;
                    global::TrollsModel.Rules.HolidayEventType v2 = holidayEventType;
                    obj.HolidayEvent = v2;
                }
                else
                {
                    if (obj == null)
                    {
                        global::TrollsModel.Rules.TimedContentRule timedContentRule10 = (global::TrollsModel.Rules.TimedContentRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimedContentRule));
                        global::ProtoBuf.ProtoReader.NoteObject(timedContentRule10, reader);
                        obj = timedContentRule10;
                    }
                    // Field numbers 5 and 8, and any other unlisted number, are skipped here after
                    // the object has been created.
                    reader.SkipField();
                }
            }
        }
        // Same empty-message fallback as the TimeConversionRule reader: a message with no fields
        // yields a new, all-default rule.
        if (obj == null)
        {
            global::TrollsModel.Rules.TimedContentRule timedContentRule11 = (global::TrollsModel.Rules.TimedContentRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TimedContentRule));
            global::ProtoBuf.ProtoReader.NoteObject(timedContentRule11, reader);
            obj = timedContentRule11;
        }
        return obj;
    }

    /// <summary>
    /// Writes a TriggerConditionRule, which has only Category as field 1. A subclass throws before
    /// anything is written, and a null Category writes no field, so the parent still emits a header
    /// and an empty sub-message.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.TriggerConditionRule obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::TrollsModel.Rules.TriggerConditionRule))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.TriggerConditionRule), obj.GetType());
        }
        string category = obj.Category;
        if (category != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(category, writer);
        }
    }

    /// <summary>
    /// Reads the single Category field and skips the rest. It returns the obj it was given when
    /// that is non-null and otherwise creates one, so the TriggerRule reader always gets a non-null
    /// conditions object back.
    /// </summary>
    private static global::TrollsModel.Rules.TriggerConditionRule Read(global::TrollsModel.Rules.TriggerConditionRule obj, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            if (num == 1)
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.TriggerConditionRule triggerConditionRule = (global::TrollsModel.Rules.TriggerConditionRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TriggerConditionRule));
                    global::ProtoBuf.ProtoReader.NoteObject(triggerConditionRule, reader);
                    obj = triggerConditionRule;
                }
                string text = reader.ReadString();
                if (text != null)
                {
                    obj.Category = text;
                }
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.TriggerConditionRule triggerConditionRule2 = (global::TrollsModel.Rules.TriggerConditionRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TriggerConditionRule));
                    global::ProtoBuf.ProtoReader.NoteObject(triggerConditionRule2, reader);
                    obj = triggerConditionRule2;
                }
                reader.SkipField();
            }
        }
        if (obj == null)
        {
            global::TrollsModel.Rules.TriggerConditionRule triggerConditionRule3 = (global::TrollsModel.Rules.TriggerConditionRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TriggerConditionRule));
            global::ProtoBuf.ProtoReader.NoteObject(triggerConditionRule3, reader);
            obj = triggerConditionRule3;
        }
        return obj;
    }

    /// <summary>
    /// Writes Type as field 1, Conditions as a nested message under field 2, then one field 3 entry
    /// for each effect. A subclass throws before any byte is written.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.TriggerRule obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::TrollsModel.Rules.TriggerRule))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.TriggerRule), obj.GetType());
        }
        global::TrollsModel.Rules.UnitEffectTriggerType type = obj.Type;
        // None, value 0, is omitted. A reader then leaves Type at the zeroed value of a new object.
        if (type != global::TrollsModel.Rules.UnitEffectTriggerType.None)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32((int)type, writer);
        }
        global::TrollsModel.Rules.TriggerConditionRule conditions = obj.Conditions;
        if (conditions != null)
        {
            // Conditions is framed by StartSubItem and EndSubItem around the nested Write, and it
            // is written only when non-null. A present but empty conditions object still produces
            // an empty field 2.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(conditions, writer);
            TrollsSerializer.Write(conditions, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        List<global::TrollsModel.Rules.ApplyEffectRule> effects = obj.Effects;
        if (effects != null)
        {
            List<global::TrollsModel.Rules.ApplyEffectRule> list = effects;
            // Each effect gets its own field 3 header and length-prefixed block, so the list is
            // stored as repeated entries in list order. An empty list writes nothing, exactly as a
            // null list does, so a reader building a fresh object leaves Effects null in both
            // cases.
            for (int i = 0; i < list.Count; i++)
            {
                global::TrollsModel.Rules.ApplyEffectRule applyEffectRule = list[i];
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(applyEffectRule, writer);
                TrollsSerializer.Write(applyEffectRule, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token2, writer);
            }
        }
    }

    /// <summary>
    /// Reads a TriggerRule. Conditions are merged into the existing object. Effects are appended.
    /// </summary>
    private static global::TrollsModel.Rules.TriggerRule Read(global::TrollsModel.Rules.TriggerRule obj, global::ProtoBuf.ProtoReader reader)
    {
        // Holds only the cast result, and it is overwritten before any use.
        global::TrollsModel.Rules.UnitEffectTriggerType unitEffectTriggerType = default(global::TrollsModel.Rules.UnitEffectTriggerType);
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            if (num == 1)
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.TriggerRule triggerRule = (global::TrollsModel.Rules.TriggerRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TriggerRule));
                    global::ProtoBuf.ProtoReader.NoteObject(triggerRule, reader);
                    obj = triggerRule;
                }
                int num2 = reader.ReadInt32();
                // The cast takes any int, so an unnamed UnitEffectTriggerType value is kept as is.
                unitEffectTriggerType = (global::TrollsModel.Rules.UnitEffectTriggerType)num2;
                global::TrollsModel.Rules.UnitEffectTriggerType v = unitEffectTriggerType;
                obj.Type = v;
            }
            else if (num == 2)
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.TriggerRule triggerRule2 = (global::TrollsModel.Rules.TriggerRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TriggerRule));
                    global::ProtoBuf.ProtoReader.NoteObject(triggerRule2, reader);
                    obj = triggerRule2;
                }
                // The existing Conditions is passed in as the target, and
                // Read(TriggerConditionRule) updates it in place. A second field 2 therefore
                // merges into the same object instead of replacing it, and with no existing
                // instance one is created and then assigned.
                global::TrollsModel.Rules.TriggerConditionRule conditions = obj.Conditions;
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                global::TrollsModel.Rules.TriggerConditionRule obj2 = TrollsSerializer.Read(conditions, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                global::TrollsModel.Rules.TriggerConditionRule value = obj2;
                if (value != null)
                {
                    obj.Conditions = value;
                }
            }
            else if (num == 3)
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.TriggerRule triggerRule3 = (global::TrollsModel.Rules.TriggerRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TriggerRule));
                    global::ProtoBuf.ProtoReader.NoteObject(triggerRule3, reader);
                    obj = triggerRule3;
                }
                List<global::TrollsModel.Rules.ApplyEffectRule> effects = obj.Effects;
                // list remembers the list that was on the object before this run. A new list is
                // made only when Effects is null, which is always the case for an object just
                // created by GetUninitializedObject, since no initializer has run.
                List<global::TrollsModel.Rules.ApplyEffectRule> list = effects;
                if (effects == null)
                {
                    effects = new List<global::TrollsModel.Rules.ApplyEffectRule>();
                }
                // FieldNumber is the number of the header just consumed. TryReadFieldHeader
                // advances only when the next header carries this same number, so a run of
                // consecutive field 3 entries is read in one pass and any other header is left for
                // the outer loop.
                int fieldNumber = reader.FieldNumber;
                do
                {
                    List<global::TrollsModel.Rules.ApplyEffectRule> list2 = effects;
                    global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Each element is read with a null target, so no existing element is merged
                    // into. Whatever Read returns is appended in wire order.
                    global::TrollsModel.Rules.ApplyEffectRule obj3 = TrollsSerializer.Read((global::TrollsModel.Rules.ApplyEffectRule)null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    list2.Add(obj3);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
                // Only a list created in this branch is assigned back, because an existing list
                // has already been extended in place. Example: with Effects null and three
                // consecutive field 3 entries, a new three-item list is set on obj. With Effects
                // holding one item and two entries, the same list grows to three and no assignment
                // happens.
                list = ((list != effects) ? effects : null);
                if (list != null)
                {
                    obj.Effects = list;
                }
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.TriggerRule triggerRule4 = (global::TrollsModel.Rules.TriggerRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TriggerRule));
                    global::ProtoBuf.ProtoReader.NoteObject(triggerRule4, reader);
                    obj = triggerRule4;
                }
                reader.SkipField();
            }
        }
        if (obj == null)
        {
            global::TrollsModel.Rules.TriggerRule triggerRule5 = (global::TrollsModel.Rules.TriggerRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.TriggerRule));
            global::ProtoBuf.ProtoReader.NoteObject(triggerRule5, reader);
            obj = triggerRule5;
        }
        return obj;
    }

    /// <summary>
    /// Writes Name as field 1 and each scene as its own field 2 sub-message in list order. A
    /// subclass throws first, and a null Name or Scenes list writes nothing.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.UIRule obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::TrollsModel.Rules.UIRule))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.UIRule), obj.GetType());
        }
        string name = obj.Name;
        if (name != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(name, writer);
        }
        List<global::TrollsModel.Rules.SceneRule> scenes = obj.Scenes;
        if (scenes != null)
        {
            List<global::TrollsModel.Rules.SceneRule> list = scenes;
            for (int i = 0; i < list.Count; i++)
            {
                global::TrollsModel.Rules.SceneRule sceneRule = list[i];
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(sceneRule, writer);
                TrollsSerializer.Write(sceneRule, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Reads Name from field 1 and appends scenes from each run of field 2 entries, skipping other
    /// numbers. The list handling matches the Effects handling in the TriggerRule reader.
    /// </summary>
    private static global::TrollsModel.Rules.UIRule Read(global::TrollsModel.Rules.UIRule obj, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            if (num == 1)
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.UIRule uirule = (global::TrollsModel.Rules.UIRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UIRule));
                    global::ProtoBuf.ProtoReader.NoteObject(uirule, reader);
                    obj = uirule;
                }
                string text = reader.ReadString();
                if (text != null)
                {
                    // Only a non-null string replaces Name; a later field 1 overwrites an earlier
                    // one.
                    obj.Name = text;
                }
            }
            else if (num == 2)
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.UIRule uirule2 = (global::TrollsModel.Rules.UIRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UIRule));
                    global::ProtoBuf.ProtoReader.NoteObject(uirule2, reader);
                    obj = uirule2;
                }
                List<global::TrollsModel.Rules.SceneRule> scenes = obj.Scenes;
                List<global::TrollsModel.Rules.SceneRule> list = scenes;
                if (scenes == null)
                {
                    scenes = new List<global::TrollsModel.Rules.SceneRule>();
                }
                // Same run-of-headers loop as for Effects: each scene is read with a null target
                // and added. If field 2 entries are split by another field, this branch runs again
                // and appends to the list now stored on obj, so every entry is kept.
                int fieldNumber = reader.FieldNumber;
                do
                {
                    List<global::TrollsModel.Rules.SceneRule> list2 = scenes;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::TrollsModel.Rules.SceneRule obj2 = TrollsSerializer.Read((global::TrollsModel.Rules.SceneRule)null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    list2.Add(obj2);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
                // The list is assigned only when it was created in this branch. An existing Scenes
                // list has already been extended in place.
                list = ((list != scenes) ? scenes : null);
                if (list != null)
                {
                    obj.Scenes = list;
                }
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.UIRule uirule3 = (global::TrollsModel.Rules.UIRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UIRule));
                    global::ProtoBuf.ProtoReader.NoteObject(uirule3, reader);
                    obj = uirule3;
                }
                reader.SkipField();
            }
        }
        if (obj == null)
        {
            global::TrollsModel.Rules.UIRule uirule4 = (global::TrollsModel.Rules.UIRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.UIRule));
            global::ProtoBuf.ProtoReader.NoteObject(uirule4, reader);
            obj = uirule4;
        }
        return obj;
    }

    /// <summary>
    /// Writes the string members Name, Idle, Death, ReadyIdle and Spawn as fields 1, 2, 3, 6 and 7,
    /// and PreviewAnimations as repeated field 4. Each null member is left out, and field number 5
    /// is not written. A subclass throws before any output.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.UnitAnimationRule obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::TrollsModel.Rules.UnitAnimationRule))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.UnitAnimationRule), obj.GetType());
        }
        string name = obj.Name;
        if (name != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(name, writer);
        }
        string idle = obj.Idle;
        if (idle != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(idle, writer);
        }
        string death = obj.Death;
        if (death != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(death, writer);
        }
        List<string> previewAnimations = obj.PreviewAnimations;
        if (previewAnimations != null)
        {
            List<string> list = previewAnimations;
            // Each preview animation becomes its own field 4 entry in list order, with no packing.
            // An empty list writes nothing, the same as a null list.
            for (int i = 0; i < list.Count; i++)
            {
                string value = list[i];
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(value, writer);
            }
        }
        string readyIdle = obj.ReadyIdle;
        if (readyIdle != null)
        {
            // ReadyIdle comes after the list so that output stays in ascending field order. The
            // readers shown dispatch on each header as it arrives, so they do not depend on this
            // order.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(readyIdle, writer);
        }
        string spawn = obj.Spawn;
        if (spawn != null)
        {
            // Spawn is the last field written. Because each string is written only when non-null,
            // an all-null rule produces no bytes at all.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(spawn, writer);
        }
    }

    #pragma warning restore CS1591, CS0612, CS3021
}
