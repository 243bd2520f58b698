using System.Collections.Generic;
using ProtoBuf.Meta;

public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Writes an attachment point using wire numbers 0 to 8. This switch sets the wire number, not
    /// the enum's own integer values. Members can be reordered in C# without changing the data, but
    /// a wire number must never be given to a different member.
    /// </summary>
    static void Write(TrollsModel.Rules.AttachmentPoint value, global::ProtoBuf.ProtoWriter dest)
    {
        // Each enum is wrapped as field 1 with varint wire type. The matching Read does not read
        // this header, so the caller must consume it first.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, dest);
        switch (value)
        {
            case TrollsModel.Rules.AttachmentPoint.HEAD:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 0, dest);
                break;
            case TrollsModel.Rules.AttachmentPoint.PROJECTILE_ORIGIN:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 1, dest);
                break;
            case TrollsModel.Rules.AttachmentPoint.BODY:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 2, dest);
                break;
            case TrollsModel.Rules.AttachmentPoint.PROJECTILE_TARGET:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 3, dest);
                break;
            case TrollsModel.Rules.AttachmentPoint.FEET:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 4, dest);
                break;
            case TrollsModel.Rules.AttachmentPoint.LEFT_HAND:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 5, dest);
                break;
            case TrollsModel.Rules.AttachmentPoint.RIGHT_HAND:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 6, dest);
                break;
            case TrollsModel.Rules.AttachmentPoint.NONE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 7, dest);
                break;
            case TrollsModel.Rules.AttachmentPoint.PRIMARY_WEAPON_SLOT:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 8, dest);
                break;
            // Any value not listed, such as an integer cast to the enum, raises an error. By then
            // the field header is already in dest.
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Must map exactly the numbers Write uses. A mismatch would silently turn one attachment point
    /// into another on a round trip.
    /// </summary>
    static TrollsModel.Rules.AttachmentPoint Read(TrollsModel.Rules.AttachmentPoint value, global::ProtoBuf.ProtoReader source)
    {
        // ReadInt32 consumes one varint, and the header must already have been consumed by the
        // caller.
        int raw = source.ReadInt32();
        switch (raw)
        {
            case 0: value = TrollsModel.Rules.AttachmentPoint.HEAD; break;
            case 1: value = TrollsModel.Rules.AttachmentPoint.PROJECTILE_ORIGIN; break;
            case 2: value = TrollsModel.Rules.AttachmentPoint.BODY; break;
            case 3: value = TrollsModel.Rules.AttachmentPoint.PROJECTILE_TARGET; break;
            case 4: value = TrollsModel.Rules.AttachmentPoint.FEET; break;
            case 5: value = TrollsModel.Rules.AttachmentPoint.LEFT_HAND; break;
            case 6: value = TrollsModel.Rules.AttachmentPoint.RIGHT_HAND; break;
            case 7: value = TrollsModel.Rules.AttachmentPoint.NONE; break;
            case 8: value = TrollsModel.Rules.AttachmentPoint.PRIMARY_WEAPON_SLOT; break;
            // Negative numbers and numbers above 8 raise an error. Data from a writer with a
            // longer table fails here instead of producing an undefined member.
            default: source.ThrowEnumException(typeof(TrollsModel.Rules.AttachmentPoint), raw); break;
        }
        return value;
    }

    /// <summary>
    /// There are two buff condition kinds, with wire numbers 0 and 1. The Read below holds the same
    /// table, and both must change together.
    /// </summary>
    static void Write(TrollsModel.Rules.BuffConditionType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, dest);
        switch (value)
        {
            case TrollsModel.Rules.BuffConditionType.MANA_LEVEL:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 0, dest);
                break;
            case TrollsModel.Rules.BuffConditionType.BLEEDOUT_COUNTDOWN_LEVEL:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 1, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Any raw value other than 0 or 1 raises an error.
    /// </summary>
    static TrollsModel.Rules.BuffConditionType Read(TrollsModel.Rules.BuffConditionType value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        switch (raw)
        {
            case 0: value = TrollsModel.Rules.BuffConditionType.MANA_LEVEL; break;
            case 1: value = TrollsModel.Rules.BuffConditionType.BLEEDOUT_COUNTDOWN_LEVEL; break;
            default: source.ThrowEnumException(typeof(TrollsModel.Rules.BuffConditionType), raw); break;
        }
        return value;
    }

    /// <summary>
    /// Wire numbers run 0 to 10 in the order listed. A new member needs a case here and in Read,
    /// using the next free number, 11.
    /// </summary>
    static void Write(TrollsModel.Rules.BuffEffectType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, dest);
        switch (value)
        {
            case TrollsModel.Rules.BuffEffectType.BLEEDING:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 0, dest);
                break;
            case TrollsModel.Rules.BuffEffectType.CASINO_LUCKY_TIMER:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 1, dest);
                break;
            case TrollsModel.Rules.BuffEffectType.POISON:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 2, dest);
                break;
            case TrollsModel.Rules.BuffEffectType.DISEASED:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 3, dest);
                break;
            case TrollsModel.Rules.BuffEffectType.BLIND:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 4, dest);
                break;
            case TrollsModel.Rules.BuffEffectType.MAX_GOLD_ITEM:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 5, dest);
                break;
            case TrollsModel.Rules.BuffEffectType.GLOBAL_CURRENCY_REVENUE_MODIFIER_PERCENTAGE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 6, dest);
                break;
            case TrollsModel.Rules.BuffEffectType.ENEMY_KILLED_CURRENCY_REVENUE_MODIFIER_PERCENTAGE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 7, dest);
                break;
            case TrollsModel.Rules.BuffEffectType.MAX_HEALTH_FLAT_MODIFIER:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 8, dest);
                break;
            case TrollsModel.Rules.BuffEffectType.MAX_HEALTH_PERCENTAGE_MODIFIER:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 9, dest);
                break;
            case TrollsModel.Rules.BuffEffectType.MAX_MANA_FLAT_MODIFIER:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 10, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Uses the same table as the Write above. Raw values outside 0 to 10 raise an error.
    /// </summary>
    static TrollsModel.Rules.BuffEffectType Read(TrollsModel.Rules.BuffEffectType value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        switch (raw)
        {
            case 0: value = TrollsModel.Rules.BuffEffectType.BLEEDING; break;
            case 1: value = TrollsModel.Rules.BuffEffectType.CASINO_LUCKY_TIMER; break;
            case 2: value = TrollsModel.Rules.BuffEffectType.POISON; break;
            case 3: value = TrollsModel.Rules.BuffEffectType.DISEASED; break;
            case 4: value = TrollsModel.Rules.BuffEffectType.BLIND; break;
            case 5: value = TrollsModel.Rules.BuffEffectType.MAX_GOLD_ITEM; break;
            case 6: value = TrollsModel.Rules.BuffEffectType.GLOBAL_CURRENCY_REVENUE_MODIFIER_PERCENTAGE; break;
            case 7: value = TrollsModel.Rules.BuffEffectType.ENEMY_KILLED_CURRENCY_REVENUE_MODIFIER_PERCENTAGE; break;
            case 8: value = TrollsModel.Rules.BuffEffectType.MAX_HEALTH_FLAT_MODIFIER; break;
            case 9: value = TrollsModel.Rules.BuffEffectType.MAX_HEALTH_PERCENTAGE_MODIFIER; break;
            case 10: value = TrollsModel.Rules.BuffEffectType.MAX_MANA_FLAT_MODIFIER; break;
            default: source.ThrowEnumException(typeof(TrollsModel.Rules.BuffEffectType), raw); break;
        }
        return value;
    }

    /// <summary>
    /// Unlike the other enums, the mask is written as its raw integer with no mapping table. Any
    /// combination of flag bits passes, including bits that have no named member, and nothing here
    /// raises an error. A mask of 5 becomes header byte 0x08 followed by the varint byte 0x05.
    /// </summary>
    static void Write(TrollsModel.Rules.StatusEffectMask value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, dest);
        // WriteInt32 encodes a negative value as a ten-byte varint, so a mask with the top bit set
        // costs space but still round-trips.
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    /// <summary>
    /// No field header is read here, so the reader must already sit on the varint payload. The
    /// incoming value is ignored.
    /// </summary>
    static TrollsModel.Rules.StatusEffectMask Read(TrollsModel.Rules.StatusEffectMask value, global::ProtoBuf.ProtoReader source)
    {
        // Nothing checks the integer against the named flags. Whatever arrives becomes the mask,
        // and unknown bits come through a read and a following write unchanged.
        return (TrollsModel.Rules.StatusEffectMask)source.ReadInt32();
    }

    /// <summary>
    /// The pair is written as two fields: the currency under field 1 with the wire numbers below,
    /// and the amount under field 2. Both fields are always written, even when the amount is zero.
    /// GOLD with 250 becomes the bytes 08 00 10 FA 01: header 0x08, currency 0, header 0x10, then
    /// 250 as the varint FA 01.
    /// </summary>
    static void Write(KeyValuePair<TrollsModel.Rules.Currency, int> value, global::ProtoBuf.ProtoWriter dest)
    {
        TrollsModel.Rules.Currency tmp0 = value.Key;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, dest);
        switch (tmp0)
        {
            case TrollsModel.Rules.Currency.GOLD:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 0, dest);
                break;
            case TrollsModel.Rules.Currency.CASINO_POKER_COINS:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 1, dest);
                break;
            case TrollsModel.Rules.Currency.KARMA:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 2, dest);
                break;
            case TrollsModel.Rules.Currency.PIECES_OF_EIGHT:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 3, dest);
                break;
            case TrollsModel.Rules.Currency.OTHER:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 4, dest);
                break;
            default:
                // The field 1 header has already been written when this raises, so dest holds a
                // header with no value after it.
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp0);
                break;
        }
        // write the value
        int value2 = value.Value;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Varint, dest);
        // The amount is a signed int, and a negative amount takes a ten-byte varint.
        global::ProtoBuf.ProtoWriter.WriteInt32(value2, dest);
    }

    /// <summary>
    /// This decodes a nested message rather than a bare varint. Fields may arrive in any order, and
    /// a missing field leaves the key or amount that was passed in, so empty input returns the
    /// argument unchanged.
    /// </summary>
    static KeyValuePair<TrollsModel.Rules.Currency, int> Read(KeyValuePair<TrollsModel.Rules.Currency, int> value, global::ProtoBuf.ProtoReader source)
    {
        TrollsModel.Rules.Currency key = value.Key;
        int value2 = value.Value;
        int num;
        // The loop stops when ReadFieldHeader returns zero at the end of the current message. If a
        // field number repeats, the later occurrence wins.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                // Field 1 holds the currency in the same numbering that Write uses, so the two
                // tables must change together.
                case 1:
                    // The default member is only a placeholder and is overwritten by every listed
                    // case.
                    TrollsModel.Rules.Currency tmp0 = default(TrollsModel.Rules.Currency);
                    int raw = source.ReadInt32();
                    switch (raw)
                    {
                        case 0: tmp0 = TrollsModel.Rules.Currency.GOLD; break;
                        case 1: tmp0 = TrollsModel.Rules.Currency.CASINO_POKER_COINS; break;
                        case 2: tmp0 = TrollsModel.Rules.Currency.KARMA; break;
                        case 3: tmp0 = TrollsModel.Rules.Currency.PIECES_OF_EIGHT; break;
                        case 4: tmp0 = TrollsModel.Rules.Currency.OTHER; break;
                        // An unknown currency number raises an error instead of falling back to
                        // the placeholder assigned above.
                        default: source.ThrowEnumException(typeof(TrollsModel.Rules.Currency), raw); break;
                    }
                    key = tmp0;
                    break;
                case 2:
                    value2 = source.ReadInt32();
                    break;
                default:
                    // Unrecognised field numbers are skipped, so data carrying extra fields still
                    // yields the key and amount.
                    source.SkipField();
                    break;
            }
        }
        // KeyValuePair is immutable, so the result is a new pair built from whichever values were
        // read last.
        value = new KeyValuePair<TrollsModel.Rules.Currency, int>(key, value2);
        return value;
    }

    /// <summary>
    /// Consumable kinds use 0 and 1 on the wire. The matching Read rejects every other number.
    /// </summary>
    static void Write(TrollsModel.Rules.ConsumableItemType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, dest);
        switch (value)
        {
            case TrollsModel.Rules.ConsumableItemType.HEALTH_POTION:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 0, dest);
                break;
            case TrollsModel.Rules.ConsumableItemType.MANA_POTION:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 1, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// The number table must match the Write above, or a health potion could read back as a mana
    /// potion.
    /// </summary>
    static TrollsModel.Rules.ConsumableItemType Read(TrollsModel.Rules.ConsumableItemType value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        switch (raw)
        {
            case 0: value = TrollsModel.Rules.ConsumableItemType.HEALTH_POTION; break;
            case 1: value = TrollsModel.Rules.ConsumableItemType.MANA_POTION; break;
            default: source.ThrowEnumException(typeof(TrollsModel.Rules.ConsumableItemType), raw); break;
        }
        return value;
    }

    /// <summary>
    /// ALLY is 0 and ENEMY is 1 on the wire. The value is always written, even for 0.
    /// </summary>
    static void Write(TrollsModel.Rules.RelativeTargetingType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, dest);
        switch (value)
        {
            case TrollsModel.Rules.RelativeTargetingType.ALLY:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 0, dest);
                break;
            case TrollsModel.Rules.RelativeTargetingType.ENEMY:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 1, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// A raw value other than 0 or 1 raises an error instead of defaulting to ALLY.
    /// </summary>
    static TrollsModel.Rules.RelativeTargetingType Read(TrollsModel.Rules.RelativeTargetingType value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        switch (raw)
        {
            case 0: value = TrollsModel.Rules.RelativeTargetingType.ALLY; break;
            case 1: value = TrollsModel.Rules.RelativeTargetingType.ENEMY; break;
            default: source.ThrowEnumException(typeof(TrollsModel.Rules.RelativeTargetingType), raw); break;
        }
        return value;
    }

    /// <summary>
    /// Numbers run from 0 to 62 with no gaps, one per member in the order listed. A new condition
    /// takes 63, and existing numbers must keep their meaning so that data written earlier decodes
    /// to the same conditions.
    /// </summary>
    static void Write(TrollsModel.Rules.GameProgressConditionType value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, dest);
        switch (value)
        {
            case TrollsModel.Rules.GameProgressConditionType.IS_ALIVE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 0, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.GAME_CONTROLLER_HAS_WIN_TIMER:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 1, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.WIN_TIMER_TIME_REMAINING:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 2, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.RESPAWN_COUNTDOWN_TIME_REMAINING:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 3, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.KARMA_LID:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 4, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.CAN_AFFORD_TRADE_OFFER:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 5, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.CONSUMABLE_HAS_TYPE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 6, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.ITEM_IS_EQUIPPED:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 7, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.EQUIPMENT_HAS_WEAPON_TYPE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 8, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.EQUIPMENT_HAS_SLOT:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 9, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.EQUIPMENT_HAS_SHIP_TYPE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 10, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.EQUIPMENT_HAS_RIDE_TYPE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 11, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.HAS_CLIPPING_ENABLED:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 12, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.CAN_FIRE_PROJECTILE_FROM_POINT:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 13, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.CURRENT_HP:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 14, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.CURRENT_MP:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 15, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.CONSUMABLE_HAS_ITEM_ID:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 16, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.HAS_CURRENCY:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 17, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.REMOVE_CURRENCY:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 18, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.TARGET_ENTITY_HAS_ITEM_FROM_TEMPLATE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 19, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.CURRENT_LIDS:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 20, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.CURRENT_KARMA:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 21, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.CURRENCY_IS_ENABLED_FOR_CURRENT_WORLD:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 22, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.ADD_BUFF:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 23, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.REMOVE_BUFF:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 24, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.HAS_BUFF:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 25, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.HAS_BUFF_WITH_TAG:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 26, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.GET_BUFF_VALUE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 27, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.OBTAIN_ITEM_TEMPLATE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 28, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.HAS_ITEM_TEMPLATE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 29, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.HAS_STATUS_EFFECT:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 30, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.RESPAWN_AT_PORT:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 31, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.HAS_CLIENT_RUMOR:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 32, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.GET_CLIENT_RUMOR:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 33, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.ADD_CLIENT_RUMOR:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 34, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.REMOVE_CLIENT_RUMOR:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 35, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.SERVER_HAS_RUMOR:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 36, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.GET_ATTACHMENT_POINT_POSITION:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 37, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.GET_CHARACTER_ORIENTATION:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 38, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.GET_ATTACHMENT_POINT_ORIENTATION:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 39, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.GET_CHARACTER_LOCATION:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 40, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.DISABLE_INPUT_DEVICE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 41, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.ENABLE_INPUT_DEVICE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 42, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.ADD_KEY_BIND:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 43, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.REMOVE_KEY_BIND:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 44, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.TOGGLE_FLYING:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 45, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.TOGGLE_FALLING:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 46, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.ALLOW_PROPULSION:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 47, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.CHARACTER_CAN_VIS_PORT:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 48, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.CHARACTER_HAD_KILL_POINTS_AWARDED:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 49, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.WORLD_ID:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 50, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.ENABLE_ANIMATION_FOR_ENTITY_WITH_VARIABLE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 51, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.DISABLE_ANIMATION_FOR_ENTITY_WITH_VARIABLE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 52, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.USE_HELPME:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 53, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.HAS_APPOINTMENT_WAITING_AT_LOCATION:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 54, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.HAS_ACTIVE_APPOINTMENT:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 55, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.TARGET_CHARACTER_WITH_ITEM:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 56, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.SELECT_ACTION_NODE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 57, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.SELECT_GIFT_CLIENT_BROADCAST:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 58, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.SELECT_GIFT_LOCATION_BROADCAST:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 59, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.SELECT_GIFT_SERVER_BROADCAST:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 60, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.IS_MOBILE:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 61, dest);
                break;
            case TrollsModel.Rules.GameProgressConditionType.GET_MAX_CHARACTERS_IN_TROLL:
                global::ProtoBuf.ProtoWriter.WriteInt32((int) 62, dest);
                break;
            default:
                // Unlisted values raise an error after the field header has been written.
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

}
