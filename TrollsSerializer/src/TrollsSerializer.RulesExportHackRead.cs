/*
 * Rebuilds a RulesExportHack object from a protobuf stream read through protobuf-net's
 * ProtoReader, one field header at a time. Each field number maps to one property of the object.
 * Most of these properties are keyed rule collections whose entries arrive as repeated
 * length-prefixed sub-messages; each entry is decoded into a string-keyed KeyValuePair by the
 * matching Read overload of this class and then added to the collection. Fields 18 and 26 instead
 * each hold a single nested object decoded by its own Read overload. The target object is either
 * supplied by the caller for merging or created without running its constructor when first needed,
 * and every newly created object is registered with the reader before any nested data is read.
 * Unrecognised field numbers are skipped, and the method returns a non-null object even for an
 * empty message.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

using TrollsModel;
using TrollsModel.Push;
using TrollsModel.Rules;

using TrollsModel.ShopRules;
using TrollsModel.TutorialRules;

public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Reads fields until the reader reports no further header, then returns the object it filled.
    /// When input is non-null, its existing property values are kept and fields present in the
    /// stream are merged into them. When input is null, a new instance is made as soon as the first
    /// field is seen, or at the end if the message has no fields. On return, the source is
    /// positioned after this message's last field.
    /// </summary>
    private static RulesExportHack Read(RulesExportHack input, ProtoReader source)
    {
        // Holds the field number of the header just read; zero ends the loop.
        int num;
        // ReadFieldHeader consumes the next tag and yields its field number, returning zero once
        // the current message or stream is exhausted. Each iteration therefore handles one field,
        // or one run of repeated entries, and the wire type stays available on the reader for the
        // nested reads and for SkipField.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
            // Field 1 fills Achievements. Like the other collection cases below, entries of a
            // repeated field are read in one run while consecutive headers carry the same number.
            // If the same number appears again later, separated by other fields, this case runs
            // again and appends to whatever collection the property holds by then.
            case 1: {
                // The object is created inside the case rather than up front, so a caller-supplied
                // instance is reused and only a null input leads to allocation. The same check
                // repeats in every case because any field may be the first one in the stream.
                if (input == null)
                {
                    // GetUninitializedObject allocates the instance without calling any
                    // constructor, so field initialisers and constructor logic of RulesExportHack
                    // do not run and every property starts at its default value.
                    RulesExportHack val = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    // NoteObject records the new instance with the reader before any nested
                    // content is read, so reference-tracked data later in the stream can point
                    // back to this object; creating it after the nested reads would break that
                    // order.
                    ProtoReader.NoteObject(val, source);
                    input = val;
                }
                // The property's current value is read once and a copy of the reference is kept.
                // After the loop, the code uses it to tell whether it had to create a new
                // collection or added into one that already existed.
                RuleDictionary<AchievementRule> achievements = input.Achievements;
                RuleDictionary<AchievementRule> achievements2 = achievements;
                if (achievements == null)
                {
                    // A fresh collection is made only when the property is empty, so entries from
                    // the stream are merged into existing ones instead of replacing them.
                    achievements = new RuleDictionary<AchievementRule>();
                }
                // Captured before the loop because the nested Read reads the entry's own inner
                // headers, which changes the reader's current field number. TryReadFieldHeader
                // then compares the next outer tag against this saved number to decide whether the
                // run continues.
                int field = source.FieldNumber;
                // A do-while is used because the outer loop has already consumed the header of the
                // first entry, so one entry must be read before checking for more.
                do
                {
                    RuleDictionary<AchievementRule> current = achievements;
                    // Each entry starts from a default pair, so the pair Read overload builds it
                    // from nothing rather than from an earlier entry.
                    KeyValuePair<string, AchievementRule> input2 = default(KeyValuePair<string, AchievementRule>);
                    // StartSubItem reads the length prefix and bounds the reader to this entry's
                    // bytes, so the nested Read sees only one entry's key and value. The returned
                    // token must be passed to the matching EndSubItem.
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, AchievementRule> item = Read(input2, source);
                    // EndSubItem restores the outer message bounds and checks that the nested read
                    // stopped at the end of the entry. This keeps a malformed entry from shifting
                    // every later field. The finished pair is then added through the collection's
                    // ICollection interface.
                    ProtoReader.EndSubItem(token, source);
                    ((ICollection<KeyValuePair<string, AchievementRule>>)current).Add(item);
                }
                while (source.TryReadFieldHeader(field));
                // Worked through: if Achievements was null, the saved copy is null and the new
                // collection differs from it, so the new collection is kept and assigned below. If
                // Achievements already held collection D, both references are D, the result is
                // null and no assignment happens, because the entries were added into D in place.
                achievements2 = ((achievements2 != achievements) ? achievements : null);
                if (achievements2 != null)
                {
                    // Only a newly created collection is assigned, so the setter is not invoked
                    // when the existing collection was filled in place. If the reader throws
                    // midway through a run, a new collection never reaches the property, while
                    // entries already added to an existing one stay there.
                    input.Achievements = achievements2;
                }
                // Breaking returns control to the outer loop. TryReadFieldHeader leaves a
                // non-matching header pending, so the next ReadFieldHeader call picks up the
                // header that ended the run.
                break;
            }
            // Field 2 fills Buffs with the same steps as field 1: create the object if needed,
            // take or make the collection, read the run of entries, then store the collection only
            // if it was newly made.
            case 2: {
                if (input == null)
                {
                    RulesExportHack val2 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val2, source);
                    input = val2;
                }
                RuleDictionary<BuffRule> buffs = input.Buffs;
                RuleDictionary<BuffRule> buffs2 = buffs;
                if (buffs == null)
                {
                    buffs = new RuleDictionary<BuffRule>();
                }
                // For a run of three field-2 entries, the outer loop consumes the first header and
                // TryReadFieldHeader(2) consumes the next two. A following header with number 3
                // fails that test and is left pending for the outer loop, which then dispatches it
                // to case 3.
                int field2 = source.FieldNumber;
                do
                {
                    RuleDictionary<BuffRule> current2 = buffs;
                    KeyValuePair<string, BuffRule> input3 = default(KeyValuePair<string, BuffRule>);
                    SubItemToken token2 = ProtoReader.StartSubItem(source);
                    // This calls the Read overload for a KeyValuePair of string and BuffRule,
                    // chosen at compile time by the argument type; it is a different method from
                    // the one being defined here.
                    KeyValuePair<string, BuffRule> item2 = Read(input3, source);
                    ProtoReader.EndSubItem(token2, source);
                    ((ICollection<KeyValuePair<string, BuffRule>>)current2).Add(item2);
                }
                while (source.TryReadFieldHeader(field2));
                buffs2 = ((buffs2 != buffs) ? buffs : null);
                if (buffs2 != null)
                {
                    input.Buffs = buffs2;
                }
                break;
            }
            // Field 3 fills Campaigns. Reaching this case means at least one field-3 header was
            // read, so afterwards the property holds a collection even if each entry's sub-message
            // was empty.
            case 3: {
                if (input == null)
                {
                    RulesExportHack val3 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val3, source);
                    input = val3;
                }
                RuleDictionary<CampaignRule> campaigns = input.Campaigns;
                RuleDictionary<CampaignRule> campaigns2 = campaigns;
                if (campaigns == null)
                {
                    campaigns = new RuleDictionary<CampaignRule>();
                }
                int field3 = source.FieldNumber;
                do
                {
                    RuleDictionary<CampaignRule> current3 = campaigns;
                    KeyValuePair<string, CampaignRule> input4 = default(KeyValuePair<string, CampaignRule>);
                    SubItemToken token3 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, CampaignRule> item3 = Read(input4, source);
                    ProtoReader.EndSubItem(token3, source);
                    ((ICollection<KeyValuePair<string, CampaignRule>>)current3).Add(item3);
                }
                while (source.TryReadFieldHeader(field3));
                // When the caller pre-filled Campaigns, this yields null, and the collection
                // object the caller already holds is the one that received the new entries.
                campaigns2 = ((campaigns2 != campaigns) ? campaigns : null);
                if (campaigns2 != null)
                {
                    input.Campaigns = campaigns2;
                }
                break;
            }
            // Field 4 fills Buildings. When the caller's input already holds Buildings entries,
            // the new ones are added alongside them. Whether a key already present is rejected or
            // replaced is decided by the collection's ICollection Add, not by this method.
            case 4: {
                if (input == null)
                {
                    RulesExportHack val4 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val4, source);
                    input = val4;
                }
                RuleDictionary<BuildingRule> buildings = input.Buildings;
                RuleDictionary<BuildingRule> buildings2 = buildings;
                if (buildings == null)
                {
                    buildings = new RuleDictionary<BuildingRule>();
                }
                int field4 = source.FieldNumber;
                do
                {
                    RuleDictionary<BuildingRule> current4 = buildings;
                    KeyValuePair<string, BuildingRule> input5 = default(KeyValuePair<string, BuildingRule>);
                    SubItemToken token4 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, BuildingRule> item4 = Read(input5, source);
                    ProtoReader.EndSubItem(token4, source);
                    ((ICollection<KeyValuePair<string, BuildingRule>>)current4).Add(item4);
                }
                while (source.TryReadFieldHeader(field4));
                buildings2 = ((buildings2 != buildings) ? buildings : null);
                if (buildings2 != null)
                {
                    input.Buildings = buildings2;
                }
                break;
            }
            // Field 5 fills Lanes. An exception thrown by the nested pair read or by Add
            // propagates out of this method unhandled, leaving input with whatever fields were set
            // before it.
            case 5: {
                if (input == null)
                {
                    RulesExportHack val5 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val5, source);
                    input = val5;
                }
                RuleDictionary<LaneRule> lanes = input.Lanes;
                RuleDictionary<LaneRule> lanes2 = lanes;
                if (lanes == null)
                {
                    lanes = new RuleDictionary<LaneRule>();
                }
                int field5 = source.FieldNumber;
                do
                {
                    RuleDictionary<LaneRule> current5 = lanes;
                    KeyValuePair<string, LaneRule> input6 = default(KeyValuePair<string, LaneRule>);
                    SubItemToken token5 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, LaneRule> item5 = Read(input6, source);
                    ProtoReader.EndSubItem(token5, source);
                    ((ICollection<KeyValuePair<string, LaneRule>>)current5).Add(item5);
                }
                while (source.TryReadFieldHeader(field5));
                lanes2 = ((lanes2 != lanes) ? lanes : null);
                if (lanes2 != null)
                {
                    input.Lanes = lanes2;
                }
                break;
            }
            // Field 6 fills Levels, which uses LevelRuleDictionary instead of the generic
            // RuleDictionary. Its entries are still read as string-keyed LevelRule pairs and added
            // through ICollection, so the loop is the same as for the generic collections.
            case 6: {
                if (input == null)
                {
                    RulesExportHack val6 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val6, source);
                    input = val6;
                }
                LevelRuleDictionary levels = input.Levels;
                LevelRuleDictionary levels2 = levels;
                if (levels == null)
                {
                    // A null Levels property is replaced with a LevelRuleDictionary built by its
                    // parameterless constructor, which is the concrete type the property is
                    // declared with.
                    levels = new LevelRuleDictionary();
                }
                int field6 = source.FieldNumber;
                do
                {
                    LevelRuleDictionary current6 = levels;
                    KeyValuePair<string, LevelRule> input7 = default(KeyValuePair<string, LevelRule>);
                    SubItemToken token6 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, LevelRule> item6 = Read(input7, source);
                    ProtoReader.EndSubItem(token6, source);
                    ((ICollection<KeyValuePair<string, LevelRule>>)current6).Add(item6);
                }
                while (source.TryReadFieldHeader(field6));
                levels2 = ((levels2 != levels) ? levels : null);
                if (levels2 != null)
                {
                    input.Levels = levels2;
                }
                break;
            }
            // Field 7 fills LevelTemplates. This case touches only the LevelTemplates property,
            // the input reference and the reader's position; no other property of input is read or
            // written here.
            case 7: {
                if (input == null)
                {
                    RulesExportHack val7 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val7, source);
                    input = val7;
                }
                RuleDictionary<LevelTemplateRule> levelTemplates = input.LevelTemplates;
                RuleDictionary<LevelTemplateRule> levelTemplates2 = levelTemplates;
                if (levelTemplates == null)
                {
                    levelTemplates = new RuleDictionary<LevelTemplateRule>();
                }
                int field7 = source.FieldNumber;
                do
                {
                    RuleDictionary<LevelTemplateRule> current7 = levelTemplates;
                    KeyValuePair<string, LevelTemplateRule> input8 = default(KeyValuePair<string, LevelTemplateRule>);
                    SubItemToken token7 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, LevelTemplateRule> item7 = Read(input8, source);
                    ProtoReader.EndSubItem(token7, source);
                    ((ICollection<KeyValuePair<string, LevelTemplateRule>>)current7).Add(item7);
                }
                while (source.TryReadFieldHeader(field7));
                levelTemplates2 = ((levelTemplates2 != levelTemplates) ? levelTemplates : null);
                if (levelTemplates2 != null)
                {
                    input.LevelTemplates = levelTemplates2;
                }
                break;
            }
            // Field 8 fills Objectives. If the stream holds headers 8, 8, 9, 8, this case runs
            // twice. The first pass creates Objectives if it is null and adds two entries. The
            // second pass finds the property set, adds the third entry in place and skips the
            // assignment.
            case 8: {
                if (input == null)
                {
                    RulesExportHack val8 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val8, source);
                    input = val8;
                }
                RuleDictionary<ObjectiveRule> objectives = input.Objectives;
                RuleDictionary<ObjectiveRule> objectives2 = objectives;
                if (objectives == null)
                {
                    objectives = new RuleDictionary<ObjectiveRule>();
                }
                int field8 = source.FieldNumber;
                do
                {
                    RuleDictionary<ObjectiveRule> current8 = objectives;
                    KeyValuePair<string, ObjectiveRule> input9 = default(KeyValuePair<string, ObjectiveRule>);
                    SubItemToken token8 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, ObjectiveRule> item8 = Read(input9, source);
                    ProtoReader.EndSubItem(token8, source);
                    ((ICollection<KeyValuePair<string, ObjectiveRule>>)current8).Add(item8);
                }
                while (source.TryReadFieldHeader(field8));
                objectives2 = ((objectives2 != objectives) ? objectives : null);
                if (objectives2 != null)
                {
                    input.Objectives = objectives2;
                }
                break;
            }
            // Field 9 fills PowerCurves. Field 34 further down fills ProceduralPowerCurves, a
            // separate property with its own entry type, so entries of one never land in the
            // other.
            case 9: {
                if (input == null)
                {
                    RulesExportHack val9 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val9, source);
                    input = val9;
                }
                RuleDictionary<PowerCurveRule> powerCurves = input.PowerCurves;
                RuleDictionary<PowerCurveRule> powerCurves2 = powerCurves;
                if (powerCurves == null)
                {
                    powerCurves = new RuleDictionary<PowerCurveRule>();
                }
                int field9 = source.FieldNumber;
                do
                {
                    RuleDictionary<PowerCurveRule> current9 = powerCurves;
                    KeyValuePair<string, PowerCurveRule> input10 = default(KeyValuePair<string, PowerCurveRule>);
                    SubItemToken token9 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, PowerCurveRule> item9 = Read(input10, source);
                    ProtoReader.EndSubItem(token9, source);
                    ((ICollection<KeyValuePair<string, PowerCurveRule>>)current9).Add(item9);
                }
                while (source.TryReadFieldHeader(field9));
                powerCurves2 = ((powerCurves2 != powerCurves) ? powerCurves : null);
                if (powerCurves2 != null)
                {
                    input.PowerCurves = powerCurves2;
                }
                break;
            }
            // Field 10 fills Resources. The local holding the collection is not reassigned inside
            // the loop, so every entry in the run goes into the same collection object chosen
            // before the loop.
            case 10: {
                if (input == null)
                {
                    RulesExportHack val10 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val10, source);
                    input = val10;
                }
                RuleDictionary<ResourceRule> resources = input.Resources;
                RuleDictionary<ResourceRule> resources2 = resources;
                if (resources == null)
                {
                    resources = new RuleDictionary<ResourceRule>();
                }
                int field10 = source.FieldNumber;
                do
                {
                    RuleDictionary<ResourceRule> current10 = resources;
                    KeyValuePair<string, ResourceRule> input11 = default(KeyValuePair<string, ResourceRule>);
                    SubItemToken token10 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, ResourceRule> item10 = Read(input11, source);
                    ProtoReader.EndSubItem(token10, source);
                    ((ICollection<KeyValuePair<string, ResourceRule>>)current10).Add(item10);
                }
                while (source.TryReadFieldHeader(field10));
                resources2 = ((resources2 != resources) ? resources : null);
                if (resources2 != null)
                {
                    input.Resources = resources2;
                }
                break;
            }
            // Field 11 fills Spells. A newly created Spells collection is attached only after the
            // last entry of the run, so while entries are being read the property still holds its
            // previous value.
            case 11: {
                if (input == null)
                {
                    RulesExportHack val11 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val11, source);
                    input = val11;
                }
                RuleDictionary<SpellRule> spells = input.Spells;
                RuleDictionary<SpellRule> spells2 = spells;
                if (spells == null)
                {
                    spells = new RuleDictionary<SpellRule>();
                }
                int field11 = source.FieldNumber;
                do
                {
                    RuleDictionary<SpellRule> current11 = spells;
                    KeyValuePair<string, SpellRule> input12 = default(KeyValuePair<string, SpellRule>);
                    SubItemToken token11 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, SpellRule> item11 = Read(input12, source);
                    ProtoReader.EndSubItem(token11, source);
                    ((ICollection<KeyValuePair<string, SpellRule>>)current11).Add(item11);
                }
                while (source.TryReadFieldHeader(field11));
                spells2 = ((spells2 != spells) ? spells : null);
                if (spells2 != null)
                {
                    input.Spells = spells2;
                }
                break;
            }
            // Field 12 fills TileMaps. Each entry is length-prefixed, so a TileMapRule value of
            // any size is read within its own bounds and cannot consume bytes that belong to the
            // next entry or field.
            case 12: {
                if (input == null)
                {
                    RulesExportHack val12 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val12, source);
                    input = val12;
                }
                RuleDictionary<TileMapRule> tileMaps = input.TileMaps;
                RuleDictionary<TileMapRule> tileMaps2 = tileMaps;
                if (tileMaps == null)
                {
                    tileMaps = new RuleDictionary<TileMapRule>();
                }
                int field12 = source.FieldNumber;
                do
                {
                    RuleDictionary<TileMapRule> current12 = tileMaps;
                    KeyValuePair<string, TileMapRule> input13 = default(KeyValuePair<string, TileMapRule>);
                    SubItemToken token12 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, TileMapRule> item12 = Read(input13, source);
                    ProtoReader.EndSubItem(token12, source);
                    ((ICollection<KeyValuePair<string, TileMapRule>>)current12).Add(item12);
                }
                while (source.TryReadFieldHeader(field12));
                tileMaps2 = ((tileMaps2 != tileMaps) ? tileMaps : null);
                if (tileMaps2 != null)
                {
                    input.TileMaps = tileMaps2;
                }
                break;
            }
            // Field 13 fills Units. For each entry, StartSubItem, the pair Read and EndSubItem
            // must run in that order; without the EndSubItem call, the outer message bounds would
            // not be restored before the next header check.
            case 13: {
                if (input == null)
                {
                    RulesExportHack val13 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val13, source);
                    input = val13;
                }
                RuleDictionary<UnitRule> units = input.Units;
                RuleDictionary<UnitRule> units2 = units;
                if (units == null)
                {
                    units = new RuleDictionary<UnitRule>();
                }
                int field13 = source.FieldNumber;
                do
                {
                    RuleDictionary<UnitRule> current13 = units;
                    KeyValuePair<string, UnitRule> input14 = default(KeyValuePair<string, UnitRule>);
                    SubItemToken token13 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, UnitRule> item13 = Read(input14, source);
                    ProtoReader.EndSubItem(token13, source);
                    ((ICollection<KeyValuePair<string, UnitRule>>)current13).Add(item13);
                }
                while (source.TryReadFieldHeader(field13));
                units2 = ((units2 != units) ? units : null);
                if (units2 != null)
                {
                    input.Units = units2;
                }
                break;
            }
            // Field 14 fills Upgrades. With a caller-supplied input whose Upgrades holds two
            // entries and a stream carrying three more, the result is one collection of five,
            // provided the keys do not clash, and it is the same object the caller passed in.
            case 14: {
                if (input == null)
                {
                    RulesExportHack val14 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val14, source);
                    input = val14;
                }
                RuleDictionary<UpgradeRule> upgrades = input.Upgrades;
                RuleDictionary<UpgradeRule> upgrades2 = upgrades;
                if (upgrades == null)
                {
                    upgrades = new RuleDictionary<UpgradeRule>();
                }
                int field14 = source.FieldNumber;
                do
                {
                    RuleDictionary<UpgradeRule> current14 = upgrades;
                    KeyValuePair<string, UpgradeRule> input15 = default(KeyValuePair<string, UpgradeRule>);
                    SubItemToken token14 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, UpgradeRule> item14 = Read(input15, source);
                    ProtoReader.EndSubItem(token14, source);
                    ((ICollection<KeyValuePair<string, UpgradeRule>>)current14).Add(item14);
                }
                while (source.TryReadFieldHeader(field14));
                upgrades2 = ((upgrades2 != upgrades) ? upgrades : null);
                if (upgrades2 != null)
                {
                    input.Upgrades = upgrades2;
                }
                break;
            }
            // Field 15 fills Armies with ArmyRule entries. As in every collection case of this
            // method, the key type of each entry is string.
            case 15: {
                if (input == null)
                {
                    RulesExportHack val15 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val15, source);
                    input = val15;
                }
                RuleDictionary<ArmyRule> armies = input.Armies;
                RuleDictionary<ArmyRule> armies2 = armies;
                if (armies == null)
                {
                    armies = new RuleDictionary<ArmyRule>();
                }
                int field15 = source.FieldNumber;
                do
                {
                    RuleDictionary<ArmyRule> current15 = armies;
                    KeyValuePair<string, ArmyRule> input16 = default(KeyValuePair<string, ArmyRule>);
                    SubItemToken token15 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, ArmyRule> item15 = Read(input16, source);
                    ProtoReader.EndSubItem(token15, source);
                    ((ICollection<KeyValuePair<string, ArmyRule>>)current15).Add(item15);
                }
                while (source.TryReadFieldHeader(field15));
                armies2 = ((armies2 != armies) ? armies : null);
                if (armies2 != null)
                {
                    input.Armies = armies2;
                }
                break;
            }
            // Field 16 fills VillageEntities. The wire format gives no count ahead of the entries,
            // so the collection grows one Add at a time until a header with a different number, or
            // the end of the message, ends the run.
            case 16: {
                if (input == null)
                {
                    RulesExportHack val16 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val16, source);
                    input = val16;
                }
                RuleDictionary<VillageEntityRule> villageEntities = input.VillageEntities;
                RuleDictionary<VillageEntityRule> villageEntities2 = villageEntities;
                if (villageEntities == null)
                {
                    villageEntities = new RuleDictionary<VillageEntityRule>();
                }
                int field16 = source.FieldNumber;
                do
                {
                    RuleDictionary<VillageEntityRule> current16 = villageEntities;
                    KeyValuePair<string, VillageEntityRule> input17 = default(KeyValuePair<string, VillageEntityRule>);
                    SubItemToken token16 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, VillageEntityRule> item16 = Read(input17, source);
                    ProtoReader.EndSubItem(token16, source);
                    ((ICollection<KeyValuePair<string, VillageEntityRule>>)current16).Add(item16);
                }
                while (source.TryReadFieldHeader(field16));
                villageEntities2 = ((villageEntities2 != villageEntities) ? villageEntities : null);
                if (villageEntities2 != null)
                {
                    input.VillageEntities = villageEntities2;
                }
                break;
            }
            // Field 17 fills Tutorials with TutorialRule entries, using the same read steps as the
            // other collection fields.
            case 17: {
                if (input == null)
                {
                    RulesExportHack val17 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val17, source);
                    input = val17;
                }
                RuleDictionary<TutorialRule> tutorials = input.Tutorials;
                RuleDictionary<TutorialRule> tutorials2 = tutorials;
                if (tutorials == null)
                {
                    tutorials = new RuleDictionary<TutorialRule>();
                }
                int field17 = source.FieldNumber;
                do
                {
                    RuleDictionary<TutorialRule> current17 = tutorials;
                    KeyValuePair<string, TutorialRule> input18 = default(KeyValuePair<string, TutorialRule>);
                    SubItemToken token17 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, TutorialRule> item17 = Read(input18, source);
                    ProtoReader.EndSubItem(token17, source);
                    ((ICollection<KeyValuePair<string, TutorialRule>>)current17).Add(item17);
                }
                while (source.TryReadFieldHeader(field17));
                tutorials2 = ((tutorials2 != tutorials) ? tutorials : null);
                if (tutorials2 != null)
                {
                    input.Tutorials = tutorials2;
                }
                break;
            }
            // Field 18 holds one nested GameRules message rather than a collection. The current
            // GameRules value, which may be null, is passed to its Read overload so that data for
            // it is merged into the existing object. The property is replaced only when the result
            // is non-null.
            case 18: {
                if (input == null)
                {
                    RulesExportHack val18 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val18, source);
                    input = val18;
                }
                SubItemToken token18;
                // The current value is read before StartSubItem, so a second occurrence of field
                // 18 continues filling the object built by the first.
                GameRules input19 = input.GameRules;
                token18 = ProtoReader.StartSubItem(source);
                GameRules gameRules = Read(input19, source);
                ProtoReader.EndSubItem(token18, source);
                GameRules input20 = gameRules;
                // A non-null result is stored even when it is the same object that was passed in;
                // the setter then simply receives its current value again.
                if (input20 != null)
                {
                    input.GameRules = input20;
                }
                break;
            }
            // Field 19 fills Offers. A zero-length entry still passes through StartSubItem and
            // EndSubItem. It yields whatever the pair Read overload returns when there are no
            // inner fields, and that result is added like any other entry.
            case 19: {
                if (input == null)
                {
                    RulesExportHack val19 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val19, source);
                    input = val19;
                }
                RuleDictionary<OfferRule> offers = input.Offers;
                RuleDictionary<OfferRule> offers2 = offers;
                if (offers == null)
                {
                    offers = new RuleDictionary<OfferRule>();
                }
                int field19 = source.FieldNumber;
                do
                {
                    RuleDictionary<OfferRule> current18 = offers;
                    KeyValuePair<string, OfferRule> input21 = default(KeyValuePair<string, OfferRule>);
                    SubItemToken token19 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, OfferRule> item18 = Read(input21, source);
                    ProtoReader.EndSubItem(token19, source);
                    ((ICollection<KeyValuePair<string, OfferRule>>)current18).Add(item18);
                }
                while (source.TryReadFieldHeader(field19));
                offers2 = ((offers2 != offers) ? offers : null);
                if (offers2 != null)
                {
                    input.Offers = offers2;
                }
                break;
            }
            // Field 20 fills TimedEvents with TimedContentRule entries. A default pair is
            // recreated on each iteration, so no state carries over from one entry to the next.
            case 20: {
                if (input == null)
                {
                    RulesExportHack val20 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val20, source);
                    input = val20;
                }
                RuleDictionary<TimedContentRule> timedEvents = input.TimedEvents;
                RuleDictionary<TimedContentRule> timedEvents2 = timedEvents;
                if (timedEvents == null)
                {
                    timedEvents = new RuleDictionary<TimedContentRule>();
                }
                int field20 = source.FieldNumber;
                do
                {
                    RuleDictionary<TimedContentRule> current19 = timedEvents;
                    KeyValuePair<string, TimedContentRule> input22 = default(KeyValuePair<string, TimedContentRule>);
                    SubItemToken token20 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, TimedContentRule> item19 = Read(input22, source);
                    ProtoReader.EndSubItem(token20, source);
                    ((ICollection<KeyValuePair<string, TimedContentRule>>)current19).Add(item19);
                }
                while (source.TryReadFieldHeader(field20));
                timedEvents2 = ((timedEvents2 != timedEvents) ? timedEvents : null);
                if (timedEvents2 != null)
                {
                    input.TimedEvents = timedEvents2;
                }
                break;
            }
            // Field 22 fills LevelBackgrounds. Field 21 has no case of its own, so a header with
            // that number goes to the default branch and its data is skipped.
            case 22: {
                if (input == null)
                {
                    RulesExportHack val21 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val21, source);
                    input = val21;
                }
                RuleDictionary<LevelBackgroundRule> levelBackgrounds = input.LevelBackgrounds;
                RuleDictionary<LevelBackgroundRule> levelBackgrounds2 = levelBackgrounds;
                if (levelBackgrounds == null)
                {
                    levelBackgrounds = new RuleDictionary<LevelBackgroundRule>();
                }
                int field22 = source.FieldNumber;
                do
                {
                    RuleDictionary<LevelBackgroundRule> current20 = levelBackgrounds;
                    KeyValuePair<string, LevelBackgroundRule> input23 = default(KeyValuePair<string, LevelBackgroundRule>);
                    SubItemToken token21 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, LevelBackgroundRule> item20 = Read(input23, source);
                    ProtoReader.EndSubItem(token21, source);
                    ((ICollection<KeyValuePair<string, LevelBackgroundRule>>)current20).Add(item20);
                }
                while (source.TryReadFieldHeader(field22));
                levelBackgrounds2 = ((levelBackgrounds2 != levelBackgrounds) ? levelBackgrounds : null);
                if (levelBackgrounds2 != null)
                {
                    input.LevelBackgrounds = levelBackgrounds2;
                }
                break;
            }
            // Field 23 fills UIs. If UIs was null and the run has one entry, a new one-entry
            // collection is created; it compares unequal to the saved null, so it is assigned.
            case 23: {
                if (input == null)
                {
                    RulesExportHack val22 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val22, source);
                    input = val22;
                }
                RuleDictionary<UIRule> uIs = input.UIs;
                RuleDictionary<UIRule> uIs2 = uIs;
                if (uIs == null)
                {
                    uIs = new RuleDictionary<UIRule>();
                }
                int field23 = source.FieldNumber;
                do
                {
                    RuleDictionary<UIRule> current21 = uIs;
                    KeyValuePair<string, UIRule> input24 = default(KeyValuePair<string, UIRule>);
                    SubItemToken token22 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, UIRule> item21 = Read(input24, source);
                    ProtoReader.EndSubItem(token22, source);
                    ((ICollection<KeyValuePair<string, UIRule>>)current21).Add(item21);
                }
                while (source.TryReadFieldHeader(field23));
                uIs2 = ((uIs2 != uIs) ? uIs : null);
                if (uIs2 != null)
                {
                    input.UIs = uIs2;
                }
                break;
            }
            // Field 24 fills PushMessages. Like the other collection fields, an existing
            // collection is not cleared first, so reading into a reused input object accumulates
            // entries rather than replacing them.
            case 24: {
                if (input == null)
                {
                    RulesExportHack val23 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val23, source);
                    input = val23;
                }
                RuleDictionary<PushMessageRule> pushMessages = input.PushMessages;
                RuleDictionary<PushMessageRule> pushMessages2 = pushMessages;
                if (pushMessages == null)
                {
                    pushMessages = new RuleDictionary<PushMessageRule>();
                }
                int field24 = source.FieldNumber;
                do
                {
                    RuleDictionary<PushMessageRule> current22 = pushMessages;
                    KeyValuePair<string, PushMessageRule> input25 = default(KeyValuePair<string, PushMessageRule>);
                    SubItemToken token23 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, PushMessageRule> item22 = Read(input25, source);
                    ProtoReader.EndSubItem(token23, source);
                    ((ICollection<KeyValuePair<string, PushMessageRule>>)current22).Add(item22);
                }
                while (source.TryReadFieldHeader(field24));
                pushMessages2 = ((pushMessages2 != pushMessages) ? pushMessages : null);
                if (pushMessages2 != null)
                {
                    input.PushMessages = pushMessages2;
                }
                break;
            }
            // Field 25 fills StarCalculation. Despite the singular name, the property is a keyed
            // collection of StarCalculationRule entries and is read like the others.
            case 25: {
                if (input == null)
                {
                    RulesExportHack val24 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val24, source);
                    input = val24;
                }
                RuleDictionary<StarCalculationRule> starCalculation = input.StarCalculation;
                RuleDictionary<StarCalculationRule> starCalculation2 = starCalculation;
                if (starCalculation == null)
                {
                    starCalculation = new RuleDictionary<StarCalculationRule>();
                }
                int field25 = source.FieldNumber;
                do
                {
                    RuleDictionary<StarCalculationRule> current23 = starCalculation;
                    KeyValuePair<string, StarCalculationRule> input26 = default(KeyValuePair<string, StarCalculationRule>);
                    SubItemToken token24 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, StarCalculationRule> item23 = Read(input26, source);
                    ProtoReader.EndSubItem(token24, source);
                    ((ICollection<KeyValuePair<string, StarCalculationRule>>)current23).Add(item23);
                }
                while (source.TryReadFieldHeader(field25));
                starCalculation2 = ((starCalculation2 != starCalculation) ? starCalculation : null);
                if (starCalculation2 != null)
                {
                    input.StarCalculation = starCalculation2;
                }
                break;
            }
            // Field 26 holds one nested WarchiefRules message for the Warchief property and is
            // handled like field 18: the current value is passed in for merging, and a non-null
            // result is stored.
            case 26: {
                if (input == null)
                {
                    RulesExportHack val25 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val25, source);
                    input = val25;
                }
                SubItemToken token25;
                WarchiefRules input27 = input.Warchief;
                token25 = ProtoReader.StartSubItem(source);
                // The token from StartSubItem must reach EndSubItem even though the nested Read
                // may start and end deeper sub-items of its own; tokens pair up in nesting order.
                WarchiefRules warchiefRules = Read(input27, source);
                ProtoReader.EndSubItem(token25, source);
                WarchiefRules input28 = warchiefRules;
                if (input28 != null)
                {
                    input.Warchief = input28;
                }
                break;
            }
            // Field 27 fills ServerTimers. Dispatch is by explicit case label, not by position in
            // the switch, so the gaps in the numbering do not shift which property a field fills.
            case 27: {
                if (input == null)
                {
                    RulesExportHack val26 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val26, source);
                    input = val26;
                }
                RuleDictionary<ServerTimerRule> serverTimers = input.ServerTimers;
                RuleDictionary<ServerTimerRule> serverTimers2 = serverTimers;
                if (serverTimers == null)
                {
                    serverTimers = new RuleDictionary<ServerTimerRule>();
                }
                int field26 = source.FieldNumber;
                do
                {
                    RuleDictionary<ServerTimerRule> current24 = serverTimers;
                    KeyValuePair<string, ServerTimerRule> input29 = default(KeyValuePair<string, ServerTimerRule>);
                    SubItemToken token26 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, ServerTimerRule> item24 = Read(input29, source);
                    ProtoReader.EndSubItem(token26, source);
                    ((ICollection<KeyValuePair<string, ServerTimerRule>>)current24).Add(item24);
                }
                while (source.TryReadFieldHeader(field26));
                serverTimers2 = ((serverTimers2 != serverTimers) ? serverTimers : null);
                if (serverTimers2 != null)
                {
                    input.ServerTimers = serverTimers2;
                }
                break;
            }
            // Field 28 fills NormalEnemyWeights with NormalEnemyWeightRule entries, using the same
            // run-reading loop as the other collection fields.
            case 28: {
                if (input == null)
                {
                    RulesExportHack val27 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val27, source);
                    input = val27;
                }
                RuleDictionary<NormalEnemyWeightRule> normalEnemyWeights = input.NormalEnemyWeights;
                RuleDictionary<NormalEnemyWeightRule> normalEnemyWeights2 = normalEnemyWeights;
                if (normalEnemyWeights == null)
                {
                    normalEnemyWeights = new RuleDictionary<NormalEnemyWeightRule>();
                }
                int field27 = source.FieldNumber;
                do
                {
                    RuleDictionary<NormalEnemyWeightRule> current25 = normalEnemyWeights;
                    KeyValuePair<string, NormalEnemyWeightRule> input30 = default(KeyValuePair<string, NormalEnemyWeightRule>);
                    SubItemToken token27 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, NormalEnemyWeightRule> item25 = Read(input30, source);
                    ProtoReader.EndSubItem(token27, source);
                    ((ICollection<KeyValuePair<string, NormalEnemyWeightRule>>)current25).Add(item25);
                }
                while (source.TryReadFieldHeader(field27));
                normalEnemyWeights2 = ((normalEnemyWeights2 != normalEnemyWeights) ? normalEnemyWeights : null);
                if (normalEnemyWeights2 != null)
                {
                    input.NormalEnemyWeights = normalEnemyWeights2;
                }
                break;
            }
            // Field 30 fills Unlocks. Field 29, like 21, has no case and is skipped by the default
            // branch.
            case 30: {
                if (input == null)
                {
                    RulesExportHack val28 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val28, source);
                    input = val28;
                }
                RuleDictionary<UnlockRule> unlocks = input.Unlocks;
                RuleDictionary<UnlockRule> unlocks2 = unlocks;
                if (unlocks == null)
                {
                    unlocks = new RuleDictionary<UnlockRule>();
                }
                int field28 = source.FieldNumber;
                do
                {
                    RuleDictionary<UnlockRule> current26 = unlocks;
                    KeyValuePair<string, UnlockRule> input31 = default(KeyValuePair<string, UnlockRule>);
                    SubItemToken token28 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, UnlockRule> item26 = Read(input31, source);
                    ProtoReader.EndSubItem(token28, source);
                    ((ICollection<KeyValuePair<string, UnlockRule>>)current26).Add(item26);
                }
                while (source.TryReadFieldHeader(field28));
                unlocks2 = ((unlocks2 != unlocks) ? unlocks : null);
                if (unlocks2 != null)
                {
                    input.Unlocks = unlocks2;
                }
                break;
            }
            // Field 31 fills Items, whose entries are ConsumableItemRule values keyed by string.
            case 31: {
                if (input == null)
                {
                    RulesExportHack val29 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val29, source);
                    input = val29;
                }
                RuleDictionary<ConsumableItemRule> items = input.Items;
                RuleDictionary<ConsumableItemRule> items2 = items;
                if (items == null)
                {
                    items = new RuleDictionary<ConsumableItemRule>();
                }
                int field29 = source.FieldNumber;
                do
                {
                    RuleDictionary<ConsumableItemRule> current27 = items;
                    KeyValuePair<string, ConsumableItemRule> input32 = default(KeyValuePair<string, ConsumableItemRule>);
                    SubItemToken token29 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, ConsumableItemRule> item27 = Read(input32, source);
                    ProtoReader.EndSubItem(token29, source);
                    ((ICollection<KeyValuePair<string, ConsumableItemRule>>)current27).Add(item27);
                }
                while (source.TryReadFieldHeader(field29));
                items2 = ((items2 != items) ? items : null);
                if (items2 != null)
                {
                    input.Items = items2;
                }
                break;
            }
            // Field 32 fills Loot, and field 33 fills ShardLoot. They are separate collections
            // with different entry types, so no entry is shared between them.
            case 32: {
                if (input == null)
                {
                    RulesExportHack val30 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val30, source);
                    input = val30;
                }
                RuleDictionary<LootRule> loot = input.Loot;
                RuleDictionary<LootRule> loot2 = loot;
                if (loot == null)
                {
                    loot = new RuleDictionary<LootRule>();
                }
                int field30 = source.FieldNumber;
                do
                {
                    RuleDictionary<LootRule> current28 = loot;
                    KeyValuePair<string, LootRule> input33 = default(KeyValuePair<string, LootRule>);
                    SubItemToken token30 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, LootRule> item28 = Read(input33, source);
                    ProtoReader.EndSubItem(token30, source);
                    ((ICollection<KeyValuePair<string, LootRule>>)current28).Add(item28);
                }
                while (source.TryReadFieldHeader(field30));
                loot2 = ((loot2 != loot) ? loot : null);
                if (loot2 != null)
                {
                    input.Loot = loot2;
                }
                break;
            }
            // A run of ShardLoot entries can be interrupted by a Loot field and resumed later.
            // Each resumption re-enters this case and adds to the collection that is by then
            // stored on the property.
            case 33: {
                if (input == null)
                {
                    RulesExportHack val31 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val31, source);
                    input = val31;
                }
                RuleDictionary<ShardLootRule> shardLoot = input.ShardLoot;
                RuleDictionary<ShardLootRule> shardLoot2 = shardLoot;
                if (shardLoot == null)
                {
                    shardLoot = new RuleDictionary<ShardLootRule>();
                }
                int field31 = source.FieldNumber;
                do
                {
                    RuleDictionary<ShardLootRule> current29 = shardLoot;
                    KeyValuePair<string, ShardLootRule> input34 = default(KeyValuePair<string, ShardLootRule>);
                    SubItemToken token31 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, ShardLootRule> item29 = Read(input34, source);
                    ProtoReader.EndSubItem(token31, source);
                    ((ICollection<KeyValuePair<string, ShardLootRule>>)current29).Add(item29);
                }
                while (source.TryReadFieldHeader(field31));
                shardLoot2 = ((shardLoot2 != shardLoot) ? shardLoot : null);
                if (shardLoot2 != null)
                {
                    input.ShardLoot = shardLoot2;
                }
                break;
            }
            // Field 34, the highest number with a case, fills ProceduralPowerCurves; any header
            // above 34 goes to the default branch.
            case 34: {
                if (input == null)
                {
                    RulesExportHack val32 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val32, source);
                    input = val32;
                }
                RuleDictionary<ProceduralPowerCurveRule> proceduralPowerCurves = input.ProceduralPowerCurves;
                RuleDictionary<ProceduralPowerCurveRule> proceduralPowerCurves2 = proceduralPowerCurves;
                if (proceduralPowerCurves == null)
                {
                    proceduralPowerCurves = new RuleDictionary<ProceduralPowerCurveRule>();
                }
                int field32 = source.FieldNumber;
                do
                {
                    RuleDictionary<ProceduralPowerCurveRule> current30 = proceduralPowerCurves;
                    KeyValuePair<string, ProceduralPowerCurveRule> input35 = default(KeyValuePair<string, ProceduralPowerCurveRule>);
                    SubItemToken token32 = ProtoReader.StartSubItem(source);
                    KeyValuePair<string, ProceduralPowerCurveRule> item30 = Read(input35, source);
                    ProtoReader.EndSubItem(token32, source);
                    ((ICollection<KeyValuePair<string, ProceduralPowerCurveRule>>)current30).Add(item30);
                }
                while (source.TryReadFieldHeader(field32));
                proceduralPowerCurves2 = ((proceduralPowerCurves2 != proceduralPowerCurves) ? proceduralPowerCurves : null);
                if (proceduralPowerCurves2 != null)
                {
                    input.ProceduralPowerCurves = proceduralPowerCurves2;
                }
                break;
            }
            // Any field number without a case, including 21, 29 and anything above 34, is skipped.
            // The instance is still created first, so a message made only of unknown fields still
            // yields a new object noted with the reader.
            default: {
                if (input == null)
                {
                    RulesExportHack val33 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
                    ProtoReader.NoteObject(val33, source);
                    input = val33;
                }
                // SkipField uses the wire type from the header just read to advance past the
                // value, whether it is a varint, a fixed-width value or a length-prefixed block,
                // so the next ReadFieldHeader lands on a tag.
                source.SkipField();
                break;
            }
            }
        }
        // Reached when the loop ends. input is still null only if the caller passed null and the
        // message contained no fields at all, such as a zero-length sub-message. In that case an
        // empty instance is created, so the method never returns null.
        if (input == null)
        {
            RulesExportHack val34 = (RulesExportHack)BclHelpers.GetUninitializedObject(typeof(RulesExportHack));
            ProtoReader.NoteObject(val34, source);
            input = val34;
        }
        // Returns either the caller's instance with merged fields or the instance created in this
        // method; a caller that passed an object gets the same reference back.
        return input;
    }
}
