/*
 * Converts projectile rules to and from the protobuf wire format and writes provided-upgrade
 * rules, as part of a protobuf-net TypeModel partial class. Each Write method emits its fields in
 * ascending field-number order and skips values that equal their default, such as null, zero,
 * false or the enum's default member. Nested targeting rules and effect entries go through other
 * Write and Read overloads of the same class, each wrapped in a length-prefixed sub-item. The
 * projectile Read method walks field headers in whatever order they arrive and fills either a
 * caller-supplied instance or one it creates on demand, so a message written here reads back into
 * the same non-default values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Writes the fields of one ProjectileRule into dest, which the caller has already positioned
    /// inside a message or sub-item. Fields 1 to 14 are emitted only when they differ from their
    /// default, so an object with every value at its default produces zero bytes.
    /// </summary>
    private static void Write(TrollsModel.Rules.ProjectileRule obj, ProtoBuf.ProtoWriter dest)
    {
        // Only the exact ProjectileRule type is accepted. An instance of a derived class makes
        // ThrowUnexpectedSubtype throw before anything is written, so no partial output is left in
        // dest.
        if(ReferenceEquals(obj.GetType(), typeof(TrollsModel.Rules.ProjectileRule))) { } else TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ProjectileRule), obj.GetType());
        string val = obj.Name;
        if (val != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(val, dest);
        }
        TrollsModel.Rules.ProjectileType val2 = obj.Type;
        // Default is the default and is omitted. An absent field 2 leaves Type at the zeroed state
        // of the uninitialized object.
        if (val2 != TrollsModel.Rules.ProjectileType.Default)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32((int)val2, dest);
        }
        float val3 = obj.Speed;
        // The comparison uses float equality. Negative zero equals 0.0F and is omitted, so it
        // reads back as positive zero, while NaN is never equal to 0.0F and is always written.
        if (val3 != 0.0F)
        {
            // Fixed32 means every written float takes four bytes after its header, whatever its
            // magnitude.
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(val3, dest);
        }
        bool val4 = obj.Return;
        // A bool is written only when true. A false value and an absent field read back the same
        // way.
        if (val4)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(val4, dest);
        }
        float val5 = obj.Range;
        if (val5 != 0.0F)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(val5, dest);
        }
        List<TrollsModel.Rules.ApplyEffectRule> val6 = obj.Effects;
        if (val6 != null)
        {            List<TrollsModel.Rules.ApplyEffectRule>.Enumerator val7 = val6.GetEnumerator();
            try {
                // Changing the list while this loop runs makes MoveNext throw. The finally block
                // still disposes the enumerator in that case.
                while (val7.MoveNext())
                {
                    TrollsModel.Rules.ApplyEffectRule val8 = val7.Current;
             ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
             // StartSubItem and EndSubItem bracket the nested write so its byte length can be
             // prefixed. Every StartSubItem must be paired with its EndSubItem, or dest is left in
             // a broken state.
             SubItemToken val9 = ProtoWriter.StartSubItem(val8, dest);
                    Write((TrollsModel.Rules.ApplyEffectRule)val8, dest);
                    ProtoWriter.EndSubItem(val9, dest);
                }
            }
            finally
            {
                ((IDisposable)val7).Dispose();
            }
        }
        // Targeting and Retargeting (field 10) are written the same way. A null reference writes
        // nothing, and a non-null rule is written as a nested message even if all its fields are
        // at their defaults.
        TrollsModel.Rules.TargetingRule val10 = obj.Targeting;
        if (val10 != null)
        {
             ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
             SubItemToken val11 = ProtoWriter.StartSubItem(val10, dest);
            Write((TrollsModel.Rules.TargetingRule)val10, dest);
            ProtoWriter.EndSubItem(val11, dest);
        }
        int val12 = obj.Charges;
        if (val12 != 0)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            // Variant-encoded Int32 values that are negative are sign-extended, so a value such as
            // -1 takes ten bytes on the wire, while a value such as 3 takes one.
            ProtoWriter.WriteInt32(val12, dest);
        }
        int val13 = obj.Bounces;
        if (val13 != 0)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val13, dest);
        }
        TrollsModel.Rules.TargetingRule val14 = obj.Retargeting;
        if (val14 != null)
        {
             ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
             SubItemToken val15 = ProtoWriter.StartSubItem(val14, dest);
            Write((TrollsModel.Rules.TargetingRule)val14, dest);
            ProtoWriter.EndSubItem(val15, dest);
        }
        // OnBounce is written exactly like Effects, only under field number 11.
        List<TrollsModel.Rules.ApplyEffectRule> val16 = obj.OnBounce;
        if (val16 != null)
        {            List<TrollsModel.Rules.ApplyEffectRule>.Enumerator val17 = val16.GetEnumerator();
            try {
                while (val17.MoveNext())
                {
                    TrollsModel.Rules.ApplyEffectRule val18 = val17.Current;
             ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
             SubItemToken val19 = ProtoWriter.StartSubItem(val18, dest);
                    Write((TrollsModel.Rules.ApplyEffectRule)val18, dest);
                    ProtoWriter.EndSubItem(val19, dest);
                }
            }
            finally
            {
                ((IDisposable)val17).Dispose();
            }
        }
        bool val20 = obj.CanReflect;
        if (val20)
        {
            ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(val20, dest);
        }
        float val21 = obj.MaxSpeed;
        if (val21 != 0.0F)
        {
            ProtoWriter.WriteFieldHeader(13, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(val21, dest);
        }
        float val22 = obj.Acceleration;
        if (val22 != 0.0F)
        {
            ProtoWriter.WriteFieldHeader(14, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(val22, dest);
        }
    }
    /// <summary>
    /// Reads one ProjectileRule from source and returns it. When claim is non-null, the fields
    /// found in the stream are merged into that instance. When it is null, an instance is created
    /// the first time any field, known or unknown, is seen, or at the end if the message is empty.
    /// The result is therefore never null.
    /// </summary>
    private static TrollsModel.Rules.ProjectileRule Read(TrollsModel.Rules.ProjectileRule claim, ProtoBuf.ProtoReader source)
    {
        // tmp only carries the enum value between the read and the assignment in case 2.
        TrollsModel.Rules.ProjectileType tmp = default(TrollsModel.Rules.ProjectileType);
        int num;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Fields can arrive in any order, and a repeated scalar field simply overwrites the
        // earlier value.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if (claim == null) {
                            // The object is created without running a constructor, so field
                            // initializers do not run. Any field not present in the stream keeps
                            // its zeroed state, for example null lists and 0 speeds. NoteObject
                            // registers the new instance with the reader before its fields are
                            // filled.
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        string val = source.ReadString();
                        if (val != null)
                        {
                            claim.Name = val;
                        }
                        continue;
                    }
                case 2:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }

                        int val = source.ReadInt32();
                        tmp = (TrollsModel.Rules.ProjectileType)val;
                        // The number read is cast without checking that it names a defined member.
                        // For example, 7 on the wire becomes (ProjectileType)7 whether or not such
                        // a member exists.
                        claim.Type = (TrollsModel.Rules.ProjectileType)tmp;
                        continue;
                    }
                case 3:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        float val = source.ReadSingle();
                        claim.Speed = val;
                        continue;
                    }
                case 4:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        bool val = source.ReadBoolean();
                        claim.Return = val;
                        continue;
                    }
                case 5:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        float val = source.ReadSingle();
                        claim.Range = val;
                        continue;
                    }
                case 6:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        List<TrollsModel.Rules.ApplyEffectRule> effects;
                        List<TrollsModel.Rules.ApplyEffectRule> effects2;
                        // effects2 remembers which list the object already held, so that the code
                        // can later tell whether a new list had to be created.
                        effects = (effects2 = claim.Effects);
                        if (effects == null) {
                            effects = new List<TrollsModel.Rules.ApplyEffectRule>();
                        }
                        int num2 = source.FieldNumber;
                       // Consecutive field-6 entries are consumed in this one loop.
                       // TryReadFieldHeader advances only when the next header has the same
                       // number. Each entry is read with a null target, so each one is a fresh
                       // object, and it is added exactly as Read returns it.
                       do {               
		                        List<TrollsModel.Rules.ApplyEffectRule> obj = effects;
		                        ProtoBuf.SubItemToken val = ProtoReader.StartSubItem(source);
		                        TrollsModel.Rules.ApplyEffectRule item = Read((TrollsModel.Rules.ApplyEffectRule)null, source);
		                        ProtoReader.EndSubItem(val, source);
		                        obj.Add(item);
                        } while (source.TryReadFieldHeader(num2));
                        // A list that was already present was filled in place and is not
                        // reassigned. Only a newly created list is stored. For a stream with
                        // fields 6, 8, 6, the first run creates and stores a one-item list, and
                        // the second run appends to that same list without setting the property.
                        effects2 = ((object)effects2 == effects) ? null : effects;
                        if (effects2 != null)
                        {
                            claim.Effects = effects2;
                        }
                        continue;
                    }
                case 7:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        TrollsModel.Rules.TargetingRule targeting;
                        TrollsModel.Rules.TargetingRule targeting2;
                        targeting = (targeting2 = claim.Targeting);
                        // The current Targeting value is passed to the nested Read, so a second
                        // field-7 occurrence merges into the existing rule rather than replacing
                        // it. The result is stored only when the nested Read returns non-null.
                        ProtoBuf.SubItemToken val = ProtoReader.StartSubItem(source);
                        targeting = (targeting2 = Read(targeting2, source));
                        ProtoReader.EndSubItem(val, source);
                        if (targeting2 != null)
                        {
                            claim.Targeting = targeting2;
                        }
                        continue;
                    }
                case 8:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        int val = source.ReadInt32();
                        claim.Charges = val;
                        continue;
                    }
                case 9:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        int val = source.ReadInt32();
                        claim.Bounces = val;
                        continue;
                    }
                case 10:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        TrollsModel.Rules.TargetingRule retargeting;
                        TrollsModel.Rules.TargetingRule retargeting2;
                        retargeting = (retargeting2 = claim.Retargeting);
                        ProtoBuf.SubItemToken val = ProtoReader.StartSubItem(source);
                        // Retargeting follows the same merge-into-existing pattern as Targeting
                        // under field 10.
                        retargeting = (retargeting2 = Read(retargeting2, source));
                        ProtoReader.EndSubItem(val, source);
                        if (retargeting2 != null)
                        {
                            claim.Retargeting = retargeting2;
                        }
                        continue;
                    }
                case 11:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        List<TrollsModel.Rules.ApplyEffectRule> onBounce;
                        List<TrollsModel.Rules.ApplyEffectRule> onBounce2;
                        onBounce = (onBounce2 = claim.OnBounce);
                        if (onBounce == null) {
                            onBounce = new List<TrollsModel.Rules.ApplyEffectRule>();
                        }
                        int num3 = source.FieldNumber;
                       // OnBounce is collected with the same consecutive-entry loop and reuse rule
                       // as Effects, keyed on field 11.
                       do {               
		                        List<TrollsModel.Rules.ApplyEffectRule> obj2 = onBounce;
		                        ProtoBuf.SubItemToken val = ProtoReader.StartSubItem(source);
		                        TrollsModel.Rules.ApplyEffectRule item2 = Read((TrollsModel.Rules.ApplyEffectRule)null, source);
		                        ProtoReader.EndSubItem(val, source);
		                        obj2.Add(item2);
                        } while (source.TryReadFieldHeader(num3));
                        onBounce2 = ((object)onBounce2 == onBounce) ? null : onBounce;
                        if (onBounce2 != null)
                        {
                            claim.OnBounce = onBounce2;
                        }
                        continue;
                    }
                case 12:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        bool val = source.ReadBoolean();
                        claim.CanReflect = val;
                        continue;
                    }
                case 13:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        float val = source.ReadSingle();
                        claim.MaxSpeed = val;
                        continue;
                    }
                case 14:
                    {
                        if (claim == null) {
                            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                            ProtoReader.NoteObject(claim, source);
                        }
                        float val = source.ReadSingle();
                        claim.Acceleration = val;
                        continue;
                    }
            }
            // Unknown field numbers still cause the object to be created, and their payload is
            // then skipped. A stream holding only unrecognized fields therefore yields an empty
            // instance rather than null.
            if (claim == null) {
                claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
                ProtoReader.NoteObject(claim, source);
            }
            source.SkipField();
        }
        // This covers a message with no fields at all, such as the output of Write for an
        // all-default object, so that the method still returns a new instance.
        if (claim == null) {
            claim = (TrollsModel.Rules.ProjectileRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ProjectileRule));
            ProtoReader.NoteObject(claim, source);
        }
        return claim;
    }
    /// <summary>
    /// Writes the three numeric fields of a ProvidedUpgradeRule, rejecting derived types the same
    /// way the projectile writer does. No Read counterpart appears in this class portion.
    /// </summary>
    private static void Write(TrollsModel.Rules.ProvidedUpgradeRule obj, ProtoBuf.ProtoWriter dest)
    {
        if(ReferenceEquals(obj.GetType(), typeof(TrollsModel.Rules.ProvidedUpgradeRule))) { } else TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ProvidedUpgradeRule), obj.GetType());
        TrollsModel.Rules.UpgradeId val = obj.UpgradeId;
        // None is the default and is never written. Any other value is written as its number.
        if (val != TrollsModel.Rules.UpgradeId.None)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32((int)val, dest);
        }
        int val2 = obj.Id;
        // Id and Level (field 3) are written only when non-zero. An Id of 0 is therefore
        // indistinguishable from an absent Id when the message is read.
        if (val2 != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val2, dest);
        }
        int val3 = obj.Level;
        if (val3 != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val3, dest);
        }
    }
}
