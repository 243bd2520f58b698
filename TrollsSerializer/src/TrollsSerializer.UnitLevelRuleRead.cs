/*
 * Reads a UnitLevelRule from a protobuf-net reader, either building a new object or merging the
 * stream into one passed in. A loop pulls field headers until the reader returns zero and sends
 * each field number to a case. A case either stores a scalar, reads a nested message through
 * another Read overload, or appends repeated entries to a list, dictionary or array. The object is
 * created lazily without running its constructor, and it is registered with the reader before any
 * field is stored on it. Each nested read is wrapped in a StartSubItem/EndSubItem pair, and field
 * numbers with no case are skipped rather than rejected.
 */
using TrollsModel.Rules;
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class TrollsSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Passing a non-null instance merges into it: scalars and nested objects found in the stream
    /// overwrite, and collections gain entries, while absent fields keep their current values. The
    /// method never returns null, even for an empty message.
    /// </summary>
    private static global::TrollsModel.Rules.UnitLevelRule Read(global::TrollsModel.Rules.UnitLevelRule instance, global::ProtoBuf.ProtoReader source)
    {
        // Holds the current field number; protobuf field numbers are positive, so zero is reserved
        // to signal the end of the data.
        int num;
        // ReadFieldHeader returns 0 at the end of the current message, so the loop stops at the
        // end of the stream or, when called inside a sub-item, at that sub-item's length limit set
        // by the caller's StartSubItem.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // Declared once outside the switch and reused only by field 1.
            string num3;
            // Field numbers run 1–38 with gaps (9, 15–18, 20–22, 27, 33 and others), and they may
            // arrive in any order. Any number without a case falls through to the skip code after
            // the switch.
            switch (num)
            {
                case 1:
                    {
                        // Each case repeats this lazy creation, so the object exists before the
                        // first store whichever field comes first. If the caller supplied an
                        // instance, it is used as is.
                        if (instance == null)
                        {
                            // GetUninitializedObject allocates without calling any constructor, so
                            // constructor-set defaults, including collection properties, are not
                            // applied. That is why the collection cases below check for null
                            // before adding.
                            TrollsModel.Rules.UnitLevelRule local = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            // NoteObject registers the new object with the reader's reference
                            // tracking. It happens before any nested read so that a nested
                            // reference back to this object can resolve to it.
                            global::ProtoBuf.ProtoReader.NoteObject((object) local, source);
                            instance = local;
                        }
                        // A null result leaves the existing Name untouched, so a merge never
                        // clears a name that was already set.
                        num3 = source.ReadString();
                        if (num3 != null)
                        {
                            instance.Name = num3;
                        }
                        continue;
                    }
                case 2:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local2 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local2, source);
                            instance = local2;
                        }
                        // ReadInt32 decodes according to the wire type in the header just read, so
                        // one call handles varint and fixed-width encodings.
                        int num4 = source.ReadInt32();
                        instance.Index = num4;
                        continue;
                    }
                case 3:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local3 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local3, source);
                            instance = local3;
                        }
                        // The current Enemy is passed down so the nested Read merges into it; if
                        // it is null, the nested Read builds a new one.
                        global::TrollsModel.Rules.EnemyUnitLevelRule member8 = instance.Enemy;
                        // StartSubItem limits the reader to the length-prefixed nested message.
                        // The returned token must be handed to EndSubItem after the nested Read,
                        // or the outer loop would go on reading inside the child's bytes.
                        global::ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::TrollsModel.Rules.EnemyUnitLevelRule local7 = Read(member8, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token7, source);
                        global::TrollsModel.Rules.EnemyUnitLevelRule local8 = local7;
                        // Enemy is only assigned when the nested Read gave an object back, so a
                        // null result cannot wipe out an existing value.
                        if (local7 != null)
                        {
                            instance.Enemy = local8;
                        }
                        continue;
                    }
                case 4:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local9 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local9, source);
                            instance = local9;
                        }
                        // Same merge-into-existing pattern as field 3, applied to the Player
                        // sub-message with its own Read overload.
                        global::TrollsModel.Rules.PlayerUnitLevelRule member14 = instance.Player;
                        global::ProtoBuf.SubItemToken token11 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::TrollsModel.Rules.PlayerUnitLevelRule local13 = Read(member14, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token11, source);
                        global::TrollsModel.Rules.PlayerUnitLevelRule local14 = local13;
                        if (local13 != null)
                        {
                            instance.Player = local14;
                        }
                        continue;
                    }
                case 5:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local15 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local15, source);
                            instance = local15;
                        }
                        int num5 = source.ReadInt32();
                        instance.Health = num5;
                        continue;
                    }
                case 6:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local16 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local16, source);
                            instance = local16;
                        }
                        // ReadSingle yields a 32-bit float; the float fields below (Speed, delays,
                        // factors, bonuses) all use it.
                        float num6 = source.ReadSingle();
                        instance.Speed = num6;
                        continue;
                    }
                case 7:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local17 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local17, source);
                            instance = local17;
                        }
                        float num7 = source.ReadSingle();
                        instance.RegenerationDelay = num7;
                        continue;
                    }
                case 8:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local18 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local18, source);
                            instance = local18;
                        }
                        int num8 = source.ReadInt32();
                        instance.RegenerationHealthPerSecond = num8;
                        continue;
                    }
                // Field 9 has no case, so a field 9 in the stream is skipped by the code after the
                // switch.
                case 10:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local19 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local19, source);
                            instance = local19;
                        }
                        int num9 = source.ReadInt32();
                        instance.HealthLeech = num9;
                        continue;
                    }
                case 11:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local20 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local20, source);
                            instance = local20;
                        }
                        float num10 = source.ReadSingle();
                        instance.HealthLeechFactor = num10;
                        continue;
                    }
                case 12:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local21 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local21, source);
                            instance = local21;
                        }
                        // Keeps the original reference in member19 before any replacement, so that
                        // later it can tell whether a new dictionary was created here.
                        Dictionary<string, AbilityRule> member18 = instance.Abilities;
                        Dictionary<string, global::TrollsModel.Rules.AbilityRule> member19 = member18;
                        // Because the object may have been built without a constructor, Abilities
                        // can be null. In that case a fresh dictionary is filled and later
                        // assigned; otherwise entries go into the existing one.
                        bool flag2 = member18 == null;
                        if (flag2)
                        {
                            member18 = new Dictionary<string, AbilityRule>();
                        }
                        // Captures the field number so the do/while can consume consecutive
                        // repeats of field 12. An occurrence that arrives after some other field
                        // re-enters this case and starts again from whatever Abilities then
                        // returns.
                        int num5 = source.FieldNumber;
                        do
                        {
                            Dictionary<string, global::TrollsModel.Rules.AbilityRule> local24 = member18;
                            // Each entry is a nested map-entry message decoded into a key/value
                            // pair by the KeyValuePair Read overload, starting from a default
                            // pair.
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AbilityRule> local25 = new global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AbilityRule>();
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AbilityRule> pair;
                            // Each map entry is its own length-prefixed sub-message, so every pair
                            // gets its own StartSubItem/EndSubItem bracket inside the loop.
                            global::ProtoBuf.SubItemToken token22 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AbilityRule> local23 = Read(local25, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token22, source);
                            // Adding through ICollection of pairs makes Dictionary throw
                            // ArgumentException if a key is already present. A stream that repeats
                            // an ability name, or that adds a name already in a merged instance,
                            // fails the read instead of overwriting.
                            pair = local23;
                            ((System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AbilityRule>>) local24).Add(pair);
                        }
                        while (source.TryReadFieldHeader(num5));
                        // If the dictionary is the same object as before, entries were added in
                        // place and nothing needs assigning. Only a newly created dictionary is
                        // written back, which avoids calling the setter with its own value.
                        Dictionary<string, global::TrollsModel.Rules.AbilityRule> local26 = (object) member19 == (object) member18 ? null : member18;
                        Dictionary<string, global::TrollsModel.Rules.AbilityRule> local27 = local26;
                        if (local26 != null)
                        {
                            instance.Abilities = local27;
                        }
                        continue;
                    }
                case 13:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local10 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local10, source);
                            instance = local10;
                        }
                        float num11 = source.ReadSingle();
                        instance.AttackSpeedBonus = num11;
                        continue;
                    }
                case 14:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local11 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local11, source);
                            instance = local11;
                        }
                        float num12 = source.ReadSingle();
                        instance.MoveSpeedBonus = num12;
                        continue;
                    }
                case 19:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local28 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local28, source);
                            instance = local28;
                        }
                        int num13 = source.ReadInt32();
                        instance.ReflectMeleeDamage = num13;
                        continue;
                    }
                case 23:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local36 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local36, source);
                            instance = local36;
                        }
                        // Same null-or-existing pattern as the dictionaries, for a list of plain
                        // strings.
                        List<string> member32 = instance.BuffImmunities;
                        List<string> member33 = member32;
                        bool flag6 = member32 == null;
                        if (flag6)
                        {
                            member32 = new List<string>();
                        }
                        // Each BuffImmunities string is a separate field-23 entry;
                        // TryReadFieldHeader consumes the next header only when it is field 23
                        // again, otherwise it leaves that header for the outer loop.
                        int num5 = source.FieldNumber;
                        do
                        {
                            // Strings are read directly, with no sub-item bracket, because a
                            // string is a length-prefixed scalar rather than a nested message.
                            member32.Add(source.ReadString());
                        }
                        while (source.TryReadFieldHeader(num5));
                        // Assigns back only when a new list was created; a pre-existing list
                        // already holds the appended strings.
                        List<string> local37 = (object) member33 == (object) member32 ? null : member32;
                        if (local37 != null)
                        {
                            instance.BuffImmunities = local37;
                        }
                        continue;
                    }
                case 24:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local46 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local46, source);
                            instance = local46;
                        }
                        float num14 = source.ReadSingle();
                        instance.Lifetime = num14;
                        continue;
                    }
                case 25:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local47 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local47, source);
                            instance = local47;
                        }
                        float num15 = source.ReadSingle();
                        instance.MinimumHealth = num15;
                        continue;
                    }
                case 26:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local48 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local48, source);
                            instance = local48;
                        }
                        float num16 = source.ReadSingle();
                        instance.LeapHeight = num16;
                        continue;
                    }
                case 28:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local49 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local49, source);
                            instance = local49;
                        }
                        // Same logic as field 12, for the AI map; duplicate keys throw in the same
                        // way when added through the ICollection interface.
                        Dictionary<string, AIRule> member50 = instance.AI;
                        Dictionary<string, global::TrollsModel.Rules.AIRule> member51 = member50;
                        bool flag10 = member50 == null;
                        if (flag10)
                        {
                            member50 = new Dictionary<string, AIRule>();
                        }
                        int num5 = source.FieldNumber;
                        do
                        {
                            Dictionary<string, global::TrollsModel.Rules.AIRule> local53 = member50;
                            // A default pair is the starting point, and the KeyValuePair Read
                            // overload fills in both key and AIRule value from the entry message.
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AIRule> local54 = new global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AIRule>();
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AIRule> pair2;
                            global::ProtoBuf.SubItemToken token51 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AIRule> local52 = Read(local54, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token51, source);
                            pair2 = local52;
                            ((System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AIRule>>) local53).Add(pair2);
                        }
                        while (source.TryReadFieldHeader(num5));
                        // Reference comparison, not content comparison: only a dictionary created
                        // above counts as new.
                        Dictionary<string, global::TrollsModel.Rules.AIRule> local55 = (object) member51 == (object) member50 ? null : member50;
                        Dictionary<string, global::TrollsModel.Rules.AIRule> local56 = local55;
                        if (local55 != null)
                        {
                            instance.AI = local56;
                        }
                        continue;
                    }
                case 29:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local40 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local40, source);
                            instance = local40;
                        }
                        float num17 = source.ReadSingle();
                        instance.CriticalChance = num17;
                        continue;
                    }
                case 30:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local57 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local57, source);
                            instance = local57;
                        }
                        int num18 = source.ReadInt32();
                        instance.InitialRechargeTime = num18;
                        continue;
                    }
                case 31:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local58 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local58, source);
                            instance = local58;
                        }
                        int num19 = source.ReadInt32();
                        instance.RechargeTime = num19;
                        continue;
                    }
                case 32:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local59 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local59, source);
                            instance = local59;
                        }
                        int num20 = source.ReadInt32();
                        instance.MojoCost = num20;
                        continue;
                    }
                case 34:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local60 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local60, source);
                            instance = local60;
                        }
                        int num21 = source.ReadInt32();
                        instance.Damage = num21;
                        continue;
                    }
                case 35:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local61 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local61, source);
                            instance = local61;
                        }
                        // Upgrades follows the list pattern; a merge appends new upgrade rules
                        // after any already present and does not replace them.
                        List<LevelUpgradeRule> member62 = instance.Upgrades;
                        List<global::TrollsModel.Rules.LevelUpgradeRule> member63 = member62;
                        bool flag14 = member62 == null;
                        if (flag14)
                        {
                            member62 = new List<LevelUpgradeRule>();
                        }
                        int num5 = source.FieldNumber;
                        do
                        {
                            List<global::TrollsModel.Rules.LevelUpgradeRule> local64 = member62;
                            global::ProtoBuf.SubItemToken token62 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Passing null makes every element a newly built LevelUpgradeRule, so
                            // list elements are never merged with existing ones.
                            global::TrollsModel.Rules.LevelUpgradeRule local65 = Read((TrollsModel.Rules.LevelUpgradeRule) null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token62, source);
                            global::TrollsModel.Rules.LevelUpgradeRule item = local65;
                            local64.Add(item);
                        }
                        while (source.TryReadFieldHeader(num5));
                        // Writes the list back only when it was created here because Upgrades was
                        // null.
                        List<global::TrollsModel.Rules.LevelUpgradeRule> local66 = (object) member63 == (object) member62 ? null : member62;
                        if (local66 != null)
                        {
                            instance.Upgrades = local66;
                        }
                        continue;
                    }
                case 36:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local72 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local72, source);
                            instance = local72;
                        }
                        // Same list-append pattern as Upgrades, for Stats.
                        List<LevelStatRule> member73 = instance.Stats;
                        List<global::TrollsModel.Rules.LevelStatRule> member74 = member73;
                        bool flag17 = member73 == null;
                        if (flag17)
                        {
                            member73 = new List<LevelStatRule>();
                        }
                        int num5 = source.FieldNumber;
                        do
                        {
                            List<global::TrollsModel.Rules.LevelStatRule> local75 = member73;
                            global::ProtoBuf.SubItemToken token73 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each stat element is read fresh from its own bracketed sub-message
                            // and appended in stream order.
                            global::TrollsModel.Rules.LevelStatRule local76 = Read((TrollsModel.Rules.LevelStatRule) null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token73, source);
                            global::TrollsModel.Rules.LevelStatRule item2 = local76;
                            local75.Add(item2);
                        }
                        while (source.TryReadFieldHeader(num5));
                        List<global::TrollsModel.Rules.LevelStatRule> local77 = (object) member74 == (object) member73 ? null : member73;
                        if (local77 != null)
                        {
                            instance.Stats = local77;
                        }
                        continue;
                    }
                case 37:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local78 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local78, source);
                            instance = local78;
                        }
                        // Same list-append pattern, for Triggers.
                        List<TriggerRule> member79 = instance.Triggers;
                        List<global::TrollsModel.Rules.TriggerRule> member80 = member79;
                        bool flag19 = member79 == null;
                        if (flag19)
                        {
                            member79 = new List<TriggerRule>();
                        }
                        int num5 = source.FieldNumber;
                        do
                        {
                            List<global::TrollsModel.Rules.TriggerRule> local81 = member79;
                            global::ProtoBuf.SubItemToken token74 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each trigger element is decoded into a new object with null as the
                            // starting instance.
                            global::TrollsModel.Rules.TriggerRule local82 = Read((TrollsModel.Rules.TriggerRule) null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token74, source);
                            global::TrollsModel.Rules.TriggerRule item3 = local82;
                            local81.Add(item3);
                        }
                        while (source.TryReadFieldHeader(num5));
                        List<global::TrollsModel.Rules.TriggerRule> local83 = (object) member80 == (object) member79 ? null : member79;
                        if (local83 != null)
                        {
                            instance.Triggers = local83;
                        }
                        continue;
                    }
                case 38:
                    {
                        if (instance == null)
                        {
                            TrollsModel.Rules.UnitLevelRule local84 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                            global::ProtoBuf.ProtoReader.NoteObject((object) local84, source);
                            instance = local84;
                        }
                        // Resistances is an array and cannot grow in place, so entries are first
                        // gathered in a temporary list and then joined with the existing array.
                        DamageTypeResistance[] member85 = instance.Resistances;
                        List<DamageTypeResistance> list8 = new List<DamageTypeResistance>();
                        // Consecutive field-38 entries are collected here. A later, separate run
                        // of field 38 repeats the whole process against the array produced by the
                        // earlier run, so entries keep building up.
                        int num5 = source.FieldNumber;
                        do
                        {
                            List<DamageTypeResistance> local87 = list8;
                            global::ProtoBuf.SubItemToken token75 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each resistance is a nested message read into a new object.
                            global::TrollsModel.Rules.DamageTypeResistance local88 = Read((TrollsModel.Rules.DamageTypeResistance) null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token75, source);
                            global::TrollsModel.Rules.DamageTypeResistance item4 = local88;
                            local87.Add(item4);
                        }
                        while (source.TryReadFieldHeader(num5));
                        DamageTypeResistance[] local89 = member85;
                        // Existing length is 0 when the array is null. Example: existing array of
                        // 2, 3 read now, gives a new array of 5; the old items go to indexes 0–1
                        // and the new ones to 2–4.
                        int num23 = (local89 == null) ? 0 : local89.Length;
                        // num5 is reused here as the copy offset; the field number it held is no
                        // longer needed once the do/while has finished.
                        num5 = num23;
                        DamageTypeResistance[] local90 = new DamageTypeResistance[num23 + list8.Count];
                        // Copying is skipped for a null or empty existing array, which also avoids
                        // calling CopyTo on null.
                        if (num5 != 0)
                        {
                            member85.CopyTo(local90, 0);
                        }
                        // New entries always go after the existing ones, so a merge keeps both the
                        // old and the new resistances in order.
                        list8.CopyTo(local90, num5);
                        DamageTypeResistance[] local91 = local90;
                        if (local90 != null)
                        {
                            // The property always gets a new array, unlike the list and dictionary
                            // cases, because the combined contents live in a different object.
                            instance.Resistances = local91;
                        }
                        continue;
                    }
            }
            // Reached only for field numbers with no case. The object is still created, so a
            // message made only of unknown fields still gives back an instance.
            if (instance == null)
            {
                TrollsModel.Rules.UnitLevelRule local98 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
                global::ProtoBuf.ProtoReader.NoteObject((object) local98, source);
                instance = local98;
            }
            // SkipField moves past the unknown field's payload according to its wire type, so the
            // next ReadFieldHeader lands on the next field.
            source.SkipField();
        }
        // Covers an empty message with no fields at all, so callers always get a non-null
        // UnitLevelRule.
        if (instance == null)
        {
            TrollsModel.Rules.UnitLevelRule local100 = (TrollsModel.Rules.UnitLevelRule) global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.UnitLevelRule));
            global::ProtoBuf.ProtoReader.NoteObject((object) local100, source);
            instance = local100;
        }
        // Returns either the caller's instance, filled in, or the one created here; a caller
        // passing an instance can rely on getting that same object back.
        return instance;
    }
}
