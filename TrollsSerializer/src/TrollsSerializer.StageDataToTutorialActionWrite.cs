/*
 * Converts stage progress, tutorial completion times, guide rules and tutorial action rules to and
 * from the protobuf wire format with protobuf-net's ProtoWriter and ProtoReader. Each Write method
 * sends a field header and then the value, but only for members that differ from their default or
 * are not null, so zero, false, 0f and null members add no bytes. Each Read method loops over
 * field headers until the reader returns zero, creates its target on the first field it meets and
 * registers it with NoteObject, and skips field numbers it does not know. Dictionary entries and
 * the nested focus rule go through other Write and Read overloads inside StartSubItem/EndSubItem
 * pairs, and each token must reach its matching End call. Field numbers must agree between each
 * Write and the Read for the same type, or values land in the wrong member or are skipped.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
public sealed partial class TrollsSerializer : TypeModel {
    /// <summary>
    /// Writes Stars as field 1 and Attempts as field 2, both as varints. A stage with 0 stars and 0
    /// attempts produces an empty message, and reading that back gives a fresh StageData with
    /// whatever values its constructor sets.
    /// </summary>
    private static void Write(TrollsModel.StageData obj, ProtoWriter dest) {
        // The types are compared exactly, so a derived type throws here instead of being written
        // with only the base members.
        if(obj.GetType() != typeof(TrollsModel.StageData)) TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.StageData), obj.GetType());
        var val = obj.Stars;
        // Stars = 0 writes nothing at all. Stars = 3 writes the header for field 1 with wire type
        // varint, followed by the byte 3.
        if(val != default(int)) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val, dest);
        }
        var val2 = obj.Attempts;
        if(val2 != default(int)) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val2, dest);
        }
    }
    /// <summary>
    /// The caller may pass an existing instance to fill in, or null. Each case only assigns, so a
    /// field that appears twice keeps its last value, and fields may arrive in any order.
    /// </summary>
    private static TrollsModel.StageData Read(TrollsModel.StageData obj, ProtoReader source) {
        int num;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, and that ends
        // the loop.
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1: {
                    if(obj == null) {
                        TrollsModel.StageData tmp = new TrollsModel.StageData();
                        // The new instance is registered with the reader before any of its fields
                        // are assigned.
                        ProtoReader.NoteObject(tmp, source);
                        obj = tmp;
                    }
                    int val = source.ReadInt32();
                    obj.Stars = val;
                } break;
                case 2: {
                    if(obj == null) {
                        TrollsModel.StageData tmp2 = new TrollsModel.StageData();
                        ProtoReader.NoteObject(tmp2, source);
                        obj = tmp2;
                    }
                    int val2 = source.ReadInt32();
                    obj.Attempts = val2;
                } break;
                default:
                    if(obj == null) {
                        TrollsModel.StageData tmp3 = new TrollsModel.StageData();
                        ProtoReader.NoteObject(tmp3, source);
                        obj = tmp3;
                    }
                    // SkipField uses up the payload of an unrecognised field, so the next header
                    // is read from the right position.
                    source.SkipField();
                break;
            }
        }
        // Empty input never enters the switch, so this creates the object. The method therefore
        // never returns null.
        if(obj == null) {
            TrollsModel.StageData tmp4 = new TrollsModel.StageData();
            ProtoReader.NoteObject(tmp4, source);
            obj = tmp4;
        }
        return obj;
    }
    /// <summary>
    /// Each dictionary entry becomes its own length-delimited field 1 (or 2), repeated once per
    /// entry. The key/value pair is encoded by the KeyValuePair overload. A null dictionary and an
    /// empty one both write nothing, so a reader cannot tell them apart.
    /// </summary>
    private static void Write(TrollsModel.TutorialData obj, ProtoWriter dest) {
        if(obj.GetType() != typeof(TrollsModel.TutorialData)) TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.TutorialData), obj.GetType());
        System.Collections.Generic.Dictionary<string, System.DateTime> val = obj.LastCompletedUtcTimes;
        if(val != null) {
            System.Collections.Generic.Dictionary<string, System.DateTime> dictionary = val;
            foreach(var item in dictionary) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                {
                    // StartSubItem opens a length-delimited block for one entry. The returned
                    // token has to go to EndSubItem after the entry is written, or the block is
                    // never closed.
                    var token = ProtoWriter.StartSubItem(null, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        System.Collections.Generic.Dictionary<string, System.DateTime> val2 = obj.LastGroupCompletedUtcTimes;
        if(val2 != null) {
            System.Collections.Generic.Dictionary<string, System.DateTime> dictionary = val2;
            foreach(var item in dictionary) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                {
                    var token = ProtoWriter.StartSubItem(null, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
    }
    /// <summary>
    /// Fills LastCompletedUtcTimes from field 1 and LastGroupCompletedUtcTimes from field 2.
    /// Entries are added to any dictionary the object already holds, not put in place of it.
    /// </summary>
    private static TrollsModel.TutorialData Read(TrollsModel.TutorialData obj, ProtoReader source) {
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1: {
                    if(obj == null) {
                        TrollsModel.TutorialData tmp = new TrollsModel.TutorialData();
                        ProtoReader.NoteObject(tmp, source);
                        obj = tmp;
                    }
                    var val = obj.LastCompletedUtcTimes;
                    var origval = val;
                    if(val == null) {
                        val = new System.Collections.Generic.Dictionary<string, System.DateTime>();
                    }
                    // The field number is saved so the do/while can take a run of consecutive
                    // entries with the same number in one pass. A later, non-adjacent field 1
                    // re-enters this case and adds to the same dictionary.
                    var field = source.FieldNumber;
                    // Adding through ICollection on a Dictionary throws if a key is already
                    // present. A duplicate key in the stream, or a key already in the existing
                    // dictionary, therefore stops the read.
                    do {
                        var tmp2 = val;
                        System.Collections.Generic.KeyValuePair<string, System.DateTime> tmpx = default(System.Collections.Generic.KeyValuePair<string, System.DateTime>);
                        var tmp3 = tmpx;
                        System.Collections.Generic.KeyValuePair<string, System.DateTime> tmp_;
                        {
                            var token = ProtoReader.StartSubItem(source);
                            // Starts from a default pair and takes back the pair the KeyValuePair
                            // overload builds from the sub-item.
                            tmp_ = Read(tmp3, source);
                            ProtoReader.EndSubItem(token, source);
                        }
                        ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, System.DateTime>>)tmp2).Add(tmp_);
                    } while (source.TryReadFieldHeader(field));
                    // If the property was null, a new dictionary was filled and is assigned here.
                    // If the property already held a dictionary, val is set to null and the setter
                    // is not called, because the entries went into that dictionary directly.
                    val = val == origval ? null : val;
                    if(val != null) {
                        obj.LastCompletedUtcTimes = val;
                    }
                } break;
                case 2: {
                    if(obj == null) {
                        TrollsModel.TutorialData tmp4 = new TrollsModel.TutorialData();
                        ProtoReader.NoteObject(tmp4, source);
                        obj = tmp4;
                    }
                    // Same steps as field 1, applied to LastGroupCompletedUtcTimes.
                    var val2 = obj.LastGroupCompletedUtcTimes;
                    var origval2 = val2;
                    if(val2 == null) {
                        val2 = new System.Collections.Generic.Dictionary<string, System.DateTime>();
                    }
                    var field = source.FieldNumber;
                    do {
                        var tmp5 = val2;
                        System.Collections.Generic.KeyValuePair<string, System.DateTime> tmpx = default(System.Collections.Generic.KeyValuePair<string, System.DateTime>);
                        var tmp6 = tmpx;
                        System.Collections.Generic.KeyValuePair<string, System.DateTime> tmp_;
                        {
                            var token = ProtoReader.StartSubItem(source);
                            tmp_ = Read(tmp6, source);
                            ProtoReader.EndSubItem(token, source);
                        }
                        ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, System.DateTime>>)tmp5).Add(tmp_);
                    } while (source.TryReadFieldHeader(field));
                    val2 = val2 == origval2 ? null : val2;
                    if(val2 != null) {
                        obj.LastGroupCompletedUtcTimes = val2;
                    }
                } break;
                default:
                    if(obj == null) {
                        TrollsModel.TutorialData tmp7 = new TrollsModel.TutorialData();
                        ProtoReader.NoteObject(tmp7, source);
                        obj = tmp7;
                    }
                    source.SkipField();
                break;
            }
        }
        if(obj == null) {
            TrollsModel.TutorialData tmp8 = new TrollsModel.TutorialData();
            ProtoReader.NoteObject(tmp8, source);
            obj = tmp8;
        }
        return obj;
    }
    /// <summary>
    /// Uses field numbers 1 and 3 to 8, with no 2. The floats go out as Fixed32, always four bytes
    /// after the header. Because -0f equals 0f in C#, a negative-zero delay is not written either.
    /// NaN is not equal to 0f, so NaN is written.
    /// </summary>
    private static void Write(TrollsModel.TutorialRules.GuideRule obj, ProtoWriter dest) {
        if(obj.GetType() != typeof(TrollsModel.TutorialRules.GuideRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.TutorialRules.GuideRule), obj.GetType());
        string val = obj.Textkey;
        if(val != null) {
            // A null Textkey is skipped. An empty string is not null, so it is written with length
            // 0.
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(val, dest);
        }
        bool val2 = obj.StopTime;
        if(val2 != default(bool)) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(val2, dest);
        }
        bool val3 = obj.CloseOnClick;
        if(val3 != default(bool)) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(val3, dest);
        }
        TrollsModel.TutorialRules.GuidePosition val4 = obj.Position;
        // Whichever GuidePosition member equals default(GuidePosition) is never written. The others
        // go out as their own number.
        if(val4 != default(TrollsModel.TutorialRules.GuidePosition)) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            var tmp = val4;
            ProtoWriter.WriteInt32((int)tmp, dest);
        }
        float val5 = obj.Delay;
        if(val5 != default(float)) {
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(val5, dest);
        }
        float val6 = obj.CloseButtonDelay;
        if(val6 != default(float)) {
            ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(val6, dest);
        }
        float val7 = obj.HandTapDelay;
        if(val7 != default(float)) {
            ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(val7, dest);
        }
    }
    /// <summary>
    /// Creates the instance with BclHelpers.GetUninitializedObject, so no constructor and no field
    /// initialisers run. Any member missing from the stream stays at zero, false or null, not at a
    /// default set in code.
    /// </summary>
    private static TrollsModel.TutorialRules.GuideRule Read(TrollsModel.TutorialRules.GuideRule obj, ProtoReader source) {
        // Declared outside the loop. It holds the most recent Position read, cast from its int.
        TrollsModel.TutorialRules.GuidePosition val = default(TrollsModel.TutorialRules.GuidePosition);
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1: {
                    if(obj == null) {
                        TrollsModel.TutorialRules.GuideRule tmp = (TrollsModel.TutorialRules.GuideRule) BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.GuideRule));
                        ProtoReader.NoteObject(tmp, source);
                        obj = tmp;
                    }
                    string val2 = source.ReadString();
                    // Only a non-null result replaces Textkey. Otherwise the current value is
                    // kept.
                    if(val2 != null) {
                        obj.Textkey = val2;
                    }
                } break;
                case 3: {
                    if(obj == null) {
                        TrollsModel.TutorialRules.GuideRule tmp2 = (TrollsModel.TutorialRules.GuideRule) BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.GuideRule));
                        ProtoReader.NoteObject(tmp2, source);
                        obj = tmp2;
                    }
                    bool val3 = source.ReadBoolean();
                    obj.StopTime = val3;
                } break;
                case 4: {
                    if(obj == null) {
                        TrollsModel.TutorialRules.GuideRule tmp3 = (TrollsModel.TutorialRules.GuideRule) BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.GuideRule));
                        ProtoReader.NoteObject(tmp3, source);
                        obj = tmp3;
                    }
                    bool val4 = source.ReadBoolean();
                    obj.CloseOnClick = val4;
                } break;
                case 5: {
                    if(obj == null) {
                        TrollsModel.TutorialRules.GuideRule tmp4 = (TrollsModel.TutorialRules.GuideRule) BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.GuideRule));
                        ProtoReader.NoteObject(tmp4, source);
                        obj = tmp4;
                    }
                    int num2 = source.ReadInt32();
                    // The int is cast to the enum with no range check, so a number that matches no
                    // defined GuidePosition is still stored.
                    val = (TrollsModel.TutorialRules.GuidePosition)num2;
                    obj.Position = val;
                } break;
                case 6: {
                    if(obj == null) {
                        TrollsModel.TutorialRules.GuideRule tmp5 = (TrollsModel.TutorialRules.GuideRule) BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.GuideRule));
                        ProtoReader.NoteObject(tmp5, source);
                        obj = tmp5;
                    }
                    // Reads the four-byte Fixed32 value written by the matching Write.
                    float val5 = source.ReadSingle();
                    obj.Delay = val5;
                } break;
                case 7: {
                    if(obj == null) {
                        TrollsModel.TutorialRules.GuideRule tmp6 = (TrollsModel.TutorialRules.GuideRule) BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.GuideRule));
                        ProtoReader.NoteObject(tmp6, source);
                        obj = tmp6;
                    }
                    float val6 = source.ReadSingle();
                    obj.CloseButtonDelay = val6;
                } break;
                case 8: {
                    if(obj == null) {
                        TrollsModel.TutorialRules.GuideRule tmp7 = (TrollsModel.TutorialRules.GuideRule) BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.GuideRule));
                        ProtoReader.NoteObject(tmp7, source);
                        obj = tmp7;
                    }
                    float val7 = source.ReadSingle();
                    obj.HandTapDelay = val7;
                } break;
                default:
                    if(obj == null) {
                        TrollsModel.TutorialRules.GuideRule tmp8 = (TrollsModel.TutorialRules.GuideRule) BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.GuideRule));
                        ProtoReader.NoteObject(tmp8, source);
                        obj = tmp8;
                    }
                    source.SkipField();
                break;
            }
        }
        if(obj == null) {
            TrollsModel.TutorialRules.GuideRule tmp9 = (TrollsModel.TutorialRules.GuideRule) BclHelpers.GetUninitializedObject(typeof(TrollsModel.TutorialRules.GuideRule));
            ProtoReader.NoteObject(tmp9, source);
            obj = tmp9;
        }
        return obj;
    }
    /// <summary>
    /// Writes fields 1 to 4 and 6 to 9, with no 5. Focus is nested as a length-delimited sub-item
    /// under field 8 and written by the TutorialFocusRule overload. PushType, an enum from
    /// TrollsModel.Push, is written under field 9.
    /// </summary>
    private static void Write(TrollsModel.TutorialRules.TutorialActionRule obj, ProtoWriter dest) {
        if(obj.GetType() != typeof(TrollsModel.TutorialRules.TutorialActionRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.TutorialRules.TutorialActionRule), obj.GetType());
        TrollsModel.TutorialRules.ActionId val = obj.Id;
        // The member equal to default(ActionId) is never written. The others go out as their own
        // number.
        if(val != default(TrollsModel.TutorialRules.ActionId)) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            var tmp = val;
            ProtoWriter.WriteInt32((int)tmp, dest);
        }
        string val2 = obj.Entity;
        // A null Entity is left out. An empty one is written with length 0.
        if(val2 != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(val2, dest);
        }
        bool val3 = obj.Force;
        if(val3 != default(bool)) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(val3, dest);
        }
        bool val4 = obj.Arrow;
        if(val4 != default(bool)) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(val4, dest);
        }
        bool val5 = obj.Tap;
        if(val5 != default(bool)) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(val5, dest);
        }
        bool val6 = obj.Text;
        if(val6 != default(bool)) {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(val6, dest);
        }
        TrollsModel.TutorialRules.TutorialFocusRule val7 = obj.Focus;
        // A null Focus writes no field 8. A non-null Focus always writes a sub-item, even if that
        // sub-item ends up with no fields inside.
        if(val7 != null) {
            ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
            {
                // Here the Focus instance itself is passed to StartSubItem, whereas the dictionary
                // entries above pass null.
                var token = ProtoWriter.StartSubItem(val7, dest);
                Write(val7, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        TrollsModel.Push.PushType val8 = obj.PushType;
        // Whichever member equals default(PushType) is not written. The others go out as their own
        // number.
        if(val8 != default(TrollsModel.Push.PushType)) {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            var tmp2 = val8;
            // The enum goes out as an Int32 varint. A negative member value is sign-extended and
            // takes ten bytes on the wire, while small non-negative values take one byte.
            ProtoWriter.WriteInt32((int)tmp2, dest);
        }
    }
}
