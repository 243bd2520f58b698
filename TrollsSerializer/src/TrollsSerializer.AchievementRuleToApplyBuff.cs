/*
 * Writes and reads AchievementRule, AIRule, ApplyAttackRule and ApplyBuffRule in the protocol
 * buffers wire format, using protobuf-net's ProtoWriter and ProtoReader. Each Write checks the
 * exact type, then emits the fields whose values differ from their defaults, each under its own
 * field number. Nested rules are written through the Write overload for their own type, inside a
 * length-prefixed sub-item. Each Read loops over field headers until none are left. It creates the
 * object the first time it needs one, merges nested rules into what the object already holds,
 * appends repeated entries and skips numbers it does not know. A Write and its matching Read must
 * agree on every field number and wire type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

// Write and Read for keys 23 (AchievementRule) to 26 (ApplyBuffRule).
public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Fields go out in ascending number. Numbers 7, 8, 11, 12 and 17 are never written. A value
    /// equal to its default is left out entirely, so on reading that property keeps whatever the
    /// target object already holds.
    /// </summary>
    static void Write(TrollsModel.Rules.AchievementRule obj, ProtoBuf.ProtoWriter writer)
    {
        // Only an exact AchievementRule gets through. An instance of a subclass goes to
        // ThrowUnexpectedSubtype, because this overload knows only the base fields and would drop
        // any others.
        if (obj.GetType() != typeof(TrollsModel.Rules.AchievementRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.AchievementRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        // Only null is skipped. An empty string is still written, as a header followed by a zero
        // length, and reads back as an empty string rather than null.
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        List<TrollsModel.Rules.AchievementLevelRule> tmpLevels;
        tmpLevels = obj.Levels;
        if (tmpLevels != null)
        {
            // A list is not packed: each level is a separate field 2 entry. Read appends the
            // entries in arrival order, so the list order is kept. A null list writes nothing, and
            // an empty list also writes nothing; both read back the same way.
            foreach (TrollsModel.Rules.AchievementLevelRule item in tmpLevels)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                // The sub-item token wraps the nested level so that the writer can place its byte
                // length before it. Field 2 with the length-delimited wire type gives the header
                // byte (2 << 3) | 2 = 18.
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        TrollsModel.Rules.AchievementType tmpType;
        tmpType = obj.Type;
        // Special is the value treated as the default here, so an achievement of that type carries
        // no field 3. The enum goes out as its int32 number.
        if (tmpType != TrollsModel.Rules.AchievementType.Special)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpType, writer);
        }
        string tmpUpgradeName;
        tmpUpgradeName = obj.UpgradeName;
        if (tmpUpgradeName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpUpgradeName, writer);
        }
        TrollsModel.Rules.UpgradeType tmpUpgradeType;
        tmpUpgradeType = obj.UpgradeType;
        // The default is compared as the raw number 0, not as a named member, so whichever
        // UpgradeType member has the value 0 is the one that is left out.
        if (tmpUpgradeType != (TrollsModel.Rules.UpgradeType)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpUpgradeType, writer);
        }
        TrollsModel.Rules.Currency tmpCurrency;
        tmpCurrency = obj.Currency;
        // Currency.None is the value that is left out.
        if (tmpCurrency != TrollsModel.Rules.Currency.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpCurrency, writer);
        }
        string tmpSpellName;
        tmpSpellName = obj.SpellName;
        if (tmpSpellName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpSpellName, writer);
        }
        // Zero is left out, so a sort order of 0 cannot be told apart from an absent field once
        // the data is read.
        int tmpSortOrder;
        tmpSortOrder = obj.SortOrder;
        if (tmpSortOrder != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpSortOrder, writer);
        }
        string tmpIconName;
        tmpIconName = obj.IconName;
        if (tmpIconName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpIconName, writer);
        }
        TrollsModel.Rules.LevelType tmpLevelType;
        tmpLevelType = obj.LevelType;
        // Campaign is the default that is left out for LevelType.
        if (tmpLevelType != TrollsModel.Rules.LevelType.Campaign)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpLevelType, writer);
        }
        string tmpCampaignName;
        tmpCampaignName = obj.CampaignName;
        if (tmpCampaignName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpCampaignName, writer);
        }
        string tmpUnitName;
        tmpUnitName = obj.UnitName;
        if (tmpUnitName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpUnitName, writer);
        }
        int tmpChapterIndex;
        tmpChapterIndex = obj.ChapterIndex;
        if (tmpChapterIndex != 0)
        {
            // Field 18 with the varint wire type gives a header of (18 << 3) | 0 = 144. Because
            // that is above 127, the header takes two varint bytes instead of one.
            ProtoBuf.ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpChapterIndex, writer);
        }
    }
    /// <summary>
    /// obj is either an instance to merge into or null. The result is never null: if the data holds
    /// no fields at all, the last line still creates an empty AchievementRule.
    /// </summary>
    static TrollsModel.Rules.AchievementRule Read(TrollsModel.Rules.AchievementRule obj, ProtoBuf.ProtoReader reader)
    {
        // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends the
        // loop. Each case reads exactly one field and then goes back for the next header.
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    // The object is created on the first field, whatever that field is.
                    // GetUninitializedObject runs no constructor and no field initialiser, so
                    // every property absent from the data holds its type's zero or null.
                    // NoteObject registers the new instance with the reader before any more of it
                    // is read.
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    // A null read is ignored, so it cannot clear a name the object already has.
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The list already on the object is reused, and new entries are appended to
                    // it. oldVal2 remembers that list so the code can tell afterwards whether a
                    // fresh list was made.
                    List<TrollsModel.Rules.AchievementLevelRule> tmp2 = obj.Levels, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<TrollsModel.Rules.AchievementLevelRule>();
                    // key2 holds the field number just read. TryReadFieldHeader consumes the next
                    // header only when it has that same number; any other header is left for the
                    // outer loop.
                    int key2 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each level is read into a new object, not merged into an existing entry.
                        TrollsModel.Rules.AchievementLevelRule item2 = Read((TrollsModel.Rules.AchievementLevelRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                        tmp2.Add(item2);
                    } while (reader.TryReadFieldHeader(key2));
                    // The property is assigned only when a new list was created. For example, when
                    // field 2 comes in two separate runs, the first run creates the list and
                    // assigns it. The second run finds that same list, appends to it in place,
                    // sees oldVal2 equal to tmp2, and does not assign again.
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.Levels = oldVal2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The number is cast without checking that it names a defined AchievementType,
                    // so an unknown value is stored as it is.
                    obj.Type = (TrollsModel.Rules.AchievementType)reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp4 = reader.ReadString();
                    if (tmp4 != null) obj.UpgradeName = tmp4;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.UpgradeType = (TrollsModel.Rules.UpgradeType)reader.ReadInt32();
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Currency = (TrollsModel.Rules.Currency)reader.ReadInt32();
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp9 = reader.ReadString();
                    if (tmp9 != null) obj.SpellName = tmp9;
                    break;
                case 10:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // A repeated non-list field does not add up: each occurrence overwrites the
                    // last, so the last value in the data wins.
                    obj.SortOrder = reader.ReadInt32();
                    break;
                case 13:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp13 = reader.ReadString();
                    if (tmp13 != null) obj.IconName = tmp13;
                    break;
                case 14:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.LevelType = (TrollsModel.Rules.LevelType)reader.ReadInt32();
                    break;
                case 15:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp15 = reader.ReadString();
                    if (tmp15 != null) obj.CampaignName = tmp15;
                    break;
                case 16:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp16 = reader.ReadString();
                    if (tmp16 != null) obj.UnitName = tmp16;
                    break;
                case 18:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.ChapterIndex = reader.ReadInt32();
                    break;
                // Any number without a case, including 7, 8, 11, 12 and 17, is skipped according
                // to its wire type. Data that holds extra fields still reads without error.
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        // Reached with obj still null only when the message had no fields at all.
        if (obj == null) { obj = (TrollsModel.Rules.AchievementRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AchievementRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes two fields: the name as field 1, and the abilities as field 2, one entry per ability
    /// name.
    /// </summary>
    static void Write(TrollsModel.Rules.AIRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.AIRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.AIRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        List<string> tmpAbilities;
        tmpAbilities = obj.Abilities;
        if (tmpAbilities != null)
        {
            // Each ability name is written as its own field 2 entry, in list order. Read rebuilds
            // the list in that same order.
            foreach (string item in tmpAbilities)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
    }
    /// <summary>
    /// Follows the same create-on-first-field, merge and skip pattern as the AchievementRule Read.
    /// </summary>
    static TrollsModel.Rules.AIRule Read(TrollsModel.Rules.AIRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.AIRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AIRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.AIRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AIRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<string> tmp2 = obj.Abilities, oldVal2 = tmp2;
                    if (tmp2 == null) tmp2 = new List<string>();
                    int key2 = reader.FieldNumber;
                    do
                    {
                        // List entries are added without a null check, unlike the single string
                        // fields, which ignore a null read.
                        tmp2.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key2));
                    // When obj already held an Abilities list, the names are appended to it and
                    // the property is not assigned again.
                    oldVal2 = oldVal2 == tmp2 ? null : tmp2;
                    if (oldVal2 != null) obj.Abilities = oldVal2;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.AIRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AIRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.AIRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.AIRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Numbers 4, 8 and 10 are never written. Bool fields are written only when true. Numeric
    /// fields are written only when they are non-zero.
    /// </summary>
    static void Write(TrollsModel.Rules.ApplyAttackRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.ApplyAttackRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ApplyAttackRule), obj.GetType());
        bool tmpEnabled;
        tmpEnabled = obj.Enabled;
        // false is the default and is never written. On reading, Enabled becomes true only when
        // field 1 is present, and otherwise keeps the object's current value.
        if (tmpEnabled)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpEnabled, writer);
        }
        TrollsModel.Rules.TargetingRule tmpTargeting;
        tmpTargeting = obj.Targeting;
        if (tmpTargeting != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            // Targeting is nested under field 2 by the TargetingRule overload of Write.
            // ApplyBuffRule uses the same number for its own Targeting.
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpTargeting, writer);
            Write(tmpTargeting, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        int tmpDamage;
        tmpDamage = obj.Damage;
        if (tmpDamage != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpDamage, writer);
        }
        TrollsModel.Rules.AttackType tmpAttackType;
        tmpAttackType = obj.AttackType;
        // Melee is the default AttackType and is left out.
        if (tmpAttackType != TrollsModel.Rules.AttackType.Melee)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpAttackType, writer);
        }
        bool tmpTriggerInjured;
        tmpTriggerInjured = obj.TriggerInjured;
        if (tmpTriggerInjured)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpTriggerInjured, writer);
        }
        bool tmpTriggerMeleeReflect;
        tmpTriggerMeleeReflect = obj.TriggerMeleeReflect;
        if (tmpTriggerMeleeReflect)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpTriggerMeleeReflect, writer);
        }
        float tmpDelay;
        tmpDelay = obj.Delay;
        // The comparison with 0 means -0f is also left out, because it equals 0. NaN compares
        // unequal, so it is written.
        if (tmpDelay != (float)0)
        {
            // A float uses the four-byte fixed32 wire type. The header is (9 << 3) | 5 = 77,
            // followed by the four bytes of the single.
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpDelay, writer);
        }
        TrollsModel.Rules.OnAttackRule tmpOnHit;
        tmpOnHit = obj.OnHit;
        // OnHit and OnDamage share the OnAttackRule overload. Only their field numbers, 11 and 12,
        // tell them apart in the data.
        if (tmpOnHit != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpOnHit, writer);
            Write(tmpOnHit, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        TrollsModel.Rules.OnAttackRule tmpOnDamage;
        tmpOnDamage = obj.OnDamage;
        if (tmpOnDamage != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpOnDamage, writer);
            Write(tmpOnDamage, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        List<TrollsModel.Rules.FxRule> tmpFx;
        tmpFx = obj.Fx;
        if (tmpFx != null)
        {
            // Each effect rule becomes its own length-prefixed field 13 entry.
            foreach (TrollsModel.Rules.FxRule item in tmpFx)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        List<string> tmpCategories;
        tmpCategories = obj.Categories;
        if (tmpCategories != null)
        {
            // Category names are written one per field 14 entry, in list order.
            foreach (string item in tmpCategories)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
        bool tmpInstaKill;
        tmpInstaKill = obj.InstaKill;
        if (tmpInstaKill)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpInstaKill, writer);
        }
        TrollsModel.Rules.Death tmpDeath;
        tmpDeath = obj.Death;
        // Regular is the Death value that is left out.
        if (tmpDeath != TrollsModel.Rules.Death.Regular)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpDeath, writer);
        }
        bool tmpIgnoreShield;
        tmpIgnoreShield = obj.IgnoreShield;
        if (tmpIgnoreShield)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpIgnoreShield, writer);
        }
        TrollsModel.Rules.DamageType tmpDamageType;
        tmpDamageType = obj.DamageType;
        // Physical is the DamageType value that is left out.
        if (tmpDamageType != TrollsModel.Rules.DamageType.Physical)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpDamageType, writer);
        }
    }
    /// <summary>
    /// Reads field numbers 1 to 18 with the same gaps that Write leaves. The wire type each case
    /// expects matches the one Write uses for that number.
    /// </summary>
    static TrollsModel.Rules.ApplyAttackRule Read(TrollsModel.Rules.ApplyAttackRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Enabled = reader.ReadBoolean();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The existing Targeting is passed in, so the nested Read merges into it
                    // instead of replacing it. If field 2 appears twice, fields from the second
                    // occurrence overwrite or add to those from the first.
                    TrollsModel.Rules.TargetingRule tmp2 = obj.Targeting;
                    SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp2 = Read(tmp2, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    // The nested Read never returns null, so this assignment always happens once
                    // field 2 has been seen.
                    if (tmp2 != null) obj.Targeting = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Damage = reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.AttackType = (TrollsModel.Rules.AttackType)reader.ReadInt32();
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.TriggerInjured = reader.ReadBoolean();
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.TriggerMeleeReflect = reader.ReadBoolean();
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // ReadSingle matches the fixed32 wire type that Write uses for Delay. Reading
                    // it as a varint would misread the bytes.
                    obj.Delay = reader.ReadSingle();
                    break;
                case 11:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.OnAttackRule tmp11 = obj.OnHit;
                    SubItemToken token11 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // OnHit is merged into its existing value in the same way as Targeting.
                    tmp11 = Read(tmp11, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token11, reader);
                    if (tmp11 != null) obj.OnHit = tmp11;
                    break;
                case 12:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.OnAttackRule tmp12 = obj.OnDamage;
                    SubItemToken token12 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp12 = Read(tmp12, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token12, reader);
                    if (tmp12 != null) obj.OnDamage = tmp12;
                    break;
                case 13:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.FxRule> tmp13 = obj.Fx, oldVal13 = tmp13;
                    if (tmp13 == null) tmp13 = new List<TrollsModel.Rules.FxRule>();
                    int key13 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token13 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each effect is read into a new FxRule, and the new object is appended.
                        TrollsModel.Rules.FxRule item13 = Read((TrollsModel.Rules.FxRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token13, reader);
                        tmp13.Add(item13);
                    } while (reader.TryReadFieldHeader(key13));
                    // A list that already existed is extended in place; only a newly created list
                    // is assigned to Fx.
                    oldVal13 = oldVal13 == tmp13 ? null : tmp13;
                    if (oldVal13 != null) obj.Fx = oldVal13;
                    break;
                case 14:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<string> tmp14 = obj.Categories, oldVal14 = tmp14;
                    if (tmp14 == null) tmp14 = new List<string>();
                    int key14 = reader.FieldNumber;
                    do
                    {
                        // Category strings are appended in arrival order, with no removal of
                        // duplicates.
                        tmp14.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key14));
                    oldVal14 = oldVal14 == tmp14 ? null : tmp14;
                    if (oldVal14 != null) obj.Categories = oldVal14;
                    break;
                case 15:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.InstaKill = reader.ReadBoolean();
                    break;
                case 16:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The Death number is stored without checking that it names a defined member.
                    obj.Death = (TrollsModel.Rules.Death)reader.ReadInt32();
                    break;
                case 17:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.IgnoreShield = reader.ReadBoolean();
                    break;
                case 18:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.DamageType = (TrollsModel.Rules.DamageType)reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Unknown numbers, including 4, 8 and 10, are skipped, and reading goes on.
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.ApplyAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyAttackRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Number 9 is never written. The three floats, Chance, Duration and Delay, use fixed32. The
    /// two ints and the bool use varint.
    /// </summary>
    static void Write(TrollsModel.Rules.ApplyBuffRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.ApplyBuffRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ApplyBuffRule), obj.GetType());
        bool tmpEnabled;
        tmpEnabled = obj.Enabled;
        if (tmpEnabled)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpEnabled, writer);
        }
        TrollsModel.Rules.TargetingRule tmpTargeting;
        tmpTargeting = obj.Targeting;
        if (tmpTargeting != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpTargeting, writer);
            Write(tmpTargeting, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
        string tmpBuff;
        tmpBuff = obj.Buff;
        if (tmpBuff != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpBuff, writer);
        }
        float tmpChance;
        tmpChance = obj.Chance;
        // A chance of exactly 0 is left out, so it reads back as whatever the object already
        // holds.
        if (tmpChance != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpChance, writer);
        }
        float tmpDuration;
        tmpDuration = obj.Duration;
        if (tmpDuration != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpDuration, writer);
        }
        bool tmpRemove;
        tmpRemove = obj.Remove;
        // Remove is written only when true.
        if (tmpRemove)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpRemove, writer);
        }
        int tmpAmount;
        tmpAmount = obj.Amount;
        // Amount is an int32 varint. A negative amount is still written, because only zero is left
        // out.
        if (tmpAmount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpAmount, writer);
        }
        float tmpDelay;
        tmpDelay = obj.Delay;
        if (tmpDelay != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpDelay, writer);
        }
        int tmpFlatShieldBonus;
        tmpFlatShieldBonus = obj.FlatShieldBonus;
        if (tmpFlatShieldBonus != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpFlatShieldBonus, writer);
        }
        TrollsModel.Rules.BuffConditionRule tmpBuffCondition;
        tmpBuffCondition = obj.BuffCondition;
        // BuffCondition is nested under field 11 through its own Write overload.
        if (tmpBuffCondition != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpBuffCondition, writer);
            Write(tmpBuffCondition, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
    }
    /// <summary>
    /// Follows the same pattern as the other Read methods, for field numbers 1 to 11.
    /// </summary>
    static TrollsModel.Rules.ApplyBuffRule Read(TrollsModel.Rules.ApplyBuffRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyBuffRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyBuffRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Enabled = reader.ReadBoolean();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyBuffRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyBuffRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.TargetingRule tmp2 = obj.Targeting;
                    SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp2 = Read(tmp2, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                    if (tmp2 != null) obj.Targeting = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyBuffRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyBuffRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp3 = reader.ReadString();
                    if (tmp3 != null) obj.Buff = tmp3;
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyBuffRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyBuffRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Chance comes back as the exact float that was written, because fixed32 keeps
                    // all four bytes.
                    obj.Chance = reader.ReadSingle();
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyBuffRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyBuffRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Duration = reader.ReadSingle();
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyBuffRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyBuffRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Remove = reader.ReadBoolean();
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyBuffRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyBuffRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Amount = reader.ReadInt32();
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyBuffRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyBuffRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Delay = reader.ReadSingle();
                    break;
                case 10:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyBuffRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyBuffRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.FlatShieldBonus = reader.ReadInt32();
                    break;
                case 11:
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyBuffRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyBuffRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    TrollsModel.Rules.BuffConditionRule tmp11 = obj.BuffCondition;
                    SubItemToken token11 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // BuffCondition is merged into the condition the object already holds, if it
                    // holds one.
                    tmp11 = Read(tmp11, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token11, reader);
                    if (tmp11 != null) obj.BuffCondition = tmp11;
                    break;
                default:
                    // Number 9, and any other number without a case, is skipped.
                    if (obj == null) { obj = (TrollsModel.Rules.ApplyBuffRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyBuffRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        // This keeps the rule that Read always returns an object, even when given an empty
        // sub-item.
        if (obj == null) { obj = (TrollsModel.Rules.ApplyBuffRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyBuffRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
}
