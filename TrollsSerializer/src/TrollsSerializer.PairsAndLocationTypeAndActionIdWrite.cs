/*
 * Encodes and decodes key-value pairs, plus two lone enum values, as protocol buffer messages. In
 * each pair message, field 1 carries the key and field 2 the value. Each pair Write emits its
 * fields in order: enum keys are cast to int and sent as varints, strings as length-delimited
 * text, and StageData nested in a sub-item through another Write overload. Each pair Read loops
 * over field headers, seeds key and value from the incoming pair, and builds a fresh pair at the
 * end. The two PushType pair readers share ReadPushType for their keys.
 */
#pragma warning disable 1591
public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Both fields are written even when zero, so a zero key or count still appears on the wire.
    /// For example, a pair of level 0 and count 5 produces two varint fields, the first holding 0.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TrollsModel.Rules.LevelType,int> obj, ProtoBuf.ProtoWriter dest) {
        {
            TrollsModel.Rules.LevelType val = obj.Key;
            // The level type goes out as its own number.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((int)val, dest);
        }
        {
            // A negative count is still written as a plain varint and so takes ten bytes, because
            // protocol buffer varint encoding sign-extends int32 values.
            int val = obj.Value;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
    }
    /// <summary>
    /// The incoming pair is the starting point: a field absent from the message leaves its key or
    /// value as passed in, and when a field number repeats, the last one read wins.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<TrollsModel.Rules.LevelType,int> Read(System.Collections.Generic.KeyValuePair<TrollsModel.Rules.LevelType,int> obj, ProtoBuf.ProtoReader source) {
        TrollsModel.Rules.LevelType key = obj.Key;
        int value = obj.Value;
        int fieldNumber;
        // ReadFieldHeader yields zero or less at the end of the current message or sub-item, which
        // ends the loop.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    int num1 = source.ReadInt32();
                    // The cast checks nothing, so a number with no named LevelType member, such as
                    // 99, still becomes a LevelType holding 99.
                    key = (TrollsModel.Rules.LevelType)num1;
                    break;
                }
                case 2:
                    value = source.ReadInt32();
                    break;
                default:
                    // Unknown field numbers are skipped rather than rejected, so messages carrying
                    // extra fields still decode.
                    source.SkipField();
                    break;
            }
        }
        // KeyValuePair is immutable, which is why a new pair is built from the local copies
        // instead of changing obj.
        return new System.Collections.Generic.KeyValuePair<TrollsModel.Rules.LevelType,int>(key, value);
    }
    /// <summary>
    /// Emits only field 1, with no enclosing message; the enum's number goes out as a varint even
    /// when it is zero.
    /// </summary>
    private static void Write(TrollsModel.LocationType obj, ProtoBuf.ProtoWriter dest) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32((int)obj, dest);
    }
    /// <summary>
    /// Unlike the pair readers, this reads no field header. The caller must already have consumed
    /// the header for field 1, which the matching Write emits itself before the number. The number
    /// is cast to LocationType as it is.
    /// </summary>
    private static TrollsModel.LocationType Read(TrollsModel.LocationType obj, ProtoBuf.ProtoReader source) {
        TrollsModel.LocationType value = default(TrollsModel.LocationType);
        int num1 = source.ReadInt32();
        value = (TrollsModel.LocationType)num1;
        return value;
    }
    /// <summary>
    /// A null key or value is left out entirely rather than written as an empty string. For
    /// example, ("a", null) writes only field 1, and reading that back from a default pair gives
    /// ("a", null).
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<string,string> obj, ProtoBuf.ProtoWriter dest) {
        {
            string val = obj.Key;
            if (val != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {
            string val = obj.Value;
            if (val != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
    }
    private static System.Collections.Generic.KeyValuePair<string,string> Read(System.Collections.Generic.KeyValuePair<string,string> obj, ProtoBuf.ProtoReader source) {
        string key = obj.Key;
        string value = obj.Value;
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    string val = source.ReadString();
                    // Whenever ReadString returns null, the null check keeps the previous key, so
                    // a seeded or earlier key is not cleared.
                    if (val != null) {
                        key = val;
                    }
                    break;
                }
                case 2: {
                    string val = source.ReadString();
                    if (val != null) {
                        value = val;
                    }
                    break;
                }
                default:
                    source.SkipField();
                    break;
            }
        }
        return new System.Collections.Generic.KeyValuePair<string,string>(key, value);
    }
    /// <summary>
    /// The StageData value is nested as a length-delimited sub-message, which is why its header
    /// uses WireType.String.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<string,TrollsModel.StageData> obj, ProtoBuf.ProtoWriter dest) {
        {
            string val = obj.Key;
            if (val != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {
            TrollsModel.StageData val = obj.Value;
            if (val != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                // StartSubItem and EndSubItem must bracket the nested Write so the writer can
                // supply the sub-message's length prefix. The token returned here has to be handed
                // back to EndSubItem.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                Write(val, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    /// <summary>
    /// Seeds from obj and skips unknown fields like the other pair readers; only the value handling
    /// differs.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<string,TrollsModel.StageData> Read(System.Collections.Generic.KeyValuePair<string,TrollsModel.StageData> obj, ProtoBuf.ProtoReader source) {
        string key = obj.Key;
        TrollsModel.StageData value = obj.Value;
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    string val = source.ReadString();
                    if (val != null) {
                        key = val;
                    }
                    break;
                }
                case 2: {
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // StartSubItem limits the reader to the nested message, so the StageData
                    // overload's field loop stops at its end and EndSubItem resumes the pair's
                    // fields. The current value is passed along to that overload.
                    TrollsModel.StageData val = Read(value, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    // A null result keeps the value held before this field.
                    if (val != null) {
                        value = val;
                    }
                    break;
                }
                default:
                    source.SkipField();
                    break;
            }
        }
        return new System.Collections.Generic.KeyValuePair<string,TrollsModel.StageData>(key, value);
    }
    /// <summary>
    /// Notification kind to count. Same layout as the level tier pair: field 1 is the kind's number
    /// and field 2 the count as a varint.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,int> obj, ProtoBuf.ProtoWriter dest) {
        {
            TrollsModel.Push.PushType val = obj.Key;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((int)val, dest);
        }
        {
            int val = obj.Value;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
    }
    /// <summary>
    /// Shared by both PushType pair readers. Like the LocationType reader, it assumes the field-1
    /// header has already been read, and it reads only the varint that follows.
    /// </summary>
    private static TrollsModel.Push.PushType ReadPushType(ProtoBuf.ProtoReader source) {
        TrollsModel.Push.PushType value = default(TrollsModel.Push.PushType);
        int num1 = source.ReadInt32();
        value = (TrollsModel.Push.PushType)num1;
        return value;
    }
    /// <summary>
    /// Decodes the same way as the LevelType pair, except that the key goes through ReadPushType
    /// right after its header.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,int> Read(System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,int> obj, ProtoBuf.ProtoReader source) {
        TrollsModel.Push.PushType key = obj.Key;
        int value = obj.Value;
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    key = ReadPushType(source);
                    break;
                case 2:
                    value = source.ReadInt32();
                    break;
                default:
                    source.SkipField();
                    break;
            }
        }
        return new System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,int>(key, value);
    }
    /// <summary>
    /// Uses the same key encoding as the count pair; the flag is always written, so false goes out
    /// as varint 0.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,bool> obj, ProtoBuf.ProtoWriter dest) {
        {
            TrollsModel.Push.PushType val = obj.Key;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((int)val, dest);
        }
        {
            bool val = obj.Value;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        }
    }
    /// <summary>
    /// Decodes flags with the same loop as the count pair; if the message has no field 2, the flag
    /// keeps the value from obj.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,bool> Read(System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,bool> obj, ProtoBuf.ProtoReader source) {
        TrollsModel.Push.PushType key = obj.Key;
        bool value = obj.Value;
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    key = ReadPushType(source);
                    break;
                case 2:
                    value = source.ReadBoolean();
                    break;
                default:
                    source.SkipField();
                    break;
            }
        }
        return new System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,bool>(key, value);
    }
    /// <summary>
    /// The key is always written, but the string is left out when null, so a pair holding a null
    /// value carries field 1 alone.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TrollsModel.DeploymentType,string> obj, ProtoBuf.ProtoWriter dest) {
        {
            TrollsModel.DeploymentType val = obj.Key;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((int)val, dest);
        }
        {
            string val = obj.Value;
            if (val != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
    }
    /// <summary>
    /// Combines the cast-only enum key decoding of the LevelType pair with the null-keeping string
    /// decoding of the string pair.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<TrollsModel.DeploymentType,string> Read(System.Collections.Generic.KeyValuePair<TrollsModel.DeploymentType,string> obj, ProtoBuf.ProtoReader source) {
        TrollsModel.DeploymentType key = obj.Key;
        string value = obj.Value;
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    int num1 = source.ReadInt32();
                    key = (TrollsModel.DeploymentType)num1;
                    break;
                }
                case 2: {
                    string val = source.ReadString();
                    if (val != null) {
                        value = val;
                    }
                    break;
                }
                default:
                    source.SkipField();
                    break;
            }
        }
        return new System.Collections.Generic.KeyValuePair<TrollsModel.DeploymentType,string>(key, value);
    }
    /// <summary>
    /// Notification action as a lone value. It writes its own field-1 header and then the action's
    /// number.
    /// </summary>
    private static void Write(TrollsModel.Push.ActionId obj, ProtoBuf.ProtoWriter dest) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32((int)obj, dest);
    }
}
