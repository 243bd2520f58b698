/*
 * Hand-written protobuf-net Write/Read pairs for several game enums and for string-keyed
 * KeyValuePair entries, all overloads on the TrollsSerializer type model. Enum writers emit field
 * 1 as a varint of the underlying Int32. Enum readers only read that Int32 and cast it, so the
 * caller must already have consumed the field header. Pair writers put the key in field 1 and the
 * value in field 2. Pair readers loop over field headers, starting from the incoming pair's key
 * and value, and overwrite each one only when its field is present.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;

public sealed partial class TrollsSerializer : TypeModel
{
    // UnitEffectTriggerType
    private static void Write(UnitEffectTriggerType value, ProtoWriter dest)
    {
        // Field 1 with Variant gives tag byte (1 << 3) | 0 = 0x08, so a value of 3 goes out as
        // 0x08 0x03. A negative value is sign-extended and takes ten bytes.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32((Int32)value, dest);
    }

    /// <summary>
    /// The value argument is ignored; it only selects this overload. The cast does not validate, so
    /// a number outside the enum's members comes back as an undefined UnitEffectTriggerType.
    /// </summary>
    private static UnitEffectTriggerType Read(UnitEffectTriggerType value, ProtoReader source)
    {
        UnitEffectTriggerType newValue = default(UnitEffectTriggerType);
        Int32 num = source.ReadInt32();
        newValue = (UnitEffectTriggerType)num;
        return newValue;
    }

    // KeyValuePair`2
    private static void Write(KeyValuePair<String, AbilityRule> pair, ProtoWriter dest)
    {
        // A null key writes nothing, so the reader keeps whatever key its caller passed in.
        String str3 = pair.Key;
        if (str3 != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(str3, dest);
        }
        AbilityRule rule = pair.Value;
        if (rule != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            // Field 2 is length-delimited, so the rule is wrapped as a sub-item. The token must go
            // back to EndSubItem, which closes the item and writes its length.
            SubItemToken token = ProtoWriter.StartSubItem(rule, dest);
            Write(rule, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    private static KeyValuePair<String, AbilityRule> Read(KeyValuePair<String, AbilityRule> pair, ProtoReader source)
    {
        String str3 = pair.Key;
        AbilityRule rule = pair.Value;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. If a field repeats, the last value read wins.
        for (Int32 num2 = source.ReadFieldHeader(); num2 > 0; num2 = source.ReadFieldHeader())
        {
            switch (num2)
            {
                case 2:
                    AbilityRule item = rule;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    // The AbilityRule overload receives the current rule and may fill that object
                    // instead of creating a new one. A null result leaves the previous rule in
                    // place.
                    AbilityRule item2 = Read(item, source);
                    ProtoReader.EndSubItem(token, source);
                    if (item2 != null)
                    {
                        rule = item2;
                    }
                    continue;
                case 1:
                    String str = source.ReadString();
                    if (str != null)
                    {
                        str3 = str;
                    }
                    continue;
            }
            // Unknown field numbers are skipped so the entry still parses, but their data is
            // dropped.
            source.SkipField();
        }
        return new KeyValuePair<String, AbilityRule>(str3, rule);
    }

    // KeyValuePair`2
    private static void Write(KeyValuePair<String, AIRule> pair, ProtoWriter dest)
    {
        String str3 = pair.Key;
        // Same layout as the AbilityRule pair: key in field 1, rule as a length-prefixed sub-item
        // in field 2, with nulls omitted.
        if (str3 != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(str3, dest);
        }
        AIRule rule = pair.Value;
        if (rule != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(rule, dest);
            Write(rule, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    private static KeyValuePair<String, AIRule> Read(KeyValuePair<String, AIRule> pair, ProtoReader source)
    {
        String str3 = pair.Key;
        AIRule rule = pair.Value;
        // Follows the same loop as the AbilityRule reader, but delegates field 2 to the AIRule
        // overload.
        for (Int32 num2 = source.ReadFieldHeader(); num2 > 0; num2 = source.ReadFieldHeader())
        {
            switch (num2)
            {
                case 2:
                    AIRule item = rule;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    AIRule item2 = Read(item, source);
                    ProtoReader.EndSubItem(token, source);
                    if (item2 != null)
                    {
                        rule = item2;
                    }
                    continue;
                case 1:
                    String str = source.ReadString();
                    if (str != null)
                    {
                        str3 = str;
                    }
                    continue;
            }
            source.SkipField();
        }
        return new KeyValuePair<String, AIRule>(str3, rule);
    }

    // UnitSide
    private static void Write(UnitSide value, ProtoWriter dest)
    {
        // Written the same way as the other enums: tag 0x08 followed by the Int32 as a varint.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32((Int32)value, dest);
    }

    private static UnitSide Read(UnitSide value, ProtoReader source)
    {
        UnitSide newValue = default(UnitSide);
        Int32 num = source.ReadInt32();
        newValue = (UnitSide)num;
        return newValue;
    }

    // UnitLayer
    private static void Write(UnitLayer value, ProtoWriter dest)
    {
        // Numbers jump from 6 to 14 and 15. For example, Corpse goes out as tag byte 0x08 followed
        // by the single byte 0x0E.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // The cast writes the enum's numeric value, whatever it is, not its name.
        ProtoWriter.WriteInt32((Int32)value, dest);
    }

    private static UnitLayer Read(UnitLayer value, ProtoReader source)
    {
        UnitLayer newValue = default(UnitLayer);
        Int32 num = source.ReadInt32();
        newValue = (UnitLayer)num;
        return newValue;
    }

    // UnitClass
    private static void Write(UnitClass value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32((Int32)value, dest);
    }

    private static UnitClass Read(UnitClass value, ProtoReader source)
    {
        // Returns the same result as the longer readers; the cast still performs no range check.
        return (UnitClass)source.ReadInt32();
    }

    // UnlockType
    private static void Write(UnlockRule.UnlockType value, ProtoWriter dest)
    {
        // For this nested UnlockRule enum, the wire form is the same varint in field 1.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32((Int32)value, dest);
    }

    private static UnlockRule.UnlockType Read(UnlockRule.UnlockType value, ProtoReader source)
    {
        UnlockRule.UnlockType newValue = default(UnlockRule.UnlockType);
        Int32 num = source.ReadInt32();
        newValue = (UnlockRule.UnlockType)num;
        return newValue;
    }

    // KeyValuePair`2
    private static void Write(KeyValuePair<String, DateTime> pair, ProtoWriter dest)
    {
        String str = pair.Key;
        if (str != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(str, dest);
        }
        DateTime time = pair.Value;
        // Unlike the key, the value is always written, even when it is default(DateTime), because
        // DateTime cannot be null.
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        // BclHelpers encodes DateTime as a nested message, which is why the field header uses
        // WireType.String.
        BclHelpers.WriteDateTime(time, dest);
    }

    private static KeyValuePair<String, DateTime> Read(KeyValuePair<String, DateTime> pair, ProtoReader source)
    {
        String str = pair.Key;
        DateTime time = pair.Value;
        for (Int32 num2 = source.ReadFieldHeader(); num2 > 0; num2 = source.ReadFieldHeader())
        {
            switch (num2)
            {
                case 2:
                    // ReadDateTime handles the nested message itself, so no sub-item token is
                    // needed here.
                    time = BclHelpers.ReadDateTime(source);
                    continue;
                case 1:
                    // A missing key field leaves the caller's key, which may be null.
                    String str2 = source.ReadString();
                    if (str2 != null)
                    {
                        str = str2;
                    }
                    continue;
            }
            source.SkipField();
        }
        return new KeyValuePair<String, DateTime>(str, time);
    }

    // GuidePosition
    private static void Write(GuidePosition value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // The GuidePosition value goes out as field 1, varint.
        ProtoWriter.WriteInt32((Int32)value, dest);
    }

    private static GuidePosition Read(GuidePosition value, ProtoReader source)
    {
        GuidePosition newValue = default(GuidePosition);
        Int32 num = source.ReadInt32();
        newValue = (GuidePosition)num;
        return newValue;
    }

    // ActionId
    private static void Write(ActionId value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32((Int32)value, dest);
    }

    /// <summary>
    /// ActionId values arrive as raw integers; any Int32 is accepted as-is.
    /// </summary>
    private static ActionId Read(ActionId value, ProtoReader source)
    {
        ActionId newValue = default(ActionId);
        Int32 num = source.ReadInt32();
        newValue = (ActionId)num;
        return newValue;
    }

    // ShopType
    private static void Write(ShopType value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32((Int32)value, dest);
    }

    private static ShopType Read(ShopType value, ProtoReader source)
    {
        // Same unchecked cast as the other enum readers.
        return (ShopType)source.ReadInt32();
    }

    // DeploymentType
    private static void Write(DeploymentType value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // The DeploymentType enum shares the field 1 varint layout used throughout this file.
        ProtoWriter.WriteInt32((Int32)value, dest);
    }

    private static DeploymentType Read(DeploymentType value, ProtoReader source)
    {
        // Assigning default first has no effect, because the cast result replaces it before the
        // return.
        DeploymentType newValue = default(DeploymentType);
        Int32 num = source.ReadInt32();
        newValue = (DeploymentType)num;
        return newValue;
    }
}
