/*
 * Converts four tutorial rule types to and from the protobuf wire format using protobuf-net's
 * ProtoReader and ProtoWriter. Each Write method emits the members of exactly one type under fixed
 * field numbers and leaves out members that hold their default value. Each Read method loops over
 * field headers until the current message ends, creates its object only when needed, and merges
 * into any instance it is given. Nested rules are handled by calling the overload that matches the
 * member's static type, between StartSubItem and EndSubItem calls. The reader or writer passed
 * down the recursion holds the stream position, so every start must be paired with its matching
 * end.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

// Read for key 139 (TutorialActionRule), Write and Read for keys 140 (TutorialEventRule) to 142
// (TutorialRule), Write for key 143 (WorldmapFocusRule).
public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Fills obj, or a new instance when obj is null, from one message's fields until the reader
    /// reports the end of the current message or sub-item. Because a passed instance is updated in
    /// place, a caller can merge several encodings into one object. The result is never null: the
    /// object is created on the first field, or after the loop if no field arrived.
    /// </summary>
    static TrollsModel.TutorialRules.TutorialActionRule Read(TrollsModel.TutorialRules.TutorialActionRule obj, ProtoBuf.ProtoReader reader)
    {
        // ReadFieldHeader returns 0 at the end of the enclosing message or sub-item, which ends
        // the loop. Fields may arrive in any order, and a later copy of a scalar field overwrites
        // an earlier one.
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    // The instance is created only when the first field is seen, bypassing
                    // constructors, and is registered with the reader through NoteObject before
                    // any member is set. Every case repeats this, so whichever field comes first
                    // builds the object.
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialActionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialActionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The enum travels as a plain varint integer and is cast without a range
                    // check, so a number outside the declared ActionId values is stored as it is.
                    obj.Id = (TrollsModel.TutorialRules.ActionId)reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialActionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialActionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp2 = reader.ReadString();
                    // A null string leaves Entity unchanged, which keeps any value already on a
                    // merged instance.
                    if (tmp2 != null) obj.Entity = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialActionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialActionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Force = reader.ReadBoolean();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialActionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialActionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Arrow = reader.ReadBoolean();
                    break;
                // Number 5 has no case, so a field 5 in the input falls to default and is skipped.
                case 6:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialActionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialActionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Tap = reader.ReadBoolean();
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialActionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialActionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Text = reader.ReadBoolean();
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialActionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialActionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The current Focus is passed to the TutorialFocusRule overload so that a
                    // second field 8 merges into the first instead of replacing it.
                    TrollsModel.TutorialRules.TutorialFocusRule tmp8 = obj.Focus;
                    // StartSubItem limits the reader to this length-delimited field. The token
                    // must be passed back to EndSubItem after the nested read, or the outer
                    // message would resume at the wrong position.
                    SubItemToken token8 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp8 = Read(tmp8, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token8, reader);
                    // The nested Read always returns an instance, so after any field 8 Focus is
                    // set, even when the sub-message was empty.
                    if (tmp8 != null) obj.Focus = tmp8;
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialActionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialActionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.PushType = (TrollsModel.Push.PushType)reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialActionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialActionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Unknown numbers are skipped according to their wire type, so data with extra
                    // fields still reads. The instance is created first, so a message made only of
                    // unknown fields still yields an object.
                    reader.SkipField();
                    break;
            }
        // An empty message, such as a zero-length sub-item, reaches this point with obj still
        // null, and this line builds the empty instance.
        if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialActionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialActionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Emits the four members of a TutorialEventRule in ascending field order and omits each one
    /// that holds its default. obj must not be null, because GetType is called on it before
    /// anything else.
    /// </summary>
    static void Write(TrollsModel.TutorialRules.TutorialEventRule obj, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is accepted. A subclass instance goes to ThrowUnexpectedSubtype,
        // since this method writes only the members declared for this type.
        if (obj.GetType() != typeof(TrollsModel.TutorialRules.TutorialEventRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.TutorialRules.TutorialEventRule), obj.GetType());
        TrollsModel.TutorialRules.GuideRule tmpGuide;
        tmpGuide = obj.Guide;
        // A null Guide writes nothing, so after reading, the member keeps whatever the new or
        // merged instance had.
        if (tmpGuide != null)
        {
            // Nested messages use the length-delimited String wire type. StartSubItem and
            // EndSubItem let the writer record the byte length of everything the inner Write emits
            // between them.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpGuide, writer);
            Write(tmpGuide, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        string tmpTutorial;
        tmpTutorial = obj.Tutorial;
        if (tmpTutorial != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpTutorial, writer);
        }
        float tmpDelay;
        tmpDelay = obj.Delay;
        // The float test treats -0.0 as equal to 0, so negative zero is not written and reads back
        // as absent. NaN compares unequal to 0 and is therefore written.
        if (tmpDelay != (float)0)
        {
            // Fixed32 stores the float as four bytes, so a non-zero delay always costs five bytes
            // including its one-byte header.
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpDelay, writer);
        }
        TrollsModel.TutorialRules.WorldmapFocusRule tmpWorldmapFocus;
        tmpWorldmapFocus = obj.WorldmapFocus;
        if (tmpWorldmapFocus != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpWorldmapFocus, writer);
            Write(tmpWorldmapFocus, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
    }
    /// <summary>
    /// Uses the same create-and-merge pattern as the action reader and recurses into the Guide and
    /// WorldmapFocus overloads for the nested fields 1 and 4.
    /// </summary>
    static TrollsModel.TutorialRules.TutorialEventRule Read(TrollsModel.TutorialRules.TutorialEventRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialEventRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialEventRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.TutorialRules.GuideRule tmp1 = obj.Guide;
                    SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp1 = Read(tmp1, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token1, reader);
                    if (tmp1 != null) obj.Guide = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialEventRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialEventRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp2 = reader.ReadString();
                    if (tmp2 != null) obj.Tutorial = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialEventRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialEventRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // ReadSingle expects the four-byte Fixed32 layout that the writer above
                    // produces for field 3.
                    obj.Delay = reader.ReadSingle();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialEventRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialEventRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.TutorialRules.WorldmapFocusRule tmp4 = obj.WorldmapFocus;
                    SubItemToken token4 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp4 = Read(tmp4, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token4, reader);
                    if (tmp4 != null) obj.WorldmapFocus = tmp4;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialEventRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialEventRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialEventRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialEventRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the seven focus members under numbers 1 to 7, the three integers as varints and the
    /// four floats as Fixed32. Any member equal to zero is skipped.
    /// </summary>
    static void Write(TrollsModel.TutorialRules.TutorialFocusRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.TutorialRules.TutorialFocusRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.TutorialRules.TutorialFocusRule), obj.GetType());
        int tmpDiameter;
        tmpDiameter = obj.Diameter;
        if (tmpDiameter != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpDiameter, writer);
        }
        int tmpXOffset;
        tmpXOffset = obj.XOffset;
        if (tmpXOffset != 0)
        {
            // Negative offsets are valid, but as protobuf int32 varints they take ten bytes. An
            // XOffset of -1 costs a one-byte header plus ten bytes, while an XOffset of 5 costs
            // one plus one.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpXOffset, writer);
        }
        int tmpYOffset;
        tmpYOffset = obj.YOffset;
        if (tmpYOffset != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpYOffset, writer);
        }
        float tmpDelay;
        tmpDelay = obj.Delay;
        if (tmpDelay != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpDelay, writer);
        }
        float tmpStartDuration;
        tmpStartDuration = obj.StartDuration;
        if (tmpStartDuration != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpStartDuration, writer);
        }
        float tmpStartDiameter;
        tmpStartDiameter = obj.StartDiameter;
        if (tmpStartDiameter != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpStartDiameter, writer);
        }
        float tmpEndDuration;
        tmpEndDuration = obj.EndDuration;
        if (tmpEndDuration != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpEndDuration, writer);
        }
    }
    /// <summary>
    /// Reads a TutorialFocusRule, which appears nested under field 8 of an action. Members absent
    /// from the data keep the values of the passed or newly created instance.
    /// </summary>
    static TrollsModel.TutorialRules.TutorialFocusRule Read(TrollsModel.TutorialRules.TutorialFocusRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialFocusRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialFocusRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // ReadInt32 reverses the writer's varint, so a -1 written as ten bytes comes
                    // back as -1.
                    obj.Diameter = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialFocusRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialFocusRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.XOffset = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialFocusRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialFocusRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.YOffset = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialFocusRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialFocusRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Delay = reader.ReadSingle();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialFocusRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialFocusRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.StartDuration = reader.ReadSingle();
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialFocusRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialFocusRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.StartDiameter = reader.ReadSingle();
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialFocusRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialFocusRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.EndDuration = reader.ReadSingle();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialFocusRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialFocusRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialFocusRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialFocusRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the top-level tutorial rule. Scalars go out as varints or Fixed32, strings and nested
    /// rules as length-delimited fields, and Conditions as one field 2 per list item. Read
    /// dispatches only on the field number, so a new member needs a number that neither method uses
    /// yet.
    /// </summary>
    static void Write(TrollsModel.TutorialRules.TutorialRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.TutorialRules.TutorialRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.TutorialRules.TutorialRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        List<TrollsModel.Rules.GameProgressConditionRule> tmpConditions;
        tmpConditions = obj.Conditions;
        // A null list and an empty list both write nothing. After reading back, Conditions
        // therefore stays as the instance had it rather than becoming an empty list.
        if (tmpConditions != null)
        {
            // Each item gets its own header, the non-packed repeated form. A list of three
            // conditions yields three field-2 entries in list order, and Read appends them in that
            // same order.
            foreach (TrollsModel.Rules.GameProgressConditionRule item in tmpConditions)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.TutorialRules.TutorialActionRule tmpAction;
        tmpAction = obj.Action;
        if (tmpAction != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpAction, writer);
            Write(tmpAction, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        TrollsModel.LocationType tmpLocation;
        tmpLocation = obj.Location;
        // Location is compared with LocationType.None rather than 0, so None is the value left
        // unwritten and any other value is sent as its integer.
        if (tmpLocation != TrollsModel.LocationType.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpLocation, writer);
        }
        int tmpMinSessionTime;
        tmpMinSessionTime = obj.MinSessionTime;
        if (tmpMinSessionTime != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMinSessionTime, writer);
        }
        int tmpMinDelayTime;
        tmpMinDelayTime = obj.MinDelayTime;
        if (tmpMinDelayTime != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMinDelayTime, writer);
        }
        TrollsModel.TutorialRules.TutorialEventRule tmpPreEvent;
        tmpPreEvent = obj.PreEvent;
        if (tmpPreEvent != null)
        {
            // PreEvent and PostEvent share the TutorialEventRule writer and differ only in field
            // number, 16 versus 17. That number is all Read has to tell them apart.
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpPreEvent, writer);
            Write(tmpPreEvent, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        TrollsModel.TutorialRules.TutorialEventRule tmpPostEvent;
        tmpPostEvent = obj.PostEvent;
        if (tmpPostEvent != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpPostEvent, writer);
            Write(tmpPostEvent, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        int tmpAnalyticsId;
        tmpAnalyticsId = obj.AnalyticsId;
        if (tmpAnalyticsId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpAnalyticsId, writer);
        }
        int tmpSortOrder;
        tmpSortOrder = obj.SortOrder;
        if (tmpSortOrder != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpSortOrder, writer);
        }
        string tmpDelayGroup;
        tmpDelayGroup = obj.DelayGroup;
        // Only null is skipped. An empty DelayGroup is written as a zero-length string and reads
        // back as empty rather than null.
        if (tmpDelayGroup != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(22, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpDelayGroup, writer);
        }
        float tmpPostDelay;
        tmpPostDelay = obj.PostDelay;
        if (tmpPostDelay != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(23, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpPostDelay, writer);
        }
        float tmpMinSessionDelayTime;
        tmpMinSessionDelayTime = obj.MinSessionDelayTime;
        if (tmpMinSessionDelayTime != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(24, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpMinSessionDelayTime, writer);
        }
    }
    /// <summary>
    /// Reads a TutorialRule by the same create-and-merge pattern. Field 2 accumulates conditions
    /// into a list, and fields 9, 16 and 17 recurse into the action and event readers.
    /// </summary>
    static TrollsModel.TutorialRules.TutorialRule Read(TrollsModel.TutorialRules.TutorialRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // oldVal2 remembers the list the instance already had, so that afterwards the
                    // code can tell whether it filled that list in place or built a new one.
                    List<TrollsModel.Rules.GameProgressConditionRule> tmp2 = obj.Conditions, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<TrollsModel.Rules.GameProgressConditionRule>();
                    // FieldNumber is the number of the header just read, 2 here. It is kept so the
                    // loop can go on consuming adjacent entries with the same number.
                    int key2 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each condition is read with null, so every entry becomes a new object
                        // instead of merging into an existing list element.
                        TrollsModel.Rules.GameProgressConditionRule item2 = Read((TrollsModel.Rules.GameProgressConditionRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        tmp2.Add(item2);
                    } while (reader.TryReadFieldHeader(key2));
                    // When the existing list was filled in place, the setter is not called again.
                    // Only a newly created list is assigned to Conditions.
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.Conditions = oldVal2;
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.TutorialRules.TutorialActionRule tmp9 = obj.Action;
                    SubItemToken token9 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp9 = Read(tmp9, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token9, reader);
                    if (tmp9 != null) obj.Action = tmp9;
                    break;
                case 10:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The value is cast to LocationType without a range check, so an unknown
                    // number is kept as it is.
                    obj.Location = (TrollsModel.LocationType)reader.ReadInt32();
                    break;
                case 11:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MinSessionTime = reader.ReadInt32();
                    break;
                case 12:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MinDelayTime = reader.ReadInt32();
                    break;
                case 16:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.TutorialRules.TutorialEventRule tmp16 = obj.PreEvent;
                    SubItemToken token16 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp16 = Read(tmp16, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token16, reader);
                    if (tmp16 != null) obj.PreEvent = tmp16;
                    break;
                case 17:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.TutorialRules.TutorialEventRule tmp17 = obj.PostEvent;
                    SubItemToken token17 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp17 = Read(tmp17, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token17, reader);
                    if (tmp17 != null) obj.PostEvent = tmp17;
                    break;
                case 20:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.AnalyticsId = reader.ReadInt32();
                    break;
                case 21:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.SortOrder = reader.ReadInt32();
                    break;
                case 22:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp22 = reader.ReadString();
                    if (tmp22 != null) obj.DelayGroup = tmp22;
                    break;
                case 23:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.PostDelay = reader.ReadSingle();
                    break;
                case 24:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MinSessionDelayTime = reader.ReadSingle();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.TutorialRules.TutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.TutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the map-focus members under numbers 1 to 6. This method is reached through field 4 of
    /// the TutorialEventRule writer.
    /// </summary>
    static void Write(TrollsModel.TutorialRules.WorldmapFocusRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.TutorialRules.WorldmapFocusRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.TutorialRules.WorldmapFocusRule), obj.GetType());
        string tmpTargetName;
        tmpTargetName = obj.TargetName;
        if (tmpTargetName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpTargetName, writer);
        }
        float tmpPreScrollDelay;
        tmpPreScrollDelay = obj.PreScrollDelay;
        if (tmpPreScrollDelay != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpPreScrollDelay, writer);
        }
        float tmpScrollDuration;
        tmpScrollDuration = obj.ScrollDuration;
        if (tmpScrollDuration != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpScrollDuration, writer);
        }
        float tmpPostScrollDelay;
        tmpPostScrollDelay = obj.PostScrollDelay;
        if (tmpPostScrollDelay != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpPostScrollDelay, writer);
        }
        float tmpActivationDuration;
        tmpActivationDuration = obj.ActivationDuration;
        if (tmpActivationDuration != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpActivationDuration, writer);
        }
        bool tmpSetTargetViewed;
        tmpSetTargetViewed = obj.SetTargetViewed;
        // The boolean is written only when true, as a one-byte varint, so false and absent look
        // the same on the wire.
        if (tmpSetTargetViewed)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpSetTargetViewed, writer);
        }
    }
}
