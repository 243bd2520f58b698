/*
 * Serializes several game model types to protobuf and reads them back, with a Write overload and,
 * for most types, a Read overload per type, all using protobuf-net's ProtoWriter and ProtoReader.
 * Write emits each member as a numbered field and leaves out members at a default: zero floats,
 * null strings and collections, and one chosen enum value per enum member. Read loops over field
 * headers until the current message ends, so an omitted member keeps its value on a passed-in
 * object, or stays zeroed on an object Read creates itself. Read creates that object lazily and
 * registers it with NoteObject, and it skips unknown field numbers. A type's field numbers and
 * wire types must match between its Write and Read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Writes Y0, V0 and K as fields 1, 2 and 3, each a 4-byte Fixed32 float, and skips any that
    /// compare equal to zero. Negative zero equals 0 in C#, so it is also skipped and reads back as
    /// 0. NaN is never equal to 0, so it is written.
    /// </summary>
    static void Write(ExponentialGrowthParams obj, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is accepted; an instance of a subclass goes to
        // ThrowUnexpectedSubtype, because this method writes only these three members.
        if (obj.GetType() != typeof(ExponentialGrowthParams)) ThrowUnexpectedSubtype(typeof(ExponentialGrowthParams), obj.GetType());
        float val;
        val = obj.Y0;
        // Example: Y0 = 0, V0 = 2.5, K = 0 writes only field 2, and a fresh Read then leaves Y0
        // and K at zero.
        if (val != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(val, writer);
        }
        val = obj.V0;
        if (val != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(val, writer);
        }
        val = obj.K;
        if (val != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(val, writer);
        }
    }
    /// <summary>
    /// Fills obj when one is passed in, or creates a new instance on the first field; each field
    /// read overwrites the matching member. The result is never null.
    /// </summary>
    static ExponentialGrowthParams Read(ExponentialGrowthParams obj, ProtoBuf.ProtoReader reader)
    {
        // ReadFieldHeader returns 0 at the end of the message or sub-message, which ends the loop;
        // each case must consume its whole field so the next header lines up.
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    // The object is created without running a constructor and is registered with
                    // NoteObject before its members are filled.
                    if (obj == null) { obj = (ExponentialGrowthParams)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(ExponentialGrowthParams)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Y0 = reader.ReadSingle();
                    break;
                case 2:
                    if (obj == null) { obj = (ExponentialGrowthParams)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(ExponentialGrowthParams)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.V0 = reader.ReadSingle();
                    break;
                case 3:
                    if (obj == null) { obj = (ExponentialGrowthParams)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(ExponentialGrowthParams)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.K = reader.ReadSingle();
                    break;
                default:
                    // An unknown field number still creates the object, and SkipField consumes its
                    // value so reading can go on with the next header.
                    if (obj == null) { obj = (ExponentialGrowthParams)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(ExponentialGrowthParams)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        // An empty message leaves obj null after the loop; creating it here means an empty message
        // yields an object with all members zeroed.
        if (obj == null) { obj = (ExponentialGrowthParams)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(ExponentialGrowthParams)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes Name as field 1, PercentComplete as Fixed32 field 5 and State as varint field 6. Read
    /// treats any other field number, such as 2 to 4, as unknown and skips it.
    /// </summary>
    static void Write(TrollsModel.AchievementData obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.AchievementData)) ThrowUnexpectedSubtype(typeof(TrollsModel.AchievementData), obj.GetType());
        string tmpName1;
        tmpName1 = obj.Name;
        // A null Name is left out, while an empty string is written as a zero-length field and
        // reads back as empty.
        if (tmpName1 != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName1, writer);
        }
        float tmpPercentComplete;
        tmpPercentComplete = obj.PercentComplete;
        // A PercentComplete of zero is left out and reads back as zero.
        if (tmpPercentComplete != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpPercentComplete, writer);
        }
        TrollsModel.AchievementData.AchievementState val;
        val = obj.State;
        // Available is never written. On read, a missing field 6 leaves State at the zeroed value
        // of the uninitialized object.
        if (val != TrollsModel.AchievementData.AchievementState.Available)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)val, writer);
        }
    }
    /// <summary>
    /// Members whose fields are missing keep their current values on a passed-in object.
    /// </summary>
    static TrollsModel.AchievementData Read(TrollsModel.AchievementData obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.AchievementData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.AchievementData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmpName1 = reader.ReadString();
                    // Name is only assigned when ReadString returns a non-null string; otherwise
                    // the current Name is kept.
                    if (tmpName1 != null) obj.Name = tmpName1;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.AchievementData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.AchievementData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    float tmp5 = reader.ReadSingle();
                    obj.PercentComplete = tmp5;
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.AchievementData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.AchievementData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.AchievementData.AchievementState tmp7 = default(TrollsModel.AchievementData.AchievementState);
                    int tmp7_ = reader.ReadInt32();
                    // The int is cast with no range check, so a value with no named
                    // AchievementState member, such as 42, is stored as is.
                    tmp7 = (TrollsModel.AchievementData.AchievementState)tmp7_;
                    obj.State = tmp7;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.AchievementData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.AchievementData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.AchievementData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.AchievementData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes each OfferWallWeights entry as its own length-delimited field 1, then each video and
    /// interstitial network as its own varint field 2 or 3. Entry order follows the dictionary's
    /// and lists' enumeration order.
    /// </summary>
    static void Write(TrollsModel.Ads.ConfigurationData obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Ads.ConfigurationData)) ThrowUnexpectedSubtype(typeof(TrollsModel.Ads.ConfigurationData), obj.GetType());
        Dictionary<TrollsModel.Ads.AdNetwork, int> tmpOfferWallWeights;
        tmpOfferWallWeights = obj.OfferWallWeights;
        if (tmpOfferWallWeights != null)
        {
            // Every pair becomes a separate sub-message under the same field number; Read gathers
            // consecutive ones into one dictionary.
            foreach (KeyValuePair<TrollsModel.Ads.AdNetwork, int> pair in tmpOfferWallWeights)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // The token from StartSubItem must be passed to EndSubItem after the pair is
                // written, so the sub-message's length prefix is filled in correctly.
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        List<TrollsModel.Ads.AdNetwork> tmpVideoAdPriorities;
        tmpVideoAdPriorities = obj.VideoAdPriorities;
        if (tmpVideoAdPriorities != null)
        {
            // Networks are written one field each rather than as a packed block; Read accepts both
            // forms.
            foreach (TrollsModel.Ads.AdNetwork vidNet in tmpVideoAdPriorities)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                TrollsModel.Ads.AdNetwork tmp2;
                tmp2 = vidNet;
                ProtoBuf.ProtoWriter.WriteInt32((int)tmp2, writer);
            }
        }
        List<TrollsModel.Ads.AdNetwork> tmpInterstitialAdPriorities;
        tmpInterstitialAdPriorities = obj.InterstitialAdPriorities;
        if (tmpInterstitialAdPriorities != null)
        {
            foreach (TrollsModel.Ads.AdNetwork interNet in tmpInterstitialAdPriorities)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                TrollsModel.Ads.AdNetwork tmp2;
                tmp2 = interNet;
                ProtoBuf.ProtoWriter.WriteInt32((int)tmp2, writer);
            }
        }
    }
    /// <summary>
    /// Collections are merged into any that the passed-in object already holds, and new elements
    /// are appended.
    /// </summary>
    static TrollsModel.Ads.ConfigurationData Read(TrollsModel.Ads.ConfigurationData obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Ads.ConfigurationData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Ads.ConfigurationData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // oldVal holds the dictionary the object had before, or null; a new dictionary
                    // is created only when there was none.
                    Dictionary<TrollsModel.Ads.AdNetwork, int> tmp1 = obj.OfferWallWeights, oldVal = tmp1;
                    if (tmp1 == null) tmp1 = new Dictionary<TrollsModel.Ads.AdNetwork, int>();
                    // The field number is kept so that the loop below goes on reading pairs for as
                    // long as the next header has the same number.
                    int pairKey = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<TrollsModel.Ads.AdNetwork, int> pair = default(KeyValuePair<TrollsModel.Ads.AdNetwork, int>);
                        // Each pair is read inside its own sub-message, and EndSubItem must follow
                        // its Read so the reader moves past the pair's bytes.
                        SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair = Read(pair, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        ((ICollection<KeyValuePair<TrollsModel.Ads.AdNetwork, int>>)tmp1).Add(pair);
                    } while (reader.TryReadFieldHeader(pairKey));
                    // When the object's existing dictionary was filled in place, nothing needs
                    // assigning; a newly made one is stored on the object. Adding a key already in
                    // the dictionary, from earlier content or an earlier pair, makes Dictionary
                    // throw ArgumentException.
                    oldVal = oldVal == tmp1 ? null : tmp1;
                    if (oldVal != null) obj.OfferWallWeights = oldVal;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Ads.ConfigurationData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Ads.ConfigurationData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Ads.AdNetwork> tmp3 = obj.VideoAdPriorities, oldVal3 = tmp3;
                    if (tmp3 == null) tmp3 = new List<TrollsModel.Ads.AdNetwork>();
                    // A String wire type means a packed block holding many varints; any other wire
                    // type means one network per field, repeated.
                    if (reader.WireType != WireType.String)
                    {
                        int key = reader.FieldNumber;
                        // Example: three consecutive field 2 headers with values 1, 4, 1 append 1,
                        // 4, 1 in that order, keeping duplicates, after any entries the list
                        // already had.
                        do
                        {
                            TrollsModel.Ads.AdNetwork vidNet = default(TrollsModel.Ads.AdNetwork);
                            int tmp5 = reader.ReadInt32();
                            vidNet = (TrollsModel.Ads.AdNetwork)tmp5;
                            tmp3.Add(vidNet);
                        } while (reader.TryReadFieldHeader(key));
                    }
                    else
                    {
                        SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // HasSubValue stays true while bytes remain in the packed block, so an
                        // empty block adds nothing but still leaves a non-null list.
                        while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            TrollsModel.Ads.AdNetwork vidNet = default(TrollsModel.Ads.AdNetwork);
                            int tmp5 = reader.ReadInt32();
                            vidNet = (TrollsModel.Ads.AdNetwork)tmp5;
                            tmp3.Add(vidNet);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    // As with the dictionary, only a newly created list is assigned back to the
                    // object.
                    oldVal3 = oldVal3 == tmp3 ? null : tmp3;
                    if (oldVal3 != null) obj.VideoAdPriorities = oldVal3;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Ads.ConfigurationData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Ads.ConfigurationData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Same two-form reading as field 2, applied to InterstitialAdPriorities.
                    List<TrollsModel.Ads.AdNetwork> tmp7 = obj.InterstitialAdPriorities, oldVal7 = tmp7;
                    if (tmp7 == null) tmp7 = new List<TrollsModel.Ads.AdNetwork>();
                    // A String wire type marks the packed form; other wire types are read one
                    // network per field.
                    if (reader.WireType != WireType.String)
                    {
                        int key = reader.FieldNumber;
                        do
                        {
                            TrollsModel.Ads.AdNetwork interNet = default(TrollsModel.Ads.AdNetwork);
                            int tmp9 = reader.ReadInt32();
                            interNet = (TrollsModel.Ads.AdNetwork)tmp9;
                            tmp7.Add(interNet);
                        } while (reader.TryReadFieldHeader(key));
                    }
                    else
                    {
                        SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            TrollsModel.Ads.AdNetwork interNet = default(TrollsModel.Ads.AdNetwork);
                            int tmp9 = reader.ReadInt32();
                            interNet = (TrollsModel.Ads.AdNetwork)tmp9;
                            tmp7.Add(interNet);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    // A list that already existed was filled in place and is not reassigned.
                    oldVal7 = oldVal7 == tmp7 ? null : tmp7;
                    if (oldVal7 != null) obj.InterstitialAdPriorities = oldVal7;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Ads.ConfigurationData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Ads.ConfigurationData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Ads.ConfigurationData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Ads.ConfigurationData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Type is left out when it is Unknown. The three strings are each left out when null, and an
    /// empty string is still written.
    /// </summary>
    static void Write(TrollsModel.AppRequestData obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.AppRequestData)) ThrowUnexpectedSubtype(typeof(TrollsModel.AppRequestData), obj.GetType());
        TrollsModel.AppRequestData.AppRequestType val;
        val = obj.Type;
        // Type is written as its int value with a varint header, so Read casts the int back
        // without checking that it names an AppRequestType member.
        if (val != TrollsModel.AppRequestData.AppRequestType.Unknown)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)val, writer);
        }
        string tmpPlayerId;
        tmpPlayerId = obj.PlayerId;
        if (tmpPlayerId != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpPlayerId, writer);
        }
        string tmpFacebookId;
        tmpFacebookId = obj.FacebookId;
        if (tmpFacebookId != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpFacebookId, writer);
        }
        string tmpFacebookName;
        tmpFacebookName = obj.FacebookName;
        if (tmpFacebookName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpFacebookName, writer);
        }
    }
    /// <summary>
    /// Reads Type from field 1 and the three strings from fields 2 to 4; a missing field keeps the
    /// member's current value, or leaves it zeroed on a new object.
    /// </summary>
    static TrollsModel.AppRequestData Read(TrollsModel.AppRequestData obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.AppRequestData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.AppRequestData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.AppRequestData.AppRequestType tmp1 = default(TrollsModel.AppRequestData.AppRequestType);
                    int tmp1_ = reader.ReadInt32();
                    // Any int is accepted and cast to AppRequestType, including values that name
                    // no member.
                    tmp1 = (TrollsModel.AppRequestData.AppRequestType)tmp1_;
                    obj.Type = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.AppRequestData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.AppRequestData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp3 = reader.ReadString();
                    // Each string member is set only when ReadString returns non-null, so the
                    // current value is kept otherwise.
                    if (tmp3 != null) obj.PlayerId = tmp3;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.AppRequestData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.AppRequestData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp5 = reader.ReadString();
                    if (tmp5 != null) obj.FacebookId = tmp5;
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.AppRequestData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.AppRequestData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp7 = reader.ReadString();
                    if (tmp7 != null) obj.FacebookName = tmp7;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.AppRequestData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.AppRequestData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.AppRequestData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.AppRequestData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes Units, Spells and Ultimates as repeated string fields 1, 3 and 4, one field per
    /// element in list order, and Name as field 2.
    /// </summary>
    static void Write(TrollsModel.ArmyData obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.ArmyData)) ThrowUnexpectedSubtype(typeof(TrollsModel.ArmyData), obj.GetType());
        List<string> tmpUnits;
        tmpUnits = obj.Units;
        // A null list and an empty list both write nothing, so the encoded form does not tell them
        // apart.
        if (tmpUnits != null)
        {
            // Each unit id gets its own field 1 header, so a reader sees the elements as
            // consecutive repeats of field 1.
            foreach (string id in tmpUnits)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(id, writer);
            }
        }
        string tmpName1;
        tmpName1 = obj.Name;
        if (tmpName1 != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName1, writer);
        }
        List<string> tmpSpells;
        tmpSpells = obj.Spells;
        if (tmpSpells != null)
        {
            // Spells are written as repeated field 3 and keep their list order.
            foreach (string name in tmpSpells)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(name, writer);
            }
        }
        List<string> tmpUltimates;
        tmpUltimates = obj.Ultimates;
        if (tmpUltimates != null)
        {
            // Ultimates are written as repeated field 4 in list order, after Units, Name and
            // Spells.
            foreach (string name in tmpUltimates)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(name, writer);
            }
        }
    }
}
