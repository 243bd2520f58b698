/*
 * Converts a family of game rule objects to and from protocol-buffer wire format through
 * protobuf-net's low-level ProtoWriter and ProtoReader. Each Write first rejects any object whose
 * runtime type is not exactly the declared one. It then emits only the fields that differ from
 * their default, in ascending field-number order, and recurses into the matching Write overload
 * inside a length-prefixed sub-item for nested rules and dictionary entries. Each Read loops over
 * field headers, creates its target without running a constructor, dispatches on field number,
 * skips numbers it does not know, and appends collections to any instance already present, so
 * Write and Read must agree on every field number and wire type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

// Write and Read for keys 41 (BuildingLevelRule) to 54 (FixedLootLevelRule), Write for key 55
// (FxRule).
public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Writes a BuildingLevelRule using field numbers 1, 2, 3, 4, 7, 8, 9, 12, 13, 14 and 15. The
    /// numbers 5, 6, 10 and 11 are not produced here, and the matching Read sends them to
    /// SkipField, so reusing one of them for a new property needs a new case in both methods.
    /// </summary>
    static void Write(TrollsModel.Rules.BuildingLevelRule obj, ProtoBuf.ProtoWriter writer)
    {
        // The comparison is against the exact type, so a derived instance goes to
        // ThrowUnexpectedSubtype before any bytes are written. This overload knows only the base
        // type's fields and has no way to record the subtype. A null obj fails earlier, at the
        // GetType call.
        if (obj.GetType() != typeof(TrollsModel.Rules.BuildingLevelRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.BuildingLevelRule), obj.GetType());
        TrollsModel.Rules.Currency tmpCurrency;
        tmpCurrency = obj.Currency;
        // None is treated as the default and left off the wire. On read, an absent field 1 leaves
        // Currency at whatever the instance already holds.
        if (tmpCurrency != TrollsModel.Rules.Currency.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            // The enum is written as its underlying int. Under standard varint rules a negative
            // value takes ten bytes; zero and small positive values take one.
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpCurrency, writer);
        }
        float tmpCurrencyPerSecond;
        tmpCurrencyPerSecond = obj.CurrencyPerSecond;
        // A float comparison decides omission, so -0.0f also counts as zero and is skipped, while
        // NaN compares unequal to zero and is written.
        if (tmpCurrencyPerSecond != (float)0)
        {
            // Fixed32 means the float is stored as four little-endian bytes. The read side must
            // use ReadSingle for the same field number.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpCurrencyPerSecond, writer);
        }
        int tmpCurrencyCapacity;
        tmpCurrencyCapacity = obj.CurrencyCapacity;
        if (tmpCurrencyCapacity != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpCurrencyCapacity, writer);
        }
        Dictionary<TrollsModel.Rules.Currency, int> tmpStorage;
        tmpStorage = obj.Storage;
        // A null dictionary and an empty one both produce no bytes. A reader cannot tell them
        // apart and leaves Storage untouched in both cases.
        if (tmpStorage != null)
        {
            // Each entry becomes its own occurrence of field 4, holding a nested key/value
            // message. Entries come out in the dictionary's enumeration order, which the read side
            // does not depend on.
            foreach (KeyValuePair<TrollsModel.Rules.Currency, int> pair in tmpStorage)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                // Null is passed as the object to track because the entry is a struct. The
                // rule-typed sub-items further down pass the item itself.
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                // The body of the entry is delegated to the Write overload for the key/value pair
                // type, between the start and end tokens that frame its length.
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        int tmpMojoAtLevelStart;
        tmpMojoAtLevelStart = obj.MojoAtLevelStart;
        if (tmpMojoAtLevelStart != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMojoAtLevelStart, writer);
        }
        string tmpName;
        tmpName = obj.Name;
        // Only a null name is omitted. An empty string is still written as field 8 with zero
        // length, and reading it back sets Name to the empty string.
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
        int tmpPrefabLevel;
        tmpPrefabLevel = obj.PrefabLevel;
        if (tmpPrefabLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpPrefabLevel, writer);
        }
        int tmpCurrencyId;
        tmpCurrencyId = obj.CurrencyId;
        if (tmpCurrencyId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpCurrencyId, writer);
        }
        List<TrollsModel.Rules.LevelStatRule> tmpStats;
        tmpStats = obj.Stats;
        // Each LevelStatRule becomes a separate field-14 sub-message. A null element in the list
        // would reach Write, where the GetType call throws NullReferenceException.
        if (tmpStats != null)
        {
            foreach (TrollsModel.Rules.LevelStatRule item in tmpStats)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
                // StartSubItem and EndSubItem must be called in pairs around the nested Write so
                // that the length prefix covers exactly the nested fields.
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        List<TrollsModel.Rules.LevelUpgradeRule> tmpUpgrades;
        tmpUpgrades = obj.Upgrades;
        // Upgrades follow the same pattern as Stats, with each element framed as a field-15
        // sub-message and written by the LevelUpgradeRule overload.
        if (tmpUpgrades != null)
        {
            foreach (TrollsModel.Rules.LevelUpgradeRule item in tmpUpgrades)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
    /// <summary>
    /// Reads a BuildingLevelRule. When obj is non-null the fields read are merged into it and the
    /// same instance is returned; otherwise a new instance is created the first time any field
    /// header appears, or at the end if none do.
    /// </summary>
    static TrollsModel.Rules.BuildingLevelRule Read(TrollsModel.Rules.BuildingLevelRule obj, ProtoBuf.ProtoReader reader)
    {
        // ReadFieldHeader returns zero at the end of the current sub-item or stream, which ends
        // the loop. Inside a nested message it stops at the limit set by the caller's
        // StartSubItem.
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    // GetUninitializedObject allocates the instance without running a constructor
                    // or field initializers, so fields the stream leaves out keep their zero or
                    // null value. NoteObject registers the new instance with the reader before any
                    // of its fields are filled.
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // No range check is applied to the cast, so an int with no named enum member
                    // is stored as it stands.
                    obj.Currency = (TrollsModel.Rules.Currency)reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Field 2 is expected as Fixed32, matching the four-byte float written for it.
                    obj.CurrencyPerSecond = reader.ReadSingle();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.CurrencyCapacity = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // oldVal4 remembers which dictionary was there before reading. Entries are
                    // added either to that existing dictionary or to a fresh one when Storage was
                    // null.
                    Dictionary<TrollsModel.Rules.Currency, int> tmp4 = obj.Storage, oldVal4 = tmp4;
                    if (tmp4 == null) tmp4 = new Dictionary<TrollsModel.Rules.Currency, int>();
                    // The field number is captured so that TryReadFieldHeader keeps consuming
                    // entries only while the next header repeats the same number, here 4.
                    int key4 = reader.FieldNumber;
                    // Each pass reads one nested entry into a default pair and adds it through the
                    // ICollection interface. A dictionary's Add throws ArgumentException on a key
                    // it already holds, so a currency that appears twice in the stream, or one
                    // already in a pre-filled Storage, stops the read instead of replacing the
                    // value.
                    do
                    {
                        KeyValuePair<TrollsModel.Rules.Currency, int> pair4 = default(KeyValuePair<TrollsModel.Rules.Currency, int>);
                        SubItemToken token4 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair4 = Read(pair4, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token4, reader);
                        ((ICollection<KeyValuePair<TrollsModel.Rules.Currency, int>>)tmp4).Add(pair4);
                    } while (reader.TryReadFieldHeader(key4));
                    // If Storage already existed, oldVal4 equals tmp4, becomes null, and the
                    // property is not reassigned because the entries went into it in place. If
                    // Storage was null, oldVal4 is null, differs from the new tmp4, and the new
                    // dictionary is assigned. Either way the property ends up holding all entries
                    // read so far.
                    oldVal4 = oldVal4 == tmp4 ? null : tmp4;
                    if (oldVal4 != null) obj.Storage = oldVal4;
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MojoAtLevelStart = reader.ReadInt32();
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // An incoming string replaces Name only when ReadString returns non-null, so
                    // an earlier value survives a null result.
                    string tmp8 = reader.ReadString();
                    if (tmp8 != null) obj.Name = tmp8;
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Index = reader.ReadInt32();
                    break;
                case 12:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.PrefabLevel = reader.ReadInt32();
                    break;
                case 13:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.CurrencyId = reader.ReadInt32();
                    break;
                case 14:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Same merge pattern as Storage. For example, with an existing Stats list of
                    // two items and three field-14 entries in the stream, the list grows to five
                    // in place and the setter is not called. With Stats null, a new list of three
                    // is assigned.
                    List<TrollsModel.Rules.LevelStatRule> tmp14 = obj.Stats, oldVal14 = tmp14;
                    if (tmp14 == null) tmp14 = new List<TrollsModel.Rules.LevelStatRule>();
                    // Repeated entries that are not adjacent, for instance 14, 15, 14, end this
                    // loop early. The later 14 re-enters this case, finds the list already
                    // assigned, and appends to it, so element order follows the stream.
                    int key14 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token14 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing null makes the nested Read create a fresh LevelStatRule for each
                        // element rather than merging into an existing one.
                        TrollsModel.Rules.LevelStatRule item14 = Read((TrollsModel.Rules.LevelStatRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token14, reader);
                        tmp14.Add(item14);
                    } while (reader.TryReadFieldHeader(key14));
                    oldVal14 = oldVal14 == tmp14 ? null : tmp14;
                    if (oldVal14 != null) obj.Stats = oldVal14;
                    break;
                case 15:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Upgrades use the same append-or-assign handling as Stats, with
                    // LevelUpgradeRule elements from field 15.
                    List<TrollsModel.Rules.LevelUpgradeRule> tmp15 = obj.Upgrades, oldVal15 = tmp15;
                    if (tmp15 == null) tmp15 = new List<TrollsModel.Rules.LevelUpgradeRule>();
                    int key15 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token15 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.LevelUpgradeRule item15 = Read((TrollsModel.Rules.LevelUpgradeRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token15, reader);
                        tmp15.Add(item15);
                    } while (reader.TryReadFieldHeader(key15));
                    oldVal15 = oldVal15 == tmp15 ? null : tmp15;
                    if (oldVal15 != null) obj.Upgrades = oldVal15;
                    break;
                default:
                    // Unknown field numbers still cause the instance to be created before the
                    // field is skipped. A message holding only unknown fields therefore returns a
                    // non-null, otherwise empty object.
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        // Covers a message with no fields at all, so callers always receive a non-null result from
        // this method.
        if (obj == null) { obj = (TrollsModel.Rules.BuildingLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a BuildingRule. Field 3 is not used; the levels are nested through the
    /// BuildingLevelRule overload above, so a building serializes its whole level tree in one pass.
    /// </summary>
    static void Write(TrollsModel.Rules.BuildingRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.BuildingRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.BuildingRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        List<TrollsModel.Rules.BuildingLevelRule> tmpLevels;
        tmpLevels = obj.Levels;
        if (tmpLevels != null)
        {
            // Each level is its own field-2 sub-message, written in list order. The list order is
            // kept on read because elements are appended in stream order.
            foreach (TrollsModel.Rules.BuildingLevelRule item in tmpLevels)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        int tmpSortOrder;
        tmpSortOrder = obj.SortOrder;
        if (tmpSortOrder != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpSortOrder, writer);
        }
        bool tmpSelectable;
        tmpSelectable = obj.Selectable;
        // Booleans are written only when true. A false value is omitted and on read leaves the
        // property as it was, which is false on a freshly created instance.
        if (tmpSelectable)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpSelectable, writer);
        }
        bool tmpStartFull;
        tmpStartFull = obj.StartFull;
        if (tmpStartFull)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpStartFull, writer);
        }
    }
    /// <summary>
    /// Reads a BuildingRule, merging into obj when one is supplied. Numbers other than 1, 2, 4, 5
    /// and 6 are skipped.
    /// </summary>
    static TrollsModel.Rules.BuildingRule Read(TrollsModel.Rules.BuildingRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Levels follow the append-or-assign pattern. An existing list keeps its items
                    // and gains the ones read, and a null list is replaced by a new one.
                    List<TrollsModel.Rules.BuildingLevelRule> tmp2 = obj.Levels, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<TrollsModel.Rules.BuildingLevelRule>();
                    int key2 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each level goes through the BuildingLevelRule Read above with a null
                        // target, so every element is a new instance.
                        TrollsModel.Rules.BuildingLevelRule item2 = Read((TrollsModel.Rules.BuildingLevelRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        tmp2.Add(item2);
                    } while (reader.TryReadFieldHeader(key2));
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.Levels = oldVal2;
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.SortOrder = reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // ReadBoolean turns the varint into a bool; the writer only emits it for true.
                    obj.Selectable = reader.ReadBoolean();
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.StartFull = reader.ReadBoolean();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.BuildingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.BuildingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.BuildingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a CampaignChapterRule. The field numbers used are 1, 2, 4, 5, 7, 9, 10 and 11; 3, 6
    /// and 8 are unused and skipped by the reader.
    /// </summary>
    static void Write(TrollsModel.Rules.CampaignChapterRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.CampaignChapterRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.CampaignChapterRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        int tmpIndex;
        tmpIndex = obj.Index;
        if (tmpIndex != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpIndex, writer);
        }
        List<string> tmpLevelNames;
        tmpLevelNames = obj.LevelNames;
        if (tmpLevelNames != null)
        {
            // Each level name is written as its own length-delimited field 4, not packed, since
            // strings cannot be packed. Empty names still produce an entry.
            foreach (string item in tmpLevelNames)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
        string tmpCampaignName;
        tmpCampaignName = obj.CampaignName;
        if (tmpCampaignName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpCampaignName, writer);
        }
        string tmpRequiresUpgrade;
        tmpRequiresUpgrade = obj.RequiresUpgrade;
        // Strings are guarded only against null. This keeps the reader's "replace only when
        // non-null" handling consistent with what the writer emits.
        if (tmpRequiresUpgrade != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpRequiresUpgrade, writer);
        }
        int tmpRequiresUpgradeLevel;
        tmpRequiresUpgradeLevel = obj.RequiresUpgradeLevel;
        if (tmpRequiresUpgradeLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpRequiresUpgradeLevel, writer);
        }
        bool tmpComingSoon;
        tmpComingSoon = obj.ComingSoon;
        // ComingSoon is emitted only when true, following the same default-omission rule as the
        // other booleans.
        if (tmpComingSoon)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpComingSoon, writer);
        }
        string tmpPrefabName;
        tmpPrefabName = obj.PrefabName;
        if (tmpPrefabName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpPrefabName, writer);
        }
    }
    /// <summary>
    /// Reads a CampaignChapterRule, merging into obj when supplied and creating it lazily
    /// otherwise.
    /// </summary>
    static TrollsModel.Rules.CampaignChapterRule Read(TrollsModel.Rules.CampaignChapterRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignChapterRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignChapterRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignChapterRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignChapterRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Index = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignChapterRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignChapterRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // LevelNames are appended to an existing list or collected in a new one. The
                    // loop pulls each adjacent field-4 string, and non-adjacent ones come back
                    // through this case and append to the same list.
                    List<string> tmp4 = obj.LevelNames, oldVal4 = tmp4;
                    if (tmp4 == null) tmp4 = new List<string>();
                    int key4 = reader.FieldNumber;
                    do
                    {
                        // Strings are read directly, without sub-item tokens, because each string
                        // is already a single length-delimited value.
                        tmp4.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key4));
                    oldVal4 = oldVal4 == tmp4 ? null : tmp4;
                    if (oldVal4 != null) obj.LevelNames = oldVal4;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignChapterRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignChapterRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp5 = reader.ReadString();
                    if (tmp5 != null) obj.CampaignName = tmp5;
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignChapterRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignChapterRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp7 = reader.ReadString();
                    if (tmp7 != null) obj.RequiresUpgrade = tmp7;
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignChapterRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignChapterRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.RequiresUpgradeLevel = reader.ReadInt32();
                    break;
                case 10:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignChapterRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignChapterRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ComingSoon = reader.ReadBoolean();
                    break;
                case 11:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignChapterRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignChapterRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp11 = reader.ReadString();
                    if (tmp11 != null) obj.PrefabName = tmp11;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignChapterRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignChapterRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.CampaignChapterRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignChapterRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a CampaignRule. Level names are repeated strings in field 3, and chapters are nested
    /// CampaignChapterRule messages in field 5 written by the overload above.
    /// </summary>
    static void Write(TrollsModel.Rules.CampaignRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.CampaignRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.CampaignRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        int tmpSortOrder;
        tmpSortOrder = obj.SortOrder;
        if (tmpSortOrder != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpSortOrder, writer);
        }
        List<string> tmpLevelNames;
        tmpLevelNames = obj.LevelNames;
        if (tmpLevelNames != null)
        {
            foreach (string item in tmpLevelNames)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
        List<TrollsModel.Rules.CampaignChapterRule> tmpChapters;
        tmpChapters = obj.Chapters;
        if (tmpChapters != null)
        {
            foreach (TrollsModel.Rules.CampaignChapterRule item in tmpChapters)
            {
                // Each chapter is framed as a separate field-5 sub-message, in list order.
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.LevelType tmpType;
        tmpType = obj.Type;
        // Campaign is the value treated as default for Type, so it is left out. Any other
        // LevelType, including one whose underlying value is 0, is written.
        if (tmpType != TrollsModel.Rules.LevelType.Campaign)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpType, writer);
        }
    }
    /// <summary>
    /// Reads a CampaignRule. Absent field 9 leaves Type unchanged, which on a new instance is the
    /// zero value of LevelType.
    /// </summary>
    static TrollsModel.Rules.CampaignRule Read(TrollsModel.Rules.CampaignRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.SortOrder = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<string> tmp3 = obj.LevelNames, oldVal3 = tmp3;
                    if (tmp3 == null) tmp3 = new List<string>();
                    int key3 = reader.FieldNumber;
                    do
                    {
                        tmp3.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key3));
                    oldVal3 = oldVal3 == tmp3 ? null : tmp3;
                    if (oldVal3 != null) obj.LevelNames = oldVal3;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.CampaignChapterRule> tmp5 = obj.Chapters, oldVal5 = tmp5;
                    if (tmp5 == null) tmp5 = new List<TrollsModel.Rules.CampaignChapterRule>();
                    int key5 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token5 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each chapter is read into a new instance through the CampaignChapterRule
                        // overload between its own start and end tokens.
                        TrollsModel.Rules.CampaignChapterRule item5 = Read((TrollsModel.Rules.CampaignChapterRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token5, reader);
                        tmp5.Add(item5);
                    } while (reader.TryReadFieldHeader(key5));
                    oldVal5 = oldVal5 == tmp5 ? null : tmp5;
                    if (oldVal5 != null) obj.Chapters = oldVal5;
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The int is cast to LevelType without checking that it names a member.
                    obj.Type = (TrollsModel.Rules.LevelType)reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.CampaignRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.CampaignRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CampaignRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a ConsumableItemRule as four scalar fields, each omitted when it equals zero or
    /// ConsumableItemType.None.
    /// </summary>
    static void Write(TrollsModel.Rules.ConsumableItemRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.ConsumableItemRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ConsumableItemRule), obj.GetType());
        int tmpDbId;
        tmpDbId = obj.DbId;
        if (tmpDbId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpDbId, writer);
        }
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        TrollsModel.Rules.ConsumableItemType tmpType;
        tmpType = obj.Type;
        if (tmpType != TrollsModel.Rules.ConsumableItemType.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpType, writer);
        }
        int tmpExperienceAmount;
        tmpExperienceAmount = obj.ExperienceAmount;
        if (tmpExperienceAmount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpExperienceAmount, writer);
        }
    }
    /// <summary>
    /// Reads a ConsumableItemRule. It has no collections or nested messages, so each case is a
    /// direct assignment.
    /// </summary>
    static TrollsModel.Rules.ConsumableItemRule Read(TrollsModel.Rules.ConsumableItemRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.ConsumableItemRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ConsumableItemRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.DbId = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.ConsumableItemRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ConsumableItemRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp2 = reader.ReadString();
                    if (tmp2 != null) obj.Name = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.ConsumableItemRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ConsumableItemRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Type = (TrollsModel.Rules.ConsumableItemType)reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.ConsumableItemRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ConsumableItemRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ExperienceAmount = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.ConsumableItemRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ConsumableItemRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.ConsumableItemRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ConsumableItemRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a CurrencyAmount as two varints: the currency, omitted when None, and the amount,
    /// omitted when 0.
    /// </summary>
    static void Write(TrollsModel.Rules.CurrencyAmount obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.CurrencyAmount)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.CurrencyAmount), obj.GetType());
        TrollsModel.Rules.Currency tmpCurrency;
        tmpCurrency = obj.Currency;
        if (tmpCurrency != TrollsModel.Rules.Currency.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpCurrency, writer);
        }
        int tmpAmount;
        tmpAmount = obj.Amount;
        if (tmpAmount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpAmount, writer);
        }
    }
    /// <summary>
    /// Reads a CurrencyAmount. A negative Amount comes back intact because ReadInt32 reverses the
    /// ten-byte varint form WriteInt32 uses for negatives.
    /// </summary>
    static TrollsModel.Rules.CurrencyAmount Read(TrollsModel.Rules.CurrencyAmount obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.CurrencyAmount)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CurrencyAmount)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Currency = (TrollsModel.Rules.Currency)reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.CurrencyAmount)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CurrencyAmount)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Amount = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.CurrencyAmount)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CurrencyAmount)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.CurrencyAmount)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CurrencyAmount)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes CurrencyAmounts with Amounts as repeated, unpacked varints, each in its own field-2
    /// header. Zero amounts inside the list are still written, so list positions are kept.
    /// </summary>
    static void Write(TrollsModel.Rules.CurrencyAmounts obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.CurrencyAmounts)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.CurrencyAmounts), obj.GetType());
        TrollsModel.Rules.Currency tmpCurrency;
        tmpCurrency = obj.Currency;
        if (tmpCurrency != TrollsModel.Rules.Currency.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpCurrency, writer);
        }
        List<int> tmpAmounts;
        tmpAmounts = obj.Amounts;
        if (tmpAmounts != null)
        {
            // For example, Amounts [5, 0, 7] becomes three field-2 entries holding 5, 0 and 7. The
            // read side rebuilds the same list in that order.
            foreach (int item in tmpAmounts)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(item, writer);
            }
        }
    }
    /// <summary>
    /// Reads CurrencyAmounts. Field 2 is accepted both in the unpacked form this class writes and
    /// in the packed form.
    /// </summary>
    static TrollsModel.Rules.CurrencyAmounts Read(TrollsModel.Rules.CurrencyAmounts obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.CurrencyAmounts)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CurrencyAmounts)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Currency = (TrollsModel.Rules.Currency)reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.CurrencyAmounts)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CurrencyAmounts)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<int> tmp2 = obj.Amounts, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<int>();
                    // A wire type other than String means unpacked varints, one per header, so the
                    // loop reads one int and looks for the next adjacent field-2 header.
                    if (reader.WireType != WireType.String)
                    {
                        int key2 = reader.FieldNumber;
                        do
                        {
                            tmp2.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(key2));
                    }
                    else
                    {
                        // A String wire type means a packed block: a single length-prefixed run of
                        // varints. HasSubValue keeps returning true until that length is used up,
                        // and EndSubItem then checks that the block was consumed exactly.
                        SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            tmp2.Add(reader.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    }
                    // As with the other collections, the property is assigned only when a new list
                    // had to be created. Otherwise the existing list was extended in place.
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.Amounts = oldVal2;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.CurrencyAmounts)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CurrencyAmounts)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.CurrencyAmounts)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.CurrencyAmounts)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a DamageTypeResistance: the damage type, a float resistance in Fixed32, and a list of
    /// FxRule sub-messages in field 3.
    /// </summary>
    static void Write(TrollsModel.Rules.DamageTypeResistance obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.DamageTypeResistance)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.DamageTypeResistance), obj.GetType());
        TrollsModel.Rules.DamageType tmpDamageType;
        tmpDamageType = obj.DamageType;
        // Physical is the value treated as default, so only other damage types are written. A
        // reader that finds no field 1 leaves DamageType as it was.
        if (tmpDamageType != TrollsModel.Rules.DamageType.Physical)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpDamageType, writer);
        }
        float tmpResistance;
        tmpResistance = obj.Resistance;
        if (tmpResistance != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpResistance, writer);
        }
        List<TrollsModel.Rules.FxRule> tmpFx;
        tmpFx = obj.Fx;
        if (tmpFx != null)
        {
            foreach (TrollsModel.Rules.FxRule item in tmpFx)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                // Each effect is written by the FxRule overload at the end of this class, inside
                // its own field-3 frame.
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
    /// <summary>
    /// Reads a DamageTypeResistance, merging into obj when supplied.
    /// </summary>
    static TrollsModel.Rules.DamageTypeResistance Read(TrollsModel.Rules.DamageTypeResistance obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.DamageTypeResistance)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DamageTypeResistance)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.DamageType = (TrollsModel.Rules.DamageType)reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.DamageTypeResistance)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DamageTypeResistance)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Resistance = reader.ReadSingle();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.DamageTypeResistance)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DamageTypeResistance)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.FxRule> tmp3 = obj.Fx, oldVal3 = tmp3;
                    if (tmp3 == null) tmp3 = new List<TrollsModel.Rules.FxRule>();
                    int key3 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token3 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each effect is handed to the Read overload for FxRule with a null
                        // target, so a new FxRule is built per entry and appended in stream order.
                        TrollsModel.Rules.FxRule item3 = Read((TrollsModel.Rules.FxRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token3, reader);
                        tmp3.Add(item3);
                    } while (reader.TryReadFieldHeader(key3));
                    oldVal3 = oldVal3 == tmp3 ? null : tmp3;
                    if (oldVal3 != null) obj.Fx = oldVal3;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.DamageTypeResistance)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DamageTypeResistance)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.DamageTypeResistance)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DamageTypeResistance)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a DeathFxVisualRule: a visual name, an attachment point omitted when None, and a
    /// delay omitted when 0.
    /// </summary>
    static void Write(TrollsModel.Rules.DeathFxVisualRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.DeathFxVisualRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.DeathFxVisualRule), obj.GetType());
        string tmpVisual;
        tmpVisual = obj.Visual;
        if (tmpVisual != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpVisual, writer);
        }
        TrollsModel.Rules.AttachmentPoint tmpAttachmentPoint;
        tmpAttachmentPoint = obj.AttachmentPoint;
        if (tmpAttachmentPoint != TrollsModel.Rules.AttachmentPoint.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpAttachmentPoint, writer);
        }
        float tmpDelay;
        tmpDelay = obj.Delay;
        // A negative delay is written as it stands; only exact zero, including -0.0f, is skipped.
        if (tmpDelay != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpDelay, writer);
        }
    }
    /// <summary>
    /// Reads a DeathFxVisualRule. Fields 1 to 3 map directly to properties, and a null string
    /// result leaves Visual unchanged.
    /// </summary>
    static TrollsModel.Rules.DeathFxVisualRule Read(TrollsModel.Rules.DeathFxVisualRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.DeathFxVisualRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DeathFxVisualRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Visual = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.DeathFxVisualRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DeathFxVisualRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.AttachmentPoint = (TrollsModel.Rules.AttachmentPoint)reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.DeathFxVisualRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DeathFxVisualRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Delay = reader.ReadSingle();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.DeathFxVisualRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DeathFxVisualRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.DeathFxVisualRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DeathFxVisualRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a DifficultyRange as two independent varints. Nothing here checks that Min is at most
    /// Max; each is written unless it is 0.
    /// </summary>
    static void Write(TrollsModel.Rules.DifficultyRange obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.DifficultyRange)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.DifficultyRange), obj.GetType());
        int tmpMin;
        tmpMin = obj.Min;
        if (tmpMin != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMin, writer);
        }
        int tmpMax;
        tmpMax = obj.Max;
        if (tmpMax != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMax, writer);
        }
    }
    /// <summary>
    /// Reads a DifficultyRange. For example, a range with Min 0 and Max 5 is written as field 2
    /// alone, and reading it into a new instance yields Min 0 from the zeroed allocation and Max 5.
    /// </summary>
    static TrollsModel.Rules.DifficultyRange Read(TrollsModel.Rules.DifficultyRange obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.DifficultyRange)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DifficultyRange)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Min = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.DifficultyRange)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DifficultyRange)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Max = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.DifficultyRange)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DifficultyRange)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.DifficultyRange)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DifficultyRange)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a DurationRule: an int tick count, two Fixed32 floats, and a logic name string, each
    /// omitted at its default.
    /// </summary>
    static void Write(TrollsModel.Rules.DurationRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.DurationRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.DurationRule), obj.GetType());
        int tmpTicks;
        tmpTicks = obj.Ticks;
        if (tmpTicks != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpTicks, writer);
        }
        float tmpTickDuration;
        tmpTickDuration = obj.TickDuration;
        if (tmpTickDuration != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpTickDuration, writer);
        }
        float tmpInitialDelay;
        tmpInitialDelay = obj.InitialDelay;
        if (tmpInitialDelay != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpInitialDelay, writer);
        }
        string tmpLogic;
        tmpLogic = obj.Logic;
        if (tmpLogic != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpLogic, writer);
        }
    }
    /// <summary>
    /// Reads a DurationRule. Fields 2 and 3 must arrive as Fixed32 to match ReadSingle.
    /// </summary>
    static TrollsModel.Rules.DurationRule Read(TrollsModel.Rules.DurationRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.DurationRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DurationRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Ticks = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.DurationRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DurationRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.TickDuration = reader.ReadSingle();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.DurationRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DurationRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.InitialDelay = reader.ReadSingle();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.DurationRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DurationRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp4 = reader.ReadString();
                    if (tmp4 != null) obj.Logic = tmp4;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.DurationRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DurationRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.DurationRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.DurationRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes an EnemyCountRule using fields 1 and 3. Field 2 is not written, and the reader's
    /// default case skips it if it ever appears.
    /// </summary>
    static void Write(TrollsModel.Rules.EnemyCountRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.EnemyCountRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.EnemyCountRule), obj.GetType());
        int tmpPowerLevel;
        tmpPowerLevel = obj.PowerLevel;
        if (tmpPowerLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpPowerLevel, writer);
        }
        int tmpCount;
        tmpCount = obj.Count;
        if (tmpCount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpCount, writer);
        }
    }
    /// <summary>
    /// Reads an EnemyCountRule. Only numbers 1 and 3 set properties; every other field, including
    /// 2, is skipped.
    /// </summary>
    static TrollsModel.Rules.EnemyCountRule Read(TrollsModel.Rules.EnemyCountRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.EnemyCountRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.EnemyCountRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.PowerLevel = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.EnemyCountRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.EnemyCountRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Count = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.EnemyCountRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.EnemyCountRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.EnemyCountRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.EnemyCountRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes an EnemyUnitLevelRule as four varint fields, 1 to 4, each left out when it is 0.
    /// </summary>
    static void Write(TrollsModel.Rules.EnemyUnitLevelRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.EnemyUnitLevelRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.EnemyUnitLevelRule), obj.GetType());
        int tmpCost;
        tmpCost = obj.Cost;
        if (tmpCost != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpCost, writer);
        }
        int tmpMinLane;
        tmpMinLane = obj.MinLane;
        if (tmpMinLane != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMinLane, writer);
        }
        int tmpMaxLane;
        tmpMaxLane = obj.MaxLane;
        if (tmpMaxLane != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMaxLane, writer);
        }
        int tmpMojoReward;
        tmpMojoReward = obj.MojoReward;
        if (tmpMojoReward != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMojoReward, writer);
        }
    }
    /// <summary>
    /// Reads an EnemyUnitLevelRule. MinLane and MaxLane are stored as read, with no check on their
    /// order.
    /// </summary>
    static TrollsModel.Rules.EnemyUnitLevelRule Read(TrollsModel.Rules.EnemyUnitLevelRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.EnemyUnitLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.EnemyUnitLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Cost = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.EnemyUnitLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.EnemyUnitLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MinLane = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.EnemyUnitLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.EnemyUnitLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MaxLane = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.EnemyUnitLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.EnemyUnitLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MojoReward = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.EnemyUnitLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.EnemyUnitLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.EnemyUnitLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.EnemyUnitLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a FixedLootLevelRule: the level number, a repeated list of LootContentRule
    /// sub-messages in field 2, and one optional LootContentChestSelectRule sub-message in field 3.
    /// </summary>
    static void Write(TrollsModel.Rules.FixedLootLevelRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.FixedLootLevelRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.FixedLootLevelRule), obj.GetType());
        int tmpLevel;
        tmpLevel = obj.Level;
        if (tmpLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpLevel, writer);
        }
        List<TrollsModel.Rules.LootContentRule> tmpContentList;
        tmpContentList = obj.ContentList;
        if (tmpContentList != null)
        {
            foreach (TrollsModel.Rules.LootContentRule item in tmpContentList)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.LootContentChestSelectRule tmpChestSelection;
        tmpChestSelection = obj.ChestSelection;
        // The chest selection is a single nested message, not a list, so it gets at most one
        // field-3 frame and is left out entirely when null.
        if (tmpChestSelection != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            // The nested object is passed to StartSubItem in the same way as list items, so the
            // writer sees the actual object being framed.
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpChestSelection, writer);
            Write(tmpChestSelection, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
    }
    /// <summary>
    /// Reads a FixedLootLevelRule, merging into obj when supplied. Content entries are appended,
    /// and the chest selection is merged rather than replaced.
    /// </summary>
    static TrollsModel.Rules.FixedLootLevelRule Read(TrollsModel.Rules.FixedLootLevelRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.FixedLootLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FixedLootLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Level = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.FixedLootLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FixedLootLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.LootContentRule> tmp2 = obj.ContentList, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<TrollsModel.Rules.LootContentRule>();
                    int key2 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each content entry is read as a fresh LootContentRule, because null is
                        // passed as the target.
                        TrollsModel.Rules.LootContentRule item2 = Read((TrollsModel.Rules.LootContentRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        tmp2.Add(item2);
                    } while (reader.TryReadFieldHeader(key2));
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.ContentList = oldVal2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.FixedLootLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FixedLootLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The existing ChestSelection is passed into the nested Read, so fields in the
                    // stream overwrite only what they carry and the rest of that object is kept.
                    // If it was null, the nested Read creates one.
                    TrollsModel.Rules.LootContentChestSelectRule tmp3 = obj.ChestSelection;
                    SubItemToken token3 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp3 = Read(tmp3, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token3, reader);
                    // The nested Read returns either the same instance or a new one, and assigning
                    // it back covers the case where ChestSelection started out null.
                    if (tmp3 != null) obj.ChestSelection = tmp3;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.FixedLootLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FixedLootLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.FixedLootLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.FixedLootLevelRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes an FxRule using field numbers 1, 2, 4, 5, 6, 7, 9, 10, 11 and 12; 3 and 8 are not
    /// used. DamageTypeResistance nests these rules through this overload.
    /// </summary>
    static void Write(TrollsModel.Rules.FxRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.FxRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.FxRule), obj.GetType());
        string tmpVisual;
        tmpVisual = obj.Visual;
        if (tmpVisual != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpVisual, writer);
        }
        string tmpSound;
        tmpSound = obj.Sound;
        if (tmpSound != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpSound, writer);
        }
        bool tmpVibration;
        tmpVibration = obj.Vibration;
        // Vibration follows the same rule as the other booleans and is emitted only when true.
        if (tmpVibration)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpVibration, writer);
        }
        TrollsModel.Rules.RelativeTargetingType tmpCenterAt;
        tmpCenterAt = obj.CenterAt;
        // Target is the value treated as default for CenterAt, so only other RelativeTargetingType
        // values are written. Any value other than Target is written, whatever its underlying int
        // is.
        if (tmpCenterAt != TrollsModel.Rules.RelativeTargetingType.Target)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpCenterAt, writer);
        }
        float tmpDelay;
        tmpDelay = obj.Delay;
        if (tmpDelay != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpDelay, writer);
        }
        string tmpSoundTag;
        tmpSoundTag = obj.SoundTag;
        if (tmpSoundTag != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpSoundTag, writer);
        }
        float tmpVisualX;
        tmpVisualX = obj.VisualX;
        // VisualX and VisualY are written independently. An offset of X 0 and Y 1.5 produces only
        // field 10, and the missing X is left at its existing value on read.
        if (tmpVisualX != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpVisualX, writer);
        }
        float tmpVisualY;
        tmpVisualY = obj.VisualY;
        if (tmpVisualY != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpVisualY, writer);
        }
        TrollsModel.Rules.AttachmentPoint tmpAttachmentPoint;
        tmpAttachmentPoint = obj.AttachmentPoint;
        // An AttachmentPoint of None is left off, the same default as in DeathFxVisualRule field
        // 2. Here the field number is 11.
        if (tmpAttachmentPoint != TrollsModel.Rules.AttachmentPoint.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpAttachmentPoint, writer);
        }
        float tmpCameraShake;
        tmpCameraShake = obj.CameraShake;
        // CameraShake uses the same float rule as the other Fixed32 fields: exact zero is omitted,
        // and negative or NaN values are written as they stand.
        if (tmpCameraShake != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpCameraShake, writer);
        }
    }
}
