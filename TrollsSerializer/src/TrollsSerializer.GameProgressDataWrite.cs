/*
 * Turns one game-progress record into protobuf wire format. Each member is written as a tagged
 * field, in ascending field-number order from 1 to 39. A scalar equal to its default (0, false or
 * null) is left out, so a reader sees it as absent; the two DateTime members are always written.
 * The nested tutorial object, each army and each dictionary entry go out as length-delimited
 * sub-messages through other Write overloads of this partial class. String and enum lists write
 * one plain field per item. All calls share the one ProtoWriter, so each StartSubItem must be
 * closed by its EndSubItem before the next field header is written.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

// Write for key 6 (GameProgressData); its Read is in TrollsSerializer.GameProgressDataRead.cs.
public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// obj must not be null: the next line calls obj.GetType(), which throws NullReferenceException
    /// before any byte reaches the writer.
    /// </summary>
    static void Write(TrollsModel.GameProgressData obj, ProtoBuf.ProtoWriter writer)
    {
        // The check is exact type equality, so an instance of a subclass is rejected through
        // ThrowUnexpectedSubtype instead of being written as this type.
        if (obj.GetType() != typeof(TrollsModel.GameProgressData)) ThrowUnexpectedSubtype(typeof(TrollsModel.GameProgressData), obj.GetType());
        int tmpVersion;
        tmpVersion = obj.Version;
        // A zero Version produces no field 1 at all. For example, Version 3 writes a field-1
        // varint header followed by the value 3, while Version 0 writes nothing. Every numeric
        // member below follows the same rule of leaving defaults out.
        if (tmpVersion != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpVersion, writer);
        }
        TrollsModel.TutorialData tmpTutorial;
        tmpTutorial = obj.Tutorial;
        // A null Tutorial omits field 2. A non-null one is written as a nested message whose body
        // comes from the TutorialData overload of Write. StartSubItem and EndSubItem around it let
        // the writer record that body's length.
        if (tmpTutorial != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpTutorial, writer);
            Write(tmpTutorial, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        bool tmpPremiumShopItemPurchased;
        tmpPremiumShopItemPurchased = obj.PremiumShopItemPurchased;
        // Booleans (fields 5, 7 and 9) are written only when true, so on the wire a false value
        // cannot be told apart from a missing one.
        if (tmpPremiumShopItemPurchased)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpPremiumShopItemPurchased, writer);
        }
        bool tmpCheckedForInvites;
        tmpCheckedForInvites = obj.CheckedForInvites;
        if (tmpCheckedForInvites)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpCheckedForInvites, writer);
        }
        int tmpInviteRewardsAcceptedCount;
        tmpInviteRewardsAcceptedCount = obj.InviteRewardsAcceptedCount;
        if (tmpInviteRewardsAcceptedCount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpInviteRewardsAcceptedCount, writer);
        }
        bool tmpAskedForFacebookLike;
        tmpAskedForFacebookLike = obj.AskedForFacebookLike;
        if (tmpAskedForFacebookLike)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpAskedForFacebookLike, writer);
        }
        int tmpTotalSecondsPlayed;
        tmpTotalSecondsPlayed = obj.TotalSecondsPlayed;
        if (tmpTotalSecondsPlayed != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpTotalSecondsPlayed, writer);
        }
        Dictionary<string, int> tmpVikingKillCounts;
        tmpVikingKillCounts = obj.VikingKillCounts;
        if (tmpVikingKillCounts != null)
        {
            // Each entry becomes its own field-13 sub-message, repeated once per entry. A null
            // dictionary and an empty one both produce no bytes. Entries go out in the
            // dictionary's enumeration order, which Dictionary does not define.
            foreach (KeyValuePair<string, int> pair in tmpVikingKillCounts)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        List<string> tmpTipsViewed;
        tmpTipsViewed = obj.TipsViewed;
        if (tmpTipsViewed != null)
        {
            // Tips are written unpacked, one field-14 header per string, keeping list order. For
            // example, three tips give three separate field-14 entries.
            foreach (string item in tmpTipsViewed)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
        Dictionary<TrollsModel.Rules.LevelType, int> tmpLevelTypeWinCounts;
        tmpLevelTypeWinCounts = obj.LevelTypeWinCounts;
        if (tmpLevelTypeWinCounts != null)
        {
            // The entries use the same per-entry sub-message layout as field 13, here with an
            // enum-typed key. The KeyValuePair overload of Write decides how key and value are
            // encoded inside each sub-message.
            foreach (KeyValuePair<TrollsModel.Rules.LevelType, int> pair in tmpLevelTypeWinCounts)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        int tmpExperience;
        tmpExperience = obj.Experience;
        if (tmpExperience != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpExperience, writer);
        }
        Dictionary<string, int> tmpSpellCastCounts;
        tmpSpellCastCounts = obj.SpellCastCounts;
        if (tmpSpellCastCounts != null)
        {
            foreach (KeyValuePair<string, int> pair in tmpSpellCastCounts)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(20, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        Dictionary<string, int> tmpUnitTypePlaceCounts;
        tmpUnitTypePlaceCounts = obj.UnitTypePlaceCounts;
        if (tmpUnitTypePlaceCounts != null)
        {
            foreach (KeyValuePair<string, int> pair in tmpUnitTypePlaceCounts)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(22, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        List<TrollsModel.ArmyData> tmpArmies;
        tmpArmies = obj.Armies;
        if (tmpArmies != null)
        {
            // Each army is a separate field-23 sub-message, written in list order by the ArmyData
            // overload of Write.
            foreach (TrollsModel.ArmyData item in tmpArmies)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(23, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        string tmpLastCampaignPlayed;
        tmpLastCampaignPlayed = obj.LastCampaignPlayed;
        if (tmpLastCampaignPlayed != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(27, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpLastCampaignPlayed, writer);
        }
        DateTime tmpUtcCreatedTime;
        tmpUtcCreatedTime = obj.UtcCreatedTime;
        // Unlike the members above, field 29 is written even when UtcCreatedTime is
        // default(DateTime). BclHelpers.WriteDateTime encodes the value as its own nested
        // structure, which is why the header uses the String (length-delimited) wire type.
        ProtoBuf.ProtoWriter.WriteFieldHeader(29, WireType.String, writer);
        ProtoBuf.BclHelpers.WriteDateTime(tmpUtcCreatedTime, writer);
        DateTime tmpUtcLastPremiumPurchaseTime;
        tmpUtcLastPremiumPurchaseTime = obj.UtcLastPremiumPurchaseTime;
        // Field 30 is written unconditionally in the same way, so both timestamps are present in
        // every output.
        ProtoBuf.ProtoWriter.WriteFieldHeader(30, WireType.String, writer);
        ProtoBuf.BclHelpers.WriteDateTime(tmpUtcLastPremiumPurchaseTime, writer);
        List<string> tmpLevelsUnlocked;
        tmpLevelsUnlocked = obj.LevelsUnlocked;
        if (tmpLevelsUnlocked != null)
        {
            foreach (string item in tmpLevelsUnlocked)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(32, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
        List<TrollsModel.LocationType> tmpLocationsViewed;
        tmpLocationsViewed = obj.LocationsViewed;
        if (tmpLocationsViewed != null)
        {
            foreach (TrollsModel.LocationType item in tmpLocationsViewed)
            {
                // Enum values are cast to int and written as unpacked varints, one field-33 header
                // per item. A negative value becomes a ten-byte varint, because WriteInt32
                // sign-extends.
                ProtoBuf.ProtoWriter.WriteFieldHeader(33, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32((int)item, writer);
            }
        }
        List<string> tmpCampaignsViewed;
        tmpCampaignsViewed = obj.CampaignsViewed;
        if (tmpCampaignsViewed != null)
        {
            foreach (string item in tmpCampaignsViewed)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(34, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
        Dictionary<string, string> tmpCurrentCampaignStage;
        tmpCurrentCampaignStage = obj.CurrentCampaignStage;
        if (tmpCurrentCampaignStage != null)
        {
            foreach (KeyValuePair<string, string> pair in tmpCurrentCampaignStage)
            {
                // Both key and value are strings here. Each entry still gets its own field-35
                // sub-message.
                ProtoBuf.ProtoWriter.WriteFieldHeader(35, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        Dictionary<string, TrollsModel.StageData> tmpStages;
        tmpStages = obj.Stages;
        if (tmpStages != null)
        {
            foreach (KeyValuePair<string, TrollsModel.StageData> pair in tmpStages)
            {
                // One field-36 sub-message is written per stage entry, with the pair's Write
                // overload nesting the StageData value inside it.
                ProtoBuf.ProtoWriter.WriteFieldHeader(36, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        Dictionary<TrollsModel.Push.PushType, int> tmpAskedForPushCount;
        tmpAskedForPushCount = obj.AskedForPushCount;
        if (tmpAskedForPushCount != null)
        {
            foreach (KeyValuePair<TrollsModel.Push.PushType, int> pair in tmpAskedForPushCount)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(38, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        int tmpAskedForReviewCount;
        tmpAskedForReviewCount = obj.AskedForReviewCount;
        // This is the last field. No terminator follows, since the enclosing sub-message length,
        // or the end of the stream, marks where this record stops.
        if (tmpAskedForReviewCount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(39, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpAskedForReviewCount, writer);
        }
    }
}
