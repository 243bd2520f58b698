using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

// Read for key 121 (UnitSoundRule), Write and Read for keys 122 (UnitTexture) to 135
// (SocialData).
public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Builds or fills a UnitSoundRule from the current message by reading five string fields
    /// numbered 1 to 5. When obj is non-null, the fields read are applied onto that instance, so a
    /// caller can merge a message into an existing object, and fields absent from the stream keep
    /// their current values. When obj is null, a new instance is made without running any
    /// constructor, so absent fields stay null.
    /// </summary>
    static TrollsModel.Rules.UnitSoundRule Read(TrollsModel.Rules.UnitSoundRule obj, ProtoBuf.ProtoReader reader)
    {
        // ReadFieldHeader yields the next field number and returns zero at the end of the
        // enclosing sub-item or stream, which ends the loop. Every branch must consume exactly one
        // field's payload, or the next header read would start in the middle of a value.
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    // The instance is created on the first field seen, so that a passed-in object
                    // is reused rather than replaced. GetUninitializedObject allocates without
                    // calling a constructor. NoteObject registers the new instance with the reader
                    // at once, before any of its fields are filled.
                    if (obj == null) { obj = (TrollsModel.Rules.UnitSoundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitSoundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    // A null string from the reader leaves the current value untouched instead of
                    // clearing it; every string field in the readers below uses the same guard.
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.UnitSoundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitSoundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp2 = reader.ReadString();
                    if (tmp2 != null) obj.Spawn = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.UnitSoundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitSoundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp3 = reader.ReadString();
                    if (tmp3 != null) obj.Death = tmp3;
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.UnitSoundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitSoundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp4 = reader.ReadString();
                    if (tmp4 != null) obj.Celebrate = tmp4;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.UnitSoundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitSoundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp5 = reader.ReadString();
                    if (tmp5 != null) obj.Select = tmp5;
                    break;
                // Unknown field numbers are consumed by SkipField according to their wire type, so
                // a message that carries fields this reader does not handle still parses, and
                // those fields are dropped.
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.UnitSoundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitSoundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        // An empty message never enters the switch, so this check is what turns zero fields into a
        // fresh instance rather than a null result; callers can rely on getting an object back.
        if (obj == null) { obj = (TrollsModel.Rules.UnitSoundRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitSoundRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a UnitTexture as field 1 (Health), field 2 (Tag) and fields 3 to 6 (offsets and
    /// scales). Each value is emitted only when it differs from its default, so a texture whose
    /// floats are all zero and whose Tag is null produces an empty message. obj must be non-null,
    /// because the first step calls GetType on it.
    /// </summary>
    static void Write(TrollsModel.Rules.UnitTexture obj, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is accepted, because this method writes just the properties listed
        // here. A subclass instance is handed to ThrowUnexpectedSubtype instead of being written
        // as its base type.
        if (obj.GetType() != typeof(TrollsModel.Rules.UnitTexture)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.UnitTexture), obj.GetType());
        float tmpHealth;
        tmpHealth = obj.Health;
        // Float zero counts as the default and is omitted. Because -0f compares equal to 0, a
        // negative zero is not written and reads back as positive zero on a fresh instance. NaN
        // compares unequal to everything, so it is written.
        if (tmpHealth != (float)0)
        {
            // Fixed32 stores the float as four raw bytes after the tag. For field 1 the tag byte
            // is (1 << 3) | 5 = 0x0D, so Health = 1.5f costs five bytes in total.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpHealth, writer);
        }
        string tmpTag;
        tmpTag = obj.Tag;
        if (tmpTag != null)
        {
            // Strings use the length-delimited wire type: the tag (2 << 3) | 2 = 0x12, then a
            // varint byte length, then the UTF-8 bytes. An empty Tag is non-null and is still
            // written as a zero length, so empty and null stay distinct on the wire.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpTag, writer);
        }
        float tmpXOffset;
        tmpXOffset = obj.XOffset;
        if (tmpXOffset != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpXOffset, writer);
        }
        float tmpYOffset;
        tmpYOffset = obj.YOffset;
        if (tmpYOffset != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpYOffset, writer);
        }
        float tmpXScale;
        tmpXScale = obj.XScale;
        if (tmpXScale != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpXScale, writer);
        }
        float tmpYScale;
        tmpYScale = obj.YScale;
        if (tmpYScale != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpYScale, writer);
        }
    }
    /// <summary>
    /// Reads a UnitTexture using the same field numbers Write uses. The floats are value types, so
    /// they are assigned directly with no null guard. If a field appears more than once in the
    /// stream, the last occurrence wins because each one overwrites the property.
    /// </summary>
    static TrollsModel.Rules.UnitTexture Read(TrollsModel.Rules.UnitTexture obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.UnitTexture)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitTexture)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // ReadSingle decodes the four Fixed32 bytes produced by WriteSingle. Only the
                    // field number selects this branch, so the stream must keep the wire type the
                    // writer chose for field 1.
                    obj.Health = reader.ReadSingle();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.UnitTexture)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitTexture)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp2 = reader.ReadString();
                    if (tmp2 != null) obj.Tag = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.UnitTexture)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitTexture)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.XOffset = reader.ReadSingle();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.UnitTexture)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitTexture)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.YOffset = reader.ReadSingle();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.UnitTexture)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitTexture)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.XScale = reader.ReadSingle();
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.UnitTexture)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitTexture)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.YScale = reader.ReadSingle();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.UnitTexture)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitTexture)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        // A zero-length texture message still yields an object, and its floats all read as 0
        // because no constructor ran.
        if (obj == null) { obj = (TrollsModel.Rules.UnitTexture)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitTexture)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes UnlockRule fields 1 to 4: Name, Type, Sprite and DbId. Type is stored as its
    /// underlying int. The enum member WarchiefBanner is treated as the default, so it is the one
    /// Type value that produces no bytes.
    /// </summary>
    static void Write(TrollsModel.Rules.UnlockRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.UnlockRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.UnlockRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        TrollsModel.Rules.UnlockRule.UnlockType tmpType;
        tmpType = obj.Type;
        // Comparing against WarchiefBanner rather than against (UnlockType)0 makes that named
        // member the omitted value. The reader therefore restores it only if the object it fills
        // already holds WarchiefBanner when field 2 is absent.
        if (tmpType != TrollsModel.Rules.UnlockRule.UnlockType.WarchiefBanner)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            // The enum is widened to int and sent as a varint. A negative underlying value takes
            // ten bytes, because negative Int32 values are sign-extended to 64 bits in this
            // encoding.
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpType, writer);
        }
        string tmpSprite;
        tmpSprite = obj.Sprite;
        if (tmpSprite != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpSprite, writer);
        }
        int tmpDbId;
        tmpDbId = obj.DbId;
        // A DbId of 0 is omitted, so after a round trip an unset id and an explicit 0 cannot be
        // told apart.
        if (tmpDbId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpDbId, writer);
        }
    }
    /// <summary>
    /// Reads UnlockRule fields 1 to 4. Unlike the other readers here, it creates its instance with
    /// the parameterless constructor. Any values that constructor assigns therefore survive for
    /// fields the message leaves out.
    /// </summary>
    static TrollsModel.Rules.UnlockRule Read(TrollsModel.Rules.UnlockRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = new TrollsModel.Rules.UnlockRule(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = new TrollsModel.Rules.UnlockRule(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The int is cast straight to UnlockType with no range check, so a number that
                    // matches no named member is stored as it is.
                    obj.Type = (TrollsModel.Rules.UnlockRule.UnlockType)reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = new TrollsModel.Rules.UnlockRule(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp3 = reader.ReadString();
                    if (tmp3 != null) obj.Sprite = tmp3;
                    break;
                case 4:
                    if (obj == null) { obj = new TrollsModel.Rules.UnlockRule(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.DbId = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = new TrollsModel.Rules.UnlockRule(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        // An empty message here yields a constructed UnlockRule rather than null, carrying
        // whatever the constructor set.
        if (obj == null) { obj = new TrollsModel.Rules.UnlockRule(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes an UpgradeLevelRule: the costs, time and requirement scalars, Name and Index, plus
    /// two collections. ProvidesUpgrades goes out as repeated field 7 and ProvidesAutoUpgrades as
    /// repeated field 11. Neither this writer nor its reader uses number 10, so a field 10 in the
    /// stream falls to the reader's default branch.
    /// </summary>
    static void Write(TrollsModel.Rules.UpgradeLevelRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.UpgradeLevelRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.UpgradeLevelRule), obj.GetType());
        int tmpGoldCost;
        tmpGoldCost = obj.GoldCost;
        if (tmpGoldCost != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpGoldCost, writer);
        }
        int tmpGemCost;
        tmpGemCost = obj.GemCost;
        if (tmpGemCost != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpGemCost, writer);
        }
        int tmpUpgradeTime;
        tmpUpgradeTime = obj.UpgradeTime;
        if (tmpUpgradeTime != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpUpgradeTime, writer);
        }
        bool tmpFreeSpeedup;
        tmpFreeSpeedup = obj.FreeSpeedup;
        // Booleans are written only when true, as the single varint byte 1. False produces nothing
        // and reads back as false on a fresh instance.
        if (tmpFreeSpeedup)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpFreeSpeedup, writer);
        }
        string tmpRequiresUpgrade;
        tmpRequiresUpgrade = obj.RequiresUpgrade;
        if (tmpRequiresUpgrade != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpRequiresUpgrade, writer);
        }
        int tmpRequiresLevel;
        tmpRequiresLevel = obj.RequiresLevel;
        if (tmpRequiresLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpRequiresLevel, writer);
        }
        Dictionary<string, int> tmpProvidesUpgrades;
        tmpProvidesUpgrades = obj.ProvidesUpgrades;
        // A null dictionary and an empty one both write nothing. Read back into a fresh instance,
        // both come out as null rather than as an empty dictionary.
        if (tmpProvidesUpgrades != null)
        {
            // Each key-value pair becomes its own field 7 entry, in the dictionary's enumeration
            // order. This is the repeated-message form that protobuf maps use, so the receiver
            // rebuilds the dictionary one entry at a time.
            foreach (KeyValuePair<string, int> pair in tmpProvidesUpgrades)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                // The pair is a struct, so null is passed as the instance. The returned token must
                // be handed back to EndSubItem, which closes the length-delimited block after the
                // pair overload of Write has emitted the key and the value.
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        // Name is field 8 and follows the dictionary entries, keeping the output in ascending
        // field order. The reader switches on the field number and does not depend on that order.
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        int tmpIndex;
        tmpIndex = obj.Index;
        if (tmpIndex != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpIndex, writer);
        }
        List<TrollsModel.Rules.ProvidedUpgradeRule> tmpProvidesAutoUpgrades;
        tmpProvidesAutoUpgrades = obj.ProvidesAutoUpgrades;
        if (tmpProvidesAutoUpgrades != null)
        {
            // Every element must be non-null. The nested Write starts by calling GetType on its
            // argument, so a null entry would throw a NullReferenceException partway through the
            // stream.
            foreach (TrollsModel.Rules.ProvidedUpgradeRule item in tmpProvidesAutoUpgrades)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
                // The item itself is given to StartSubItem, which protobuf-net uses to detect an
                // object being nested inside itself while writing.
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        int tmpWarchiefXP;
        tmpWarchiefXP = obj.WarchiefXP;
        if (tmpWarchiefXP != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpWarchiefXP, writer);
        }
        int tmpRequiresXP;
        tmpRequiresXP = obj.RequiresXP;
        if (tmpRequiresXP != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpRequiresXP, writer);
        }
        int tmpRequiresWarchiefLevel;
        tmpRequiresWarchiefLevel = obj.RequiresWarchiefLevel;
        if (tmpRequiresWarchiefLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpRequiresWarchiefLevel, writer);
        }
    }
    /// <summary>
    /// Reads an UpgradeLevelRule, dispatching on the same numbers Write uses. Scalars are
    /// overwritten. The two collections accumulate instead: entries are added to whatever
    /// dictionary or list the object already holds, so merging into an existing object appends
    /// rather than replaces.
    /// </summary>
    static TrollsModel.Rules.UpgradeLevelRule Read(TrollsModel.Rules.UpgradeLevelRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.GoldCost = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.GemCost = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.UpgradeTime = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.FreeSpeedup = reader.ReadBoolean();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp5 = reader.ReadString();
                    if (tmp5 != null) obj.RequiresUpgrade = tmp5;
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.RequiresLevel = reader.ReadInt32();
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // tmp7 starts as the object's current dictionary, and oldVal7 remembers it so
                    // the code can later tell whether a new dictionary had to be created.
                    Dictionary<string, int> tmp7 = obj.ProvidesUpgrades, oldVal7 = tmp7;
                    if (tmp7 == null) tmp7 = new Dictionary<string, int>();
                    // The field number is kept so the loop below can keep consuming back-to-back
                    // field 7 entries without going back to the outer switch.
                    int key7 = reader.FieldNumber;
                    do
                    {
                        // Each entry is added below through ICollection<KeyValuePair>.Add, which
                        // on a Dictionary acts like Add(key, value). A key seen twice, whether
                        // twice in the stream or already present, throws ArgumentException instead
                        // of overwriting the old value.
                        KeyValuePair<string, int> pair7 = default(KeyValuePair<string, int>);
                        SubItemToken token7 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // StartSubItem limits reading to this entry's length, so the pair overload
                        // of Read stops at the entry's end. EndSubItem then returns the reader to
                        // the enclosing UpgradeLevelRule message.
                        pair7 = Read(pair7, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token7, reader);
                        ((ICollection<KeyValuePair<string, int>>)tmp7).Add(pair7);
                    } while (reader.TryReadFieldHeader(key7));
                    // If the dictionary was reused, oldVal7 equals tmp7 and becomes null, so the
                    // property is not set again; if a new one was made, oldVal7 becomes it and it
                    // is assigned. For example, ProvidesUpgrades null plus two entries read gives
                    // a new two-entry dictionary, assigned once. An existing one-entry dictionary
                    // instead receives both entries in place and ends with three.
                    oldVal7 = oldVal7 == tmp7 ? null : tmp7;
                    if (oldVal7 != null) obj.ProvidesUpgrades = oldVal7;
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp8 = reader.ReadString();
                    if (tmp8 != null) obj.Name = tmp8;
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Index = reader.ReadInt32();
                    break;
                case 11:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Same reuse-or-create pattern as field 7, here for a list of
                    // ProvidedUpgradeRule, so existing items come first and new ones are appended.
                    List<TrollsModel.Rules.ProvidedUpgradeRule> tmp11 = obj.ProvidesAutoUpgrades, oldVal11 = tmp11;
                    if (tmp11 == null) tmp11 = new List<TrollsModel.Rules.ProvidedUpgradeRule>();
                    // TryReadFieldHeader consumes the next header only when it matches this number
                    // and leaves any other header for the outer ReadFieldHeader. Entries split
                    // apart by other fields are therefore still collected on later passes through
                    // this case.
                    int key11 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token11 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing a typed null selects the ProvidedUpgradeRule overload and makes
                        // it create a new object for every entry.
                        TrollsModel.Rules.ProvidedUpgradeRule item11 = Read((TrollsModel.Rules.ProvidedUpgradeRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token11, reader);
                        tmp11.Add(item11);
                    } while (reader.TryReadFieldHeader(key11));
                    oldVal11 = oldVal11 == tmp11 ? null : tmp11;
                    if (oldVal11 != null) obj.ProvidesAutoUpgrades = oldVal11;
                    break;
                case 12:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.WarchiefXP = reader.ReadInt32();
                    break;
                case 13:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.RequiresXP = reader.ReadInt32();
                    break;
                case 14:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.RequiresWarchiefLevel = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.UpgradeLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes an UpgradeRule. Its Levels are nested UpgradeLevelRule messages that carry their own
    /// nested collections, so one call can produce sub-items two levels deep. Field numbers 6, 8
    /// and 9 are used by neither this writer nor its reader.
    /// </summary>
    static void Write(TrollsModel.Rules.UpgradeRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.UpgradeRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.UpgradeRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        List<TrollsModel.Rules.UpgradeLevelRule> tmpLevels;
        tmpLevels = obj.Levels;
        if (tmpLevels != null)
        {
            foreach (TrollsModel.Rules.UpgradeLevelRule item in tmpLevels)
            {
                // Each level becomes one field 2 entry in list order. The reader appends them in
                // the same order, so level positions survive a round trip into a fresh object.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        int tmpStartingLevel;
        tmpStartingLevel = obj.StartingLevel;
        if (tmpStartingLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpStartingLevel, writer);
        }
        TrollsModel.Rules.UpgradeType tmpType;
        tmpType = obj.Type;
        // An UpgradeType whose underlying value is 0 is the omitted default, whether or not a
        // member carries that value.
        if (tmpType != (TrollsModel.Rules.UpgradeType)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpType, writer);
        }
        string tmpUpgradedEntityName;
        tmpUpgradedEntityName = obj.UpgradedEntityName;
        if (tmpUpgradedEntityName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpUpgradedEntityName, writer);
        }
        bool tmpAutoLevel;
        tmpAutoLevel = obj.AutoLevel;
        if (tmpAutoLevel)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpAutoLevel, writer);
        }
        TrollsModel.Rules.UpgradeId tmpUpgradeId;
        tmpUpgradeId = obj.UpgradeId;
        // UpgradeId.None is the value that is left out of the stream; any other id is sent as its
        // underlying int under field 10.
        if (tmpUpgradeId != TrollsModel.Rules.UpgradeId.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpUpgradeId, writer);
        }
        int tmpId;
        tmpId = obj.Id;
        if (tmpId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpId, writer);
        }
        bool tmpComingSoon;
        tmpComingSoon = obj.ComingSoon;
        if (tmpComingSoon)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpComingSoon, writer);
        }
        List<int> tmpShardsRequired;
        tmpShardsRequired = obj.ShardsRequired;
        // ShardsRequired is written unpacked, with one tag per element using the tag byte (13 <<
        // 3) | 0 = 0x68. For example, [5, 7] becomes 0x68 0x05 0x68 0x07. A null or empty list
        // writes nothing.
        if (tmpShardsRequired != null)
        {
            foreach (int item in tmpShardsRequired)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(item, writer);
            }
        }
    }
    /// <summary>
    /// Reads an UpgradeRule, overwriting the scalars and appending Levels and ShardsRequired
    /// entries to any lists already on the object.
    /// </summary>
    static TrollsModel.Rules.UpgradeRule Read(TrollsModel.Rules.UpgradeRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.UpgradeLevelRule> tmp2 = obj.Levels, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<TrollsModel.Rules.UpgradeLevelRule>();
                    int key2 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each level is read into a new object, which in turn reads its own
                        // dictionary and list entries within this sub-item's bounds.
                        TrollsModel.Rules.UpgradeLevelRule item2 = Read((TrollsModel.Rules.UpgradeLevelRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        tmp2.Add(item2);
                    } while (reader.TryReadFieldHeader(key2));
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.Levels = oldVal2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.StartingLevel = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Type = (TrollsModel.Rules.UpgradeType)reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp5 = reader.ReadString();
                    if (tmp5 != null) obj.UpgradedEntityName = tmp5;
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.AutoLevel = reader.ReadBoolean();
                    break;
                case 10:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.UpgradeId = (TrollsModel.Rules.UpgradeId)reader.ReadInt32();
                    break;
                case 11:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Id = reader.ReadInt32();
                    break;
                case 12:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ComingSoon = reader.ReadBoolean();
                    break;
                case 13:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<int> tmp13 = obj.ShardsRequired, oldVal13 = tmp13;
                    if (tmp13 == null) tmp13 = new List<int>();
                    // A repeated int field may arrive unpacked, with one Variant per element as
                    // Write produces, or packed, as one length-delimited block of varints, and
                    // both forms are accepted. The packed form of [5, 7] is 0x6A 0x02 0x05 0x07,
                    // where 0x6A is (13 << 3) | 2.
                    if (reader.WireType != WireType.String)
                    {
                        int key13 = reader.FieldNumber;
                        do
                        {
                            // Unpacked form: read this value, then keep going while the very next
                            // header is also field 13.
                            tmp13.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(key13));
                    }
                    else
                    {
                        SubItemToken token13 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Packed form: HasSubValue reports whether bytes remain inside the block,
                        // so varints are read until the block length is used up. An empty block
                        // adds nothing.
                        while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            tmp13.Add(reader.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token13, reader);
                    }
                    // As with the other lists, only a newly created list is assigned back to the
                    // property; a reused one was already changed in place.
                    oldVal13 = oldVal13 == tmp13 ? null : tmp13;
                    if (oldVal13 != null) obj.ShardsRequired = oldVal13;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.UpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes UpgradeUnlockRule as UpgradeName in field 1 and Level in field 2, skipping a null
    /// name and a zero level.
    /// </summary>
    static void Write(TrollsModel.Rules.UpgradeUnlockRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.UpgradeUnlockRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.UpgradeUnlockRule), obj.GetType());
        string tmpUpgradeName;
        tmpUpgradeName = obj.UpgradeName;
        if (tmpUpgradeName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpUpgradeName, writer);
        }
        int tmpLevel;
        tmpLevel = obj.Level;
        if (tmpLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpLevel, writer);
        }
    }
    /// <summary>
    /// Reads UpgradeUnlockRule. A Level of 0 is never sent, so on a fresh instance it appears only
    /// as the starting value.
    /// </summary>
    static TrollsModel.Rules.UpgradeUnlockRule Read(TrollsModel.Rules.UpgradeUnlockRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeUnlockRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeUnlockRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.UpgradeName = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeUnlockRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeUnlockRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Level = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeUnlockRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeUnlockRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.UpgradeUnlockRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeUnlockRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes UpgradeValue using only field numbers 3 and 4. If numbers 1 or 2 show up in a stream,
    /// the reader skips them.
    /// </summary>
    static void Write(TrollsModel.Rules.UpgradeValue obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.UpgradeValue)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.UpgradeValue), obj.GetType());
        float tmpOldValue;
        tmpOldValue = obj.OldValue;
        // Exactly 0 is not recorded for either value. For example, OldValue 0 with Value 2.5
        // produces only field 4, and a fresh instance reads OldValue back as 0.
        if (tmpOldValue != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpOldValue, writer);
        }
        float tmpValue;
        tmpValue = obj.Value;
        if (tmpValue != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpValue, writer);
        }
    }
    /// <summary>
    /// Reads UpgradeValue from fields 3 and 4; every other number goes to SkipField.
    /// </summary>
    static TrollsModel.Rules.UpgradeValue Read(TrollsModel.Rules.UpgradeValue obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeValue)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeValue)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.OldValue = reader.ReadSingle();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeValue)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeValue)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Value = reader.ReadSingle();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.UpgradeValue)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeValue)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.UpgradeValue)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UpgradeValue)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a WarchiefLevelRule as Level in field 1 and RequiredExperience in field 2, omitting
    /// zeros.
    /// </summary>
    static void Write(TrollsModel.Rules.WarchiefLevelRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.WarchiefLevelRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.WarchiefLevelRule), obj.GetType());
        int tmpLevel;
        tmpLevel = obj.Level;
        if (tmpLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpLevel, writer);
        }
        int tmpRequiredExperience;
        tmpRequiredExperience = obj.RequiredExperience;
        if (tmpRequiredExperience != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpRequiredExperience, writer);
        }
    }
    /// <summary>
    /// Reads one WarchiefLevelRule. The WarchiefRules reader calls it once for each array entry,
    /// always passing null so that every entry gets its own object.
    /// </summary>
    static TrollsModel.Rules.WarchiefLevelRule Read(TrollsModel.Rules.WarchiefLevelRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.WarchiefLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WarchiefLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Level = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.WarchiefLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WarchiefLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.RequiredExperience = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.WarchiefLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WarchiefLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.WarchiefLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WarchiefLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes WarchiefRules as repeated field 1, with one nested WarchiefLevelRule message for each
    /// array element, in array order.
    /// </summary>
    static void Write(TrollsModel.Rules.WarchiefRules obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.WarchiefRules)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.WarchiefRules), obj.GetType());
        TrollsModel.Rules.WarchiefLevelRule[] tmpLevels;
        tmpLevels = obj.Levels;
        if (tmpLevels != null)
        {
            // A null array element would fail inside the nested Write when it calls GetType, so
            // the array must hold only non-null levels.
            foreach (TrollsModel.Rules.WarchiefLevelRule item in tmpLevels)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
    /// <summary>
    /// Reads WarchiefRules. An array cannot grow, so each run of field 1 entries is gathered into a
    /// temporary list and then joined with the existing array into a new one.
    /// </summary>
    static TrollsModel.Rules.WarchiefRules Read(TrollsModel.Rules.WarchiefRules obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.WarchiefRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WarchiefRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // tmp1 is the array already on the object. It is kept so that new levels are
                    // appended after it rather than replacing it.
                    TrollsModel.Rules.WarchiefLevelRule[] tmp1 = obj.Levels;
                    List<TrollsModel.Rules.WarchiefLevelRule> list1 = new List<TrollsModel.Rules.WarchiefLevelRule>();
                    int key1 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.WarchiefLevelRule item1 = Read((TrollsModel.Rules.WarchiefLevelRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token1, reader);
                        list1.Add(item1);
                    } while (reader.TryReadFieldHeader(key1));
                    // For example, an existing array of 2 levels plus 3 levels read here gives
                    // length1 = 2 and a new array of 5. The old levels sit at indexes 0 and 1 and
                    // the new ones at 2 to 4. With no existing array, length1 is 0 and only the
                    // list is copied.
                    int length1 = tmp1 == null ? 0 : tmp1.Length;
                    TrollsModel.Rules.WarchiefLevelRule[] array1 = new TrollsModel.Rules.WarchiefLevelRule[length1 + list1.Count];
                    if (length1 != 0) tmp1.CopyTo(array1, 0);
                    list1.CopyTo(array1, length1);
                    // The property always receives a new array, even when an existing one was
                    // extended, so other references to the old array do not see the added levels.
                    obj.Levels = array1;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.WarchiefRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WarchiefRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.WarchiefRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WarchiefRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes WeeklyTimedContentRule's four int fields, numbered 1 to 4: from day, to day, cycle
    /// length and week number. Each is omitted when 0.
    /// </summary>
    static void Write(TrollsModel.Rules.WeeklyTimedContentRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.WeeklyTimedContentRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.WeeklyTimedContentRule), obj.GetType());
        int tmpFromDayOfWeek;
        tmpFromDayOfWeek = obj.FromDayOfWeek;
        // Because 0 is never sent, reading into an existing object that already holds a nonzero
        // value leaves that old value in place where the writer meant 0.
        if (tmpFromDayOfWeek != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpFromDayOfWeek, writer);
        }
        int tmpToDayOfWeek;
        tmpToDayOfWeek = obj.ToDayOfWeek;
        if (tmpToDayOfWeek != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpToDayOfWeek, writer);
        }
        int tmpWeekCycleLength;
        tmpWeekCycleLength = obj.WeekCycleLength;
        if (tmpWeekCycleLength != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpWeekCycleLength, writer);
        }
        int tmpWeekNumber;
        tmpWeekNumber = obj.WeekNumber;
        if (tmpWeekNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpWeekNumber, writer);
        }
    }
    /// <summary>
    /// Reads the four weekly fields by number. Each assignment is independent, so the message may
    /// list them in any order.
    /// </summary>
    static TrollsModel.Rules.WeeklyTimedContentRule Read(TrollsModel.Rules.WeeklyTimedContentRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.WeeklyTimedContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeeklyTimedContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.FromDayOfWeek = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.WeeklyTimedContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeeklyTimedContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ToDayOfWeek = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.WeeklyTimedContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeeklyTimedContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.WeekCycleLength = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.WeeklyTimedContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeeklyTimedContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.WeekNumber = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.WeeklyTimedContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeeklyTimedContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.WeeklyTimedContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeeklyTimedContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes WeightedLootLevelRule: Level as field 1, and each LootWeightRule in Weights as a
    /// nested field 2 message.
    /// </summary>
    static void Write(TrollsModel.Rules.WeightedLootLevelRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.WeightedLootLevelRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.WeightedLootLevelRule), obj.GetType());
        int tmpLevel;
        tmpLevel = obj.Level;
        if (tmpLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpLevel, writer);
        }
        List<TrollsModel.Rules.LootWeightRule> tmpWeights;
        tmpWeights = obj.Weights;
        // A null Weights list writes nothing, and so does an empty one; like every other list
        // here, it must hold no null items.
        if (tmpWeights != null)
        {
            foreach (TrollsModel.Rules.LootWeightRule item in tmpWeights)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
    /// <summary>
    /// Reads WeightedLootLevelRule, appending Weights entries to an existing list or creating one
    /// when none exists.
    /// </summary>
    static TrollsModel.Rules.WeightedLootLevelRule Read(TrollsModel.Rules.WeightedLootLevelRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.WeightedLootLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeightedLootLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Level = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.WeightedLootLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeightedLootLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.LootWeightRule> tmp2 = obj.Weights, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<TrollsModel.Rules.LootWeightRule>();
                    int key2 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each weight entry is read into a new LootWeightRule by that type's Read
                        // overload, within the sub-item's bounds.
                        TrollsModel.Rules.LootWeightRule item2 = Read((TrollsModel.Rules.LootWeightRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        tmp2.Add(item2);
                    } while (reader.TryReadFieldHeader(key2));
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.Weights = oldVal2;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.WeightedLootLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeightedLootLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.WeightedLootLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeightedLootLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes WeightedNameRule: Name as field 1 and Weight as field 2, skipping a null name and a
    /// zero weight.
    /// </summary>
    static void Write(TrollsModel.Rules.WeightedNameRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.WeightedNameRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.WeightedNameRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        int tmpWeight;
        tmpWeight = obj.Weight;
        if (tmpWeight != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpWeight, writer);
        }
    }
    /// <summary>
    /// Reads WeightedNameRule. A negative Weight arrives as a ten-byte varint, and ReadInt32
    /// restores the original value.
    /// </summary>
    static TrollsModel.Rules.WeightedNameRule Read(TrollsModel.Rules.WeightedNameRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.WeightedNameRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeightedNameRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.WeightedNameRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeightedNameRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Weight = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.WeightedNameRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeightedNameRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.WeightedNameRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.WeightedNameRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes YearlyTimedContentRule's month and day bounds as fields 1 to 4, omitting zeros. No
    /// range check is made on month or day, so any int is written.
    /// </summary>
    static void Write(TrollsModel.Rules.YearlyTimedContentRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.YearlyTimedContentRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.YearlyTimedContentRule), obj.GetType());
        int tmpFromMonth;
        tmpFromMonth = obj.FromMonth;
        if (tmpFromMonth != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpFromMonth, writer);
        }
        int tmpFromDay;
        tmpFromDay = obj.FromDay;
        if (tmpFromDay != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpFromDay, writer);
        }
        int tmpToMonth;
        tmpToMonth = obj.ToMonth;
        if (tmpToMonth != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpToMonth, writer);
        }
        int tmpToDay;
        tmpToDay = obj.ToDay;
        if (tmpToDay != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpToDay, writer);
        }
    }
    /// <summary>
    /// Reads the four yearly bounds as raw ints, with no validation of month or day ranges.
    /// </summary>
    static TrollsModel.Rules.YearlyTimedContentRule Read(TrollsModel.Rules.YearlyTimedContentRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.YearlyTimedContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.YearlyTimedContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.FromMonth = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.YearlyTimedContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.YearlyTimedContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.FromDay = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.YearlyTimedContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.YearlyTimedContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ToMonth = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.YearlyTimedContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.YearlyTimedContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ToDay = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.YearlyTimedContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.YearlyTimedContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.YearlyTimedContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.YearlyTimedContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes OfferRule with Name at field 1 and the remaining properties at fields 16 to 20. Field
    /// numbers of 16 and above need a two-byte tag. For IconName, (16 &lt;&lt; 3) | 2 = 130, which
    /// is written as the varint bytes 0x82 0x01, one byte more than fields 1 to 15 need.
    /// </summary>
    static void Write(TrollsModel.ShopRules.OfferRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.ShopRules.OfferRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.ShopRules.OfferRule), obj.GetType());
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
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpIconName, writer);
        }
        string tmpLeftFlavorKey;
        tmpLeftFlavorKey = obj.LeftFlavorKey;
        if (tmpLeftFlavorKey != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpLeftFlavorKey, writer);
        }
        string tmpRightFlavorKey;
        tmpRightFlavorKey = obj.RightFlavorKey;
        if (tmpRightFlavorKey != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(18, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpRightFlavorKey, writer);
        }
        string tmpProductId;
        tmpProductId = obj.ProductId;
        if (tmpProductId != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(19, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpProductId, writer);
        }
        int tmpSortOrder;
        tmpSortOrder = obj.SortOrder;
        if (tmpSortOrder != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpSortOrder, writer);
        }
    }
    /// <summary>
    /// Reads OfferRule. Numbers 2 to 15 have no case of their own and go to SkipField like any
    /// other unknown field.
    /// </summary>
    static TrollsModel.ShopRules.OfferRule Read(TrollsModel.ShopRules.OfferRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.ShopRules.OfferRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.ShopRules.OfferRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 16:
                    if (obj == null) { obj = (TrollsModel.ShopRules.OfferRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.ShopRules.OfferRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp16 = reader.ReadString();
                    if (tmp16 != null) obj.IconName = tmp16;
                    break;
                case 17:
                    if (obj == null) { obj = (TrollsModel.ShopRules.OfferRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.ShopRules.OfferRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp17 = reader.ReadString();
                    if (tmp17 != null) obj.LeftFlavorKey = tmp17;
                    break;
                case 18:
                    if (obj == null) { obj = (TrollsModel.ShopRules.OfferRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.ShopRules.OfferRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp18 = reader.ReadString();
                    if (tmp18 != null) obj.RightFlavorKey = tmp18;
                    break;
                case 19:
                    if (obj == null) { obj = (TrollsModel.ShopRules.OfferRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.ShopRules.OfferRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp19 = reader.ReadString();
                    if (tmp19 != null) obj.ProductId = tmp19;
                    break;
                case 20:
                    if (obj == null) { obj = (TrollsModel.ShopRules.OfferRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.ShopRules.OfferRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.SortOrder = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.ShopRules.OfferRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.ShopRules.OfferRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.ShopRules.OfferRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.ShopRules.OfferRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes SocialData: Id and Name as strings, Connected as a bool that is written only when
    /// true, and BonusGainedTime as a 64-bit varint.
    /// </summary>
    static void Write(TrollsModel.SocialData obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.SocialData)) ThrowUnexpectedSubtype(typeof(TrollsModel.SocialData), obj.GetType());
        string tmpId;
        tmpId = obj.Id;
        if (tmpId != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpId, writer);
        }
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        bool tmpConnected;
        tmpConnected = obj.Connected;
        if (tmpConnected)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpConnected, writer);
        }
        long tmpBonusGainedTime;
        tmpBonusGainedTime = obj.BonusGainedTime;
        // A BonusGainedTime of 0 is omitted. Other values go through WriteInt64, so a negative
        // value takes ten bytes while small positive ones take one or a few.
        if (tmpBonusGainedTime != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(tmpBonusGainedTime, writer);
        }
    }
    /// <summary>
    /// Reads SocialData fields 1 to 4. BonusGainedTime is read with ReadInt64 to match the 64-bit
    /// writer, so values beyond the Int32 range survive the round trip.
    /// </summary>
    static TrollsModel.SocialData Read(TrollsModel.SocialData obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.SocialData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.SocialData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Id = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.SocialData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.SocialData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp2 = reader.ReadString();
                    if (tmp2 != null) obj.Name = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.SocialData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.SocialData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Connected = reader.ReadBoolean();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.SocialData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.SocialData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.BonusGainedTime = reader.ReadInt64();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.SocialData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.SocialData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        // A message with no fields still yields an instance, with null Id and Name, Connected
        // false and BonusGainedTime 0.
        if (obj == null) { obj = (TrollsModel.SocialData)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.SocialData)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
}
