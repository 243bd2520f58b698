/*
 * Reads and writes the protobuf-net wire format for four rule types: SpellLevelRule (read only),
 * SpellRule, StarCalculationRule and SupplyCostRule. Each Write first rejects derived types. It
 * then emits only non-default members in ascending field-number order, and nested messages and
 * list items go through the matching Write overload of this partial class. Each Read loops over
 * field headers and merges what it finds into the object it was given. When given null, it lazily
 * builds an instance without running a constructor and registers it with the reader. Scalars
 * overwrite, lists grow in place, arrays are rebuilt longer, and unknown fields are skipped.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TrollsModel;
using TrollsModel.Rules;

public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Returns obj with the fields of the current message or sub-item merged in, or a new instance
    /// if obj was null. The loop ends when ReadFieldHeader returns zero at the end of the message.
    /// Field numbers not listed in the switch, such as 3 or 11, go to the default branch and are
    /// skipped, so data carrying extra fields still loads.
    /// </summary>
    private static TrollsModel.Rules.SpellLevelRule Read(TrollsModel.Rules.SpellLevelRule obj, ProtoReader reader)
    {
        // num holds the field number of the header just read and selects the case below.
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            string value;
            switch (num)
            {
                case 1:
                    // The instance is only created once a field arrives. GetUninitializedObject
                    // skips constructors and field initializers, so every member starts at zero or
                    // null. NoteObject records the new object with the reader before any value or
                    // nested message is read into it.
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellLevelRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellLevelRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    value = reader.ReadString();
                    // A null string from the reader leaves the Name already on the object in
                    // place.
                    if (value != null)
                        obj.Name = value;
                    continue;
                case 2:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellLevelRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellLevelRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    // A later occurrence of field 2 overwrites an earlier one, so the last value
                    // in the stream wins.
                    obj.Index = reader.ReadInt32();
                    continue;
                case 6:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellLevelRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellLevelRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    List<TrollsModel.Rules.ApplyEffectRule> list = obj.Effects;
                    // effects keeps the original reference so that the check after the loop can
                    // tell whether a new list had to be created.
                    List<TrollsModel.Rules.ApplyEffectRule> effects = list;
                    if (list == null)
                        list = new List<TrollsModel.Rules.ApplyEffectRule>();
                    // propKey holds the current field number. TryReadFieldHeader then consumes the
                    // next header only while it repeats field 6. Any other number ends the loop
                    // and is left for the outer while to dispatch.
                    var propKey = reader.FieldNumber;
                    do
                    {
                        // Each effect is a length-prefixed sub-message. StartSubItem confines the
                        // nested Read to those bytes, and passing null makes that Read build a
                        // fresh ApplyEffectRule.
                        SubItemToken itemToken = ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.ApplyEffectRule item = Read((TrollsModel.Rules.ApplyEffectRule) null, reader);
                        ProtoReader.EndSubItem(itemToken, reader);
                        list.Add(item);
                    } while (reader.TryReadFieldHeader(propKey));
                    // The setter runs only when a new list was created here. An existing list has
                    // already been appended to in place. For example, if Effects holds 2 rules and
                    // 3 consecutive field-6 entries follow, the same list ends with 5 items and
                    // Effects is not reassigned.
                    effects = effects == list ? null : list;
                    if (effects != null)
                        obj.Effects = effects;
                    continue;
                case 7:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellLevelRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellLevelRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    // The existing Targeting is passed in, so the nested message merges into that
                    // object instead of replacing it. The result is assigned back only when it is
                    // non-null.
                    TrollsModel.Rules.TargetingRule targeting = obj.Targeting;
                    var token = ProtoReader.StartSubItem(reader);
                    TrollsModel.Rules.TargetingRule spellRule = Read(targeting, reader);
                    ProtoReader.EndSubItem(token, reader);
                    TrollsModel.Rules.TargetingRule spell = spellRule;
                    if (spell != null)
                        obj.Targeting = spell;
                    continue;
                case 8:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellLevelRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellLevelRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    // The integer fields 8, 9, 10 and 14 are plain varints, and each simply
                    // overwrites the property.
                    obj.InitialRechargeTime = reader.ReadInt32();
                    continue;
                case 9:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellLevelRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellLevelRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    obj.RechargeTime = reader.ReadInt32();
                    continue;
                case 10:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellLevelRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellLevelRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    obj.GemCost = reader.ReadInt32();
                    continue;
                case 14:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellLevelRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellLevelRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    obj.Damage = reader.ReadInt32();
                    continue;
                case 15:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellLevelRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellLevelRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    // Stats (field 15) and Upgrades (field 16) follow the same append-or-create
                    // pattern as Effects: items are read as sub-messages until the field number
                    // changes.
                    List<TrollsModel.Rules.LevelStatRule> list1 = obj.Stats;
                    List<TrollsModel.Rules.LevelStatRule> stats = list1;
                    if (list1 == null)
                        list1 = new List<TrollsModel.Rules.LevelStatRule>();
                    var propKey1 = reader.FieldNumber;
                    do
                    {
                        SubItemToken itemToken = ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.LevelStatRule item = Read((TrollsModel.Rules.LevelStatRule) null, reader);
                        ProtoReader.EndSubItem(itemToken, reader);
                        list1.Add(item);
                    } while (reader.TryReadFieldHeader(propKey1));
                    stats = stats == list1 ? null : list1;
                    if (stats != null)
                        obj.Stats = stats;
                    continue;
                case 16:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellLevelRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellLevelRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    List<TrollsModel.Rules.LevelUpgradeRule> list2 = obj.Upgrades;
                    List<TrollsModel.Rules.LevelUpgradeRule> upgrades = list2;
                    if (list2 == null)
                        list2 = new List<TrollsModel.Rules.LevelUpgradeRule>();
                    var propKey2 = reader.FieldNumber;
                    do
                    {
                        SubItemToken itemToken = ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.LevelUpgradeRule item = Read((TrollsModel.Rules.LevelUpgradeRule) null, reader);
                        ProtoReader.EndSubItem(itemToken, reader);
                        list2.Add(item);
                    } while (reader.TryReadFieldHeader(propKey2));
                    upgrades = upgrades == list2 ? null : list2;
                    if (upgrades != null)
                        obj.Upgrades = upgrades;
                    continue;
                default:
                    // Even an unknown field forces the instance to exist, so a message holding
                    // only unrecognised fields still yields a new object.
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellLevelRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellLevelRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        // An empty message never enters the loop and reaches here with obj still null. This final
        // creation means the method does not return null.
        if (obj == null)
        {
            obj = (TrollsModel.Rules.SpellLevelRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellLevelRule));
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes the SpellRule members in the order of fields 1, 2, 3, 4, 6, 7, 8 and 9, the same
    /// numbers Read(SpellRule) dispatches on. obj must be non-null because GetType is called on it
    /// first.
    /// </summary>
    private static void Write(TrollsModel.Rules.SpellRule obj, ProtoWriter writer)
    {
        // Only the exact SpellRule type is accepted. An instance of a derived class raises through
        // ThrowUnexpectedSubtype before anything is written.
        if (obj.GetType() != typeof (TrollsModel.Rules.SpellRule))
            TypeModel.ThrowUnexpectedSubtype(typeof (TrollsModel.Rules.SpellRule), obj.GetType());
        string name = obj.Name;
        // A null Name is omitted. On read, an absent field leaves the property unchanged, which
        // for a fresh instance means null.
        if (name != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(name, writer);
        }
        List<TrollsModel.Rules.SpellLevelRule> levels1 = obj.Levels;
        if (levels1 != null)
        {
            // Each level is written as its own field-2 entry with a length prefix. That prefix
            // comes from StartSubItem and is completed by EndSubItem once the nested Write
            // finishes. This repeated, unpacked layout is what the do-while loop in Read expects.
            // A null list writes nothing.
            foreach (TrollsModel.Rules.SpellLevelRule current in levels1)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(current, writer);
                Write(current, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        int sortOrder = obj.SortOrder;
        // Zero is not written. A fresh instance read back still shows 0 because uninitialized
        // objects start zeroed.
        if (sortOrder != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(sortOrder, writer);
        }
        string prefab = obj.Prefab;
        if (prefab != null)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(prefab, writer);
        }
        string iconName1 = obj.IconName;
        if (iconName1 != null)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoWriter.WriteString(iconName1, writer);
        }
        bool selectable = obj.Selectable;
        // Only true is written, since false is what an uninitialized object already holds.
        if (selectable)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(selectable, writer);
        }
        string iconName2 = obj.OfferIconName;
        if (iconName2 != null)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            ProtoWriter.WriteString(iconName2, writer);
        }
        List<string> categories1 = obj.Categories;
        if (categories1 != null)
        {
            // Each category gets its own field-9 header with no sub-item, because a string is
            // already length-delimited. An empty list writes nothing, so reading into a fresh
            // object leaves Categories null rather than empty.
            foreach (string current in categories1)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
                ProtoWriter.WriteString(current, writer);
            }
        }
    }

    /// <summary>
    /// Mirrors Write(SpellRule) by merging fields 1 to 4 and 6 to 9 into obj, creating it on
    /// demand. Unknown fields are skipped.
    /// </summary>
    private static TrollsModel.Rules.SpellRule Read(TrollsModel.Rules.SpellRule obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            string str;
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    str = reader.ReadString();
                    if (str != null)
                        obj.Name = str;
                    continue;
                case 2:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    List<TrollsModel.Rules.SpellLevelRule> list1 = obj.Levels;
                    // Levels uses the append-or-create pattern. Each level is read as a fresh
                    // SpellLevelRule through the SpellLevelRule overload of Read above.
                    List<TrollsModel.Rules.SpellLevelRule> levels = list1;
                    if (list1 == null)
                        list1 = new List<TrollsModel.Rules.SpellLevelRule>();
                    var propKey1 = reader.FieldNumber;
                    do
                    {
                        SubItemToken itemToken = ProtoReader.StartSubItem(reader);
                        TrollsModel.Rules.SpellLevelRule item = Read((TrollsModel.Rules.SpellLevelRule) null, reader);
                        ProtoReader.EndSubItem(itemToken, reader);
                        list1.Add(item);
                    } while (reader.TryReadFieldHeader(propKey1));
                    levels = levels == list1 ? null : list1;
                    if (levels != null)
                        obj.Levels = levels;
                    continue;
                case 3:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    obj.SortOrder = reader.ReadInt32();
                    continue;
                case 4:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    str = reader.ReadString();
                    if (str != null)
                        obj.Prefab = str;
                    continue;
                case 6:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    str = reader.ReadString();
                    if (str != null)
                        obj.IconName = str;
                    continue;
                case 7:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    // Any field-7 entry sets Selectable, so an explicit false in the stream also
                    // overwrites a true value.
                    obj.Selectable = reader.ReadBoolean();
                    continue;
                case 8:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    str = reader.ReadString();
                    if (str != null)
                        obj.OfferIconName = str;
                    continue;
                case 9:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    // Categories are appended one string per consecutive field-9 header. A later,
                    // non-consecutive run of field 9 appends to the list already stored on obj.
                    List<string> list2 = obj.Categories;
                    List<string> categories = list2;
                    if (list2 == null)
                        list2 = new List<string>();
                    var propKey2 = reader.FieldNumber;
                    do
                    {
                        list2.Add(reader.ReadString());
                    } while (reader.TryReadFieldHeader(propKey2));
                    categories = categories == list2 ? null : list2;
                    if (categories != null)
                        obj.Categories = categories;
                    continue;
                default:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SpellRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if (obj == null)
        {
            obj = (TrollsModel.Rules.SpellRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SpellRule));
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes Name, then Type (skipped when it equals TrollsLost), then both int arrays, in the
    /// order Read(StarCalculationRule) dispatches on.
    /// </summary>
    private static void Write(TrollsModel.Rules.StarCalculationRule obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof (TrollsModel.Rules.StarCalculationRule))
            TypeModel.ThrowUnexpectedSubtype(typeof (TrollsModel.Rules.StarCalculationRule), obj.GetType());
        string name = obj.Name;
        if (name != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(name, writer);
        }
        StarCalculationRule.StageResultType type = obj.Type;
        // TrollsLost is treated as the default and is not written. On read, a missing field 2
        // leaves Type untouched, so the object keeps whatever value it already holds.
        if (type != StarCalculationRule.StageResultType.TrollsLost)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            StarCalculationRule.StageResultType stageResultType = type;
            ProtoWriter.WriteInt32((int)stageResultType, writer);
        }
        int[] maxTrollsLost = obj.MaxTrollsLost;
        // Arrays are written unpacked, with one Variant header per element. For example, [3, 5]
        // becomes two field-3 entries. A null or empty array writes nothing.
        if (maxTrollsLost != null)
        {
            for (int index = 0; index < maxTrollsLost.Length; ++index)
            {
                int num = maxTrollsLost[index];
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num, writer);
            }
        }
        int[] maxMojoSpent = obj.MaxMojoSpent;
        if (maxMojoSpent != null)
        {
            for (int index = 0; index < maxMojoSpent.Length; ++index)
            {
                int num = maxMojoSpent[index];
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num, writer);
            }
        }
    }

    /// <summary>
    /// Merges fields 1 to 4 into obj. The array fields are appended to whatever the object already
    /// holds rather than replacing it.
    /// </summary>
    private static TrollsModel.Rules.StarCalculationRule Read(TrollsModel.Rules.StarCalculationRule obj, ProtoReader reader)
    {
        // type only carries the converted value within case 2.
        StarCalculationRule.StageResultType type = default(StarCalculationRule.StageResultType);
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            string str;
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.StarCalculationRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.StarCalculationRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    str = reader.ReadString();
                    if (str != null)
                        obj.Name = str;
                    continue;
                case 2:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.StarCalculationRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.StarCalculationRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    int enumValue = reader.ReadInt32();
                    // The cast does not check against the defined enum members, so any integer in
                    // the stream becomes the Type value.
                    type = (StarCalculationRule.StageResultType)enumValue;
                    obj.Type = type;
                    continue;
                case 3:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.StarCalculationRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.StarCalculationRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    // The current array is kept so that newly read values can be appended after
                    // it.
                    int[] maxTrollsLost = obj.MaxTrollsLost;
                    List<int> intList1 = new List<int>();
                    // WireType.String marks the packed form: one length-delimited block of
                    // varints, read while HasSubValue reports bytes left in the block. Otherwise
                    // the values arrive unpacked, one per consecutive field-3 header, as Write
                    // produces them. Both forms are accepted.
                    if (reader.WireType == WireType.String)
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            intList1.Add(reader.ReadInt32());
                        ProtoReader.EndSubItem(token, reader);
                    }
                    else
                    {
                        var propKey = reader.FieldNumber;
                        do
                        {
                            intList1.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(propKey));
                    }
                    int[] numArray1 = maxTrollsLost;
                    // The combined array has length old plus new. The old values are copied first
                    // and the new ones after them. For example, with MaxTrollsLost [1, 2] and a
                    // stream of 3, 4 and 5, the result is [1, 2, 3, 4, 5] with length 5. A fresh
                    // array is built each time, so the setter always runs.
                    int num1 = numArray1 != null ? numArray1.Length : 0;
                    int destinationIndex = num1;
                    int[] maxTrollsLost1 = new int[num1 + intList1.Count];
                    // With no old array (null) or an empty one, the copy is skipped and the new
                    // values start at index 0.
                    if (destinationIndex != 0)
                        maxTrollsLost.CopyTo(maxTrollsLost1, 0);
                    intList1.CopyTo(maxTrollsLost1, destinationIndex);
                    if (maxTrollsLost1 != null)
                        obj.MaxTrollsLost = maxTrollsLost1;
                    continue;
                case 4:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.StarCalculationRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.StarCalculationRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    // Field 4 fills MaxMojoSpent with the same packed-or-unpacked read and
                    // append-by-copy logic as MaxTrollsLost.
                    int[] maxMojoSpent = obj.MaxMojoSpent;
                    List<int> intList2 = new List<int>();
                    if (reader.WireType == WireType.String)
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            intList2.Add(reader.ReadInt32());
                        ProtoReader.EndSubItem(token, reader);
                    }
                    else
                    {
                        var propKey = reader.FieldNumber;
                        do
                        {
                            intList2.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(propKey));
                    }
                    int[] numArray2 = maxMojoSpent;
                    int num2 = numArray2 != null ? numArray2.Length : 0;
                    int destinationIndex1 = num2;
                    int[] maxMojoSpent1 = new int[num2 + intList2.Count];
                    if (destinationIndex1 != 0)
                        maxMojoSpent.CopyTo(maxMojoSpent1, 0);
                    intList2.CopyTo(maxMojoSpent1, destinationIndex1);
                    if (maxMojoSpent1 != null)
                        obj.MaxMojoSpent = maxMojoSpent1;
                    continue;
                default:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.StarCalculationRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.StarCalculationRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if (obj == null)
        {
            obj = (TrollsModel.Rules.StarCalculationRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.StarCalculationRule));
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes PowerLevel as field 1 and SupplyCost as field 2, each omitted when zero, so a rule
    /// with both at zero produces an empty message.
    /// </summary>
    private static void Write(TrollsModel.Rules.SupplyCostRule obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof (TrollsModel.Rules.SupplyCostRule))
            TypeModel.ThrowUnexpectedSubtype(typeof (TrollsModel.Rules.SupplyCostRule), obj.GetType());
        int powerLevel = obj.PowerLevel;
        if (powerLevel != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(powerLevel, writer);
        }
        int supplyCost = obj.SupplyCost;
        if (supplyCost != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(supplyCost, writer);
        }
    }

    /// <summary>
    /// Reads the two integer fields into obj, creating it on demand. An empty message still returns
    /// a new instance with both values zero.
    /// </summary>
    private static TrollsModel.Rules.SupplyCostRule Read(TrollsModel.Rules.SupplyCostRule obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            int num1;
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SupplyCostRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SupplyCostRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    // Each occurrence overwrites the property, so a repeated field keeps its last
                    // value.
                    num1 = reader.ReadInt32();
                    obj.PowerLevel = num1;
                    continue;
                case 2:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SupplyCostRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SupplyCostRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    num1 = reader.ReadInt32();
                    obj.SupplyCost = num1;
                    continue;
                default:
                    if (obj == null)
                    {
                        obj = (TrollsModel.Rules.SupplyCostRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SupplyCostRule));
                        ProtoReader.NoteObject(obj, reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if (obj == null)
        {
            obj = (TrollsModel.Rules.SupplyCostRule) BclHelpers.GetUninitializedObject(typeof (TrollsModel.Rules.SupplyCostRule));
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
}
