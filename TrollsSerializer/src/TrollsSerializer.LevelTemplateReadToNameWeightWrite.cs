/*
 * Converts rule records to and from protobuf wire format. Each Read overload loops over field
 * headers until ReadFieldHeader returns 0 at the end of the current message. It dispatches on
 * field number and skips unknown fields. The target object is created lazily with
 * GetUninitializedObject, so no constructor runs, and is registered with NoteObject before any
 * member is filled. Repeated fields append to a list already on the object, while string arrays
 * are rebuilt as old elements followed by new ones. The Write overloads emit non-default members
 * in field order and nest child rules as length-delimited sub-messages through the matching
 * overloads.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

// Read for key 68 (LevelTemplateRule), Write and Read for keys 69 (LevelUpgradeRule) to 75
// (ModifyGlobalRule), Write for key 76 (NameWeightRule).
public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Fills obj, or a new instance when obj is null, from the fields of the current message.
    /// Fields may arrive in any order. A repeated field may be split into several runs with other
    /// fields in between; each run enters the same case again and keeps appending.
    /// </summary>
    static TrollsModel.Rules.LevelTemplateRule Read(TrollsModel.Rules.LevelTemplateRule obj, ProtoBuf.ProtoReader reader)
    {
        // ReadFieldHeader returns 0 at the end of the current sub-message or stream, which ends
        // the loop. A message with no fields skips the loop entirely.
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    // The object is created inside each case, so an object passed in by the caller
                    // is filled in place and never replaced. NoteObject records a newly created
                    // instance with the reader before any member is set. Every case below repeats
                    // this step.
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    // A null result leaves Name untouched, so a value already on the object
                    // survives. A later field 1 simply overwrites an earlier one.
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 6:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp6 = reader.ReadString();
                    if (tmp6 != null) obj.Lane = tmp6;
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The integer is cast to TemplateLayer without a range check, so a number with
                    // no matching enum member is stored as-is.
                    obj.Layer = (TrollsModel.Rules.TemplateLayer)reader.ReadInt32();
                    break;
                case 8:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp8 = reader.ReadString();
                    if (tmp8 != null) obj.Resource = tmp8;
                    break;
                case 9:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<string> tmp9 = obj.Objectives, oldVal9 = tmp9;
                    if (tmp9 == null) tmp9 = new List<string>();
                    // FieldNumber holds the number of the header just read (9). It is used below
                    // to keep consuming consecutive field-9 entries in this one pass.
                    int key9 = reader.FieldNumber;
                    do
                    {
                        tmp9.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key9));
                    // The setter runs only when a new list was made. If Objectives already held a
                    // list, items were appended to that same instance and oldVal9 becomes null, so
                    // the property is not reassigned. For example, an existing ["a"] plus a wire
                    // entry "b" gives ["a", "b"] in the original list.
                    oldVal9 = oldVal9 == tmp9 ? null : tmp9;
                    if (oldVal9 != null) obj.Objectives = oldVal9;
                    break;
                case 11:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Width = reader.ReadInt32();
                    break;
                case 12:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Height = reader.ReadInt32();
                    break;
                case 13:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp13 = reader.ReadString();
                    if (tmp13 != null) obj.Army = tmp13;
                    break;
                case 18:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.GameMode = (TrollsModel.Rules.GameMode)reader.ReadInt32();
                    break;
                case 19:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp19 = reader.ReadString();
                    if (tmp19 != null) obj.AmbienceSound = tmp19;
                    break;
                case 20:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // An array cannot grow, so the incoming entries are gathered in list20 first
                    // and a new array is allocated after the run ends.
                    string[] tmp20 = obj.MusicPlaylist;
                    List<string> list20 = new List<string>();
                    int key20 = reader.FieldNumber;
                    do
                    {
                        list20.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key20));
                    int length20 = tmp20 == null ? 0 : tmp20.Length;
                    // The new array holds the old elements first, then the new ones. For example,
                    // an existing playlist of 2 plus 3 entries read gives an array of 5, with the
                    // originals at indexes 0 and 1 and the new entries at 2 to 4.
                    string[] array20 = new string[length20 + list20.Count];
                    if (length20 != 0) tmp20.CopyTo(array20, 0);
                    list20.CopyTo(array20, length20);
                    // Unlike the list cases, the property is always reassigned, whether it was
                    // null, empty or filled before.
                    obj.MusicPlaylist = array20;
                    break;
                case 21:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp21 = reader.ReadString();
                    if (tmp21 != null) obj.Background = tmp21;
                    break;
                case 24:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp24 = reader.ReadString();
                    if (tmp24 != null) obj.Cost = tmp24;
                    break;
                case 25:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.StartingMojoOverride = reader.ReadInt32();
                    break;
                case 28:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp28 = reader.ReadString();
                    if (tmp28 != null) obj.StarCalculation = tmp28;
                    break;
                case 29:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.NameWeightRule> tmp29 = obj.NormalEnemyWeights, oldVal29 = tmp29;
                    if (tmp29 == null) tmp29 = new List<TrollsModel.Rules.NameWeightRule>();
                    int key29 = reader.FieldNumber;
                    do
                    {
                        // Each weight entry is its own length-delimited sub-message. StartSubItem
                        // limits the nested Read to that entry's bytes, and EndSubItem returns the
                        // reader to the enclosing message's boundary, so nested reads cannot run
                        // into the next field.
                        SubItemToken token29 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.NameWeightRule item29 = Read((TrollsModel.Rules.NameWeightRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token29, reader);
                        tmp29.Add(item29);
                    } while (reader.TryReadFieldHeader(key29));
                    oldVal29 = oldVal29 == tmp29 ? null : tmp29;
                    if (oldVal29 != null) obj.NormalEnemyWeights = oldVal29;
                    break;
                case 30:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // PowerCurves uses the same append-or-create merge as Objectives, with each
                    // element read as a nested NameWeightRule message between its own
                    // Start/EndSubItem pair.
                    List<TrollsModel.Rules.NameWeightRule> tmp30 = obj.PowerCurves, oldVal30 = tmp30;
                    if (tmp30 == null) tmp30 = new List<TrollsModel.Rules.NameWeightRule>();
                    int key30 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token30 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.NameWeightRule item30 = Read((TrollsModel.Rules.NameWeightRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token30, reader);
                        tmp30.Add(item30);
                    } while (reader.TryReadFieldHeader(key30));
                    oldVal30 = oldVal30 == tmp30 ? null : tmp30;
                    if (oldVal30 != null) obj.PowerCurves = oldVal30;
                    break;
                case 31:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // PrimaryEnemies merges the same way: new entries are appended after any
                    // existing elements, in wire order.
                    List<TrollsModel.Rules.NameWeightRule> tmp31 = obj.PrimaryEnemies, oldVal31 = tmp31;
                    if (tmp31 == null) tmp31 = new List<TrollsModel.Rules.NameWeightRule>();
                    int key31 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token31 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.NameWeightRule item31 = Read((TrollsModel.Rules.NameWeightRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token31, reader);
                        tmp31.Add(item31);
                    } while (reader.TryReadFieldHeader(key31));
                    oldVal31 = oldVal31 == tmp31 ? null : tmp31;
                    if (oldVal31 != null) obj.PrimaryEnemies = oldVal31;
                    break;
                case 32:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // SecondaryEnemies is read independently of PrimaryEnemies. Entries for field
                    // 31 never land here even when the two fields alternate on the wire, because
                    // each TryReadFieldHeader matches only its own number.
                    List<TrollsModel.Rules.NameWeightRule> tmp32 = obj.SecondaryEnemies, oldVal32 = tmp32;
                    if (tmp32 == null) tmp32 = new List<TrollsModel.Rules.NameWeightRule>();
                    int key32 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token32 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.NameWeightRule item32 = Read((TrollsModel.Rules.NameWeightRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token32, reader);
                        tmp32.Add(item32);
                    } while (reader.TryReadFieldHeader(key32));
                    oldVal32 = oldVal32 == tmp32 ? null : tmp32;
                    if (oldVal32 != null) obj.SecondaryEnemies = oldVal32;
                    break;
                case 33:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // SpecialEnemies follows the same nested-element merge.
                    List<TrollsModel.Rules.NameWeightRule> tmp33 = obj.SpecialEnemies, oldVal33 = tmp33;
                    if (tmp33 == null) tmp33 = new List<TrollsModel.Rules.NameWeightRule>();
                    int key33 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token33 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.NameWeightRule item33 = Read((TrollsModel.Rules.NameWeightRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token33, reader);
                        tmp33.Add(item33);
                    } while (reader.TryReadFieldHeader(key33));
                    oldVal33 = oldVal33 == tmp33 ? null : tmp33;
                    if (oldVal33 != null) obj.SpecialEnemies = oldVal33;
                    break;
                case 34:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // TileMaps follows the same pattern. Its setter is skipped when an existing
                    // list was extended in place.
                    List<TrollsModel.Rules.NameWeightRule> tmp34 = obj.TileMaps, oldVal34 = tmp34;
                    if (tmp34 == null) tmp34 = new List<TrollsModel.Rules.NameWeightRule>();
                    int key34 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token34 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.NameWeightRule item34 = Read((TrollsModel.Rules.NameWeightRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token34, reader);
                        tmp34.Add(item34);
                    } while (reader.TryReadFieldHeader(key34));
                    oldVal34 = oldVal34 == tmp34 ? null : tmp34;
                    if (oldVal34 != null) obj.TileMaps = oldVal34;
                    break;
                case 35:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Here the elements are EnemyCountRule instead of NameWeightRule; apart from
                    // the element type, the merge matches field 29.
                    List<TrollsModel.Rules.EnemyCountRule> tmp35 = obj.SpecialEnemyCount, oldVal35 = tmp35;
                    if (tmp35 == null) tmp35 = new List<TrollsModel.Rules.EnemyCountRule>();
                    int key35 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token35 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.EnemyCountRule item35 = Read((TrollsModel.Rules.EnemyCountRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token35, reader);
                        tmp35.Add(item35);
                    } while (reader.TryReadFieldHeader(key35));
                    oldVal35 = oldVal35 == tmp35 ? null : tmp35;
                    if (oldVal35 != null) obj.SpecialEnemyCount = oldVal35;
                    break;
                case 37:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp37 = reader.ReadString();
                    if (tmp37 != null) obj.Loot = tmp37;
                    break;
                case 38:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp38 = reader.ReadString();
                    if (tmp38 != null) obj.ShardLoot = tmp38;
                    break;
                case 39:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // ProceduralPowerCurves is a separate list from PowerCurves (field 30),
                    // although both hold NameWeightRule elements.
                    List<TrollsModel.Rules.NameWeightRule> tmp39 = obj.ProceduralPowerCurves, oldVal39 = tmp39;
                    if (tmp39 == null) tmp39 = new List<TrollsModel.Rules.NameWeightRule>();
                    int key39 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token39 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.NameWeightRule item39 = Read((TrollsModel.Rules.NameWeightRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token39, reader);
                        tmp39.Add(item39);
                    } while (reader.TryReadFieldHeader(key39));
                    oldVal39 = oldVal39 == tmp39 ? null : tmp39;
                    if (oldVal39 != null) obj.ProceduralPowerCurves = oldVal39;
                    break;
                case 40:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    Dictionary<TrollsModel.Rules.BudgetType, List<TrollsModel.Rules.UnitBudgetLevelRule>> tmp40 = obj.EnemyBudgets, oldVal40 = tmp40;
                    if (tmp40 == null) tmp40 = new Dictionary<TrollsModel.Rules.BudgetType, List<TrollsModel.Rules.UnitBudgetLevelRule>>();
                    int key40 = reader.FieldNumber;
                    do
                    {
                        // pair40 starts as default, with key default(BudgetType) and a null list,
                        // and is replaced by whatever the pair Read returns for this entry.
                        KeyValuePair<TrollsModel.Rules.BudgetType, List<TrollsModel.Rules.UnitBudgetLevelRule>> pair40 = default(KeyValuePair<TrollsModel.Rules.BudgetType, List<TrollsModel.Rules.UnitBudgetLevelRule>>);
                        SubItemToken token40 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        pair40 = Read(pair40, reader);
                        // The pair is then added through ICollection.Add. On a Dictionary this
                        // throws ArgumentException when a key arrives twice, whether within this
                        // message or because the key is already in an existing EnemyBudgets
                        // dictionary.
                        ProtoBuf.ProtoReader.EndSubItem(token40, reader);
                        ((ICollection<KeyValuePair<TrollsModel.Rules.BudgetType, List<TrollsModel.Rules.UnitBudgetLevelRule>>>)tmp40).Add(pair40);
                    } while (reader.TryReadFieldHeader(key40));
                    // The same rule as the list cases applies: reassign only when a new dictionary
                    // was created.
                    oldVal40 = oldVal40 == tmp40 ? null : tmp40;
                    if (oldVal40 != null) obj.EnemyBudgets = oldVal40;
                    break;
                default:
                    // An unknown field still forces creation, so a message made only of
                    // unrecognised fields returns an object. SkipField discards the payload
                    // according to its wire type.
                    if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        // Reached after the loop. If no field was read and no object was passed in, an empty
        // instance is created here, so this method never returns null.
        if (obj == null) { obj = (TrollsModel.Rules.LevelTemplateRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelTemplateRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        // Returns the caller's object when one was supplied, otherwise the instance created during
        // reading.
        return obj;
    }
    /// <summary>
    /// Writes fields 1, 2, 11 and 12, in that order. obj must be non-null, because GetType is
    /// called on it first.
    /// </summary>
    static void Write(TrollsModel.Rules.LevelUpgradeRule obj, ProtoBuf.ProtoWriter writer)
    {
        // Exact-type check: a subclass instance is rejected before anything is written.
        if (obj.GetType() != typeof(TrollsModel.Rules.LevelUpgradeRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LevelUpgradeRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        // A null Name omits field 1. An empty string is not null, so it is still written as a
        // zero-length field 1.
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        int tmpUnlockLevel;
        tmpUnlockLevel = obj.UnlockLevel;
        // An UnlockLevel of 0 is omitted. When reading into a newly created object, the member
        // then stays at its zero default.
        if (tmpUnlockLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpUnlockLevel, writer);
        }
        string tmpIconName;
        tmpIconName = obj.IconName;
        if (tmpIconName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpIconName, writer);
        }
        List<TrollsModel.Rules.UpgradeValue> tmpValues;
        tmpValues = obj.Values;
        if (tmpValues != null)
        {
            // Each UpgradeValue goes out as a separate field-12 sub-message in list order. An
            // empty list writes nothing, so on the wire it looks the same as a null list.
            foreach (TrollsModel.Rules.UpgradeValue item in tmpValues)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
    /// <summary>
    /// Reads fields 1, 2, 11 and 12. Any other field number lands in the default case and is
    /// skipped.
    /// </summary>
    static TrollsModel.Rules.LevelUpgradeRule Read(TrollsModel.Rules.LevelUpgradeRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelUpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelUpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelUpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelUpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The last occurrence wins: if field 2 appears twice, the second value
                    // overwrites the first.
                    obj.UnlockLevel = reader.ReadInt32();
                    break;
                case 11:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelUpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelUpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp11 = reader.ReadString();
                    if (tmp11 != null) obj.IconName = tmp11;
                    break;
                case 12:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelUpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelUpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // This is the append-or-create merge. For example, if Values already holds 1
                    // item and 2 entries are read, the same list ends with 3 items and the setter
                    // is not called.
                    List<TrollsModel.Rules.UpgradeValue> tmp12 = obj.Values, oldVal12 = tmp12;
                    if (tmp12 == null) tmp12 = new List<TrollsModel.Rules.UpgradeValue>();
                    int key12 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token12 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.UpgradeValue item12 = Read((TrollsModel.Rules.UpgradeValue)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token12, reader);
                        tmp12.Add(item12);
                    } while (reader.TryReadFieldHeader(key12));
                    oldVal12 = oldVal12 == tmp12 ? null : tmp12;
                    if (oldVal12 != null) obj.Values = oldVal12;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LevelUpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelUpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        // A message with no fields and no supplied object still yields a fresh, uninitialised
        // instance rather than null.
        if (obj == null) { obj = (TrollsModel.Rules.LevelUpgradeRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelUpgradeRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes up to three fields: the two table names as strings and the level as a varint. Each is
    /// omitted at its default.
    /// </summary>
    static void Write(TrollsModel.Rules.LootContentChestSelectRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LootContentChestSelectRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LootContentChestSelectRule), obj.GetType());
        string tmpLootTable;
        tmpLootTable = obj.LootTable;
        // A null LootTable omits field 1. ShardTable below is handled independently, so either one
        // may be present alone.
        if (tmpLootTable != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpLootTable, writer);
        }
        string tmpShardTable;
        tmpShardTable = obj.ShardTable;
        if (tmpShardTable != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpShardTable, writer);
        }
        int tmpLootLevel;
        tmpLootLevel = obj.LootLevel;
        // A LootLevel of 0 is omitted. A negative level is written as a ten-byte varint, because
        // WriteInt32 sign-extends.
        if (tmpLootLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpLootLevel, writer);
        }
    }
    /// <summary>
    /// Mirrors the Write above: fields 1 and 2 become strings, field 3 an int, and anything else is
    /// skipped.
    /// </summary>
    static TrollsModel.Rules.LootContentChestSelectRule Read(TrollsModel.Rules.LootContentChestSelectRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.LootContentChestSelectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootContentChestSelectRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    // A null string from the reader keeps the current LootTable.
                    if (tmp1 != null) obj.LootTable = tmp1;
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.LootContentChestSelectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootContentChestSelectRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp2 = reader.ReadString();
                    if (tmp2 != null) obj.ShardTable = tmp2;
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.LootContentChestSelectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootContentChestSelectRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // No range check: any int from the wire, including negative values, is stored
                    // in LootLevel.
                    obj.LootLevel = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LootContentChestSelectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootContentChestSelectRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LootContentChestSelectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootContentChestSelectRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes Type, MinAmount, MaxAmount and Step as varints in fields 1 to 4. Members at their
    /// default are left out.
    /// </summary>
    static void Write(TrollsModel.Rules.LootContentRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LootContentRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LootContentRule), obj.GetType());
        TrollsModel.Rules.LootContentType tmpType;
        tmpType = obj.Type;
        // A Type of None writes nothing. Any other value, including numbers with no declared enum
        // member, is cast to int and written.
        if (tmpType != TrollsModel.Rules.LootContentType.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpType, writer);
        }
        int tmpMinAmount;
        tmpMinAmount = obj.MinAmount;
        // MinAmount, MaxAmount and Step are each omitted when 0, and no relation between them is
        // checked. For example, MinAmount 5 with MaxAmount 2 is written unchanged.
        if (tmpMinAmount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMinAmount, writer);
        }
        int tmpMaxAmount;
        tmpMaxAmount = obj.MaxAmount;
        if (tmpMaxAmount != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpMaxAmount, writer);
        }
        int tmpStep;
        tmpStep = obj.Step;
        if (tmpStep != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpStep, writer);
        }
    }
    /// <summary>
    /// Reads the four varint fields back. Absent fields keep the object's current values, which are
    /// zero for a newly created instance.
    /// </summary>
    static TrollsModel.Rules.LootContentRule Read(TrollsModel.Rules.LootContentRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.LootContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The cast from int does not check that the number is a defined
                    // LootContentType member.
                    obj.Type = (TrollsModel.Rules.LootContentType)reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.LootContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MinAmount = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.LootContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.MaxAmount = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.LootContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Step = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LootContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LootContentRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootContentRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes Rarity (varint), Weight (fixed 32-bit float), the Levels list as nested messages, and
    /// GraphicId, in field order 1 to 4.
    /// </summary>
    static void Write(TrollsModel.Rules.LootRarityTableRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LootRarityTableRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LootRarityTableRule), obj.GetType());
        int tmpRarity;
        tmpRarity = obj.Rarity;
        if (tmpRarity != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpRarity, writer);
        }
        float tmpWeight;
        tmpWeight = obj.Weight;
        // Weight is written only when it differs from 0f. Because -0f == 0f, negative zero is also
        // skipped, while NaN compares unequal to 0 and is written. The Fixed32 header matches
        // WriteSingle's four-byte encoding.
        if (tmpWeight != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpWeight, writer);
        }
        List<TrollsModel.Rules.WeightedLootLevelRule> tmpLevels;
        tmpLevels = obj.Levels;
        if (tmpLevels != null)
        {
            foreach (TrollsModel.Rules.WeightedLootLevelRule item in tmpLevels)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                // Each WeightedLootLevelRule is a separate field-3 sub-message, written by its own
                // Write overload.
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        int tmpGraphicId;
        tmpGraphicId = obj.GraphicId;
        // GraphicId is written after the list in field order, even though it is a plain scalar.
        if (tmpGraphicId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpGraphicId, writer);
        }
    }
    /// <summary>
    /// Mirrors the Write above. Field 2 must be read with ReadSingle to match the Fixed32 encoding
    /// used when writing.
    /// </summary>
    static TrollsModel.Rules.LootRarityTableRule Read(TrollsModel.Rules.LootRarityTableRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.LootRarityTableRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootRarityTableRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Rarity = reader.ReadInt32();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.LootRarityTableRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootRarityTableRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Weight = reader.ReadSingle();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.LootRarityTableRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootRarityTableRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Levels entries are appended to an existing list, or collected into a new
                    // list that is then assigned.
                    List<TrollsModel.Rules.WeightedLootLevelRule> tmp3 = obj.Levels, oldVal3 = tmp3;
                    if (tmp3 == null) tmp3 = new List<TrollsModel.Rules.WeightedLootLevelRule>();
                    int key3 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token3 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.WeightedLootLevelRule item3 = Read((TrollsModel.Rules.WeightedLootLevelRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token3, reader);
                        tmp3.Add(item3);
                    } while (reader.TryReadFieldHeader(key3));
                    oldVal3 = oldVal3 == tmp3 ? null : tmp3;
                    if (oldVal3 != null) obj.Levels = oldVal3;
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.LootRarityTableRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootRarityTableRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // A later field 4 overwrites an earlier one; no merging is done for scalars.
                    obj.GraphicId = reader.ReadInt32();
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LootRarityTableRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootRarityTableRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LootRarityTableRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootRarityTableRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes Name (field 1), then all Tables (field 4), then all FixedLevels (field 5). Field
    /// numbers 2 and 3 are not used.
    /// </summary>
    static void Write(TrollsModel.Rules.LootRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LootRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LootRule), obj.GetType());
        string tmpName;
        tmpName = obj.Name;
        if (tmpName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmpName, writer);
        }
        List<TrollsModel.Rules.LootRarityTableRule> tmpTables;
        tmpTables = obj.Tables;
        if (tmpTables != null)
        {
            // Each table is nested, and the table's own Write nests its Levels in turn. A single
            // LootRule can therefore produce sub-messages two levels deep below its own.
            foreach (TrollsModel.Rules.LootRarityTableRule item in tmpTables)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
        List<TrollsModel.Rules.FixedLootLevelRule> tmpFixedLevels;
        tmpFixedLevels = obj.FixedLevels;
        if (tmpFixedLevels != null)
        {
            // FixedLevels are written after all Tables, so every field-4 entry precedes every
            // field-5 entry in the output.
            foreach (TrollsModel.Rules.FixedLootLevelRule item in tmpFixedLevels)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
    /// <summary>
    /// Reads Name, Tables and FixedLevels. The two lists merge independently, so interleaved
    /// field-4 and field-5 runs still end up in their own lists in wire order.
    /// </summary>
    static TrollsModel.Rules.LootRule Read(TrollsModel.Rules.LootRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.LootRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string tmp1 = reader.ReadString();
                    if (tmp1 != null) obj.Name = tmp1;
                    break;
                case 4:
                    if (obj == null) { obj = (TrollsModel.Rules.LootRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    List<TrollsModel.Rules.LootRarityTableRule> tmp4 = obj.Tables, oldVal4 = tmp4;
                    if (tmp4 == null) tmp4 = new List<TrollsModel.Rules.LootRarityTableRule>();
                    int key4 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token4 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The nested LootRarityTableRule Read shown above always returns a
                        // non-null object, so each field-4 entry adds exactly one element.
                        TrollsModel.Rules.LootRarityTableRule item4 = Read((TrollsModel.Rules.LootRarityTableRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token4, reader);
                        tmp4.Add(item4);
                    } while (reader.TryReadFieldHeader(key4));
                    oldVal4 = oldVal4 == tmp4 ? null : tmp4;
                    if (oldVal4 != null) obj.Tables = oldVal4;
                    break;
                case 5:
                    if (obj == null) { obj = (TrollsModel.Rules.LootRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // FixedLevels uses the same append-or-create rule as Tables, with
                    // FixedLootLevelRule elements.
                    List<TrollsModel.Rules.FixedLootLevelRule> tmp5 = obj.FixedLevels, oldVal5 = tmp5;
                    if (tmp5 == null) tmp5 = new List<TrollsModel.Rules.FixedLootLevelRule>();
                    int key5 = reader.FieldNumber;
                    do
                    {
                        SubItemToken token5 = ProtoBuf.ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.FixedLootLevelRule item5 = Read((TrollsModel.Rules.FixedLootLevelRule)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token5, reader);
                        tmp5.Add(item5);
                    } while (reader.TryReadFieldHeader(key5));
                    oldVal5 = oldVal5 == tmp5 ? null : tmp5;
                    if (oldVal5 != null) obj.FixedLevels = oldVal5;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LootRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LootRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a float weight in field 1 and an optional nested content rule in field 7.
    /// </summary>
    static void Write(TrollsModel.Rules.LootWeightRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.LootWeightRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LootWeightRule), obj.GetType());
        float tmpWeight;
        tmpWeight = obj.Weight;
        // As with the table weight, 0f and -0f are omitted and any other value, including NaN, is
        // written as four fixed bytes.
        if (tmpWeight != (float)0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmpWeight, writer);
        }
        TrollsModel.Rules.LootContentRule tmpContent;
        tmpContent = obj.Content;
        // A null Content omits field 7 entirely. A non-null one is written as a sub-message by the
        // LootContentRule Write above.
        if (tmpContent != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(tmpContent, writer);
            Write(tmpContent, writer);
            ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
        }
    }
    /// <summary>
    /// Reads the weight and the nested content. A second field 7 merges into the Content object the
    /// first one produced, instead of replacing it.
    /// </summary>
    static TrollsModel.Rules.LootWeightRule Read(TrollsModel.Rules.LootWeightRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.LootWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootWeightRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Weight = reader.ReadSingle();
                    break;
                case 7:
                    if (obj == null) { obj = (TrollsModel.Rules.LootWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootWeightRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The existing Content is handed to the nested Read, so its members are
                    // updated in place. A new LootContentRule is created only when Content was
                    // null.
                    TrollsModel.Rules.LootContentRule tmp7 = obj.Content;
                    SubItemToken token7 = ProtoBuf.ProtoReader.StartSubItem(reader);
                    tmp7 = Read(tmp7, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token7, reader);
                    // The LootContentRule Read above never returns null, so after any field 7
                    // Content is set, and it is the same instance if one already existed.
                    if (tmp7 != null) obj.Content = tmp7;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.LootWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootWeightRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.LootWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LootWeightRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes Enabled (field 1), Modification (field 2) and each string of Categories (field 3).
    /// Defaults are omitted.
    /// </summary>
    static void Write(TrollsModel.Rules.ModifyGlobalRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.ModifyGlobalRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ModifyGlobalRule), obj.GetType());
        bool tmpEnabled;
        tmpEnabled = obj.Enabled;
        // Enabled is written only when true, so a reader that finds no field 1 keeps the object's
        // existing value.
        if (tmpEnabled)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmpEnabled, writer);
        }
        TrollsModel.Rules.ModifyGlobalType tmpModification;
        tmpModification = obj.Modification;
        // A Modification of None writes nothing. Any other value is cast to int and written as a
        // varint.
        if (tmpModification != TrollsModel.Rules.ModifyGlobalType.None)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32((int)tmpModification, writer);
        }
        string[] tmpCategories;
        tmpCategories = obj.Categories;
        if (tmpCategories != null)
        {
            // Each category is written as its own field-3 string, in array order. A null array
            // writes nothing, and so does a zero-length one.
            foreach (string item in tmpCategories)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(item, writer);
            }
        }
    }
    /// <summary>
    /// Mirrors the Write above. Categories is rebuilt as a new array on each run of field 3.
    /// </summary>
    static TrollsModel.Rules.ModifyGlobalRule Read(TrollsModel.Rules.ModifyGlobalRule obj, ProtoBuf.ProtoReader reader)
    {
        int num; while ((num = reader.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (obj == null) { obj = (TrollsModel.Rules.ModifyGlobalRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ModifyGlobalRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // ReadBoolean accepts the varint written by WriteBoolean.
                    obj.Enabled = reader.ReadBoolean();
                    break;
                case 2:
                    if (obj == null) { obj = (TrollsModel.Rules.ModifyGlobalRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ModifyGlobalRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    obj.Modification = (TrollsModel.Rules.ModifyGlobalType)reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null) { obj = (TrollsModel.Rules.ModifyGlobalRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ModifyGlobalRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // The existing Categories are kept in front of the new entries. For example,
                    // ["x"] plus wire entries "y" and "z" becomes ["x", "y", "z"] in a new array.
                    string[] tmp3 = obj.Categories;
                    List<string> list3 = new List<string>();
                    int key3 = reader.FieldNumber;
                    do
                    {
                        list3.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(key3));
                    int length3 = tmp3 == null ? 0 : tmp3.Length;
                    string[] array3 = new string[length3 + list3.Count];
                    if (length3 != 0) tmp3.CopyTo(array3, 0);
                    list3.CopyTo(array3, length3);
                    // The property is always replaced with the new array, even when no array
                    // existed before.
                    obj.Categories = array3;
                    break;
                default:
                    if (obj == null) { obj = (TrollsModel.Rules.ModifyGlobalRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ModifyGlobalRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
            }
        if (obj == null) { obj = (TrollsModel.Rules.ModifyGlobalRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ModifyGlobalRule)); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes PowerLevel and RandomWeight as varints in fields 1 and 2, then one field-3
    /// sub-message for each NameWeights entry.
    /// </summary>
    static void Write(TrollsModel.Rules.NameWeightRule obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(TrollsModel.Rules.NameWeightRule)) ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.NameWeightRule), obj.GetType());
        int tmpPowerLevel;
        tmpPowerLevel = obj.PowerLevel;
        // A PowerLevel of 0 is omitted, and the same rule applies to RandomWeight below.
        if (tmpPowerLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpPowerLevel, writer);
        }
        int tmpRandomWeight;
        tmpRandomWeight = obj.RandomWeight;
        if (tmpRandomWeight != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmpRandomWeight, writer);
        }
        Dictionary<string, int> tmpNameWeights;
        tmpNameWeights = obj.NameWeights;
        if (tmpNameWeights != null)
        {
            foreach (KeyValuePair<string, int> pair in tmpNameWeights)
            {
                // Each dictionary entry is a separate field-3 sub-message, written by the
                // KeyValuePair overload of Write. A null or empty dictionary writes nothing, and
                // entries follow Dictionary's undefined enumeration order.
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken tmptoken = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(pair, writer);
                ProtoBuf.ProtoWriter.EndSubItem(tmptoken, writer);
            }
        }
    }
}
