/*
 * Writes a UnitRule in protobuf wire format by hand, one field at a time in ascending field-number
 * order (1 to 40, with gaps). Any field that holds its default is skipped: null, zero, false, or a
 * chosen enum member. Nested rules are written as length-prefixed sub-messages by calling the
 * Write overload for their type between StartSubItem and EndSubItem. Collections become repeated
 * fields, with a separate header for each element. All calls share one writer, so each sub-item
 * must be ended before the next field header is written.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using TrollsModel;
using TrollsModel.Rules;

    public sealed partial class TrollsSerializer : TypeModel
    {
        /// <summary>
        /// The value must not be null, because GetType is called on it straight away and that would
        /// throw.
        /// </summary>
        private static void Write(UnitRule value, ProtoWriter dest)
        {
            // One token variable serves every sub-item, since each Start/End pair closes before
            // the next one opens.
            SubItemToken token;
            var type = value.GetType();
            // Only the exact type is accepted, so an instance of a class derived from UnitRule
            // throws here instead of being written as a plain UnitRule.
            if (type != typeof(UnitRule)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.UnitRule), type);
            var tmp1 = value.Name;
            // Only null is skipped, so an empty Name is still written as field 1 with zero length.
            if (tmp1 != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(tmp1, dest);
            }
            var tmp2 = value.IconName;
            if (tmp2 != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(tmp2, dest);
            }
            var tmp3 = value.Levels;
            if (tmp3 != null)
            {
                var tmp4 = tmp3;
                // Field 3 repeats once per level, each element carrying its own header and length
                // prefix; an empty list writes nothing at all.
                foreach (var tmp5 in tmp3)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    token = ProtoWriter.StartSubItem(tmp5, dest);
                    Write((UnitLevelRule)tmp5, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            var tmp6 = value.Prefab;
            if (tmp6 != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(tmp6, dest);
            }
            var tmp7 = value.Side;
            // Side is omitted when it equals None; Class below is omitted only at numeric zero,
            // and Layer only at Front.
            if (tmp7 != TrollsModel.Rules.UnitSide.None)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteInt32((int)tmp7, dest);
            }
            var tmp8 = value.SortOrder;
            // SortOrder is written as a varint through WriteInt32, so a negative value takes the
            // full ten-byte varint form.
            if (tmp8 != 0)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt32(tmp8, dest);
            }
            var tmp9 = value.Class;
            if (tmp9 != (TrollsModel.Rules.UnitClass)0)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                // Whatever numeric value the enum holds is written, as for Side and Layer, so
                // changing UnitClass numbering changes the stored data.
                ProtoWriter.WriteInt32((int)tmp9, dest);
            }
            var tmp10 = value.Width;
            // The float check uses !=, so negative zero counts as equal to 0.0 and is skipped,
            // while NaN compares unequal and is written as four fixed bytes.
            if (tmp10 != (float)0.0)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(tmp10, dest);
            }
            var tmp11 = value.Height;
            if (tmp11 != (float)0.0)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(tmp11, dest);
            }
            var tmp12 = value.Categories;
            if (tmp12 != null)
            {
                var tmp13 = tmp12;
                // Each category string gets its own field-10 header, so an entry that is an empty
                // string still appears on the wire.
                foreach (var tmp14 in tmp12)
                {
                    ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
                    ProtoWriter.WriteString(tmp14, dest);
                }
            }
            var tmp15 = value.ImpactSoundTag;
            if (tmp15 != null)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
                ProtoWriter.WriteString(tmp15, dest);
            }
            var tmp16 = value.Renderers;
            if (tmp16 != null)
            {
                var tmp17 = tmp16;
                foreach (var tmp18 in tmp16)
                {
                    ProtoWriter.WriteFieldHeader(17, WireType.String, dest);
                    // Unlike the other sub-items, renderers pass null to StartSubItem instead of
                    // the element, and Write is chosen from the element's static type without a
                    // cast.
                    token = ProtoWriter.StartSubItem(null, dest);
                    Write(tmp18, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            var tmp19 = value.Animations;
            // Animations is a single sub-message, not a repeated field, so field 20 appears at
            // most once.
            if (tmp19 != null)
            {
                ProtoWriter.WriteFieldHeader(20, WireType.String, dest);
                token = ProtoWriter.StartSubItem(tmp19, dest);
                Write((UnitAnimationRule)tmp19, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            var tmp20 = value.VikingSpawnXOffset;
            if (tmp20 != (float)0.0)
            {
                ProtoWriter.WriteFieldHeader(22, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(tmp20, dest);
            }
            var tmp21 = value.Sounds;
            if (tmp21 != null)
            {
                ProtoWriter.WriteFieldHeader(27, WireType.String, dest);
                token = ProtoWriter.StartSubItem(tmp21, dest);
                Write((UnitSoundRule)tmp21, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            var tmp22 = value.Tile;
            if (tmp22 != null)
            {
                ProtoWriter.WriteFieldHeader(29, WireType.String, dest);
                token = ProtoWriter.StartSubItem(tmp22, dest);
                Write((TileRule)tmp22, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            var tmp23 = value.Selectable;
            // Booleans are written only when true; false is left off and costs no bytes.
            if (tmp23)
            {
                ProtoWriter.WriteFieldHeader(31, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(tmp23, dest);
            }
            var tmp24 = value.Textures;
            if (tmp24 != null)
            {
                var tmp25 = tmp24;
                // Each texture is written as its own field-32 sub-message, with the Write overload
                // picked from the element type.
                foreach (var tmp26 in tmp24)
                {
                    ProtoWriter.WriteFieldHeader(32, WireType.String, dest);
                    token = ProtoWriter.StartSubItem(tmp26, dest);
                    Write(tmp26, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            var tmp27 = value.AttachedUnit;
            // AttachedUnit is cast to AttachedUnitRule so that the overload for that exact type is
            // called.
            if (tmp27 != null)
            {
                ProtoWriter.WriteFieldHeader(33, WireType.String, dest);
                token = ProtoWriter.StartSubItem(tmp27, dest);
                Write((AttachedUnitRule)tmp27, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            var tmp28 = value.Immovable;
            if (tmp28)
            {
                ProtoWriter.WriteFieldHeader(34, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(tmp28, dest);
            }
            var tmp29 = value.OfferIconName;
            if (tmp29 != null)
            {
                ProtoWriter.WriteFieldHeader(35, WireType.String, dest);
                ProtoWriter.WriteString(tmp29, dest);
            }
            var tmp30 = value.Layer;
            // Layer is left out only when it equals Front, not when it is numeric zero, so a Layer
            // whose number is zero but which is not Front is still written.
            if (tmp30 != TrollsModel.Rules.UnitLayer.Front)
            {
                ProtoWriter.WriteFieldHeader(36, WireType.Variant, dest);
                ProtoWriter.WriteInt32((int)tmp30, dest);
            }
            var tmp31 = value.Deaths;
            if (tmp31 != null)
            {
                var tmp32 = tmp31;
                // Deaths repeat as field 37 in list order, each element a separate sub-message
                // cast to UnitDeathRule.
                foreach (var tmp33 in tmp31)
                {
                    ProtoWriter.WriteFieldHeader(37, WireType.String, dest);
                    token = ProtoWriter.StartSubItem(tmp33, dest);
                    Write((UnitDeathRule)tmp33, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            var tmp34 = value.TutorialStage;
            if (tmp34 != null)
            {
                ProtoWriter.WriteFieldHeader(39, WireType.String, dest);
                ProtoWriter.WriteString(tmp34, dest);
            }
            var tmp35 = value.ProjectileReaction;
            // ProjectileReaction is the last field, 40; it is skipped at None and otherwise
            // written as its numeric value.
            if (tmp35 != TrollsModel.Rules.ProjectileReaction.None)
            {
                ProtoWriter.WriteFieldHeader(40, WireType.Variant, dest);
                ProtoWriter.WriteInt32((int)tmp35, dest);
            }
        }

    }
