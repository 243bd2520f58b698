/*
 * Encodes and decodes a family of game-rule types as protobuf messages, using protobuf-net's
 * ProtoWriter and ProtoReader. Each type has a Write overload that emits only members holding a
 * non-default value, each as a field number, a wire type and a value. Each type also has a Read
 * overload that loops over field headers and fills either the instance it was given or one it
 * creates without running a constructor. Nested rules are written inside length-prefixed sub-items
 * by the matching Write overload and read back by the matching Read between StartSubItem and
 * EndSubItem. The field numbers and wire types in each Write must stay paired with the cases in
 * its Read, because reading dispatches on the field number alone.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

// Write and Read for keys 56 (GameProgressConditionRule) to 67 (LevelStatRule).
public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Writes the condition's members in ascending field number. Each member is skipped when it
    /// holds its default: a null string, zero, or the enum value named in its test. So a condition
    /// whose members are all at their defaults produces no bytes. Numbers 8 and 13 are not written
    /// here, and the paired Read has no case for them, so such fields in a stream are skipped.
    /// </summary>
    static void Write(TrollsModel.Rules.GameProgressConditionRule obj, ProtoBuf.ProtoWriter writer)
    {
        // The exact-type comparison keeps subclass instances out of this overload. A mismatch is
        // handed to ThrowUnexpectedSubtype with the expected and actual types before any byte is
        // written.
        if (obj.GetType() != typeof(TrollsModel.Rules.GameProgressConditionRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.GameProgressConditionRule), obj.GetType());
        TrollsModel.Rules.GameProgressConditionType tmpType;
        tmpType = obj.Type;
        // Type is left out when it equals HasUpgrade, not when it is numerically zero. When field
        // 1 is absent, the paired Read leaves Type untouched, so the member keeps whatever value
        // the object already held.
        if (tmpType != TrollsModel.Rules.GameProgressConditionType.HasUpgrade)
        {
            // Field 1 with the Variant wire type gives the one-byte tag (1 << 3) | 0 = 8. Enums
            // are written as their int value, so a negative enum value takes ten bytes as a
            // varint.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpType, writer);
        }
        string tmpUpgrade;
        tmpUpgrade = obj.Upgrade;
        // Only null is left out. An empty Upgrade string is still written, as the tag (2 << 3) | 2
        // = 18 followed by a length of 0, and it reads back as an empty string.
        if (tmpUpgrade != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpUpgrade, writer);
        }
        int tmpUpgradeLevel;
        tmpUpgradeLevel = obj.UpgradeLevel;
        // Zero is the default for int members, so an UpgradeLevel of 0 is never sent. A negative
        // level such as -1 is written as a ten-byte varint, because WriteInt32 with Variant does
        // not zigzag-encode.
        if (tmpUpgradeLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpUpgradeLevel, writer);
        }
        string tmpStage;
        tmpStage = obj.Stage;
        if (tmpStage != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpStage, writer);
        }
        string tmpMovie;
        tmpMovie = obj.Movie;
        if (tmpMovie != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpMovie, writer);
        }
        string tmpAchievement;
        tmpAchievement = obj.Achievement;
        if (tmpAchievement != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpAchievement, writer);
        }
        int tmpAchievementLevel;
        tmpAchievementLevel = obj.AchievementLevel;
        if (tmpAchievementLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpAchievementLevel, writer);
        }
        string tmpCampaign;
        tmpCampaign = obj.Campaign;
        if (tmpCampaign != null)
        {
            // Campaign uses field 9, not 8. The numbering jumps here, and case 9 in the paired
            // Read must keep the same number.
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpCampaign, writer);
        }
        int tmpAmount;
        tmpAmount = obj.Amount;
        if (tmpAmount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpAmount, writer);
        }
        TrollsModel.Rules.Currency tmpCurrency;
        tmpCurrency = obj.Currency;
        // Currency is omitted when it equals None. Field 11 with Variant still fits the one-byte
        // tag (11 << 3) | 0 = 88.
        if (tmpCurrency != TrollsModel.Rules.Currency.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpCurrency, writer);
        }
        TrollsModel.LocationType tmpLocation;
        tmpLocation = obj.Location;
        if (tmpLocation != TrollsModel.LocationType.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpLocation, writer);
        }
        TrollsModel.Rules.UpgradeType tmpUpgradeType;
        tmpUpgradeType = obj.UpgradeType;
        // UpgradeType is compared with the cast (UpgradeType)0. It is therefore omitted whenever
        // its numeric value is zero, whichever named member that happens to be.
        if (tmpUpgradeType != (TrollsModel.Rules.UpgradeType)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpUpgradeType, writer);
        }
        float tmpFactor;
        tmpFactor = obj.Factor;
        // Factor uses Fixed32, so when sent it takes the one-byte tag (15 << 3) | 5 = 125 plus
        // four bytes, five in all. The float test treats -0f as equal to 0, so -0f is omitted and
        // reads back as the +0 of a new object. NaN compares unequal to everything, so it is
        // always written.
        if (tmpFactor != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpFactor, writer);
        }
        TrollsModel.Push.PushType tmpPushType;
        tmpPushType = obj.PushType;
        // Field 16 is the first number here whose tag needs two bytes, since (16 << 3) | 0 = 128
        // exceeds the single-byte varint range of 0 to 127.
        if (tmpPushType != TrollsModel.Push.PushType.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpPushType, writer);
        }
        int tmpWarchiefLevel;
        tmpWarchiefLevel = obj.WarchiefLevel;
        if (tmpWarchiefLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpWarchiefLevel, writer);
        }
        string tmpUnit;
        tmpUnit = obj.Unit;
        if (tmpUnit != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(18, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpUnit, writer);
        }
        int tmpIndex;
        tmpIndex = obj.Index;
        if (tmpIndex != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpIndex, writer);
        }
    }
    /// <summary>
    /// Reads a GameProgressConditionRule from the current message or sub-item until ReadFieldHeader
    /// returns 0. When obj is passed in, fields are merged into it, and members absent from the
    /// stream keep their old values. When obj is null, the instance is created on the first field.
    /// Every case assigns its member directly, so a field repeated in the stream ends with its last
    /// value.
    /// </summary>
    static TrollsModel.Rules.GameProgressConditionRule Read(TrollsModel.Rules.GameProgressConditionRule obj, ProtoBuf.ProtoReader reader)
    {
        // ReadFieldHeader yields the next field number, or 0 at the end of the message or
        // sub-item, which ends the loop. The switch accepts fields in whatever order they arrive,
        // so the ascending order used by Write is not required.
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    // GetUninitializedObject creates the instance without running a constructor or
                    // field initializers, so every member starts at its CLR zero value. NoteObject
                    // registers the new instance with the reader. The guard repeats in every case
                    // because whichever field arrives first must create the object.
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The int is cast without a range check, so an enum number with no named
                    // member is stored as it stands.
                    obj.Type = (TrollsModel.Rules.GameProgressConditionType)reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp2 = reader.ReadString();
                    // Because of the null test, the Upgrade setter runs only for a real string,
                    // and an existing value is never replaced by null here.
                    if (tmp2 != null) obj.Upgrade = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.UpgradeLevel = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp4 = reader.ReadString();
                    if (tmp4 != null) obj.Stage = tmp4;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp5 = reader.ReadString();
                    if (tmp5 != null) obj.Movie = tmp5;
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp6 = reader.ReadString();
                    if (tmp6 != null) obj.Achievement = tmp6;
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.AchievementLevel = reader.ReadInt32();
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp9 = reader.ReadString();
                    if (tmp9 != null) obj.Campaign = tmp9;
                    break;
                case 10:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Amount is read as a plain varint int. A value of 0 normally arrives only if
                    // some writer sent it explicitly, since Write leaves zero out.
                    obj.Amount = reader.ReadInt32();
                    break;
                case 11:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Currency = (TrollsModel.Rules.Currency)reader.ReadInt32();
                    break;
                case 12:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Location = (TrollsModel.LocationType)reader.ReadInt32();
                    break;
                case 14:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.UpgradeType = (TrollsModel.Rules.UpgradeType)reader.ReadInt32();
                    break;
                case 15:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // ReadSingle matches the Fixed32 wire type that Write uses for field 15. The
                    // two must change together.
                    obj.Factor = reader.ReadSingle();
                    break;
                case 16:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.PushType = (TrollsModel.Push.PushType)reader.ReadInt32();
                    break;
                case 17:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.WarchiefLevel = reader.ReadInt32();
                    break;
                case 18:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp18 = reader.ReadString();
                    if (tmp18 != null) obj.Unit = tmp18;
                    break;
                case 19:
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Index = reader.ReadInt32();
                    break;
                default:
                    // Unknown field numbers, including 8 and 13, still create the object and are
                    // then passed over with SkipField. A message holding only unknown fields
                    // therefore yields an instance with all default values rather than null.
                    if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        // After the loop, this line guarantees a non-null result when no object was passed in,
        // even for a message with no fields at all.
        if (obj == null) { obj = (TrollsModel.Rules.GameProgressConditionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameProgressConditionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes GameRules, which carries only Settings under field 17. Settings is written as a
    /// length-prefixed sub-message. StartSubItem opens it, the SettingsRule Write overload fills
    /// it, and EndSubItem closes it with the returned token, so the two calls must stay paired
    /// around the nested write.
    /// </summary>
    static void Write(TrollsModel.Rules.GameRules obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.GameRules)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.GameRules), obj.GetType());
        TrollsModel.Rules.SettingsRule tmpSettings;
        tmpSettings = obj.Settings;
        if (tmpSettings != null)
        {
            // Field 17 with the String wire type gives the two-byte tag (17 << 3) | 2 = 138.
            // String is also the wire type used for length-delimited embedded messages.
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpSettings, writer);
            Write(tmpSettings, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
    }
    /// <summary>
    /// Reads GameRules, passing field 17 to the SettingsRule Read overload inside a sub-item and
    /// skipping every other field.
    /// </summary>
    static TrollsModel.Rules.GameRules Read(TrollsModel.Rules.GameRules obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 17:
                    if (obj == null) { obj = (TrollsModel.Rules.GameRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The current Settings is passed to Read, so a second field 17, or a GameRules
                    // that already had Settings, is merged into the same object rather than
                    // replaced.
                    TrollsModel.Rules.SettingsRule tmp17 = obj.Settings;
                    SubItemToken token17 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp17 = Read(tmp17, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token17, reader);
                    // Settings is reassigned only when Read returned an object; otherwise the
                    // previous value stays.
                    if (tmp17 != null) obj.Settings = tmp17;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.GameRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.GameRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GameRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes each PriceLimit as its own field-7 sub-message, with one header per element and no
    /// packing. A null list and an empty list both write nothing, so either one reads back as a
    /// null PriceLimits on a newly created object.
    /// </summary>
    static void Write(TrollsModel.Rules.GoldConversionRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.GoldConversionRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.GoldConversionRule), obj.GetType());
        List<TrollsModel.Rules.PriceLimit> tmpPriceLimits;
        tmpPriceLimits = obj.PriceLimits;
        if (tmpPriceLimits != null)
        {
            // Elements are written in list order, and the paired Read appends them in stream
            // order, so the order of PriceLimits survives a round trip.
            foreach (TrollsModel.Rules.PriceLimit item in tmpPriceLimits)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
    /// <summary>
    /// Reads GoldConversionRule, collecting field-7 sub-messages into PriceLimits and skipping
    /// every other field.
    /// </summary>
    static TrollsModel.Rules.GoldConversionRule Read(TrollsModel.Rules.GoldConversionRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.GoldConversionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GoldConversionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // oldVal7 holds the list the object already had. If that list exists, items
                    // are appended to it in place. Only when it was null is a new list created, to
                    // be assigned through the setter afterwards. For example, an existing list of
                    // 2 limits plus 3 field-7 entries in the stream ends with 5 elements, and
                    // duplicates are not removed.
                    List<TrollsModel.Rules.PriceLimit> tmp7 = obj.PriceLimits, oldVal7 = tmp7;
                    if (tmp7 == null) tmp7 = new List<TrollsModel.Rules.PriceLimit>();
                    // FieldNumber is the current field's number, here 7. It is saved so the loop
                    // below can keep consuming headers as long as they carry that number.
                    int key7 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token7 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each element is read into a fresh object by passing null, so elements
                        // never share state with one another.
                        TrollsModel.Rules.PriceLimit item7 = Read((TrollsModel.Rules.PriceLimit)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token7, reader);
                        tmp7.Add(item7);
                    } while (reader.TryReadFieldHeader(key7));
                    // This compares references. When the object's own list was used, oldVal7
                    // becomes null and the setter is skipped; when a new list was made, that list
                    // is assigned.
                    oldVal7 = oldVal7 == tmp7 ? null : tmp7;
                    if (oldVal7 != null) obj.PriceLimits = oldVal7;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.GoldConversionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GoldConversionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.GoldConversionRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.GoldConversionRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a Keypoint as two Fixed32 floats: Key under field 1 with tag (1 &lt;&lt; 3) | 5 = 13,
    /// and Value under field 2 with tag 21. Each is omitted when it compares equal to zero, so the
    /// point (0, 0) writes no bytes, and -0f also counts as zero.
    /// </summary>
    static void Write(TrollsModel.Rules.Keypoint obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.Keypoint)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.Keypoint), obj.GetType());
        float tmpKey;
        tmpKey = obj.Key;
        if (tmpKey != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpKey, writer);
        }
        float tmpValue;
        tmpValue = obj.Value;
        if (tmpValue != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpValue, writer);
        }
    }
    /// <summary>
    /// Reads Key and Value with ReadSingle. A missing field leaves that member as it was, which for
    /// a newly created Keypoint is 0.
    /// </summary>
    static TrollsModel.Rules.Keypoint Read(TrollsModel.Rules.Keypoint obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.Keypoint)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.Keypoint)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Key = reader.ReadSingle();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.Keypoint)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.Keypoint)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Value = reader.ReadSingle();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.Keypoint)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.Keypoint)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.Keypoint)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.Keypoint)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a LaneRule's Name and four row and column bounds, leaving out each bound that is
    /// zero. Nothing here checks that MinRow is at most MaxRow, or the same for columns, so any
    /// pair of ints is written as given.
    /// </summary>
    static void Write(TrollsModel.Rules.LaneRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LaneRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LaneRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        int tmpMinRow;
        tmpMinRow = obj.MinRow;
        if (tmpMinRow != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMinRow, writer);
        }
        int tmpMaxRow;
        tmpMaxRow = obj.MaxRow;
        if (tmpMaxRow != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMaxRow, writer);
        }
        int tmpMinColumn;
        tmpMinColumn = obj.MinColumn;
        if (tmpMinColumn != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMinColumn, writer);
        }
        int tmpMaxColumn;
        tmpMaxColumn = obj.MaxColumn;
        if (tmpMaxColumn != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMaxColumn, writer);
        }
    }
    /// <summary>
    /// Reads a LaneRule by merging fields into obj. A bound absent from the stream keeps its
    /// current value. For example, a lane with MinRow 0 sends no field 2, so reading it into an
    /// existing object whose MinRow is 3 leaves 3 in place.
    /// </summary>
    static TrollsModel.Rules.LaneRule Read(TrollsModel.Rules.LaneRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.LaneRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LaneRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.LaneRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LaneRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MinRow = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.LaneRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LaneRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MaxRow = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.LaneRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LaneRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MinColumn = reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.LaneRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LaneRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MaxColumn = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LaneRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LaneRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LaneRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LaneRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes LeagueSettingsRule in three parts. Each tier goes out as a field-2 sub-message
    /// through the LeagueTierRule Write overload below. DifficultyVariance goes out as a Fixed32
    /// float under field 3. Each unlock condition goes out as a field-4 sub-message through the
    /// GameProgressConditionRule Write above. Field 1 is not written.
    /// </summary>
    static void Write(TrollsModel.Rules.LeagueSettingsRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LeagueSettingsRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LeagueSettingsRule), obj.GetType());
        List<TrollsModel.Rules.LeagueTierRule> tmpTiers;
        tmpTiers = obj.Tiers;
        if (tmpTiers != null)
        {
            foreach (TrollsModel.Rules.LeagueTierRule item in tmpTiers)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                // Every element gets its own header and length prefix. A tier with all default
                // values still writes its tag and a length of 0, and reads back as a tier object
                // with default members, not as a missing element, so the list keeps its count.
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        float tmpDifficultyVariance;
        tmpDifficultyVariance = obj.DifficultyVariance;
        // Float equality is used again, so -0f is left out and NaN is written.
        if (tmpDifficultyVariance != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpDifficultyVariance, writer);
        }
        List<TrollsModel.Rules.GameProgressConditionRule> tmpLeagueUnlockConditions;
        tmpLeagueUnlockConditions = obj.LeagueUnlockConditions;
        if (tmpLeagueUnlockConditions != null)
        {
            foreach (TrollsModel.Rules.GameProgressConditionRule item in tmpLeagueUnlockConditions)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
    /// <summary>
    /// Reads LeagueSettingsRule. Fields 2 and 4 gather sub-messages into Tiers and
    /// LeagueUnlockConditions using the same append-in-place pattern as PriceLimits. Field 3 is a
    /// single float, where the last value seen wins.
    /// </summary>
    static TrollsModel.Rules.LeagueSettingsRule Read(TrollsModel.Rules.LeagueSettingsRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueSettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueSettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Existing Tiers are kept and appended to, so reading the same stream twice
                    // into one object doubles the tier list.
                    List<TrollsModel.Rules.LeagueTierRule> tmp2 = obj.Tiers, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<TrollsModel.Rules.LeagueTierRule>();
                    int key2 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each tier is read fresh by the LeagueTierRule Read overload in this
                        // file, inside a sub-item so that its field loop stops at the end of that
                        // tier.
                        TrollsModel.Rules.LeagueTierRule item2 = Read((TrollsModel.Rules.LeagueTierRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        tmp2.Add(item2);
                    } while (reader.TryReadFieldHeader(key2));
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.Tiers = oldVal2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueSettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueSettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.DifficultyVariance = reader.ReadSingle();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueSettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueSettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Unlock conditions follow the same pattern. An existing list is extended, and
                    // a new one is created and assigned only when LeagueUnlockConditions was null.
                    List<TrollsModel.Rules.GameProgressConditionRule> tmp4 = obj.LeagueUnlockConditions, oldVal4 = tmp4;
                    if (tmp4 == null) tmp4 = new List<TrollsModel.Rules.GameProgressConditionRule>();
                    int key4 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token4 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Conditions are decoded by the GameProgressConditionRule Read at the top
                        // of this file, so any change to condition field numbers affects league
                        // unlocks too.
                        TrollsModel.Rules.GameProgressConditionRule item4 = Read((TrollsModel.Rules.GameProgressConditionRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token4, reader);
                        tmp4.Add(item4);
                    } while (reader.TryReadFieldHeader(key4));
                    oldVal4 = oldVal4 == tmp4 ? null : tmp4;
                    if (oldVal4 != null) obj.LeagueUnlockConditions = oldVal4;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueSettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueSettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LeagueSettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueSettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes LeagueTierRule. Scalar ints are written only when non-zero. The three int lists
    /// (DifficultyIncreases, GemRewards and TicketGemCosts) are written unpacked, with one field
    /// header per element. Unlike the scalars, list elements equal to zero are still written, so
    /// every position in each list is preserved.
    /// </summary>
    static void Write(TrollsModel.Rules.LeagueTierRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LeagueTierRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LeagueTierRule), obj.GetType());
        int tmpTier;
        tmpTier = obj.Tier;
        if (tmpTier != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpTier, writer);
        }
        int tmpDifficulty;
        tmpDifficulty = obj.Difficulty;
        if (tmpDifficulty != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpDifficulty, writer);
        }
        int tmpVikingLevel;
        tmpVikingLevel = obj.VikingLevel;
        if (tmpVikingLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpVikingLevel, writer);
        }
        int tmpVikingStars;
        tmpVikingStars = obj.VikingStars;
        if (tmpVikingStars != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpVikingStars, writer);
        }
        List<int> tmpDifficultyIncreases;
        tmpDifficultyIncreases = obj.DifficultyIncreases;
        if (tmpDifficultyIncreases != null)
        {
            // For example, a DifficultyIncreases of [5, 0, 7] writes three field-5 entries, each a
            // tag byte (5 << 3) | 0 = 40 followed by its varint, and the 0 is kept.
            foreach (int item in tmpDifficultyIncreases)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(item, writer);
            }
        }
        List<int> tmpGemRewards;
        tmpGemRewards = obj.GemRewards;
        if (tmpGemRewards != null)
        {
            foreach (int item in tmpGemRewards)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(item, writer);
            }
        }
        int tmpPromoteCount;
        tmpPromoteCount = obj.PromoteCount;
        if (tmpPromoteCount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpPromoteCount, writer);
        }
        int tmpDemoteCount;
        tmpDemoteCount = obj.DemoteCount;
        if (tmpDemoteCount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpDemoteCount, writer);
        }
        List<int> tmpTicketGemCosts;
        tmpTicketGemCosts = obj.TicketGemCosts;
        if (tmpTicketGemCosts != null)
        {
            foreach (int item in tmpTicketGemCosts)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(item, writer);
            }
        }
        int tmpDailyGemReward;
        tmpDailyGemReward = obj.DailyGemReward;
        if (tmpDailyGemReward != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpDailyGemReward, writer);
        }
    }
    /// <summary>
    /// Reads LeagueTierRule. The list fields accept both the unpacked form that Write produces and
    /// the packed form, where all values sit in one length-delimited field, so either encoding of
    /// fields 5, 6 and 9 decodes into the same list.
    /// </summary>
    static TrollsModel.Rules.LeagueTierRule Read(TrollsModel.Rules.LeagueTierRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueTierRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueTierRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Tier = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueTierRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueTierRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Difficulty = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueTierRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueTierRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.VikingLevel = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueTierRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueTierRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.VikingStars = reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueTierRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueTierRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<int> tmp5 = obj.DifficultyIncreases, oldVal5 = tmp5;
                    if (tmp5 == null) tmp5 = new List<int>();
                    // The wire type picks the form. Anything other than String is treated as one
                    // unpacked element, followed by any adjacent entries with the same number.
                    if (reader.WireType != WireType.String)
                    {
                        int key5 = reader.FieldNumber;
                        do
                        {
                            // Each ReadInt32 consumes the value of the header just read, and
                            // TryReadFieldHeader then steps onto the next matching header, if
                            // there is one.
                            tmp5.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(key5));
                    }
                    else
                    {
                        // In packed form the values sit inside one length-prefixed block.
                        // HasSubValue keeps returning true while bytes remain in that block, and
                        // each value is read as a Variant int.
                        SubItemToken token5 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            tmp5.Add(reader.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token5, reader);
                    }
                    // The setter runs only when a new list had to be created; otherwise the values
                    // were already added to the object's own list.
                    oldVal5 = oldVal5 == tmp5 ? null : tmp5;
                    if (oldVal5 != null) obj.DifficultyIncreases = oldVal5;
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueTierRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueTierRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // GemRewards follows the same two-form reading as DifficultyIncreases, and new
                    // values are appended after any already in the list.
                    List<int> tmp6 = obj.GemRewards, oldVal6 = tmp6;
                    if (tmp6 == null) tmp6 = new List<int>();
                    if (reader.WireType != WireType.String)
                    {
                        int key6 = reader.FieldNumber;
                        do
                        {
                            tmp6.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(key6));
                    }
                    else
                    {
                        SubItemToken token6 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            tmp6.Add(reader.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token6, reader);
                    }
                    oldVal6 = oldVal6 == tmp6 ? null : tmp6;
                    if (oldVal6 != null) obj.GemRewards = oldVal6;
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueTierRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueTierRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.PromoteCount = reader.ReadInt32();
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueTierRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueTierRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.DemoteCount = reader.ReadInt32();
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueTierRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueTierRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // TicketGemCosts uses the same pattern under field 9. A packed run and an
                    // unpacked run of the same field in one message both append to the one list.
                    List<int> tmp9 = obj.TicketGemCosts, oldVal9 = tmp9;
                    if (tmp9 == null) tmp9 = new List<int>();
                    if (reader.WireType != WireType.String)
                    {
                        int key9 = reader.FieldNumber;
                        do
                        {
                            tmp9.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(key9));
                    }
                    else
                    {
                        SubItemToken token9 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            tmp9.Add(reader.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token9, reader);
                    }
                    oldVal9 = oldVal9 == tmp9 ? null : tmp9;
                    if (oldVal9 != null) obj.TicketGemCosts = oldVal9;
                    break;
                case 10:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueTierRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueTierRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.DailyGemReward = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LeagueTierRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueTierRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LeagueTierRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LeagueTierRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes LevelBackgroundRule as up to four strings under fields 1 to 4. A null string is left
    /// out, while an empty string is written as a tag with zero length. On reading, an empty string
    /// is therefore stored, but a missing field leaves the member unchanged.
    /// </summary>
    static void Write(TrollsModel.Rules.LevelBackgroundRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LevelBackgroundRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LevelBackgroundRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        string tmpSprite;
        tmpSprite = obj.Sprite;
        if (tmpSprite != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpSprite, writer);
        }
        string tmpColor;
        tmpColor = obj.Color;
        if (tmpColor != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpColor, writer);
        }
        string tmpGround;
        tmpGround = obj.Ground;
        if (tmpGround != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpGround, writer);
        }
    }
    /// <summary>
    /// Reads the four strings in any order. Each setter runs only for a non-null string, so
    /// existing values survive fields that are missing.
    /// </summary>
    static TrollsModel.Rules.LevelBackgroundRule Read(TrollsModel.Rules.LevelBackgroundRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelBackgroundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelBackgroundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelBackgroundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelBackgroundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp2 = reader.ReadString();
                    if (tmp2 != null) obj.Sprite = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelBackgroundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelBackgroundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp3 = reader.ReadString();
                    if (tmp3 != null) obj.Color = tmp3;
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelBackgroundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelBackgroundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp4 = reader.ReadString();
                    if (tmp4 != null) obj.Ground = tmp4;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelBackgroundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelBackgroundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LevelBackgroundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelBackgroundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes LevelCostEntryRule with SupplyCost in field 3 and TicketCost in field 4. Fields 1 and
    /// 2 are not used, and either cost is omitted when it is zero.
    /// </summary>
    static void Write(TrollsModel.Rules.LevelCostEntryRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LevelCostEntryRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LevelCostEntryRule), obj.GetType());
        int tmpSupplyCost;
        tmpSupplyCost = obj.SupplyCost;
        if (tmpSupplyCost != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpSupplyCost, writer);
        }
        int tmpTicketCost;
        tmpTicketCost = obj.TicketCost;
        if (tmpTicketCost != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpTicketCost, writer);
        }
    }
    /// <summary>
    /// Reads the two costs. An entry whose costs are both zero arrives with no fields and, when
    /// created here, comes back with both costs at zero.
    /// </summary>
    static TrollsModel.Rules.LevelCostEntryRule Read(TrollsModel.Rules.LevelCostEntryRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelCostEntryRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelCostEntryRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.SupplyCost = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelCostEntryRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelCostEntryRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.TicketCost = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelCostEntryRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelCostEntryRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LevelCostEntryRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelCostEntryRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes LevelCostRule: Name under field 1, then each entry as a field-5 sub-message, in list
    /// order.
    /// </summary>
    static void Write(TrollsModel.Rules.LevelCostRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LevelCostRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LevelCostRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        List<TrollsModel.Rules.LevelCostEntryRule> tmpEntries;
        tmpEntries = obj.Entries;
        if (tmpEntries != null)
        {
            foreach (TrollsModel.Rules.LevelCostEntryRule item in tmpEntries)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
    /// <summary>
    /// Reads LevelCostRule. Field-5 entries are appended to Entries, with a list created only when
    /// the object has none, and each entry is decoded by the LevelCostEntryRule Read above.
    /// </summary>
    static TrollsModel.Rules.LevelCostRule Read(TrollsModel.Rules.LevelCostRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelCostRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelCostRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelCostRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelCostRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Same reference test as the other lists: the Entries setter is called only
                    // when the object had no list before this field.
                    List<TrollsModel.Rules.LevelCostEntryRule> tmp5 = obj.Entries, oldVal5 = tmp5;
                    if (tmp5 == null) tmp5 = new List<TrollsModel.Rules.LevelCostEntryRule>();
                    int key5 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token5 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.LevelCostEntryRule item5 = Read((TrollsModel.Rules.LevelCostEntryRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token5, reader);
                        tmp5.Add(item5);
                    } while (reader.TryReadFieldHeader(key5));
                    oldVal5 = oldVal5 == tmp5 ? null : tmp5;
                    if (oldVal5 != null) obj.Entries = oldVal5;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelCostRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelCostRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LevelCostRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelCostRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a LevelRule. The booleans AlwaysUnlocked and Tutorial are written only when true. The
    /// three string lists go out as one field per element, and TemplateOverride goes out as a
    /// sub-message through the LevelTemplateRule Write overload. ContentType and Type are omitted
    /// when they equal Normal and Campaign. Field 3 and fields 12 to 14 are not written.
    /// </summary>
    static void Write(TrollsModel.Rules.LevelRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LevelRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LevelRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        bool tmpAlwaysUnlocked;
        tmpAlwaysUnlocked = obj.AlwaysUnlocked;
        // Only true is sent, and WriteBoolean writes it as a varint. A reader that sees no field 2
        // leaves AlwaysUnlocked as it was.
        if (tmpAlwaysUnlocked)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpAlwaysUnlocked, writer);
        }
        int tmpEnemyLevel;
        tmpEnemyLevel = obj.EnemyLevel;
        if (tmpEnemyLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpEnemyLevel, writer);
        }
        List<string> tmpTemplates;
        tmpTemplates = obj.Templates;
        if (tmpTemplates != null)
        {
            // Strings go out as one field-5 entry each, in list order. An empty list and a null
            // list both write nothing.
            foreach (string item in tmpTemplates)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
        List<string> tmpNextLevels;
        tmpNextLevels = obj.NextLevels;
        if (tmpNextLevels != null)
        {
            foreach (string item in tmpNextLevels)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
        List<string> tmpPrevLevels;
        tmpPrevLevels = obj.PrevLevels;
        if (tmpPrevLevels != null)
        {
            foreach (string item in tmpPrevLevels)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
        TrollsModel.Rules.LevelTemplateRule tmpTemplateOverride;
        tmpTemplateOverride = obj.TemplateOverride;
        if (tmpTemplateOverride != null)
        {
            // TemplateOverride is nested as a length-prefixed sub-message and is written only when
            // it is set.
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpTemplateOverride, writer);
            Write(tmpTemplateOverride, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        string tmpGroupName;
        tmpGroupName = obj.GroupName;
        if (tmpGroupName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpGroupName, writer);
        }
        string tmpSubGroupName;
        tmpSubGroupName = obj.SubGroupName;
        if (tmpSubGroupName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpSubGroupName, writer);
        }
        TrollsModel.Rules.LevelContentType tmpContentType;
        tmpContentType = obj.ContentType;
        // ContentType is left out when it is Normal, and Type below when it is Campaign. The
        // paired Read leaves those members untouched when their field is missing.
        if (tmpContentType != TrollsModel.Rules.LevelContentType.Normal)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpContentType, writer);
        }
        TrollsModel.Rules.LevelType tmpType;
        tmpType = obj.Type;
        if (tmpType != TrollsModel.Rules.LevelType.Campaign)
        {
            // Field 15 has the last one-byte tag, (15 << 3) | 0 = 120. Fields 16 to 20, which
            // follow, each take a two-byte tag.
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpType, writer);
        }
        int tmpAnalyticsId;
        tmpAnalyticsId = obj.AnalyticsId;
        if (tmpAnalyticsId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpAnalyticsId, writer);
        }
        bool tmpTutorial;
        tmpTutorial = obj.Tutorial;
        if (tmpTutorial)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpTutorial, writer);
        }
        int tmpLootLevel;
        tmpLootLevel = obj.LootLevel;
        if (tmpLootLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpLootLevel, writer);
        }
        int tmpCostLevel;
        tmpCostLevel = obj.CostLevel;
        if (tmpCostLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpCostLevel, writer);
        }
        int tmpDifficulty;
        tmpDifficulty = obj.Difficulty;
        if (tmpDifficulty != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpDifficulty, writer);
        }
    }
    /// <summary>
    /// Reads LevelRule. The three string lists append adjacent runs of their field number, and
    /// TemplateOverride is merged into any existing override. Every other field overwrites its
    /// member, with the last occurrence winning.
    /// </summary>
    static TrollsModel.Rules.LevelRule Read(TrollsModel.Rules.LevelRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.AlwaysUnlocked = reader.ReadBoolean();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.EnemyLevel = reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Existing Templates are kept and appended to, so a reused object read twice
                    // from the same stream holds every template name twice.
                    List<string> tmp5 = obj.Templates, oldVal5 = tmp5;
                    if (tmp5 == null) tmp5 = new List<string>();
                    int key5 = reader.FieldNumber;
                    do
                    {
                        // Each string is added as ReadString returns it, without the null test
                        // used for the single string members.
                        tmp5.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key5));
                    oldVal5 = oldVal5 == tmp5 ? null : tmp5;
                    if (oldVal5 != null) obj.Templates = oldVal5;
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<string> tmp6 = obj.NextLevels, oldVal6 = tmp6;
                    if (tmp6 == null) tmp6 = new List<string>();
                    int key6 = reader.FieldNumber;
                    do
                    {
                        // NextLevels and PrevLevels below follow the same run-reading pattern, so
                        // the order of level names in the stream is the order in the list.
                        tmp6.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key6));
                    oldVal6 = oldVal6 == tmp6 ? null : tmp6;
                    if (oldVal6 != null) obj.NextLevels = oldVal6;
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<string> tmp7 = obj.PrevLevels, oldVal7 = tmp7;
                    if (tmp7 == null) tmp7 = new List<string>();
                    int key7 = reader.FieldNumber;
                    do
                    {
                        tmp7.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key7));
                    oldVal7 = oldVal7 == tmp7 ? null : tmp7;
                    if (oldVal7 != null) obj.PrevLevels = oldVal7;
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The current override is passed in so the LevelTemplateRule Read can merge
                    // into it. The result is stored only when it is non-null.
                    TrollsModel.Rules.LevelTemplateRule tmp8 = obj.TemplateOverride;
                    SubItemToken token8 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp8 = Read(tmp8, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token8, reader);
                    if (tmp8 != null) obj.TemplateOverride = tmp8;
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp9 = reader.ReadString();
                    if (tmp9 != null) obj.GroupName = tmp9;
                    break;
                case 10:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp10 = reader.ReadString();
                    if (tmp10 != null) obj.SubGroupName = tmp10;
                    break;
                case 11:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ContentType = (TrollsModel.Rules.LevelContentType)reader.ReadInt32();
                    break;
                case 15:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Field 15 is cast to LevelType without a range check. It is present only when
                    // the writer's Type was something other than Campaign.
                    obj.Type = (TrollsModel.Rules.LevelType)reader.ReadInt32();
                    break;
                case 16:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.AnalyticsId = reader.ReadInt32();
                    break;
                case 17:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Tutorial = reader.ReadBoolean();
                    break;
                case 18:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.LootLevel = reader.ReadInt32();
                    break;
                case 19:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.CostLevel = reader.ReadInt32();
                    break;
                case 20:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Difficulty = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a LevelStatRule. Name and IconName go out as strings in fields 1 and 3, OldValue and
    /// Value as Fixed32 floats in fields 6 and 7, and TextValue as a string in field 8. Fields 2, 4
    /// and 5 are not written.
    /// </summary>
    static void Write(TrollsModel.Rules.LevelStatRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LevelStatRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LevelStatRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        string tmpIconName;
        tmpIconName = obj.IconName;
        if (tmpIconName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpIconName, writer);
        }
        float tmpOldValue;
        tmpOldValue = obj.OldValue;
        // As with the other floats, -0f compares equal to zero and is left out, while NaN is
        // written. When written, each float takes a one-byte tag plus four bytes, five in all.
        if (tmpOldValue != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpOldValue, writer);
        }
        float tmpValue;
        tmpValue = obj.Value;
        if (tmpValue != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpValue, writer);
        }
        string tmpTextValue;
        tmpTextValue = obj.TextValue;
        if (tmpTextValue != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpTextValue, writer);
        }
    }
    /// <summary>
    /// Reads a LevelStatRule. The two floats come back through ReadSingle to match the Fixed32 wire
    /// type, and a missing float keeps its current value, which is 0 on a newly created object.
    /// </summary>
    static TrollsModel.Rules.LevelStatRule Read(TrollsModel.Rules.LevelStatRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp3 = reader.ReadString();
                    if (tmp3 != null) obj.IconName = tmp3;
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.OldValue = reader.ReadSingle();
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Value = reader.ReadSingle();
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp8 = reader.ReadString();
                    if (tmp8 != null) obj.TextValue = tmp8;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Fields 2, 4 and 5, and any other number without a case, are skipped here
                    // after the object is created.
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
}
