public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Writes one ApplyEffectRule as protobuf fields 1 to 12 and then 14 to 17, in ascending field
    /// order; number 13 is never written. Scalars holding their default (false, 0, null, Regular,
    /// None) are left out entirely. Read leaves a property untouched when its field is absent, so
    /// an omitted value comes back as whatever the receiving object already holds.
    /// </summary>
    private static void Write(TrollsModel.Rules.ApplyEffectRule value, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact runtime type is accepted, because only the members handled here are
        // written and a derived type's extra state would be lost. An instance of a subclass
        // reaches ThrowUnexpectedSubtype before any byte is written. A null value fails earlier,
        // at GetType, so callers must pass a non-null instance.
        if (((object)value.GetType()) != typeof(TrollsModel.Rules.ApplyEffectRule)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ApplyEffectRule), value.GetType());
        bool enabled = value.Enabled;
        // Field 1 appears only for true. A reader that finds no field 1 keeps whatever Enabled
        // already holds.
        if (enabled)
        {
            // Booleans use the varint wire type, so a true value costs a one-byte header plus a
            // one-byte payload.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(enabled, writer);
        }
        
        // Each list becomes a repeated field: one header and one length-delimited sub-message per
        // element, not a packed block. A null list and an empty list both write nothing, so the
        // reader cannot tell them apart.
        System.Collections.Generic.List<TrollsModel.Rules.ApplyBuffRule> buffs = value.Buffs;
        
        {
            if (buffs != null)
            {
                // The struct enumerator is used directly, so nothing is boxed. The list must not
                // change while it is walked, or MoveNext throws InvalidOperationException.
                System.Collections.Generic.List<TrollsModel.Rules.ApplyBuffRule>.Enumerator buffsEnumerator = buffs.GetEnumerator();
                
                try
                {
                    while (buffsEnumerator.MoveNext())
                    {
                        TrollsModel.Rules.ApplyBuffRule buff = buffsEnumerator.Current;
                        // The header is repeated for every element, so a list of three buffs
                        // produces three separate field-2 entries.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                        // StartSubItem and EndSubItem bracket the nested message so the writer can
                        // emit its length prefix once the body is known. Each StartSubItem must be
                        // closed by EndSubItem with the same token, in nesting order.
                        ProtoBuf.SubItemToken buffToken = ProtoBuf.ProtoWriter.StartSubItem(buff, writer);
                        // Overload resolution on the static element type picks the ApplyBuffRule
                        // writer, which writes the element's own fields inside the bracket.
                        Write(buff, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(buffToken, writer);
                    }
                }
                finally
                {
                    // Disposal runs even when an element's Write throws partway through the list.
                    buffsEnumerator.Dispose();
                }
            }
            else
            {;}
        }
        
        // Attacks follow the same repeated-field pattern as Buffs, under field 3.
        System.Collections.Generic.List<TrollsModel.Rules.ApplyAttackRule> attacks = value.Attacks;
        
        {
            if (attacks != null)
            {
                System.Collections.Generic.List<TrollsModel.Rules.ApplyAttackRule>.Enumerator attacksEnumerator = attacks.GetEnumerator();
                
                try
                {
                    while (attacksEnumerator.MoveNext())
                    {
                        TrollsModel.Rules.ApplyAttackRule attack = attacksEnumerator.Current;
                        // Field 3 with the length-delimited wire type, written once per attack
                        // element.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken attackToken = ProtoBuf.ProtoWriter.StartSubItem(attack, writer);
                        Write(attack, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(attackToken, writer);
                    }
                }
                finally
                {
                    attacksEnumerator.Dispose();
                }
            }
            else
            {;}
        }
        
        // Heals use field 4 and the same per-element bracketing.
        System.Collections.Generic.List<TrollsModel.Rules.ApplyHealRule> heals = value.Heals;
        
        {
            if (heals != null)
            {
                System.Collections.Generic.List<TrollsModel.Rules.ApplyHealRule>.Enumerator healsEnumerator = heals.GetEnumerator();
                
                try
                {
                    while (healsEnumerator.MoveNext())
                    {
                        TrollsModel.Rules.ApplyHealRule heal = healsEnumerator.Current;
                        // Each heal element goes through the ApplyHealRule writer below, which
                        // calls GetType first and therefore throws on a null element.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken healToken = ProtoBuf.ProtoWriter.StartSubItem(heal, writer);
                        Write(heal, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(healToken, writer);
                    }
                }
                finally
                {
                    healsEnumerator.Dispose();
                }
            }
            else
            {;}
        }
        
        // Spawns are written as repeated field 5; a null list contributes no bytes.
        System.Collections.Generic.List<TrollsModel.Rules.ApplySpawnRule> spawns = value.Spawns;
        
        {
            if (spawns != null)
            {
                System.Collections.Generic.List<TrollsModel.Rules.ApplySpawnRule>.Enumerator spawnsEnumerator = spawns.GetEnumerator();
                
                try
                {
                    while (spawnsEnumerator.MoveNext())
                    {
                        TrollsModel.Rules.ApplySpawnRule spawn = spawnsEnumerator.Current;
                        // One field-5 header and one length-prefixed sub-message per spawn, in
                        // list order.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken spawnToken = ProtoBuf.ProtoWriter.StartSubItem(spawn, writer);
                        Write(spawn, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(spawnToken, writer);
                    }
                }
                finally
                {
                    spawnsEnumerator.Dispose();
                }
            }
            else
            {;}
        }
        
        // Knockbacks are written as repeated field 6.
        System.Collections.Generic.List<TrollsModel.Rules.ApplyKnockbackRule> knockbacks = value.Knockbacks;
        
        {
            if (knockbacks != null)
            {
                System.Collections.Generic.List<TrollsModel.Rules.ApplyKnockbackRule>.Enumerator knockbacksEnumerator = knockbacks.GetEnumerator();
                
                try
                {
                    while (knockbacksEnumerator.MoveNext())
                    {
                        TrollsModel.Rules.ApplyKnockbackRule knockback = knockbacksEnumerator.Current;
                        // Header for each knockback element; order in the list is preserved on the
                        // wire.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken knockbackToken = ProtoBuf.ProtoWriter.StartSubItem(knockback, writer);
                        Write(knockback, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(knockbackToken, writer);
                    }
                }
                finally
                {
                    knockbacksEnumerator.Dispose();
                }
            }
            else
            {;}
        }
        
        // Globals are written as repeated field 7.
        System.Collections.Generic.List<TrollsModel.Rules.ModifyGlobalRule> globals = value.Globals;
        
        {
            if (globals != null)
            {
                System.Collections.Generic.List<TrollsModel.Rules.ModifyGlobalRule>.Enumerator globalsEnumerator = globals.GetEnumerator();
                
                try
                {
                    while (globalsEnumerator.MoveNext())
                    {
                        TrollsModel.Rules.ModifyGlobalRule globalRule = globalsEnumerator.Current;
                        // Header for each ModifyGlobalRule element, followed by its bracketed
                        // sub-message.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken globalToken = ProtoBuf.ProtoWriter.StartSubItem(globalRule, writer);
                        Write(globalRule, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(globalToken, writer);
                    }
                }
                finally
                {
                    globalsEnumerator.Dispose();
                }
            }
            else
            {;}
        }
        
        // Duration is a single nested message rather than a list: it is written at most once, as
        // field 8, and only when non-null.
        TrollsModel.Rules.DurationRule duration = value.Duration;
        
        if (duration != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken durationToken = ProtoBuf.ProtoWriter.StartSubItem(duration, writer);
            // Writes the duration's own fields inside the length-prefixed bracket opened just
            // above.
            Write(duration, writer);
            ProtoBuf.ProtoWriter.EndSubItem(durationToken, writer);
        }
        else
        {;}
        
        // Targeting is a single nested message, field 9, written only when present.
        TrollsModel.Rules.TargetingRule targeting = value.Targeting;
        
        if (targeting != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken targetingToken = ProtoBuf.ProtoWriter.StartSubItem(targeting, writer);
            Write(targeting, writer);
            ProtoBuf.ProtoWriter.EndSubItem(targetingToken, writer);
        }
        else
        {;}
        
        // Fx entries are written as repeated field 10 with the same enumerator and bracketing as
        // the other lists.
        System.Collections.Generic.List<TrollsModel.Rules.FxRule> fx = value.Fx;
        
        {
            if (fx != null)
            {
                System.Collections.Generic.List<TrollsModel.Rules.FxRule>.Enumerator fxEnumerator = fx.GetEnumerator();
                
                try
                {
                    while (fxEnumerator.MoveNext())
                    {
                        TrollsModel.Rules.FxRule fxRule = fxEnumerator.Current;
                        // One field-10 header per FxRule element.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
                        ProtoBuf.SubItemToken fxToken = ProtoBuf.ProtoWriter.StartSubItem(fxRule, writer);
                        Write(fxRule, writer);
                        ProtoBuf.ProtoWriter.EndSubItem(fxToken, writer);
                    }
                }
                finally
                {
                    fxEnumerator.Dispose();
                }
            }
            else
            {;}
        }
        
        // Strings use the length-delimited wire type with UTF-8 bytes. Null is omitted, but an
        // empty string is still written as a header plus a zero length, so it reads back as empty
        // rather than null.
        System.String ai = value.AI;
        
        if (ai != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(ai, writer);
        }
        else
        {;}
        
        System.Single chance = value.Chance;
        
        // 0F and -0F compare equal here, so both are omitted; NaN is not equal to 0F and is
        // written.
        if (chance != 0F)
        {
            // Fixed32 stores the float as exactly four bytes, whatever its value.
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(chance, writer);
        }
        else
        {;}
        
        TrollsModel.Rules.Death overrideDeath = value.OverrideDeath;
        
        // Regular is the default and is omitted.
        if (overrideDeath != TrollsModel.Rules.Death.Regular)
        {
            // The enum goes out as its Int32 value in varint form. Under standard protobuf
            // encoding a negative int32 takes ten bytes.
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
            TrollsModel.Rules.Death death = overrideDeath;
            
            ProtoBuf.ProtoWriter.WriteInt32((int)death, writer);
            
        }
        else
        {;}
        
        TrollsModel.Rules.ProjectileReaction projectileReaction = value.SetProjectileReaction;
        
        // None is the default and is omitted.
        if (projectileReaction != TrollsModel.Rules.ProjectileReaction.None)
        {
            // ProjectileReaction is written the same way under field 15, as its Int32 value.
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
            TrollsModel.Rules.ProjectileReaction reaction = projectileReaction;
            
            ProtoBuf.ProtoWriter.WriteInt32((int)reaction, writer);
            
        }
        else
        {;}
        
        // DebugMessage, field 16, follows the same null-omitted string rule as AI.
        System.String debugMessage = value.DebugMessage;
        
        if (debugMessage != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(debugMessage, writer);
        }
        else
        {;}
        
        System.Boolean dropUnit = value.DropUnit;
        
        // DropUnit is the last field written and, like Enabled, appears only when true.
        if (dropUnit)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(dropUnit, writer);
        }
        else
        {;}
    }

    /// <summary>
    /// Builds or fills an ApplyEffectRule from the fields of one message. When value is null, a new
    /// object is created on the first field, or at the end for an empty message. When value is
    /// non-null, present scalar fields overwrite it and list fields are appended to its existing
    /// lists, so Read merges into prior state rather than replacing it.
    /// </summary>
    private static TrollsModel.Rules.ApplyEffectRule Read(TrollsModel.Rules.ApplyEffectRule value, ProtoBuf.ProtoReader reader)
    {
        // These hold the last enum values read. They are declared outside the loop, and each field
        // 14 or 15 overwrites them before use.
        TrollsModel.Rules.Death death = default(TrollsModel.Rules.Death);
        TrollsModel.Rules.ProjectileReaction reaction = default(TrollsModel.Rules.ProjectileReaction);int field;
        
        // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends the
        // loop. Fields may arrive in any order and may repeat. A repeated scalar field overwrites
        // the earlier value: two field-12 entries carrying 0.5 and then 0.75 leave Chance at 0.75.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            System.Collections.Generic.List<TrollsModel.Rules.ApplyBuffRule> oldBuffs;
            System.Collections.Generic.List<TrollsModel.Rules.ApplyBuffRule> buffs;
            System.Collections.Generic.List<TrollsModel.Rules.ApplyAttackRule> oldAttacks;
            System.Collections.Generic.List<TrollsModel.Rules.ApplyAttackRule> attacks;
            System.Collections.Generic.List<TrollsModel.Rules.ApplyHealRule> oldHeals;
            System.Collections.Generic.List<TrollsModel.Rules.ApplyHealRule> heals;
            System.Collections.Generic.List<TrollsModel.Rules.ApplySpawnRule> oldSpawns;
            System.Collections.Generic.List<TrollsModel.Rules.ApplySpawnRule> spawns;
            System.Collections.Generic.List<TrollsModel.Rules.ApplyKnockbackRule> oldKnockbacks;
            System.Collections.Generic.List<TrollsModel.Rules.ApplyKnockbackRule> knockbacks;
            System.Collections.Generic.List<TrollsModel.Rules.ModifyGlobalRule> oldGlobals;
            System.Collections.Generic.List<TrollsModel.Rules.ModifyGlobalRule> globals;
            TrollsModel.Rules.DurationRule duration;
            TrollsModel.Rules.TargetingRule targeting;
            System.Collections.Generic.List<TrollsModel.Rules.FxRule> oldFx;
            System.Collections.Generic.List<TrollsModel.Rules.FxRule> fx;
            System.String text;
            System.Int32 number;
            ProtoBuf.SubItemToken token;
            if (field == 1)
            {
                // Creation waits for the first field so that a caller-supplied instance is reused.
                // GetUninitializedObject runs no constructor or field initializer, so every
                // instance field starts at its zero or null value.
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    // The new instance is registered with the reader before any of its fields are
                    // read.
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // Any nonzero varint reads as true.
                System.Boolean enabled = reader.ReadBoolean();
                value.Enabled = enabled;
            }
            else if (field == 2)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // Reading the current list lets entries for field 2 that are not adjacent
                // accumulate. With fields arriving as 2, 3, 2, the first run stores a new list and
                // the second run finds it and appends.
                buffs = value.Buffs;
                // The original reference is kept so the code can later tell whether a new list was
                // created.
                oldBuffs = buffs;
                
                // A new list is made only when none exists; otherwise elements are added to the
                // list already stored.
                if (((object)(buffs)) == null)
                    buffs = new System.Collections.Generic.List<TrollsModel.Rules.ApplyBuffRule>();
                
                // Records the field number just consumed (2) so the loop below can take any
                // immediately following field-2 entries.
                number = reader.FieldNumber;

                // This is a do-while because the first element's header is already consumed.
                // TryReadFieldHeader consumes the next header only when it is field 2 again,
                // leaving any other field for the outer loop.
                do
                {
                    System.Collections.Generic.List<TrollsModel.Rules.ApplyBuffRule> target = buffs;
                    // StartSubItem reads the length prefix and limits reading to this element.
                    // Passing null to Read makes it build a fresh element. EndSubItem then
                    // restores the outer limit.
                    token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    TrollsModel.Rules.ApplyBuffRule item = global::TrollsSerializer.Read((TrollsModel.Rules.ApplyBuffRule)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // Elements are appended in wire order, after any items the list already held.
                    target.Add(item);
                }
                while (reader.TryReadFieldHeader(number));
                
                // If the list is the one already stored, the elements were added in place and no
                // setter call is needed; null marks that case. For example, a null Buffs with two
                // adjacent entries gets a new two-item list assigned. A Buffs already holding one
                // item simply grows to three, without a setter call.
                buffs = (((object)(oldBuffs)) == ((object)(buffs))) ? null : buffs;
                
                if (((object)(buffs)) != null)
                {value.Buffs = buffs;}
                
                
                
            }
            else if (field == 3)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // Attacks use the same append-or-create scheme as Buffs, for field 3.
                attacks = value.Attacks;
                oldAttacks = attacks;
                
                if (((object)(attacks)) == null)
                    attacks = new System.Collections.Generic.List<TrollsModel.Rules.ApplyAttackRule>();
                
                // Field number 3, used to gather consecutive attack entries in one pass.
                number = reader.FieldNumber;

                do
                {
                    System.Collections.Generic.List<TrollsModel.Rules.ApplyAttackRule> target = attacks;
                    token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    TrollsModel.Rules.ApplyAttackRule item = global::TrollsSerializer.Read((TrollsModel.Rules.ApplyAttackRule)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    target.Add(item);
                }
                while (reader.TryReadFieldHeader(number));
                
                // Null here means the attacks were appended to the existing list, so the setter is
                // skipped.
                attacks = (((object)(oldAttacks)) == ((object)(attacks))) ? null : attacks;
                
                if (((object)(attacks)) != null)
                {value.Attacks = attacks;}
                
                
                
            }
            else if (field == 4)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // Heals, field 4, are merged the same way into any list already present.
                heals = value.Heals;
                oldHeals = heals;
                
                if (((object)(heals)) == null)
                    heals = new System.Collections.Generic.List<TrollsModel.Rules.ApplyHealRule>();
                
                number = reader.FieldNumber;

                do
                {
                    System.Collections.Generic.List<TrollsModel.Rules.ApplyHealRule> target = heals;
                    token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // The ApplyHealRule reader below never returns null, so every entry on the
                    // wire adds one element.
                    TrollsModel.Rules.ApplyHealRule item = global::TrollsSerializer.Read((TrollsModel.Rules.ApplyHealRule)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    target.Add(item);
                }
                while (reader.TryReadFieldHeader(number));
                
                // The setter runs only when a new heals list was created.
                heals = (((object)(oldHeals)) == ((object)(heals))) ? null : heals;
                
                if (((object)(heals)) != null)
                {value.Heals = heals;}
                
                
                
            }
            else if (field == 5)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // Spawns, field 5, follow the same append-or-create scheme.
                spawns = value.Spawns;
                oldSpawns = spawns;
                
                if (((object)(spawns)) == null)
                    spawns = new System.Collections.Generic.List<TrollsModel.Rules.ApplySpawnRule>();
                
                number = reader.FieldNumber;

                do
                {
                    System.Collections.Generic.List<TrollsModel.Rules.ApplySpawnRule> target = spawns;
                    token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    TrollsModel.Rules.ApplySpawnRule item = global::TrollsSerializer.Read((TrollsModel.Rules.ApplySpawnRule)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    target.Add(item);
                }
                while (reader.TryReadFieldHeader(number));
                
                // Skips the setter when the spawns were appended in place.
                spawns = (((object)(oldSpawns)) == ((object)(spawns))) ? null : spawns;
                
                if (((object)(spawns)) != null)
                {value.Spawns = spawns;}
                
                
                
            }
            else if (field == 6)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // Knockbacks, field 6, follow the same scheme.
                knockbacks = value.Knockbacks;
                oldKnockbacks = knockbacks;
                
                if (((object)(knockbacks)) == null)
                    knockbacks = new System.Collections.Generic.List<TrollsModel.Rules.ApplyKnockbackRule>();
                
                number = reader.FieldNumber;

                do
                {
                    System.Collections.Generic.List<TrollsModel.Rules.ApplyKnockbackRule> target = knockbacks;
                    token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    TrollsModel.Rules.ApplyKnockbackRule item = global::TrollsSerializer.Read((TrollsModel.Rules.ApplyKnockbackRule)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    target.Add(item);
                }
                while (reader.TryReadFieldHeader(number));
                
                // The setter is called only for a newly created knockback list.
                knockbacks = (((object)(oldKnockbacks)) == ((object)(knockbacks))) ? null : knockbacks;
                
                if (((object)(knockbacks)) != null)
                {value.Knockbacks = knockbacks;}
                
                
                
            }
            else if (field == 7)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // Globals, field 7, follow the same scheme.
                globals = value.Globals;
                oldGlobals = globals;
                
                if (((object)(globals)) == null)
                    globals = new System.Collections.Generic.List<TrollsModel.Rules.ModifyGlobalRule>();
                
                number = reader.FieldNumber;

                do
                {
                    System.Collections.Generic.List<TrollsModel.Rules.ModifyGlobalRule> target = globals;
                    token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    TrollsModel.Rules.ModifyGlobalRule item = global::TrollsSerializer.Read((TrollsModel.Rules.ModifyGlobalRule)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    target.Add(item);
                }
                while (reader.TryReadFieldHeader(number));
                
                // Skips the setter when elements went into the existing globals list.
                globals = (((object)(oldGlobals)) == ((object)(globals))) ? null : globals;
                
                if (((object)(globals)) != null)
                {value.Globals = globals;}
                
                
                
            }
            else if (field == 8)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // The existing Duration is passed to the nested Read, so a second field-8 entry
                // merges into the first instead of replacing it.
                TrollsModel.Rules.DurationRule existingDuration = value.Duration;
                
                token = ProtoBuf.ProtoReader.StartSubItem(reader);
                // Reads the duration's fields within the limits set by StartSubItem.
                TrollsModel.Rules.DurationRule readDuration = global::TrollsSerializer.Read(existingDuration, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                
                duration = readDuration;
                
                // The property is assigned only when the nested read produced an object.
                if (((object)(duration)) != null)
                {value.Duration = duration;}
                
                
                
            }
            else if (field == 9)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // The existing Targeting is passed in so repeated field-9 entries merge, just as
                // for Duration.
                TrollsModel.Rules.TargetingRule existingTargeting = value.Targeting;
                
                token = ProtoBuf.ProtoReader.StartSubItem(reader);
                TrollsModel.Rules.TargetingRule readTargeting = global::TrollsSerializer.Read(existingTargeting, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                
                targeting = readTargeting;
                
                if (((object)(targeting)) != null)
                {value.Targeting = targeting;}
                
                
                
            }
            else if (field == 10)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // Fx, field 10, uses the same append-or-create list handling.
                fx = value.Fx;
                oldFx = fx;
                
                if (((object)(fx)) == null)
                    fx = new System.Collections.Generic.List<TrollsModel.Rules.FxRule>();
                
                number = reader.FieldNumber;

                do
                {
                    System.Collections.Generic.List<TrollsModel.Rules.FxRule> target = fx;
                    token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    TrollsModel.Rules.FxRule item = global::TrollsSerializer.Read((TrollsModel.Rules.FxRule)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    target.Add(item);
                }
                while (reader.TryReadFieldHeader(number));
                
                // The setter runs only when a new fx list was created.
                fx = (((object)(oldFx)) == ((object)(fx))) ? null : fx;
                
                if (((object)(fx)) != null)
                {value.Fx = fx;}
                
                
                
            }
            else if (field == 11)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // A later field-11 entry replaces an earlier AI value.
                text = reader.ReadString();
                
                if (((object)(text)) != null)
                {value.AI = text;}
                
                
                
            }
            else if (field == 12)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // ReadSingle consumes exactly four bytes, matching the Fixed32 written for field
                // 12.
                System.Single chance = reader.ReadSingle();
                value.Chance = chance;
            }
            else if (field == 14)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                {
                // Any int32 is accepted and cast. A number with no named enum member is stored as
                // is and not rejected.
                number = reader.ReadInt32();
                death = (TrollsModel.Rules.Death)number;}
                // Since field 14 is only written when the value is not Regular, a 0 here only comes
                // from payloads written by some other writer.
                TrollsModel.Rules.Death overrideDeath = death;

                value.OverrideDeath = overrideDeath;
            }
            else if (field == 15)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                {
                // The same unchecked cast applies to ProjectileReaction values.
                number = reader.ReadInt32();
                reaction = (TrollsModel.Rules.ProjectileReaction)number;}
                TrollsModel.Rules.ProjectileReaction projectileReaction = reaction;

                value.SetProjectileReaction = projectileReaction;
            }
            else if (field == 16)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // DebugMessage is read like AI; the last occurrence wins.
                text = reader.ReadString();
                
                if (((object)(text)) != null)
                {value.DebugMessage = text;}
                
                
                
            }
            else if (field == 17)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // DropUnit is overwritten by each field-17 entry.
                System.Boolean dropUnit = reader.ReadBoolean();
                value.DropUnit = dropUnit;
            }
            else
            {
                // Unknown field numbers, including 13, are skipped according to their wire type,
                // so extra fields do not stop the read. The object is still created first.
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                reader.SkipField();
            }
                
            
        }
        
        // A zero-length message never enters the loop. This block makes Read return an instance
        // rather than null, so an element written with every field at its default still comes back
        // as an object.
        if (((object)(value)) == null)
        {
            TrollsModel.Rules.ApplyEffectRule created = (TrollsModel.Rules.ApplyEffectRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyEffectRule));
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        
        return value;
    }
    /// <summary>
    /// Writes one ApplyHealRule as up to four fields in ascending order, omitting each field whose
    /// value is its default.
    /// </summary>
    private static void Write(TrollsModel.Rules.ApplyHealRule value, ProtoBuf.ProtoWriter writer)
    {
        // The same exact-type check as for ApplyEffectRule. A null value throws at GetType, which
        // is why Heals must not contain null elements.
        if (((object)value.GetType()) != typeof(TrollsModel.Rules.ApplyHealRule)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ApplyHealRule), value.GetType());
        bool enabled = value.Enabled;
        if (enabled)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(enabled, writer);
        }
        
        // Targeting is field 2, written as a bracketed nested message only when non-null.
        TrollsModel.Rules.TargetingRule targeting = value.Targeting;
        
        if (targeting != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken targetingToken = ProtoBuf.ProtoWriter.StartSubItem(targeting, writer);
            Write(targeting, writer);
            ProtoBuf.ProtoWriter.EndSubItem(targetingToken, writer);
        }
        else
        {;}
        
        // Heal is written as an Int32 varint and omitted when 0. A negative heal takes ten bytes
        // under standard protobuf varint encoding.
        System.Int32 heal = value.Heal;
        
        if (heal != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(heal, writer);
        }
        else
        {;}
        
        System.Single delay = value.Delay;
        
        // As with Chance, both 0F and -0F are omitted and NaN is written.
        if (delay != 0F)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(delay, writer);
        }
        else
        {;}
    }

    /// <summary>
    /// Uses the same lazy-create and merge rules as the ApplyEffectRule reader. It never returns
    /// null, because an empty message still yields a new instance at the end.
    /// </summary>
    private static TrollsModel.Rules.ApplyHealRule Read(TrollsModel.Rules.ApplyHealRule value, ProtoBuf.ProtoReader reader)
    {int field;
        
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            ProtoBuf.SubItemToken token;
            if (field == 1)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyHealRule created = (TrollsModel.Rules.ApplyHealRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyHealRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                System.Boolean enabled = reader.ReadBoolean();
                // The last field-1 entry wins if the field repeats.
                value.Enabled = enabled;
            }
            else if (field == 2)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyHealRule created = (TrollsModel.Rules.ApplyHealRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyHealRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // The existing Targeting is passed in so a repeated field 2 merges into it.
                TrollsModel.Rules.TargetingRule existingTargeting = value.Targeting;
                
                token = ProtoBuf.ProtoReader.StartSubItem(reader);
                TrollsModel.Rules.TargetingRule readTargeting = global::TrollsSerializer.Read(existingTargeting, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                
                TrollsModel.Rules.TargetingRule targeting = readTargeting;
                
                // The property is assigned only when the nested read returned an object.
                if (((object)(targeting)) != null)
                {value.Targeting = targeting;}
                
                
                
            }
            else if (field == 3)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyHealRule created = (TrollsModel.Rules.ApplyHealRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyHealRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // ReadInt32 accepts the full int range, negatives included, matching WriteInt32 in
                // the writer.
                System.Int32 heal = reader.ReadInt32();
                value.Heal = heal;
            }
            else if (field == 4)
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyHealRule created = (TrollsModel.Rules.ApplyHealRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyHealRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // Four fixed bytes, matching the Fixed32 field written for Delay.
                System.Single delay = reader.ReadSingle();
                value.Delay = delay;
            }
            else
            {
                if (((object)(value)) == null)
                {
                    TrollsModel.Rules.ApplyHealRule created = (TrollsModel.Rules.ApplyHealRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyHealRule));
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                
                // Unknown fields are skipped so the remaining known fields still load.
                reader.SkipField();
            }
                
            
        }
        
        // An empty heal message reaches this point with value still null and gets a fresh
        // instance, so the caller always receives an object.
        if (((object)(value)) == null)
        {
            TrollsModel.Rules.ApplyHealRule created = (TrollsModel.Rules.ApplyHealRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ApplyHealRule));
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        
        return value;
    }
}
