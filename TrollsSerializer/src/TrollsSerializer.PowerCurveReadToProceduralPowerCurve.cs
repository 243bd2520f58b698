/*
 * Converts four rule types from the TrollsModel.Rules namespace to and from the protobuf wire
 * format, using protobuf-net's ProtoReader and ProtoWriter. Each Write overload checks the exact
 * runtime type and then emits the non-default members in ascending field-number order. Each Read
 * overload loops over field headers until the current message or sub-item ends, and it merges data
 * into the instance it is given. When that instance is null, the overload creates one on the first
 * field, or at the end if no fields arrived. Nested types are handled by calling the matching Read
 * or Write overload between StartSubItem and EndSubItem, so every nested message is
 * length-delimited.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class TrollsSerializer : TypeModel {
    /// <summary>
    /// Fills a PowerCurveRule from the reader. Field 1 is Name, 2 is Durations, 3 is Breaks, 4 is
    /// PowerLevelBudgets and 8 is Waves. Any other field number is skipped. Repeated fields append
    /// to lists that already exist on obj rather than replacing them, so reading into an existing
    /// rule merges the data. The result is never null: an empty message still produces a new
    /// instance with no members set.
    /// </summary>
    private static global::TrollsModel.Rules.PowerCurveRule Read(global::TrollsModel.Rules.PowerCurveRule obj, ProtoReader reader) {
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Fields may arrive in any order, so each branch tests the number independently and
        // uses continue to return here.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            string name;
            if (field != 1)
            {
            }
            else
            {
                if (obj == null)
                {
                    // GetUninitializedObject creates the instance without running any constructor
                    // or field initializers, so list members start out null and are created below
                    // only when their field appears. NoteObject registers the new instance with
                    // the reader before its members are filled in.
                    global::TrollsModel.Rules.PowerCurveRule created = (global::TrollsModel.Rules.PowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // A string arrives as a length-prefixed UTF-8 field, and a zero-length string
                // reads back as an empty string. The null test below only guards the assignment,
                // so Name keeps its previous value when nothing is returned.
                name = reader.ReadString();
                if (name != null)
                {
                    obj.Name = name;
                }
                continue;
            }
            List<int> values;
            List<int> existing;
            int fieldNumber;
            if (field != 2)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.PowerCurveRule created = (global::TrollsModel.Rules.PowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Both locals start out as the current list. A new list is created only when the
                // member is null, and the comparison further down uses that difference to decide
                // whether the setter must be called.
                existing = obj.Durations;
                values = existing;
                if (values == null)
                {
                    values = new List<int>();
                }
                // Durations accepts both encodings of a repeated int. A String wire type means a
                // packed block: one header, a byte length, then back-to-back varints. Any other
                // wire type means one header per value. For example, [5, 300] packed is 18, 3, 5,
                // 0xAC, 0x02, and unpacked it is 16, 5, 16, 0xAC, 0x02.
                if (reader.WireType != WireType.String)
                {
                    fieldNumber = reader.FieldNumber;
                    // The first value's header has already been read. TryReadFieldHeader consumes
                    // the next header only if it carries the same field number, so consecutive
                    // entries are read here, while a different field is left for the outer loop.
                    do
                    {
                        values.Add(reader.ReadInt32());
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    // The sub-item token limits reading to the declared length. HasSubValue
                    // returns false once that length is used up, and EndSubItem must be called
                    // with the same token before the outer loop can resume.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (true)
                    {
                        if (!ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            break;
                        }
                        values.Add(reader.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                // The setter is called only when the list was newly created. If obj already had a
                // list, it was appended to in place: existing [1] plus incoming [2, 3] gives [1,
                // 2, 3] with no assignment.
                existing = ((existing == values) ? null : values);
                if (existing != null)
                {
                    obj.Durations = existing;
                }
                continue;
            }
            if (field != 3)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.PowerCurveRule created = (global::TrollsModel.Rules.PowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Breaks is read exactly like Durations. It can be packed or unpacked, it appends
                // to an existing list and it calls the setter only when the list is new.
                existing = obj.Breaks;
                values = existing;
                if (values == null)
                {
                    values = new List<int>();
                }
                if (reader.WireType != WireType.String)
                {
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        values.Add(reader.ReadInt32());
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (true)
                    {
                        if (!ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            break;
                        }
                        values.Add(reader.ReadInt32());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                existing = ((existing == values) ? null : values);
                if (existing != null)
                {
                    obj.Breaks = existing;
                }
                continue;
            }
            if (field != 4)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.PowerCurveRule created = (global::TrollsModel.Rules.PowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // PowerLevelBudgets is a list of messages. Each entry is its own length-delimited
                // field-4 record, so there is no packed form here.
                List<global::TrollsModel.Rules.PowerLevelBudgetRule> budgets = obj.PowerLevelBudgets;
                List<global::TrollsModel.Rules.PowerLevelBudgetRule> existingBudgets = budgets;
                if (budgets == null)
                {
                    budgets = new List<global::TrollsModel.Rules.PowerLevelBudgetRule>();
                }
                fieldNumber = reader.FieldNumber;
                do
                {
                    List<global::TrollsModel.Rules.PowerLevelBudgetRule> target = budgets;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    // Each element is read with a null target, so every entry becomes a fresh
                    // PowerLevelBudgetRule that is appended. An empty sub-item still yields a
                    // non-null element with default members, because of the fallback at the end of
                    // that overload.
                    global::TrollsModel.Rules.PowerLevelBudgetRule budget = Read((global::TrollsModel.Rules.PowerLevelBudgetRule)null, reader);
                    ProtoReader.EndSubItem(token, reader);
                    target.Add(budget);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
                // As with the int lists, obj.PowerLevelBudgets is assigned only when the list was
                // created in this call, and otherwise the entries are appended in place.
                existingBudgets = ((existingBudgets == budgets) ? null : budgets);
                if (existingBudgets != null)
                {
                    obj.PowerLevelBudgets = existingBudgets;
                }
                continue;
            }
            if (field != 8)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.PowerCurveRule created = (global::TrollsModel.Rules.PowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Waves stores bools as varints, one byte each when well-formed. As with the int
                // lists, the values can come as a packed block or one per header, and they append
                // to any existing list.
                List<bool> waves = obj.Waves;
                List<bool> existingWaves = waves;
                if (waves == null)
                {
                    waves = new List<bool>();
                }
                if (reader.WireType != WireType.String)
                {
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        waves.Add(reader.ReadBoolean());
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    while (true)
                    {
                        if (!ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            break;
                        }
                        waves.Add(reader.ReadBoolean());
                    }
                    ProtoReader.EndSubItem(token, reader);
                }
                existingWaves = ((existingWaves == waves) ? null : waves);
                if (existingWaves != null)
                {
                    obj.Waves = existingWaves;
                }
                continue;
            }
            // An unrecognised field still forces the instance to exist, so a message made only of
            // unknown fields returns a non-null result. SkipField then discards the field's
            // payload according to its wire type, and that data is not kept.
            if (obj == null)
            {
                global::TrollsModel.Rules.PowerCurveRule created = (global::TrollsModel.Rules.PowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PowerCurveRule));
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        // This handles a message with no fields at all, such as a zero-length sub-item. Callers
        // can rely on a non-null return whatever the input holds.
        if (obj == null)
        {
            global::TrollsModel.Rules.PowerCurveRule fallback = (global::TrollsModel.Rules.PowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PowerCurveRule));
            ProtoReader.NoteObject(fallback, reader);
            obj = fallback;
        }
        return obj;
    }

    /// <summary>
    /// Writes a PowerLevelBudgetRule as field 1 (PowerLevel) followed by one field-2 record per
    /// entry of the Budgets dictionary. obj must not be null, because GetType would throw before
    /// anything is written.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.PowerLevelBudgetRule obj, ProtoWriter writer) {
        // Only the exact type is accepted. A subclass instance throws, because its extra members
        // would otherwise be silently dropped from the output.
        if (((object)obj).GetType() != typeof(global::TrollsModel.Rules.PowerLevelBudgetRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.PowerLevelBudgetRule), ((object)obj).GetType());
        }
        int powerLevel = obj.PowerLevel;
        // A PowerLevel of 0 is omitted. When read back into an uninitialized object, the int is
        // already 0, so the round trip still holds. Negative values are written as 10-byte
        // varints.
        if (powerLevel != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(powerLevel, writer);
        }
        Dictionary<global::TrollsModel.Rules.BudgetType, List<int>> budgets = obj.Budgets;
        // A null dictionary writes nothing, and an empty one also writes nothing. After a round
        // trip, both cases read back as a null Budgets.
        if (budgets == null)
        {
        }
        else
        {
            // Entries are written in the dictionary's own enumeration order. Changing Budgets
            // while this loop runs makes MoveNext throw, and the finally block releases the
            // enumerator on every exit path.
            Dictionary<global::TrollsModel.Rules.BudgetType, List<int>>.Enumerator enumerator = budgets.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<global::TrollsModel.Rules.BudgetType, List<int>> current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    // Passing null instead of the entry means no object is associated with this
                    // sub-item. The length prefix for field 2 is settled when EndSubItem is
                    // called.
                    SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                    // The KeyValuePair overload of Write writes the key and the List<int> value of
                    // one entry inside the sub-item opened above.
                    Write(current, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            finally
            {
                ((IDisposable)enumerator).Dispose();
            }
        }
    }

    /// <summary>
    /// Fills a PowerLevelBudgetRule. Field 1 sets PowerLevel and each field-2 record adds one
    /// dictionary entry. Other fields are skipped, and like the other Read overloads it returns a
    /// non-null instance even for an empty message.
    /// </summary>
    private static global::TrollsModel.Rules.PowerLevelBudgetRule Read(global::TrollsModel.Rules.PowerLevelBudgetRule obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            int number;
            if (field != 1)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.PowerLevelBudgetRule created = (global::TrollsModel.Rules.PowerLevelBudgetRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PowerLevelBudgetRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                number = reader.ReadInt32();
                // A later field 1 in the same message overwrites an earlier one, so the last value
                // wins.
                obj.PowerLevel = number;
                continue;
            }
            if (field != 2)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.PowerLevelBudgetRule created = (global::TrollsModel.Rules.PowerLevelBudgetRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PowerLevelBudgetRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Entries are added to the existing dictionary when there is one, so reading into
                // a populated rule merges entries rather than replacing them.
                Dictionary<global::TrollsModel.Rules.BudgetType, List<int>> budgets = obj.Budgets;
                Dictionary<global::TrollsModel.Rules.BudgetType, List<int>> existing = budgets;
                if (budgets == null)
                {
                    budgets = new Dictionary<global::TrollsModel.Rules.BudgetType, List<int>>();
                }
                number = reader.FieldNumber;
                do
                {
                    Dictionary<global::TrollsModel.Rules.BudgetType, List<int>> target = budgets;
                    // The seed is a default pair, with a default key and a null list. It gives the
                    // KeyValuePair overload of Read a starting value to fill from the sub-item.
                    KeyValuePair<global::TrollsModel.Rules.BudgetType, List<int>> seed = default(KeyValuePair<global::TrollsModel.Rules.BudgetType, List<int>>);
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    // Each returned pair is then added through ICollection.Add, which behaves like
                    // Dictionary.Add. A key that is already present, from an earlier record or
                    // from the dictionary passed in, throws ArgumentException instead of
                    // overwriting.
                    KeyValuePair<global::TrollsModel.Rules.BudgetType, List<int>> entry = Read(seed, reader);
                    ProtoReader.EndSubItem(token, reader);
                    ((ICollection<KeyValuePair<global::TrollsModel.Rules.BudgetType, List<int>>>)target).Add(entry);
                }
                while (reader.TryReadFieldHeader(number));
                // Budgets is assigned only when the dictionary was created in this call. When obj
                // already held one, the entries were added to it directly.
                existing = ((budgets == existing) ? null : budgets);
                if (existing != null)
                {
                    obj.Budgets = existing;
                }
                continue;
            }
            if (obj == null)
            {
                global::TrollsModel.Rules.PowerLevelBudgetRule created = (global::TrollsModel.Rules.PowerLevelBudgetRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PowerLevelBudgetRule));
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            // Unknown fields are skipped without being stored, so they do not survive a read
            // followed by a write.
            reader.SkipField();
        }
        if (obj == null)
        {
            global::TrollsModel.Rules.PowerLevelBudgetRule fallback = (global::TrollsModel.Rules.PowerLevelBudgetRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PowerLevelBudgetRule));
            ProtoReader.NoteObject(fallback, reader);
            obj = fallback;
        }
        return obj;
    }

    /// <summary>
    /// Writes PriceLimit as field 1 (Limit) and field 2 (Price), each as a varint. If both are 0,
    /// nothing is written and the enclosing sub-item has length zero.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.PriceLimit obj, ProtoWriter writer) {
        if (((object)obj).GetType() != typeof(global::TrollsModel.Rules.PriceLimit))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.PriceLimit), ((object)obj).GetType());
        }
        int limit = obj.Limit;
        // Zero is the default, so it is skipped. A zero-length PriceLimit message reads back as an
        // instance with both members 0.
        if (limit != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(limit, writer);
        }
        int price = obj.Price;
        if (price != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(price, writer);
        }
    }

    /// <summary>
    /// Fills a PriceLimit from fields 1 and 2 and skips any other field. A repeated field number
    /// overwrites the earlier value rather than accumulating it.
    /// </summary>
    private static global::TrollsModel.Rules.PriceLimit Read(global::TrollsModel.Rules.PriceLimit obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            int value;
            if (field != 1)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.PriceLimit created = (global::TrollsModel.Rules.PriceLimit)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PriceLimit));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // ReadInt32 decodes the varint written by WriteInt32, so negative values written
                // by the Write overload, as 10-byte varints, come back unchanged.
                value = reader.ReadInt32();
                obj.Limit = value;
                continue;
            }
            if (field != 2)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.PriceLimit created = (global::TrollsModel.Rules.PriceLimit)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PriceLimit));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                value = reader.ReadInt32();
                obj.Price = value;
                continue;
            }
            if (obj == null)
            {
                global::TrollsModel.Rules.PriceLimit created = (global::TrollsModel.Rules.PriceLimit)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PriceLimit));
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        // A zero-length sub-item reaches this point with obj still null, and the fallback gives it
        // an instance with Limit and Price both 0.
        if (obj == null)
        {
            global::TrollsModel.Rules.PriceLimit fallback = (global::TrollsModel.Rules.PriceLimit)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.PriceLimit));
            ProtoReader.NoteObject(fallback, reader);
            obj = fallback;
        }
        return obj;
    }

    /// <summary>
    /// Writes a ProceduralPowerCurveRule field by field in ascending number order. Ints are written
    /// as varints, floats as Fixed32, Name as a string and the SegmentedCurve members as nested
    /// sub-items. Zero numbers and null references are omitted. obj must be non-null and of exactly
    /// this type.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.ProceduralPowerCurveRule obj, ProtoWriter writer) {
        if (((object)obj).GetType() != typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule), ((object)obj).GetType());
        }
        string name = obj.Name;
        // A null Name writes nothing, while an empty string is still written as a zero-length
        // field.
        if (name == null)
        {
        }
        else
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(name, writer);
        }
        int buildUpLength = obj.BuildUpLength;
        if (buildUpLength != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(buildUpLength, writer);
        }
        int preWaveLength = obj.PreWaveLength;
        if (preWaveLength != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(preWaveLength, writer);
        }
        int interstitialLength = obj.InterstitialLength;
        if (interstitialLength != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(interstitialLength, writer);
        }
        float wavePowerIncrease = obj.WavePowerIncrease;
        // The float test uses !=, so both 0f and -0f are omitted, while NaN is written because NaN
        // != 0f is true.
        if (wavePowerIncrease != 0f)
        {
            // Fixed32 stores the float as four little-endian bytes after a one-byte header, here
            // (6 << 3) | 5 = 53. Each float field therefore costs five bytes whatever its value.
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(wavePowerIncrease, writer);
        }
        global::TrollsModel.Rules.SegmentedCurve blockDurationCurve = obj.BlockDurationCurve;
        SubItemToken token;
        if (blockDurationCurve == null)
        {
        }
        else
        {
            ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            // Unlike the dictionary entries above, the curve instance itself is passed to
            // StartSubItem. The SegmentedCurve overload of Write then fills the sub-item, and
            // EndSubItem sets its length prefix.
            token = ProtoWriter.StartSubItem(blockDurationCurve, writer);
            Write(blockDurationCurve, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        global::TrollsModel.Rules.SegmentedCurve basePowerCurve = obj.BasePowerCurve;
        if (basePowerCurve == null)
        {
        }
        else
        {
            ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            token = ProtoWriter.StartSubItem(basePowerCurve, writer);
            Write(basePowerCurve, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        global::TrollsModel.Rules.SegmentedCurve basePowerGrowthCurve = obj.BasePowerGrowthCurve;
        if (basePowerGrowthCurve == null)
        {
        }
        else
        {
            ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
            token = ProtoWriter.StartSubItem(basePowerGrowthCurve, writer);
            Write(basePowerGrowthCurve, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        global::TrollsModel.Rules.SegmentedCurve budgetGrowthCurve = obj.BudgetGrowthCurve;
        if (budgetGrowthCurve == null)
        {
        }
        else
        {
            ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            token = ProtoWriter.StartSubItem(budgetGrowthCurve, writer);
            Write(budgetGrowthCurve, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // WaveCount follows the same zero-skipping rule as the other ints. A count of 0 is
        // indistinguishable on the wire from an absent field.
        int waveCount = obj.WaveCount;
        if (waveCount != 0)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoWriter.WriteInt32(waveCount, writer);
        }
        float normalBreak = obj.NormalBreak;
        if (normalBreak != 0f)
        {
            ProtoWriter.WriteFieldHeader(12, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(normalBreak, writer);
        }
        float preWaveBreak = obj.PreWaveBreak;
        if (preWaveBreak != 0f)
        {
            ProtoWriter.WriteFieldHeader(13, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(preWaveBreak, writer);
        }
        float waveBreak = obj.WaveBreak;
        if (waveBreak != 0f)
        {
            ProtoWriter.WriteFieldHeader(14, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(waveBreak, writer);
        }
        float waveEndBreak = obj.WaveEndBreak;
        if (waveEndBreak != 0f)
        {
            ProtoWriter.WriteFieldHeader(15, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(waveEndBreak, writer);
        }
        global::TrollsModel.Rules.SegmentedCurve specialEnemyPercentCurve = obj.SpecialEnemyPercentCurve;
        if (specialEnemyPercentCurve == null)
        {
        }
        else
        {
            // Field numbers from 16 upward need a two-byte header. Here it is (16 << 3) | 2 = 130,
            // which is encoded as 0x82, 0x01.
            ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
            token = ProtoWriter.StartSubItem(specialEnemyPercentCurve, writer);
            Write(specialEnemyPercentCurve, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        global::TrollsModel.Rules.SegmentedCurve waveLengthCurve = obj.WaveLengthCurve;
        if (waveLengthCurve == null)
        {
        }
        else
        {
            ProtoWriter.WriteFieldHeader(17, WireType.String, writer);
            token = ProtoWriter.StartSubItem(waveLengthCurve, writer);
            Write(waveLengthCurve, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Fills a ProceduralPowerCurveRule from the reader. Each scalar field overwrites its member,
    /// and each curve field is merged into the curve the instance already holds. Unknown field
    /// numbers are skipped, and the result is never null, even for an empty message.
    /// </summary>
    private static global::TrollsModel.Rules.ProceduralPowerCurveRule Read(global::TrollsModel.Rules.ProceduralPowerCurveRule obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            string name;
            if (field != 1)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Name is assigned only when ReadString returns a value. This matches the writer,
                // which omits the field entirely when Name is null.
                name = reader.ReadString();
                if (name != null)
                {
                    obj.Name = name;
                }
                continue;
            }
            int intValue;
            if (field != 2)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // The ints are read as plain varints. If a field's value does not fit in 32 bits,
                // the reader throws rather than truncating it.
                intValue = reader.ReadInt32();
                obj.BuildUpLength = intValue;
                continue;
            }
            if (field != 3)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                intValue = reader.ReadInt32();
                obj.PreWaveLength = intValue;
                continue;
            }
            if (field != 5)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                intValue = reader.ReadInt32();
                obj.InterstitialLength = intValue;
                continue;
            }
            float floatValue;
            if (field != 6)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // ReadSingle reverses the Fixed32 encoding used by the writer, so values such as
                // NaN or -0f round-trip exactly when they are present on the wire.
                floatValue = reader.ReadSingle();
                obj.WavePowerIncrease = floatValue;
                continue;
            }
            SubItemToken token;
            global::TrollsModel.Rules.SegmentedCurve curve;
            if (field != 7)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // The current BlockDurationCurve is passed to the SegmentedCurve overload of Read,
                // so a repeated field 7, or a read into a populated rule, merges into that curve
                // instead of replacing it.
                global::TrollsModel.Rules.SegmentedCurve existingCurve = obj.BlockDurationCurve;
                token = ProtoReader.StartSubItem(reader);
                global::TrollsModel.Rules.SegmentedCurve readCurve = Read(existingCurve, reader);
                ProtoReader.EndSubItem(token, reader);
                curve = readCurve;
                // The property is set only when Read returns a non-null curve. When a new curve
                // was created because none existed, this is what attaches it to obj.
                if (curve != null)
                {
                    obj.BlockDurationCurve = curve;
                }
                continue;
            }
            if (field != 8)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // BasePowerCurve follows the same pattern: the existing curve is passed in for
                // merging, and the property is assigned only when a non-null curve comes back.
                global::TrollsModel.Rules.SegmentedCurve existingCurve = obj.BasePowerCurve;
                token = ProtoReader.StartSubItem(reader);
                global::TrollsModel.Rules.SegmentedCurve readCurve = Read(existingCurve, reader);
                ProtoReader.EndSubItem(token, reader);
                curve = readCurve;
                if (curve != null)
                {
                    obj.BasePowerCurve = curve;
                }
                continue;
            }
            if (field != 9)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // BasePowerGrowthCurve is merged and assigned in the same way as the other curve
                // fields.
                global::TrollsModel.Rules.SegmentedCurve existingCurve = obj.BasePowerGrowthCurve;
                token = ProtoReader.StartSubItem(reader);
                global::TrollsModel.Rules.SegmentedCurve readCurve = Read(existingCurve, reader);
                ProtoReader.EndSubItem(token, reader);
                curve = readCurve;
                if (curve != null)
                {
                    obj.BasePowerGrowthCurve = curve;
                }
                continue;
            }
            if (field != 10)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // BudgetGrowthCurve is merged and assigned in the same way as the other curve
                // fields.
                global::TrollsModel.Rules.SegmentedCurve existingCurve = obj.BudgetGrowthCurve;
                token = ProtoReader.StartSubItem(reader);
                global::TrollsModel.Rules.SegmentedCurve readCurve = Read(existingCurve, reader);
                ProtoReader.EndSubItem(token, reader);
                curve = readCurve;
                if (curve != null)
                {
                    obj.BudgetGrowthCurve = curve;
                }
                continue;
            }
            if (field != 11)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                intValue = reader.ReadInt32();
                obj.WaveCount = intValue;
                continue;
            }
            if (field != 12)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Each of the break floats, fields 12 to 15, overwrites its member. The last
                // occurrence in the stream wins.
                floatValue = reader.ReadSingle();
                obj.NormalBreak = floatValue;
                continue;
            }
            if (field != 13)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                floatValue = reader.ReadSingle();
                obj.PreWaveBreak = floatValue;
                continue;
            }
            if (field != 14)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                floatValue = reader.ReadSingle();
                obj.WaveBreak = floatValue;
                continue;
            }
            if (field != 15)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                floatValue = reader.ReadSingle();
                obj.WaveEndBreak = floatValue;
                continue;
            }
            if (field != 16)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // SpecialEnemyPercentCurve is merged into any curve already on obj, using the same
                // sub-item sequence as field 7.
                global::TrollsModel.Rules.SegmentedCurve existingCurve = obj.SpecialEnemyPercentCurve;
                token = ProtoReader.StartSubItem(reader);
                global::TrollsModel.Rules.SegmentedCurve readCurve = Read(existingCurve, reader);
                ProtoReader.EndSubItem(token, reader);
                curve = readCurve;
                if (curve != null)
                {
                    obj.SpecialEnemyPercentCurve = curve;
                }
                continue;
            }
            if (field != 17)
            {
            }
            else
            {
                if (obj == null)
                {
                    global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                    ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // WaveLengthCurve is the last curve field. It uses the same StartSubItem, Read and
                // EndSubItem sequence, and the token must be closed before the outer loop reads
                // the next header.
                global::TrollsModel.Rules.SegmentedCurve existingCurve = obj.WaveLengthCurve;
                token = ProtoReader.StartSubItem(reader);
                global::TrollsModel.Rules.SegmentedCurve readCurve = Read(existingCurve, reader);
                ProtoReader.EndSubItem(token, reader);
                curve = readCurve;
                if (curve != null)
                {
                    obj.WaveLengthCurve = curve;
                }
                continue;
            }
            // Unrecognised numbers still create the instance and are then skipped by wire type.
            // For example, a stray field 4 is silently dropped here.
            if (obj == null)
            {
                global::TrollsModel.Rules.ProceduralPowerCurveRule created = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            reader.SkipField();
        }
        // This fallback covers a message with no fields, so an empty sub-item still returns a
        // usable instance with all members at their defaults, left null or zero by
        // GetUninitializedObject.
        if (obj == null)
        {
            global::TrollsModel.Rules.ProceduralPowerCurveRule fallback = (global::TrollsModel.Rules.ProceduralPowerCurveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ProceduralPowerCurveRule));
            ProtoReader.NoteObject(fallback, reader);
            obj = fallback;
        }
        return obj;
    }
}
