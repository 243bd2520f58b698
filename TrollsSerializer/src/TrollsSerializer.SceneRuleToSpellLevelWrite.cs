/*
 * Converts a family of game rule objects to protocol buffer fields and back, with one static Write
 * and one static Read overload per type, all members of the TrollsSerializer type model. Each
 * Write emits the members that differ from their defaults, in ascending field-number order. It
 * wraps every nested object and every list or dictionary entry in its own length-delimited block,
 * opened by StartSubItem and closed by EndSubItem, and calls the Write overload for the nested
 * type inside that block. Each Read loops over field headers until the reader reports the end of
 * the current message. It merges values into the object it was handed, or into an instance it
 * creates without running a constructor. ServerRules is the largest type here: through nested
 * calls it reaches SettingsRule, ServerStageRule, ServerTimerRule, ShardLootRule and
 * ServerAddExperienceItemRule.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

// Write and Read for keys 90 (SceneRule) to 101 (SpawnVikingRule), Write for key 102
// (SpellLevelRule).
public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Writes Name as field 1 and SortOrder as field 2, each only when it differs from its default.
    /// A SceneRule with a null Name and a SortOrder of 0 therefore adds no bytes at all, and inside
    /// a parent it becomes an empty sub-item. The object must be non-null, because the GetType
    /// check on the first line dereferences it before anything else happens.
    /// </summary>
    static void Write(TrollsModel.Rules.SceneRule obj, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact SceneRule type gets through; a subclass instance is handed to
        // ThrowUnexpectedSubtype before any field is written. This method writes only the members
        // listed below, so the check keeps a derived object from being emitted as a plain
        // SceneRule. Every Write overload in this file opens with the same exact-type check for
        // its own type.
        if (obj.GetType() != typeof(TrollsModel.Rules.SceneRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.SceneRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        // A null Name writes nothing, so a reader never sees field 1 and leaves Name at whatever
        // its target object already holds. An empty string is not null, so it is written as a
        // zero-length field 1 and reads back as an empty string.
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        int tmpSortOrder;
        tmpSortOrder = obj.SortOrder;
        // Zero is the omitted value, so a SortOrder of 0 costs no bytes and a reader leaves its
        // target's value untouched. Negative values are still written; under the protobuf varint
        // encoding a negative int32 is sign-extended, so, for example, -1 takes ten bytes on the
        // wire.
        if (tmpSortOrder != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpSortOrder, writer);
        }
    }
    /// <summary>
    /// Reads fields until ReadFieldHeader returns 0, which marks the end of the current sub-item or
    /// stream, and merges them into obj. When obj is null, an instance is created on the first
    /// field, or after the loop if there were none, so the result is never null. A repeated field
    /// overwrites: two field-2 entries carrying 5 and then 7 leave SortOrder at 7.
    /// </summary>
    static TrollsModel.Rules.SceneRule Read(TrollsModel.Rules.SceneRule obj, ProtoBuf.ProtoReader reader)
    {
        // The switch dispatches on the field number alone. The reader keeps the wire type of the
        // current header, and the Read call in each case consumes that field's value before the
        // next header is read.
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    // GetUninitializedObject builds the instance without running any constructor
                    // or field initializer, so members missing from the stream keep their zeroed
                    // state rather than any default the class declares. NoteObject then registers
                    // the new instance with the reader before any member is read into it. Each
                    // case repeats this block because any field number can arrive first.
                    if (obj == null) { obj = (TrollsModel.Rules.SceneRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SceneRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    // Only a non-null string replaces Name, so an existing Name survives when the
                    // read yields no value.
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.SceneRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SceneRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.SortOrder = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.SceneRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SceneRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Field numbers this method does not handle are skipped according to their
                    // wire type, so the read goes on past them. Their contents are dropped:
                    // writing the object back out will not reproduce them.
                    reader.SkipField();
                    break;
            }
        // Covers the empty message. With no fields the loop body never runs, and this line still
        // creates and registers an instance, so a caller that passed null gets a blank SceneRule
        // rather than null.
        if (obj == null) { obj = (TrollsModel.Rules.SceneRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SceneRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes each Keypoint as a separate field-1 entry and then the two flags, each only when
    /// true. For a curve with three keypoints where only CapEnd is set, the output is three field-1
    /// sub-items followed by one field-3 varint, with no field 2 at all.
    /// </summary>
    static void Write(TrollsModel.Rules.SegmentedCurve obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.SegmentedCurve)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.SegmentedCurve), obj.GetType());
        List<TrollsModel.Rules.Keypoint> tmpKeypoints;
        tmpKeypoints = obj.Keypoints;
        if (tmpKeypoints != null)
        {
            // Every element, including the first, gets its own field header and its own
            // length-delimited sub-item. An empty list writes nothing, which reads back the same
            // as a null list. Elements are passed straight to the Keypoint overload without a null
            // check, so they are expected to be non-null.
            foreach (TrollsModel.Rules.Keypoint item in tmpKeypoints)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // StartSubItem opens a length-delimited block that EndSubItem closes after the
                // nested Write has finished. The two calls must stay paired around the nested
                // Write even when it emits no fields; otherwise the enclosing length would not
                // match the bytes that follow.
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        bool tmpCapBeginning;
        tmpCapBeginning = obj.CapBeginning;
        // False is the default and is omitted, so only a true flag costs bytes. A reader that
        // finds no field 2 leaves CapBeginning as its target already had it; a freshly created
        // instance keeps its zeroed state.
        if (tmpCapBeginning)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpCapBeginning, writer);
        }
        bool tmpCapEnd;
        tmpCapEnd = obj.CapEnd;
        if (tmpCapEnd)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpCapEnd, writer);
        }
    }
    /// <summary>
    /// Merges curve data into obj. Keypoints are appended to any list already present rather than
    /// replacing it, while the two flags take the last value read for their field numbers.
    /// </summary>
    static TrollsModel.Rules.SegmentedCurve Read(TrollsModel.Rules.SegmentedCurve obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.SegmentedCurve)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SegmentedCurve)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // tmp1 and oldVal1 start as the same reference. If the object had no list,
                    // tmp1 is swapped for a new one, and the comparison after the loop uses this
                    // to tell a reused list from a created one.
                    List<TrollsModel.Rules.Keypoint> tmp1 = obj.Keypoints, oldVal1 = tmp1;
                    if (tmp1 == null) tmp1 = new List<TrollsModel.Rules.Keypoint>();
                    // The current field number is kept so the do/while can consume a run of
                    // consecutive field-1 entries in one pass. TryReadFieldHeader takes the next
                    // header only when it carries this same number; otherwise it leaves the header
                    // for the outer loop to dispatch.
                    int key1 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each keypoint is read with null, so the nested Read creates a fresh
                        // instance per element instead of merging into an existing one. EndSubItem
                        // then closes the element's block before the element is added.
                        TrollsModel.Rules.Keypoint item1 = Read((TrollsModel.Rules.Keypoint)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token1, reader);
                        tmp1.Add(item1);
                    } while (reader.TryReadFieldHeader(key1));
                    // If the existing list was reused, oldVal1 equals tmp1 and becomes null, so
                    // the setter is skipped; the items were already added in place. Only a newly
                    // created list is assigned. An existing list of 2 keypoints plus 3 incoming
                    // entries becomes 5 items with no setter call, and a null list becomes a new
                    // 3-item list assigned once. Entries split by other fields re-enter this case
                    // and append to that same list.
                    oldVal1 = oldVal1 == tmp1 ? null : tmp1;
                    if (oldVal1 != null) obj.Keypoints = oldVal1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.SegmentedCurve)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SegmentedCurve)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The last field-2 value read wins; no field 2 leaves the flag unchanged.
                    obj.CapBeginning = reader.ReadBoolean();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.SegmentedCurve)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SegmentedCurve)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.CapEnd = reader.ReadBoolean();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.SegmentedCurve)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SegmentedCurve)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.SegmentedCurve)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SegmentedCurve)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the item id and the experience amount as varints under fields 1 and 2, each omitted
    /// when zero. A rule whose id and amount are both 0 becomes an empty sub-item in the enclosing
    /// AddExperienceItems list, but it still counts as one element.
    /// </summary>
    static void Write(TrollsModel.Rules.ServerAddExperienceItemRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.ServerAddExperienceItemRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ServerAddExperienceItemRule), obj.GetType());
        int tmpConsumableItemId;
        tmpConsumableItemId = obj.ConsumableItemId;
        if (tmpConsumableItemId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpConsumableItemId, writer);
        }
        int tmpExperienceAmount;
        tmpExperienceAmount = obj.ExperienceAmount;
        if (tmpExperienceAmount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpExperienceAmount, writer);
        }
    }
    /// <summary>
    /// Reads the same two varint fields and skips any other number. The list reader in ServerRules
    /// calls this with obj null, so each call returns a new instance that holds only what its own
    /// sub-item contained, with absent fields left in their zeroed state.
    /// </summary>
    static TrollsModel.Rules.ServerAddExperienceItemRule Read(TrollsModel.Rules.ServerAddExperienceItemRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerAddExperienceItemRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerAddExperienceItemRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ConsumableItemId = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerAddExperienceItemRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerAddExperienceItemRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ExperienceAmount = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerAddExperienceItemRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerAddExperienceItemRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.ServerAddExperienceItemRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerAddExperienceItemRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the whole server rule set in ascending field order, from 1 to 25. Dictionaries go out
    /// one key/value pair per entry, each pair in its own sub-item written by the matching
    /// KeyValuePair overload. Plain lists go out one entry per element, while Settings and Warchief
    /// are single nested messages. Null collections write nothing, and so do empty ones, so the two
    /// read back the same.
    /// </summary>
    static void Write(TrollsModel.Rules.ServerRules obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.ServerRules)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ServerRules), obj.GetType());
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.AssetBundleRule> tmpAssetBundles;
        tmpAssetBundles = obj.AssetBundles;
        // Enumerating the RuleDictionary yields KeyValuePair<string, AssetBundleRule> entries.
        // Each entry becomes one field-1 sub-item, so a map of N entries produces N field-1
        // headers in the dictionary's own enumeration order, and no count is written ahead of
        // them.
        if (tmpAssetBundles != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.AssetBundleRule> pair in tmpAssetBundles)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // A pair is a struct, not a referenced object, so null is passed where list fields
                // pass their element. The block is still opened and closed around the pair's
                // fields exactly as for a nested object.
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.CampaignRule> tmpCampaigns;
        tmpCampaigns = obj.Campaigns;
        if (tmpCampaigns != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.CampaignRule> pair in tmpCampaigns)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.BuildingRule> tmpBuildings;
        tmpBuildings = obj.Buildings;
        if (tmpBuildings != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.BuildingRule> pair in tmpBuildings)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        // Levels is typed LevelRuleDictionary instead of RuleDictionary, but it is written the
        // same way as the other maps: one field-4 sub-item per enumerated pair, keyed by string,
        // each written by the KeyValuePair<string, LevelRule> overload.
        TrollsModel.Rules.LevelRuleDictionary tmpLevels;
        tmpLevels = obj.Levels;
        if (tmpLevels != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.LevelRule> pair in tmpLevels)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.LevelTemplateRule> tmpLevelTemplates;
        tmpLevelTemplates = obj.LevelTemplates;
        if (tmpLevelTemplates != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.LevelTemplateRule> pair in tmpLevelTemplates)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ResourceRule> tmpResources;
        tmpResources = obj.Resources;
        if (tmpResources != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.ResourceRule> pair in tmpResources)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.UpgradeRule> tmpUpgrades;
        tmpUpgrades = obj.Upgrades;
        if (tmpUpgrades != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.UpgradeRule> pair in tmpUpgrades)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.SettingsRule tmpSettings;
        tmpSettings = obj.Settings;
        if (tmpSettings != null)
        {
            // Settings is one nested message rather than a map. It becomes a single field-8
            // sub-item, written only when Settings is non-null, whose body is whatever the
            // SettingsRule overload emits; an all-default SettingsRule still produces the header
            // and an empty block.
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpSettings, writer);
            Write(tmpSettings, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.TimedContentRule> tmpTimedEvents;
        tmpTimedEvents = obj.TimedEvents;
        if (tmpTimedEvents != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.TimedContentRule> pair in tmpTimedEvents)
            {
                // The field numbers written jump from 8 to 10 here, and later from 13 to 16 and
                // from 19 to 21, so 9, 14, 15 and 20 are never emitted. The Read below has no case
                // for them and sends any such field to SkipField.
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        List<int> tmpFreeLevel1Speedup;
        tmpFreeLevel1Speedup = obj.FreeLevel1Speedup;
        if (tmpFreeLevel1Speedup != null)
        {
            // The integer list is written unpacked, with one field-11 header and varint per
            // element; [5, 0, 7] gives three headers. Zeros inside the list are written too, since
            // only the list reference itself is checked.
            foreach (int item in tmpFreeLevel1Speedup)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(item, writer);
            }
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.LevelCostRule> tmpLevelCosts;
        tmpLevelCosts = obj.LevelCosts;
        if (tmpLevelCosts != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.LevelCostRule> pair in tmpLevelCosts)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ServerStageRule> tmpServerStages;
        tmpServerStages = obj.ServerStages;
        if (tmpServerStages != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.ServerStageRule> pair in tmpServerStages)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.WarchiefRules tmpWarchief;
        tmpWarchief = obj.Warchief;
        if (tmpWarchief != null)
        {
            // Warchief is another single nested message, under field 16, written only when the
            // property is non-null and delegated to the WarchiefRules overload.
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpWarchief, writer);
            Write(tmpWarchief, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ServerTimerRule> tmpServerTimers;
        tmpServerTimers = obj.ServerTimers;
        if (tmpServerTimers != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.ServerTimerRule> pair in tmpServerTimers)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        // UnlockDbIds is a plain Dictionary<string, int>, serialised with the same
        // pair-per-sub-item layout under field 18 through the string/int KeyValuePair overload
        // rather than a rule-typed one.
        Dictionary<string, int> tmpUnlockDbIds;
        tmpUnlockDbIds = obj.UnlockDbIds;
        if (tmpUnlockDbIds != null)
        {
            foreach (KeyValuePair<string, int> pair in tmpUnlockDbIds)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ConsumableItemRule> tmpConsumableItems;
        tmpConsumableItems = obj.ConsumableItems;
        if (tmpConsumableItems != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.ConsumableItemRule> pair in tmpConsumableItems)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.AchievementRule> tmpAchievements;
        tmpAchievements = obj.Achievements;
        if (tmpAchievements != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.AchievementRule> pair in tmpAchievements)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(21, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.LootRule> tmpLoot;
        tmpLoot = obj.Loot;
        if (tmpLoot != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.LootRule> pair in tmpLoot)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(22, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ShardLootRule> tmpShardLoot;
        tmpShardLoot = obj.ShardLoot;
        if (tmpShardLoot != null)
        {
            foreach (KeyValuePair<string, TrollsModel.Rules.ShardLootRule> pair in tmpShardLoot)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(23, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        List<TrollsModel.Rules.ServerAddExperienceItemRule> tmpAddExperienceItems;
        tmpAddExperienceItems = obj.AddExperienceItems;
        if (tmpAddExperienceItems != null)
        {
            // AddExperienceItems is a list, not a map, so each element is passed to StartSubItem
            // and written by the ServerAddExperienceItemRule overload in this file, one field-24
            // sub-item per element in list order.
            foreach (TrollsModel.Rules.ServerAddExperienceItemRule item in tmpAddExperienceItems)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(24, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        List<TrollsModel.Rules.TimedContentRule> tmpTimedContent;
        tmpTimedContent = obj.TimedContent;
        if (tmpTimedContent != null)
        {
            // TimedContent carries the same element type as the TimedEvents map under field 10,
            // but as a keyless list; it goes out under field 25 and is read back into its own
            // property, independent of TimedEvents.
            foreach (TrollsModel.Rules.TimedContentRule item in tmpTimedContent)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(25, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
    /// <summary>
    /// Merges a ServerRules message into obj, with one case per field number the writer emits. Maps
    /// and lists are extended in place when the property already holds a collection, and assigned
    /// only when a new one had to be created. Settings and Warchief are merged into their existing
    /// values, and any other field number is skipped.
    /// </summary>
    static TrollsModel.Rules.ServerRules Read(TrollsModel.Rules.ServerRules obj, ProtoBuf.ProtoReader reader)
    {
        // Fields can arrive in any order and any number of times. Every collection case appends,
        // so a map whose entries are split by other fields is filled across several visits to its
        // case.
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Same reuse-or-create pattern as the list fields: if AssetBundles is already
                    // set, pairs are added to that dictionary and the setter is never called;
                    // otherwise a new RuleDictionary is built and assigned after the loop.
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.AssetBundleRule> tmp1 = obj.AssetBundles, oldVal1 = tmp1;
                    if (tmp1 == null) tmp1 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.AssetBundleRule>();
                    int key1 = reader.FieldNumber;
                    do
                    {
                        // Each pair starts as default, with a null key and a null value, and the
                        // pair Read overload fills it from the sub-item and returns the result.
                        // The returned value is stored back into pair1 because KeyValuePair is an
                        // immutable struct.
                        KeyValuePair<string, TrollsModel.Rules.AssetBundleRule> pair1 = default(KeyValuePair<string, TrollsModel.Rules.AssetBundleRule>);
                        SubItemToken token1 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair1 = Read(pair1, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token1, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.AssetBundleRule>>)tmp1).Add(pair1);
                    } while (reader.TryReadFieldHeader(key1));
                    // Assignment happens only for a newly created dictionary; with an existing one
                    // the pairs were already added in place, so obj.AssetBundles keeps its
                    // original reference.
                    oldVal1 = oldVal1 == tmp1 ? null : tmp1;
                    if (oldVal1 != null) obj.AssetBundles = oldVal1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.CampaignRule> tmp2 = obj.Campaigns, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.CampaignRule>();
                    int key2 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.CampaignRule> pair2 = default(KeyValuePair<string, TrollsModel.Rules.CampaignRule>);
                        SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair2 = Read(pair2, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.CampaignRule>>)tmp2).Add(pair2);
                    } while (reader.TryReadFieldHeader(key2));
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.Campaigns = oldVal2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.BuildingRule> tmp3 = obj.Buildings, oldVal3 = tmp3;
                    if (tmp3 == null) tmp3 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.BuildingRule>();
                    int key3 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.BuildingRule> pair3 = default(KeyValuePair<string, TrollsModel.Rules.BuildingRule>);
                        SubItemToken token3 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair3 = Read(pair3, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token3, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.BuildingRule>>)tmp3).Add(pair3);
                    } while (reader.TryReadFieldHeader(key3));
                    oldVal3 = oldVal3 == tmp3 ? null : tmp3;
                    if (oldVal3 != null) obj.Buildings = oldVal3;
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Levels is rebuilt as a LevelRuleDictionary, the type the writer enumerated,
                    // and otherwise follows the same append-then-assign-if-new pattern as the
                    // RuleDictionary maps.
                    TrollsModel.Rules.LevelRuleDictionary tmp4 = obj.Levels, oldVal4 = tmp4;
                    if (tmp4 == null) tmp4 = new TrollsModel.Rules.LevelRuleDictionary();
                    int key4 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.LevelRule> pair4 = default(KeyValuePair<string, TrollsModel.Rules.LevelRule>);
                        SubItemToken token4 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair4 = Read(pair4, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token4, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.LevelRule>>)tmp4).Add(pair4);
                    } while (reader.TryReadFieldHeader(key4));
                    oldVal4 = oldVal4 == tmp4 ? null : tmp4;
                    if (oldVal4 != null) obj.Levels = oldVal4;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.LevelTemplateRule> tmp5 = obj.LevelTemplates, oldVal5 = tmp5;
                    if (tmp5 == null) tmp5 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.LevelTemplateRule>();
                    int key5 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.LevelTemplateRule> pair5 = default(KeyValuePair<string, TrollsModel.Rules.LevelTemplateRule>);
                        SubItemToken token5 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair5 = Read(pair5, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token5, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.LevelTemplateRule>>)tmp5).Add(pair5);
                    } while (reader.TryReadFieldHeader(key5));
                    oldVal5 = oldVal5 == tmp5 ? null : tmp5;
                    if (oldVal5 != null) obj.LevelTemplates = oldVal5;
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ResourceRule> tmp6 = obj.Resources, oldVal6 = tmp6;
                    if (tmp6 == null) tmp6 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ResourceRule>();
                    int key6 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.ResourceRule> pair6 = default(KeyValuePair<string, TrollsModel.Rules.ResourceRule>);
                        SubItemToken token6 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair6 = Read(pair6, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token6, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.ResourceRule>>)tmp6).Add(pair6);
                    } while (reader.TryReadFieldHeader(key6));
                    oldVal6 = oldVal6 == tmp6 ? null : tmp6;
                    if (oldVal6 != null) obj.Resources = oldVal6;
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.UpgradeRule> tmp7 = obj.Upgrades, oldVal7 = tmp7;
                    if (tmp7 == null) tmp7 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.UpgradeRule>();
                    int key7 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.UpgradeRule> pair7 = default(KeyValuePair<string, TrollsModel.Rules.UpgradeRule>);
                        SubItemToken token7 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair7 = Read(pair7, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token7, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.UpgradeRule>>)tmp7).Add(pair7);
                    } while (reader.TryReadFieldHeader(key7));
                    oldVal7 = oldVal7 == tmp7 ? null : tmp7;
                    if (oldVal7 != null) obj.Upgrades = oldVal7;
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The current Settings is handed to the nested Read, so incoming fields merge
                    // into it. If field 8 appears twice, the second sub-item updates the object
                    // built from the first rather than replacing it. The property is set only with
                    // a non-null result, and the shown SettingsRule Read always returns an
                    // instance.
                    TrollsModel.Rules.SettingsRule tmp8 = obj.Settings;
                    SubItemToken token8 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp8 = Read(tmp8, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token8, reader);
                    if (tmp8 != null) obj.Settings = tmp8;
                    break;
                case 10:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.TimedContentRule> tmp10 = obj.TimedEvents, oldVal10 = tmp10;
                    if (tmp10 == null) tmp10 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.TimedContentRule>();
                    int key10 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.TimedContentRule> pair10 = default(KeyValuePair<string, TrollsModel.Rules.TimedContentRule>);
                        SubItemToken token10 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair10 = Read(pair10, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token10, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.TimedContentRule>>)tmp10).Add(pair10);
                    } while (reader.TryReadFieldHeader(key10));
                    oldVal10 = oldVal10 == tmp10 ? null : tmp10;
                    if (oldVal10 != null) obj.TimedEvents = oldVal10;
                    break;
                case 11:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<int> tmp11 = obj.FreeLevel1Speedup, oldVal11 = tmp11;
                    if (tmp11 == null) tmp11 = new List<int>();
                    // Both encodings of the integer list are accepted. A wire type other than
                    // String means unpacked entries, one varint per header, which is how the
                    // writer above produces them; String means a packed block of varints under one
                    // header.
                    if (reader.WireType != WireType.String)
                    {
                        int key11 = reader.FieldNumber;
                        do
                        {
                            tmp11.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(key11));
                    }
                    else
                    {
                        SubItemToken token11 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Varints are read until the packed block's bytes are used up. A block
                        // holding 3, 4 and 5 appends three values, and EndSubItem then closes the
                        // block so the outer loop resumes after it.
                        while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            tmp11.Add(reader.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token11, reader);
                    }
                    // Values from either encoding land in the existing list when there was one;
                    // only a newly created list is assigned back to FreeLevel1Speedup.
                    oldVal11 = oldVal11 == tmp11 ? null : tmp11;
                    if (oldVal11 != null) obj.FreeLevel1Speedup = oldVal11;
                    break;
                case 12:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.LevelCostRule> tmp12 = obj.LevelCosts, oldVal12 = tmp12;
                    if (tmp12 == null) tmp12 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.LevelCostRule>();
                    int key12 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.LevelCostRule> pair12 = default(KeyValuePair<string, TrollsModel.Rules.LevelCostRule>);
                        SubItemToken token12 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair12 = Read(pair12, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token12, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.LevelCostRule>>)tmp12).Add(pair12);
                    } while (reader.TryReadFieldHeader(key12));
                    oldVal12 = oldVal12 == tmp12 ? null : tmp12;
                    if (oldVal12 != null) obj.LevelCosts = oldVal12;
                    break;
                case 13:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ServerStageRule> tmp13 = obj.ServerStages, oldVal13 = tmp13;
                    if (tmp13 == null) tmp13 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ServerStageRule>();
                    int key13 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.ServerStageRule> pair13 = default(KeyValuePair<string, TrollsModel.Rules.ServerStageRule>);
                        SubItemToken token13 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair13 = Read(pair13, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token13, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.ServerStageRule>>)tmp13).Add(pair13);
                    } while (reader.TryReadFieldHeader(key13));
                    oldVal13 = oldVal13 == tmp13 ? null : tmp13;
                    if (oldVal13 != null) obj.ServerStages = oldVal13;
                    break;
                case 16:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Warchief merges the same way as Settings: the existing WarchiefRules is
                    // passed to its Read overload, and the result is stored only when it is
                    // non-null.
                    TrollsModel.Rules.WarchiefRules tmp16 = obj.Warchief;
                    SubItemToken token16 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp16 = Read(tmp16, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token16, reader);
                    if (tmp16 != null) obj.Warchief = tmp16;
                    break;
                case 17:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ServerTimerRule> tmp17 = obj.ServerTimers, oldVal17 = tmp17;
                    if (tmp17 == null) tmp17 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ServerTimerRule>();
                    int key17 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.ServerTimerRule> pair17 = default(KeyValuePair<string, TrollsModel.Rules.ServerTimerRule>);
                        SubItemToken token17 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair17 = Read(pair17, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token17, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.ServerTimerRule>>)tmp17).Add(pair17);
                    } while (reader.TryReadFieldHeader(key17));
                    oldVal17 = oldVal17 == tmp17 ? null : tmp17;
                    if (oldVal17 != null) obj.ServerTimers = oldVal17;
                    break;
                case 18:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    Dictionary<string, int> tmp18 = obj.UnlockDbIds, oldVal18 = tmp18;
                    if (tmp18 == null) tmp18 = new Dictionary<string, int>();
                    int key18 = reader.FieldNumber;
                    do
                    {
                        // UnlockDbIds is a Dictionary, and adding a pair through
                        // ICollection<KeyValuePair> on a Dictionary throws ArgumentException for a
                        // key already present. Two entries with the same string key, or an
                        // incoming key the existing dictionary already holds, therefore stop the
                        // read with that exception.
                        KeyValuePair<string, int> pair18 = default(KeyValuePair<string, int>);
                        SubItemToken token18 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair18 = Read(pair18, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token18, reader);
                        ((ICollection<KeyValuePair<string, int>>)tmp18).Add(pair18);
                    } while (reader.TryReadFieldHeader(key18));
                    oldVal18 = oldVal18 == tmp18 ? null : tmp18;
                    if (oldVal18 != null) obj.UnlockDbIds = oldVal18;
                    break;
                case 19:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ConsumableItemRule> tmp19 = obj.ConsumableItems, oldVal19 = tmp19;
                    if (tmp19 == null) tmp19 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ConsumableItemRule>();
                    int key19 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.ConsumableItemRule> pair19 = default(KeyValuePair<string, TrollsModel.Rules.ConsumableItemRule>);
                        SubItemToken token19 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair19 = Read(pair19, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token19, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.ConsumableItemRule>>)tmp19).Add(pair19);
                    } while (reader.TryReadFieldHeader(key19));
                    oldVal19 = oldVal19 == tmp19 ? null : tmp19;
                    if (oldVal19 != null) obj.ConsumableItems = oldVal19;
                    break;
                case 21:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.AchievementRule> tmp21 = obj.Achievements, oldVal21 = tmp21;
                    if (tmp21 == null) tmp21 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.AchievementRule>();
                    int key21 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.AchievementRule> pair21 = default(KeyValuePair<string, TrollsModel.Rules.AchievementRule>);
                        SubItemToken token21 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair21 = Read(pair21, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token21, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.AchievementRule>>)tmp21).Add(pair21);
                    } while (reader.TryReadFieldHeader(key21));
                    oldVal21 = oldVal21 == tmp21 ? null : tmp21;
                    if (oldVal21 != null) obj.Achievements = oldVal21;
                    break;
                case 22:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.LootRule> tmp22 = obj.Loot, oldVal22 = tmp22;
                    if (tmp22 == null) tmp22 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.LootRule>();
                    int key22 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.LootRule> pair22 = default(KeyValuePair<string, TrollsModel.Rules.LootRule>);
                        SubItemToken token22 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair22 = Read(pair22, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token22, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.LootRule>>)tmp22).Add(pair22);
                    } while (reader.TryReadFieldHeader(key22));
                    oldVal22 = oldVal22 == tmp22 ? null : tmp22;
                    if (oldVal22 != null) obj.Loot = oldVal22;
                    break;
                case 23:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ShardLootRule> tmp23 = obj.ShardLoot, oldVal23 = tmp23;
                    if (tmp23 == null) tmp23 = new TrollsModel.Rules.RuleDictionary<TrollsModel.Rules.ShardLootRule>();
                    int key23 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<string, TrollsModel.Rules.ShardLootRule> pair23 = default(KeyValuePair<string, TrollsModel.Rules.ShardLootRule>);
                        SubItemToken token23 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair23 = Read(pair23, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token23, reader);
                        ((ICollection<KeyValuePair<string, TrollsModel.Rules.ShardLootRule>>)tmp23).Add(pair23);
                    } while (reader.TryReadFieldHeader(key23));
                    oldVal23 = oldVal23 == tmp23 ? null : tmp23;
                    if (oldVal23 != null) obj.ShardLoot = oldVal23;
                    break;
                case 24:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.ServerAddExperienceItemRule> tmp24 = obj.AddExperienceItems, oldVal24 = tmp24;
                    if (tmp24 == null) tmp24 = new List<TrollsModel.Rules.ServerAddExperienceItemRule>();
                    int key24 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token24 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each experience item is read with null, so a fresh instance is created
                        // per entry and appended. Items already in the list are kept, so reading
                        // into a populated object makes the list grow rather than be replaced.
                        TrollsModel.Rules.ServerAddExperienceItemRule item24 = Read((TrollsModel.Rules.ServerAddExperienceItemRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token24, reader);
                        tmp24.Add(item24);
                    } while (reader.TryReadFieldHeader(key24));
                    oldVal24 = oldVal24 == tmp24 ? null : tmp24;
                    if (oldVal24 != null) obj.AddExperienceItems = oldVal24;
                    break;
                case 25:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.TimedContentRule> tmp25 = obj.TimedContent, oldVal25 = tmp25;
                    if (tmp25 == null) tmp25 = new List<TrollsModel.Rules.TimedContentRule>();
                    int key25 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token25 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // TimedContent entries are read the same way, each as a new
                        // TimedContentRule appended in stream order, independent of any
                        // TimedEvents map entries that hold the same element type.
                        TrollsModel.Rules.TimedContentRule item25 = Read((TrollsModel.Rules.TimedContentRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token25, reader);
                        tmp25.Add(item25);
                    } while (reader.TryReadFieldHeader(key25));
                    oldVal25 = oldVal25 == tmp25 ? null : tmp25;
                    if (oldVal25 != null) obj.TimedContent = oldVal25;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Unhandled numbers, including 9, 14, 15 and 20, are skipped by wire type, so
                    // their contents never reach the object and are lost if it is written back
                    // out.
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.ServerRules)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerRules)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the stage's name and five string fields, loot, shard loot, cost, campaign name and
    /// chapter name, as fields 1 and 4 to 8. It then writes the two level integers as fields 9 and
    /// 10. Strings are written only when non-null and integers only when non-zero, and numbers 2
    /// and 3 are never emitted.
    /// </summary>
    static void Write(TrollsModel.Rules.ServerStageRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.ServerStageRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ServerStageRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        string tmpLoot;
        // Loot here is a single string written as field 4, not a map as on ServerRules. The same
        // holds for ShardLoot and Cost in the next two fields.
        tmpLoot = obj.Loot;
        if (tmpLoot != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpLoot, writer);
        }
        string tmpShardLoot;
        tmpShardLoot = obj.ShardLoot;
        if (tmpShardLoot != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpShardLoot, writer);
        }
        string tmpCost;
        tmpCost = obj.Cost;
        if (tmpCost != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpCost, writer);
        }
        string tmpCampaignName;
        tmpCampaignName = obj.CampaignName;
        if (tmpCampaignName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpCampaignName, writer);
        }
        string tmpChapterName;
        tmpChapterName = obj.ChapterName;
        if (tmpChapterName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpChapterName, writer);
        }
        int tmpLootLevel;
        tmpLootLevel = obj.LootLevel;
        // LootLevel and CostLevel follow the zero-omitted rule, so a stage whose levels are both 0
        // writes neither field 9 nor field 10, and a reader leaves its target's values as they
        // were.
        if (tmpLootLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpLootLevel, writer);
        }
        int tmpCostLevel;
        tmpCostLevel = obj.CostLevel;
        if (tmpCostLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpCostLevel, writer);
        }
    }
    /// <summary>
    /// Restores the stage fields by number, treating every string field alike: a non-null value
    /// replaces the property. Numbers 2 and 3, along with any other unknown number, fall to
    /// SkipField, and a repeated field keeps the last value read.
    /// </summary>
    static TrollsModel.Rules.ServerStageRule Read(TrollsModel.Rules.ServerStageRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerStageRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerStageRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerStageRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerStageRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp4 = reader.ReadString();
                    if (tmp4 != null) obj.Loot = tmp4;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerStageRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerStageRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp5 = reader.ReadString();
                    if (tmp5 != null) obj.ShardLoot = tmp5;
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerStageRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerStageRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp6 = reader.ReadString();
                    if (tmp6 != null) obj.Cost = tmp6;
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerStageRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerStageRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp7 = reader.ReadString();
                    if (tmp7 != null) obj.CampaignName = tmp7;
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerStageRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerStageRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp8 = reader.ReadString();
                    if (tmp8 != null) obj.ChapterName = tmp8;
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerStageRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerStageRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.LootLevel = reader.ReadInt32();
                    break;
                case 10:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerStageRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerStageRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.CostLevel = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerStageRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerStageRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.ServerStageRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerStageRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the timer's name, type, ticket and cooldown counts, resource type, nested TicketCosts
    /// and MaxAds as fields 1 to 6 and 8. Each value is omitted at its default: null strings, zero
    /// integers, a null TicketCosts, and the Cooldown member for Type. Field 7 is never emitted.
    /// </summary>
    static void Write(TrollsModel.Rules.ServerTimerRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.ServerTimerRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ServerTimerRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        TrollsModel.Rules.ServerTimerType tmpType;
        tmpType = obj.Type;
        // Type's omitted value is the Cooldown member rather than a literal zero, so a Cooldown
        // timer sends no field 2 and a reader leaves Type as its target already holds it. Any
        // other member goes out as its underlying int, written as a varint.
        if (tmpType != TrollsModel.Rules.ServerTimerType.Cooldown)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpType, writer);
        }
        int tmpTickets;
        tmpTickets = obj.Tickets;
        if (tmpTickets != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpTickets, writer);
        }
        int tmpCooldown;
        tmpCooldown = obj.Cooldown;
        if (tmpCooldown != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpCooldown, writer);
        }
        string tmpResourceType;
        tmpResourceType = obj.ResourceType;
        if (tmpResourceType != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpResourceType, writer);
        }
        TrollsModel.Rules.CurrencyAmounts tmpTicketCosts;
        tmpTicketCosts = obj.TicketCosts;
        // TicketCosts is one nested sub-item under field 6, written by the CurrencyAmounts
        // overload only when the property is non-null; MaxAds follows as field 8.
        if (tmpTicketCosts != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpTicketCosts, writer);
            Write(tmpTicketCosts, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        int tmpMaxAds;
        tmpMaxAds = obj.MaxAds;
        if (tmpMaxAds != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMaxAds, writer);
        }
    }
    /// <summary>
    /// Reads the timer fields into obj by number. Scalars take the last value read, strings replace
    /// only when non-null, and TicketCosts merges into any existing CurrencyAmounts; field 7 and
    /// other unknown numbers are skipped.
    /// </summary>
    static TrollsModel.Rules.ServerTimerRule Read(TrollsModel.Rules.ServerTimerRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerTimerRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerTimerRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerTimerRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerTimerRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // A C# cast from int to an enum performs no range check. A stream value such
                    // as 99 is stored as (ServerTimerType)99 even if no named member has that
                    // value, and later code sees that raw number.
                    obj.Type = (TrollsModel.Rules.ServerTimerType)reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerTimerRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerTimerRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Tickets = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerTimerRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerTimerRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Cooldown = reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerTimerRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerTimerRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp5 = reader.ReadString();
                    if (tmp5 != null) obj.ResourceType = tmp5;
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerTimerRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerTimerRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The existing TicketCosts is passed in so incoming currency fields merge into
                    // it, and the property is assigned only when the nested Read returns a
                    // non-null result.
                    TrollsModel.Rules.CurrencyAmounts tmp6 = obj.TicketCosts;
                    SubItemToken token6 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp6 = Read(tmp6, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token6, reader);
                    if (tmp6 != null) obj.TicketCosts = tmp6;
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerTimerRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerTimerRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MaxAds = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.ServerTimerRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerTimerRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.ServerTimerRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ServerTimerRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes DefaultCampaign as field 1 when it is non-null; otherwise the object becomes an empty
    /// sub-item under its parent's field 10.
    /// </summary>
    static void Write(TrollsModel.Rules.SettingsGameContentRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.SettingsGameContentRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.SettingsGameContentRule), obj.GetType());
        string tmpDefaultCampaign;
        tmpDefaultCampaign = obj.DefaultCampaign;
        if (tmpDefaultCampaign != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpDefaultCampaign, writer);
        }
    }
    /// <summary>
    /// Reads DefaultCampaign from field 1, skips any other number, and returns an instance even for
    /// an empty sub-item, so SettingsRule.GameContent is set whenever field 10 is present.
    /// </summary>
    static TrollsModel.Rules.SettingsGameContentRule Read(TrollsModel.Rules.SettingsGameContentRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsGameContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsGameContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.DefaultCampaign = tmp1;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsGameContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsGameContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.SettingsGameContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsGameContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the global settings. These are six nested messages (Battle, TimeConversion,
    /// GoldConversion, Tutorial, GameContent and League), two enum-keyed integer maps, the rule
    /// version, a float XP ratio, a gem cost and an array of rename costs. Field numbers run from 2
    /// to 15, and 1, 7 and 11 are never emitted. Nested messages are skipped when null, numbers
    /// when zero, and the array when null.
    /// </summary>
    static void Write(TrollsModel.Rules.SettingsRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.SettingsRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.SettingsRule), obj.GetType());
        TrollsModel.Rules.BattleRule tmpBattle;
        tmpBattle = obj.Battle;
        if (tmpBattle != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpBattle, writer);
            Write(tmpBattle, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        Dictionary<TrollsModel.Rules.ExperienceEventType, int> tmpExperience;
        tmpExperience = obj.Experience;
        if (tmpExperience != null)
        {
            // Experience is keyed by ExperienceEventType. Each pair becomes a field-3 sub-item
            // written by the enum/int KeyValuePair overload, in the dictionary's enumeration
            // order, with no separate count.
            foreach (KeyValuePair<TrollsModel.Rules.ExperienceEventType, int> pair in tmpExperience)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        Dictionary<TrollsModel.Rules.Currency, int> tmpStartingCurrencies;
        tmpStartingCurrencies = obj.StartingCurrencies;
        if (tmpStartingCurrencies != null)
        {
            // StartingCurrencies uses the same pair-per-entry layout under field 4, keyed by
            // Currency, so each currency with its starting amount is one sub-item.
            foreach (KeyValuePair<TrollsModel.Rules.Currency, int> pair in tmpStartingCurrencies)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.TimeConversionRule tmpTimeConversion;
        tmpTimeConversion = obj.TimeConversion;
        if (tmpTimeConversion != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpTimeConversion, writer);
            Write(tmpTimeConversion, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        TrollsModel.Rules.GoldConversionRule tmpGoldConversion;
        tmpGoldConversion = obj.GoldConversion;
        if (tmpGoldConversion != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpGoldConversion, writer);
            Write(tmpGoldConversion, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        int tmpRuleVersion;
        tmpRuleVersion = obj.RuleVersion;
        if (tmpRuleVersion != 0)
        {
            // RuleVersion goes out as a varint only when non-zero, so a version of 0 is
            // indistinguishable on the wire from an absent field.
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpRuleVersion, writer);
        }
        TrollsModel.Rules.SettingsTutorialRule tmpTutorial;
        tmpTutorial = obj.Tutorial;
        if (tmpTutorial != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpTutorial, writer);
            Write(tmpTutorial, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        TrollsModel.Rules.SettingsGameContentRule tmpGameContent;
        tmpGameContent = obj.GameContent;
        if (tmpGameContent != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpGameContent, writer);
            Write(tmpGameContent, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        float tmpUnitXPRatio;
        tmpUnitXPRatio = obj.UnitXPRatio;
        // This is a float comparison, so both 0.0 and -0.0 count as zero and are omitted, while
        // NaN, which is never equal to 0, is written. A written ratio takes 4 fixed bytes under
        // wire type Fixed32, whatever its magnitude.
        if (tmpUnitXPRatio != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpUnitXPRatio, writer);
        }
        int tmpExtraChestOpensGemCost;
        tmpExtraChestOpensGemCost = obj.ExtraChestOpensGemCost;
        if (tmpExtraChestOpensGemCost != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpExtraChestOpensGemCost, writer);
        }
        int[] tmpAccountRenameGemCosts;
        tmpAccountRenameGemCosts = obj.AccountRenameGemCosts;
        if (tmpAccountRenameGemCosts != null)
        {
            // The array is written unpacked, with one field-14 varint per element: [100, 200, 300]
            // yields three headers. An empty array writes nothing and reads back as no values.
            foreach (int item in tmpAccountRenameGemCosts)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(item, writer);
            }
        }
        TrollsModel.Rules.LeagueSettingsRule tmpLeague;
        tmpLeague = obj.League;
        if (tmpLeague != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpLeague, writer);
            Write(tmpLeague, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
    }
    /// <summary>
    /// Merges settings into obj. Nested messages merge into their existing values, the two maps
    /// extend existing dictionaries, and scalars take the last value read. The rename-cost array is
    /// rebuilt with the new values appended, and unknown numbers, including 1, 7 and 11, are
    /// skipped.
    /// </summary>
    static TrollsModel.Rules.SettingsRule Read(TrollsModel.Rules.SettingsRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.BattleRule tmp2 = obj.Battle;
                    SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // The existing BattleRule is handed in, so a second field-2 sub-item updates
                    // the first rather than replacing it.
                    tmp2 = Read(tmp2, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    if (tmp2 != null) obj.Battle = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Experience is a Dictionary, so a key already present, whether earlier in
                    // this stream or in the existing dictionary, makes the ICollection Add below
                    // throw ArgumentException. The same holds for StartingCurrencies in the next
                    // case.
                    Dictionary<TrollsModel.Rules.ExperienceEventType, int> tmp3 = obj.Experience, oldVal3 = tmp3;
                    if (tmp3 == null) tmp3 = new Dictionary<TrollsModel.Rules.ExperienceEventType, int>();
                    int key3 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<TrollsModel.Rules.ExperienceEventType, int> pair3 = default(KeyValuePair<TrollsModel.Rules.ExperienceEventType, int>);
                        SubItemToken token3 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair3 = Read(pair3, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token3, reader);
                        ((ICollection<KeyValuePair<TrollsModel.Rules.ExperienceEventType, int>>)tmp3).Add(pair3);
                    } while (reader.TryReadFieldHeader(key3));
                    oldVal3 = oldVal3 == tmp3 ? null : tmp3;
                    if (oldVal3 != null) obj.Experience = oldVal3;
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    Dictionary<TrollsModel.Rules.Currency, int> tmp4 = obj.StartingCurrencies, oldVal4 = tmp4;
                    if (tmp4 == null) tmp4 = new Dictionary<TrollsModel.Rules.Currency, int>();
                    int key4 = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<TrollsModel.Rules.Currency, int> pair4 = default(KeyValuePair<TrollsModel.Rules.Currency, int>);
                        SubItemToken token4 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair4 = Read(pair4, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token4, reader);
                        ((ICollection<KeyValuePair<TrollsModel.Rules.Currency, int>>)tmp4).Add(pair4);
                    } while (reader.TryReadFieldHeader(key4));
                    oldVal4 = oldVal4 == tmp4 ? null : tmp4;
                    if (oldVal4 != null) obj.StartingCurrencies = oldVal4;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.TimeConversionRule tmp5 = obj.TimeConversion;
                    SubItemToken token5 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp5 = Read(tmp5, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token5, reader);
                    if (tmp5 != null) obj.TimeConversion = tmp5;
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.GoldConversionRule tmp6 = obj.GoldConversion;
                    SubItemToken token6 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp6 = Read(tmp6, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token6, reader);
                    if (tmp6 != null) obj.GoldConversion = tmp6;
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.RuleVersion = reader.ReadInt32();
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.SettingsTutorialRule tmp9 = obj.Tutorial;
                    SubItemToken token9 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp9 = Read(tmp9, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token9, reader);
                    if (tmp9 != null) obj.Tutorial = tmp9;
                    break;
                case 10:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.SettingsGameContentRule tmp10 = obj.GameContent;
                    SubItemToken token10 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp10 = Read(tmp10, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token10, reader);
                    if (tmp10 != null) obj.GameContent = tmp10;
                    break;
                case 12:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // ReadSingle takes the four bytes that WriteSingle produced. A missing field
                    // 12 leaves UnitXPRatio unchanged, which for a new instance is its zeroed
                    // state.
                    obj.UnitXPRatio = reader.ReadSingle();
                    break;
                case 13:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ExtraChestOpensGemCost = reader.ReadInt32();
                    break;
                case 14:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // An array cannot grow in place, so incoming values are first collected in a
                    // temporary list and a new array is built once the field's entries have been
                    // read.
                    int[] tmp14 = obj.AccountRenameGemCosts;
                    List<int> list14 = new List<int>();
                    // Both encodings are accepted: unpacked entries as this class writes them, and
                    // a packed block under wire type String.
                    if (reader.WireType != WireType.String)
                    {
                        int key14 = reader.FieldNumber;
                        do
                        {
                            list14.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(key14));
                    }
                    else
                    {
                        SubItemToken token14 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            list14.Add(reader.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token14, reader);
                    }
                    // The new array holds the old contents followed by the values read. An
                    // existing [10, 20] plus incoming 30, 40 and 50 gives the length-5 array [10,
                    // 20, 30, 40, 50]. With no existing array, length14 is 0 and only the new
                    // values are copied. Unlike the list fields, the property is always assigned a
                    // new array.
                    int length14 = tmp14 == null ? 0 : tmp14.Length;
                    int[] array14 = new int[length14 + list14.Count];
                    if (length14 != 0) tmp14.CopyTo(array14, 0);
                    list14.CopyTo(array14, length14);
                    obj.AccountRenameGemCosts = array14;
                    break;
                case 15:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.LeagueSettingsRule tmp15 = obj.League;
                    SubItemToken token15 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // League merges into the existing LeagueSettingsRule like the other nested
                    // settings and is stored only when the result is non-null.
                    tmp15 = Read(tmp15, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token15, reader);
                    if (tmp15 != null) obj.League = tmp15;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.SettingsRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes GlobalGuideDelay as a field-1 varint when it is non-zero; a zero delay produces an
    /// empty sub-item.
    /// </summary>
    static void Write(TrollsModel.Rules.SettingsTutorialRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.SettingsTutorialRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.SettingsTutorialRule), obj.GetType());
        int tmpGlobalGuideDelay;
        tmpGlobalGuideDelay = obj.GlobalGuideDelay;
        if (tmpGlobalGuideDelay != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpGlobalGuideDelay, writer);
        }
    }
    /// <summary>
    /// Reads GlobalGuideDelay from field 1, skipping any other number, and returns an instance even
    /// when the sub-item is empty.
    /// </summary>
    static TrollsModel.Rules.SettingsTutorialRule Read(TrollsModel.Rules.SettingsTutorialRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsTutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsTutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.GlobalGuideDelay = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.SettingsTutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsTutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.SettingsTutorialRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SettingsTutorialRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the loot table's name and then each weight entry as its own field-2 sub-item, in list
    /// order. Entries are appended in stream order when read, so their order survives a round trip.
    /// </summary>
    static void Write(TrollsModel.Rules.ShardLootRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.ShardLootRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ShardLootRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        List<TrollsModel.Rules.ShardLootWeightRule> tmpWeights;
        tmpWeights = obj.Weights;
        if (tmpWeights != null)
        {
            foreach (TrollsModel.Rules.ShardLootWeightRule item in tmpWeights)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
    static TrollsModel.Rules.ShardLootRule Read(TrollsModel.Rules.ShardLootRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.ShardLootRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ShardLootRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.ShardLootRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ShardLootRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Weights are appended to an existing list when one is set, so reading a table
                    // into an object that already has entries combines both sets rather than
                    // replacing them.
                    List<TrollsModel.Rules.ShardLootWeightRule> tmp2 = obj.Weights, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<TrollsModel.Rules.ShardLootWeightRule>();
                    int key2 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each weight entry is read with null and becomes a new
                        // ShardLootWeightRule, independent of any entry already in the list.
                        TrollsModel.Rules.ShardLootWeightRule item2 = Read((TrollsModel.Rules.ShardLootWeightRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        tmp2.Add(item2);
                    } while (reader.TryReadFieldHeader(key2));
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.Weights = oldVal2;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.ShardLootRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ShardLootRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.ShardLootRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ShardLootRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a weight as a 32-bit float (field 1, four fixed bytes), the upgrade name (field 2)
    /// and the upgrade id (field 3). A zero weight, a null name and a zero id are each omitted, so
    /// an entry with only a name set writes just field 2.
    /// </summary>
    static void Write(TrollsModel.Rules.ShardLootWeightRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.ShardLootWeightRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ShardLootWeightRule), obj.GetType());
        float tmpWeight;
        tmpWeight = obj.Weight;
        if (tmpWeight != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpWeight, writer);
        }
        string tmpUpgradeName;
        tmpUpgradeName = obj.UpgradeName;
        if (tmpUpgradeName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpUpgradeName, writer);
        }
        int tmpUpgradeId;
        tmpUpgradeId = obj.UpgradeId;
        if (tmpUpgradeId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpUpgradeId, writer);
        }
    }
    /// <summary>
    /// Reads the three weight fields; list elements arrive here with obj null, so each one becomes
    /// a new instance with absent fields left in their zeroed state.
    /// </summary>
    static TrollsModel.Rules.ShardLootWeightRule Read(TrollsModel.Rules.ShardLootWeightRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.ShardLootWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ShardLootWeightRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Weight = reader.ReadSingle();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.ShardLootWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ShardLootWeightRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp2 = reader.ReadString();
                    if (tmp2 != null) obj.UpgradeName = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.ShardLootWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ShardLootWeightRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.UpgradeId = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.ShardLootWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ShardLootWeightRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.ShardLootWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ShardLootWeightRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the spawn rule's name, its X offset range as two floats (fields 2 and 3, Fixed32) and
    /// its Y offset range as two integers (fields 4 and 5, varint). Nothing here checks a minimum
    /// against its maximum; each value is written on its own when non-zero.
    /// </summary>
    static void Write(TrollsModel.Rules.SpawnVikingRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.SpawnVikingRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.SpawnVikingRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        float tmpMinXOffset;
        tmpMinXOffset = obj.MinXOffset;
        // As with the other float fields, -0.0 counts as zero and is omitted, so a minimum X of
        // -0.0 reads back as the target's existing value.
        if (tmpMinXOffset != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpMinXOffset, writer);
        }
        float tmpMaxXOffset;
        tmpMaxXOffset = obj.MaxXOffset;
        if (tmpMaxXOffset != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpMaxXOffset, writer);
        }
        int tmpMinYOffset;
        tmpMinYOffset = obj.MinYOffset;
        // A negative Y offset is written rather than skipped, and as an int32 varint it takes ten
        // bytes under the protobuf encoding; only exactly 0 is omitted.
        if (tmpMinYOffset != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMinYOffset, writer);
        }
        int tmpMaxYOffset;
        tmpMaxYOffset = obj.MaxYOffset;
        if (tmpMaxYOffset != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMaxYOffset, writer);
        }
    }
    /// <summary>
    /// Reads the five spawn fields. The X offsets come back through ReadSingle and the Y offsets
    /// through ReadInt32, matching how each was written, and any other number is skipped.
    /// </summary>
    static TrollsModel.Rules.SpawnVikingRule Read(TrollsModel.Rules.SpawnVikingRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.SpawnVikingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SpawnVikingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.SpawnVikingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SpawnVikingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MinXOffset = reader.ReadSingle();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.SpawnVikingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SpawnVikingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MaxXOffset = reader.ReadSingle();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.SpawnVikingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SpawnVikingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MinYOffset = reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.SpawnVikingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SpawnVikingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MaxYOffset = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.SpawnVikingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SpawnVikingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.SpawnVikingRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.SpawnVikingRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes one spell level: name and index, a list of effects, a nested targeting rule, the
    /// initial and regular recharge times, gem cost, damage, and lists of stats and upgrades. These
    /// use field numbers 1, 2, 6 to 10 and 14 to 16. Lists write one sub-item per element, the
    /// targeting rule is skipped when null, and integers when zero.
    /// </summary>
    static void Write(TrollsModel.Rules.SpellLevelRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.SpellLevelRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.SpellLevelRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        int tmpIndex;
        tmpIndex = obj.Index;
        // Index 0 is omitted like any zero integer, so a level with Index 0 sends no field 2 and a
        // reader leaves its target's Index as it was.
        if (tmpIndex != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpIndex, writer);
        }
        List<TrollsModel.Rules.ApplyEffectRule> tmpEffects;
        tmpEffects = obj.Effects;
        if (tmpEffects != null)
        {
            // Effects are written in list order, each as its own field-6 sub-item written by the
            // ApplyEffectRule overload, with the element passed to StartSubItem as the object
            // being nested.
            foreach (TrollsModel.Rules.ApplyEffectRule item in tmpEffects)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.TargetingRule tmpTargeting;
        tmpTargeting = obj.Targeting;
        if (tmpTargeting != null)
        {
            // Targeting is a single nested message under field 7, present only when the property
            // is non-null.
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpTargeting, writer);
            Write(tmpTargeting, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        int tmpInitialRechargeTime;
        tmpInitialRechargeTime = obj.InitialRechargeTime;
        // InitialRechargeTime and RechargeTime are separate fields 8 and 9, each omitted when
        // zero, so a level with no initial recharge sends only field 9.
        if (tmpInitialRechargeTime != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpInitialRechargeTime, writer);
        }
        int tmpRechargeTime;
        tmpRechargeTime = obj.RechargeTime;
        if (tmpRechargeTime != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpRechargeTime, writer);
        }
        int tmpGemCost;
        tmpGemCost = obj.GemCost;
        if (tmpGemCost != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpGemCost, writer);
        }
        int tmpDamage;
        tmpDamage = obj.Damage;
        if (tmpDamage != 0)
        {
            // Damage is field 14; numbers 11 to 13 are never emitted, and field order stays
            // ascending through the rest of the method.
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpDamage, writer);
        }
        List<TrollsModel.Rules.LevelStatRule> tmpStats;
        tmpStats = obj.Stats;
        if (tmpStats != null)
        {
            // Stats and Upgrades come after the scalar fields as repeated field-15 and field-16
            // sub-items, one per element in list order, written by the LevelStatRule and
            // LevelUpgradeRule overloads.
            foreach (TrollsModel.Rules.LevelStatRule item in tmpStats)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        List<TrollsModel.Rules.LevelUpgradeRule> tmpUpgrades;
        tmpUpgrades = obj.Upgrades;
        if (tmpUpgrades != null)
        {
            foreach (TrollsModel.Rules.LevelUpgradeRule item in tmpUpgrades)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
}
