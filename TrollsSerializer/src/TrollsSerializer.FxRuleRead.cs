/*
 * Reads one FxRule from a protobuf-net stream by pulling field headers until ReadFieldHeader
 * returns zero or less, then choosing a branch by field number through a nested if-chain. Fields
 * 1, 2 and 7 are strings, field 4 is a bool, fields 5 and 11 are enums read as Int32, and fields
 * 6, 9, 10 and 12 are floats. Any other number, such as 3 or 8, is skipped. A caller-supplied
 * object is filled in place; otherwise an instance is created on the first header and registered
 * with the reader, so the method never returns null.
 */
using TrollsModel;
using TrollsModel.Rules;

	public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel
	{
    /// <summary>
    /// Part of the serializer's TypeModel: obj may be an existing instance to merge into, or null
    /// to have one created, and the same reference is returned.
    /// </summary>
    private static TrollsModel.Rules.FxRule Read(TrollsModel.Rules.FxRule obj, ProtoBuf.ProtoReader reader)
    {
        // These locals persist across loop iterations, but each enum branch assigns them before
        // storing.
        TrollsModel.Rules.RelativeTargetingType targeting = default(TrollsModel.Rules.RelativeTargetingType);
        TrollsModel.Rules.AttachmentPoint attachment = default(TrollsModel.Rules.AttachmentPoint);
        // Holds the current field number; a result of zero or less ends the message and leaves the
        // loop.
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            // Shared by the three string branches; each branch assigns it before testing it.
            string text;
            // Field 1 goes to Visual, and field 2 goes to Sound.
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 4)
                    {
                        // Raw Int32 read for the two enum fields (5 and 11) before it is cast.
                        int num2;
                        if (num != 5)
                        {
                            if (num != 6)
                            {
                                if (num != 7)
                                {
                                    if (num != 9)
                                    {
                                        if (num != 10)
                                        {
                                            if (num != 11)
                                            {
                                                if (num != 12)
                                                {
                                                    // Unknown field number. The instance is still
                                                    // created here so that even a message holding only
                                                    // unknown fields yields an object registered with
                                                    // the reader.
                                                    if (obj == null)
                                                    {
                                                        // GetUninitializedObject builds the FxRule without
                                                        // running a constructor, so fields that no branch
                                                        // sets keep their default values.
                                                        TrollsModel.Rules.FxRule fxRule = (TrollsModel.Rules.FxRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FxRule));
                                                        // Registers the new instance with the reader so
                                                        // protobuf-net reference tracking can resolve later
                                                        // references to this object.
                                                        ProtoBuf.ProtoReader.NoteObject(fxRule, reader);
                                                        obj = fxRule;
                                                    }
                                                    // Consumes the unknown field's payload. Without
                                                    // this, the next ReadFieldHeader would read payload
                                                    // bytes as a header and lose its place in the
                                                    // stream.
                                                    reader.SkipField();
                                                }
                                                else
                                                {
                                                    if (obj == null)
                                                    {
                                                        TrollsModel.Rules.FxRule fxRule2 = (TrollsModel.Rules.FxRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FxRule));
                                                        ProtoBuf.ProtoReader.NoteObject(fxRule2, reader);
                                                        obj = fxRule2;
                                                    }
                                                    // Field 12 is CameraShake, read as a 32-bit float.
                                                    float cameraShake = reader.ReadSingle();
                                                    obj.CameraShake = cameraShake;
                                                }
                                            }
                                            else
                                            {
                                                if (obj == null)
                                                {
                                                    TrollsModel.Rules.FxRule fxRule3 = (TrollsModel.Rules.FxRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FxRule));
                                                    ProtoBuf.ProtoReader.NoteObject(fxRule3, reader);
                                                    obj = fxRule3;
                                                }
                                                // Field 11 is AttachmentPoint. The cast does not
                                                // check that the number names a defined member, so a
                                                // read value of 7 is stored as (AttachmentPoint)7
                                                // whether or not such a member exists.
                                                num2 = reader.ReadInt32();
                                                attachment = (TrollsModel.Rules.AttachmentPoint)num2;
                                                // The value is copied out of the shared local so the
                                                // property gets the value read in this iteration.
                                                TrollsModel.Rules.AttachmentPoint attachmentPoint = attachment;
                                                obj.AttachmentPoint = attachmentPoint;
                                            }
                                        }
                                        else
                                        {
                                            if (obj == null)
                                            {
                                                TrollsModel.Rules.FxRule fxRule4 = (TrollsModel.Rules.FxRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FxRule));
                                                ProtoBuf.ProtoReader.NoteObject(fxRule4, reader);
                                                obj = fxRule4;
                                            }
                                            // Field 10 is VisualY, and field 9 just below is
                                            // VisualX; both are 32-bit floats stored as read.
                                            float visualY = reader.ReadSingle();
                                            obj.VisualY = visualY;
                                        }
                                    }
                                    else
                                    {
                                        if (obj == null)
                                        {
                                            TrollsModel.Rules.FxRule fxRule5 = (TrollsModel.Rules.FxRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FxRule));
                                            ProtoBuf.ProtoReader.NoteObject(fxRule5, reader);
                                            obj = fxRule5;
                                        }
                                        float visualX = reader.ReadSingle();
                                        obj.VisualX = visualX;
                                    }
                                }
                                else
                                {
                                    if (obj == null)
                                    {
                                        TrollsModel.Rules.FxRule fxRule6 = (TrollsModel.Rules.FxRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FxRule));
                                        ProtoBuf.ProtoReader.NoteObject(fxRule6, reader);
                                        obj = fxRule6;
                                    }
                                    // Field 7 is SoundTag. As in the other string branches, a null
                                    // result leaves the property at its existing or default value
                                    // instead of overwriting it.
                                    text = reader.ReadString();
                                    if (text != null)
                                    {
                                        obj.SoundTag = text;
                                    }
                                }
                            }
                            else
                            {
                                if (obj == null)
                                {
                                    TrollsModel.Rules.FxRule fxRule7 = (TrollsModel.Rules.FxRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FxRule));
                                    ProtoBuf.ProtoReader.NoteObject(fxRule7, reader);
                                    obj = fxRule7;
                                }
                                // Field 6 is Delay, a float stored without any range check.
                                float delay = reader.ReadSingle();
                                obj.Delay = delay;
                            }
                        }
                        else
                        {
                            if (obj == null)
                            {
                                TrollsModel.Rules.FxRule fxRule8 = (TrollsModel.Rules.FxRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FxRule));
                                ProtoBuf.ProtoReader.NoteObject(fxRule8, reader);
                                obj = fxRule8;
                            }
                            // Field 5 is CenterAt. The value passes through the shared targeting
                            // local the same way field 11 passes through attachment, with no check
                            // that it is a defined enum member.
                            num2 = reader.ReadInt32();
                            targeting = (TrollsModel.Rules.RelativeTargetingType)num2;
                            TrollsModel.Rules.RelativeTargetingType relativeTargetingType = targeting;
                            obj.CenterAt = relativeTargetingType;
                        }
                    }
                    else
                    {
                        if (obj == null)
                        {
                            TrollsModel.Rules.FxRule fxRule9 = (TrollsModel.Rules.FxRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FxRule));
                            ProtoBuf.ProtoReader.NoteObject(fxRule9, reader);
                            obj = fxRule9;
                        }
                        // Field 4 is Vibration, read as a protobuf bool.
                        bool vibration = reader.ReadBoolean();
                        obj.Vibration = vibration;
                    }
                }
                else
                {
                    if (obj == null)
                    {
                        TrollsModel.Rules.FxRule fxRule10 = (TrollsModel.Rules.FxRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FxRule));
                        ProtoBuf.ProtoReader.NoteObject(fxRule10, reader);
                        obj = fxRule10;
                    }
                    // Field 2 is Sound; a repeated field 2 later in the stream overwrites the
                    // earlier value, because the last assignment wins.
                    text = reader.ReadString();
                    if (text != null)
                    {
                        obj.Sound = text;
                    }
                }
            }
            else
            {
                if (obj == null)
                {
                    TrollsModel.Rules.FxRule fxRule11 = (TrollsModel.Rules.FxRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FxRule));
                    ProtoBuf.ProtoReader.NoteObject(fxRule11, reader);
                    obj = fxRule11;
                }
                // Field 1 is Visual.
                text = reader.ReadString();
                if (text != null)
                {
                    obj.Visual = text;
                }
            }
        }
        // Reached when the loop ends before any header was seen, for example on an empty message
        // with obj passed as null. The instance is created and noted here so the caller still gets
        // an object.
        if (obj == null)
        {
            TrollsModel.Rules.FxRule fxRule12 = (TrollsModel.Rules.FxRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FxRule));
            ProtoBuf.ProtoReader.NoteObject(fxRule12, reader);
            obj = fxRule12;
        }
        // Returns either the caller's instance, updated in place, or the one created above.
        // Properties that were absent from the stream keep their previous values.
        return obj;
    }
	}
