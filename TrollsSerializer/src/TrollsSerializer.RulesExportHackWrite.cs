/*
 * Serializes a RulesExportHack instance into a protobuf stream through protobuf-net's ProtoWriter,
 * as one method of the partial TrollsSerializer model. The method rejects any runtime subtype,
 * then visits the instance's keyed collections and two single nested objects in ascending
 * field-number order. Each collection entry becomes its own length-delimited record: a field
 * header, a StartSubItem, a call to the Write overload for that key/value pair type, and an
 * EndSubItem that closes the record. Null collections and null objects emit nothing, and empty
 * collections also emit nothing, so the two look the same on the wire.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Writes only the fields of the instance into the current writer position; the caller must
    /// already have positioned the writer, for example inside a sub-item, because no outer header
    /// or length is written here. The instance must be non-null, since GetType is called on it
    /// first.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.RulesExportHack instance, ProtoBuf.ProtoWriter writer)
    {
        // Exact type equality, not an "is" test: an object of a class derived from RulesExportHack
        // counts as a subtype and is refused, because this method knows only the base type's
        // fields.
        var isSubType = instance.GetType() != typeof(global::TrollsModel.Rules.RulesExportHack);
        if(isSubType)
        {
            // Runs before any field is written, so a rejected subtype leaves nothing partial in
            // the output.
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.RulesExportHack), instance.GetType());
        }
        // A null dictionary skips the field entirely; an empty one enters the loop zero times,
        // with the same result of no bytes for field 1.
        if(instance.Achievements!= null)
        {
            // One token variable is shared by every pass of the loop; this works because each
            // entry's StartSubItem and EndSubItem pair completes within a single pass, so at most
            // one entry's sub-item is open at a time.
            ProtoBuf.SubItemToken token;
            // Dictionary enumeration order decides the order of entries in the output, and adding
            // or removing entries while this loop runs makes the enumerator throw
            // InvalidOperationException.
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.AchievementRule> tmp = instance.Achievements;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AchievementRule> kv in tmp)
            {
                // Field 1 with wire type String, which is protobuf wire type 2 (length-delimited);
                // the tag is (1 << 3) | 2 = 10, one byte. Each dictionary entry repeats this
                // header, giving one repeated field occurrence per entry.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                // Passing null rather than an object: the entry is a KeyValuePair struct, so there
                // is no single reference object to hand to the writer, unlike the GameRules and
                // Warchief fields further down.
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                // The entry's content comes from the Write overload taking this exact KeyValuePair
                // type; it must write only inside the sub-item opened above and must not close it.
                Write(kv, writer);
                // Closing the sub-item with its own token lets the writer fix the record's length;
                // skipping it, or closing tokens out of order, would leave the length-delimited
                // record unfinished.
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Every collection block below repeats the pattern of the Achievements block, changing
        // only the property, its value type and the field number.
        if(instance.Buffs!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.BuffRule> tmp = instance.Buffs;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.BuffRule> kv in tmp)
            {
                // Field 2 gives the tag (2 << 3) | 2 = 18, so three buffs produce three separate
                // records, each starting with that one-byte tag followed by its length and the
                // entry bytes.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.Campaigns!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.CampaignRule> tmp = instance.Campaigns;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.CampaignRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.Buildings!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.BuildingRule> tmp = instance.Buildings;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.BuildingRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.Lanes!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.LaneRule> tmp = instance.Lanes;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LaneRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Levels is typed as LevelRuleDictionary rather than Dictionary, but the loop only needs
        // it to enumerate KeyValuePair<string, LevelRule> values; changing that element type would
        // stop the foreach and the Write call from compiling.
        if(instance.Levels!= null)
        {
            ProtoBuf.SubItemToken token;
            global::TrollsModel.Rules.LevelRuleDictionary tmp = instance.Levels;
            // The loop variable's declared pair type selects the Write overload called below, so
            // it must match the collection's element type.
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.LevelTemplates!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.LevelTemplateRule> tmp = instance.LevelTemplates;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelTemplateRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.Objectives!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.ObjectiveRule> tmp = instance.Objectives;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ObjectiveRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.PowerCurves!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.PowerCurveRule> tmp = instance.PowerCurves;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.PowerCurveRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.Resources!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.ResourceRule> tmp = instance.Resources;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ResourceRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Field 11 tag is (11 << 3) | 2 = 90, still a single byte.
        if(instance.Spells!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.SpellRule> tmp = instance.Spells;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.SpellRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.TileMaps!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.TileMapRule> tmp = instance.TileMaps;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TileMapRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Field 13 tag is (13 << 3) | 2 = 106; field 15 below is the last whose tag fits in one
        // byte, (15 << 3) | 2 = 122.
        if(instance.Units!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.UnitRule> tmp = instance.Units;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UnitRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.Upgrades!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.UpgradeRule> tmp = instance.Upgrades;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UpgradeRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.Armies!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.ArmyRule> tmp = instance.Armies;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ArmyRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // VillageEntityRule lives in the TrollsModel namespace directly, not in TrollsModel.Rules
        // like most of the value types in this method.
        if(instance.VillageEntities!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.VillageEntityRule> tmp = instance.VillageEntities;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.VillageEntityRule> kv in tmp)
            {
                // From field 16 on, the tag (16 << 3) | 2 = 130 exceeds 127, so its varint
                // encoding takes two bytes; each entry from here to the end of the method costs
                // one extra header byte.
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.Tutorials!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.TutorialRules.TutorialRule> tmp = instance.Tutorials;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.TutorialRules.TutorialRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            // GameRules is a single nested object rather than a dictionary, so it produces at most
            // one record for field 18, not one per entry.
            global::TrollsModel.Rules.GameRules obj = instance.GameRules;
            // A null GameRules writes no header at all; readers see the field as absent.
            if(obj != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.String, writer);
                // Here the object itself is passed to StartSubItem, unlike the dictionary entries,
                // which pass null.
                var token = ProtoBuf.ProtoWriter.StartSubItem(obj, writer);
                // The GameRules overload of Write fills the sub-item; it is chosen by the static
                // type of obj.
                Write(obj, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.Offers!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.ShopRules.OfferRule> tmp = instance.Offers;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.ShopRules.OfferRule> kv in tmp)
            {
                // Field 19 is written with an OfferRule value type from the TrollsModel.ShopRules
                // namespace; the framing is identical to the other maps.
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.TimedEvents!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.TimedContentRule> tmp = instance.TimedEvents;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TimedContentRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Field number 21 is not written by this method, so numbering jumps from field 20
        // (TimedEvents) to field 22 (LevelBackgrounds).
        if(instance.LevelBackgrounds!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.LevelBackgroundRule> tmp = instance.LevelBackgrounds;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelBackgroundRule> kv in tmp)
            {
                // Field 22 tag is (22 << 3) | 2 = 178, encoded as a two-byte varint.
                ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.UIs!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.UIRule> tmp = instance.UIs;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UIRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.PushMessages!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Push.PushMessageRule> tmp = instance.PushMessages;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Push.PushMessageRule> kv in tmp)
            {
                // PushMessageRule values come from the TrollsModel.Push namespace; entries follow
                // the same per-entry record layout.
                ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.StarCalculation!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.StarCalculationRule> tmp = instance.StarCalculation;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.StarCalculationRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            // Warchief, like GameRules, is a single object and yields at most one field 26 record.
            global::TrollsModel.Rules.WarchiefRules obj = instance.Warchief;
            if(obj != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.String, writer);
                // The token is scoped to this block with var, so it cannot be confused with the
                // loop tokens declared in the dictionary blocks.
                var token = ProtoBuf.ProtoWriter.StartSubItem(obj, writer);
                Write(obj, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.ServerTimers!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.ServerTimerRule> tmp = instance.ServerTimers;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ServerTimerRule> kv in tmp)
            {
                // Field 27 tag is (27 << 3) | 2 = 218, two bytes.
                ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.NormalEnemyWeights!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.NormalEnemyWeightRule> tmp = instance.NormalEnemyWeights;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.NormalEnemyWeightRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Field number 29 is not written here either, so numbering jumps from 28
        // (NormalEnemyWeights) to 30 (Unlocks).
        if(instance.Unlocks!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.UnlockRule> tmp = instance.Unlocks;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UnlockRule> kv in tmp)
            {
                // Field 30 tag is (30 << 3) | 2 = 242, two bytes.
                ProtoBuf.ProtoWriter.WriteFieldHeader(30, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.Items!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.ConsumableItemRule> tmp = instance.Items;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ConsumableItemRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(31, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.Loot!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.LootRule> tmp = instance.Loot;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LootRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(32, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        if(instance.ShardLoot!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.ShardLootRule> tmp = instance.ShardLoot;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ShardLootRule> kv in tmp)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(33, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Last field written; nothing closes or flushes the writer afterwards, which is left to
        // the caller.
        if(instance.ProceduralPowerCurves!= null)
        {
            ProtoBuf.SubItemToken token;
            global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.ProceduralPowerCurveRule> tmp = instance.ProceduralPowerCurves;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ProceduralPowerCurveRule> kv in tmp)
            {
                // Field 34 tag is (34 << 3) | 2 = 274, which as a varint is the two bytes 0x92
                // 0x02.
                ProtoBuf.ProtoWriter.WriteFieldHeader(34, ProtoBuf.WireType.String, writer);
                token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(kv, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
