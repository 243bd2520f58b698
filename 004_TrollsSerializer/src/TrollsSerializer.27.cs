#pragma warning disable 1591
public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Level tier to count pair. Field 1 carries the tier as a varint and field 2 the count, with
    /// field 1 always written first. The matching Read accepts either order and skips unknown
    /// fields.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TrollsModel.Rules.LevelType,int> obj, ProtoBuf.ProtoWriter dest) {
        {
            TrollsModel.Rules.LevelType val = obj.Key;
            // The number put on the wire is the literal in each case, while the reader maps back
            // by casting each member to int. A pair round-trips only while each member's numeric
            // value equals its literal here. For example, City is written as 2 and read back as
            // City only if (int)City is 2. Reordering or renumbering the enum without updating
            // both sides silently swaps keys.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (val) {
                case TrollsModel.Rules.LevelType.Open:
                    ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case TrollsModel.Rules.LevelType.Region:
                    ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case TrollsModel.Rules.LevelType.City:
                    ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case TrollsModel.Rules.LevelType.State:
                    ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                    break;
                case TrollsModel.Rules.LevelType.Country:
                    ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
                    break;
                case TrollsModel.Rules.LevelType.Continent:
                    ProtoBuf.ProtoWriter.WriteInt32((int)5, dest);
                    break;
                case TrollsModel.Rules.LevelType.World:
                    ProtoBuf.ProtoWriter.WriteInt32((int)6, dest);
                    break;
                default:
                    // Values outside the listed members are rejected rather than written as raw
                    // numbers. The field-1 header has already been written by the time this runs.
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                    break;
            }
        }
        {
            // The count is always written, including 0, because an int has no null to signal
            // absence.
            int val = obj.Value;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            // int32 goes out as a plain varint. Small non-negative counts are short, and negatives
            // are sign-extended to 64 bits. For example, 5 takes 1 byte, 300 takes 2 bytes, and -1
            // takes 10 bytes.
            ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
    }
    private static System.Collections.Generic.KeyValuePair<TrollsModel.Rules.LevelType,int> Read(System.Collections.Generic.KeyValuePair<TrollsModel.Rules.LevelType,int> obj, ProtoBuf.ProtoReader source) {
        // Starts from the incoming pair, so a field missing from the stream keeps the value passed
        // in. With a default pair, a missing key stays at numeric 0 of LevelType and a missing
        // count stays 0.
        TrollsModel.Rules.LevelType key = obj.Key;
        int value = obj.Value;
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current entry's bounds, which ends the loop.
        // Fields may arrive in any order. If a field number appears twice, the later value
        // overwrites the earlier one.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    int num1 = source.ReadInt32();
                    switch (num1) {
                        case (int)TrollsModel.Rules.LevelType.Open:
                            key = TrollsModel.Rules.LevelType.Open;
                            break;
                        case (int)TrollsModel.Rules.LevelType.Region:
                            key = TrollsModel.Rules.LevelType.Region;
                            break;
                        case (int)TrollsModel.Rules.LevelType.City:
                            key = TrollsModel.Rules.LevelType.City;
                            break;
                        case (int)TrollsModel.Rules.LevelType.State:
                            key = TrollsModel.Rules.LevelType.State;
                            break;
                        case (int)TrollsModel.Rules.LevelType.Country:
                            key = TrollsModel.Rules.LevelType.Country;
                            break;
                        case (int)TrollsModel.Rules.LevelType.Continent:
                            key = TrollsModel.Rules.LevelType.Continent;
                            break;
                        case (int)TrollsModel.Rules.LevelType.World:
                            key = TrollsModel.Rules.LevelType.World;
                            break;
                        default:
                            // A number with no matching member is rejected, so an entry holding a
                            // LevelType this code does not list fails the whole read instead of
                            // being skipped.
                            source.ThrowEnumException(typeof(TrollsModel.Rules.LevelType), num1);
                            break;
                    }
                    break;
                }
                case 2:
                    value = source.ReadInt32();
                    break;
                default:
                    // Fields other than 1 and 2 are skipped rather than rejected, so entries
                    // carrying extra fields still read.
                    source.SkipField();
                    break;
            }
        }
        return new System.Collections.Generic.KeyValuePair<TrollsModel.Rules.LevelType,int>(key, value);
    }
    /// <summary>
    /// Writes its own field-1 header and then the number, while the Read below expects that header
    /// already consumed. A caller that pairs the two must read the header itself between them.
    /// </summary>
    private static void Write(TrollsModel.LocationType obj, ProtoBuf.ProtoWriter dest) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        switch (obj) {
            case TrollsModel.LocationType.Water:
                ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                break;
            case TrollsModel.LocationType.GrassLand:
                ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                break;
            case TrollsModel.LocationType.Swamp:
                ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                break;
            case TrollsModel.LocationType.Forest:
                ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                break;
            case TrollsModel.LocationType.RockyField:
                ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
                break;
            case TrollsModel.LocationType.Desert:
                ProtoBuf.ProtoWriter.WriteInt32((int)5, dest);
                break;
            case TrollsModel.LocationType.Hill:
                ProtoBuf.ProtoWriter.WriteInt32((int)6, dest);
                break;
            case TrollsModel.LocationType.Mountain:
                ProtoBuf.ProtoWriter.WriteInt32((int)7, dest);
                break;
            case TrollsModel.LocationType.VolcanicMountain:
                ProtoBuf.ProtoWriter.WriteInt32((int)8, dest);
                break;
            case TrollsModel.LocationType.Tundra:
                ProtoBuf.ProtoWriter.WriteInt32((int)9, dest);
                break;
            case TrollsModel.LocationType.HighRockyMountain:
                ProtoBuf.ProtoWriter.WriteInt32((int)10, dest);
                break;
            case TrollsModel.LocationType.SnowCap:
                ProtoBuf.ProtoWriter.WriteInt32((int)11, dest);
                break;
            case TrollsModel.LocationType.SnowField:
                ProtoBuf.ProtoWriter.WriteInt32((int)12, dest);
                break;
            case TrollsModel.LocationType.Moving:
                ProtoBuf.ProtoWriter.WriteInt32((int)13, dest);
                break;
            case TrollsModel.LocationType.Aurora:
                ProtoBuf.ProtoWriter.WriteInt32((int)14, dest);
                break;
            case TrollsModel.LocationType.Night:
                ProtoBuf.ProtoWriter.WriteInt32((int)15, dest);
                break;
            case TrollsModel.LocationType.Title:
                ProtoBuf.ProtoWriter.WriteInt32((int)16, dest);
                break;
            case TrollsModel.LocationType.Bully:
                ProtoBuf.ProtoWriter.WriteInt32((int)17, dest);
                break;
            case TrollsModel.LocationType.Powerup:
                ProtoBuf.ProtoWriter.WriteInt32((int)18, dest);
                break;
            case TrollsModel.LocationType.Counting:
                ProtoBuf.ProtoWriter.WriteInt32((int)19, dest);
                break;
            case TrollsModel.LocationType.Object:
                ProtoBuf.ProtoWriter.WriteInt32((int)20, dest);
                break;
            case TrollsModel.LocationType.Booster:
                ProtoBuf.ProtoWriter.WriteInt32((int)21, dest);
                break;
            case TrollsModel.LocationType.Special:
                ProtoBuf.ProtoWriter.WriteInt32((int)22, dest);
                break;
            case TrollsModel.LocationType.HighTech:
                ProtoBuf.ProtoWriter.WriteInt32((int)23, dest);
                break;
            case TrollsModel.LocationType.Cage:
                ProtoBuf.ProtoWriter.WriteInt32((int)24, dest);
                break;
            case TrollsModel.LocationType.MetalDoor:
                ProtoBuf.ProtoWriter.WriteInt32((int)25, dest);
                break;
            case TrollsModel.LocationType.Frog:
                ProtoBuf.ProtoWriter.WriteInt32((int)26, dest);
                break;
            case TrollsModel.LocationType.Turtle:
                ProtoBuf.ProtoWriter.WriteInt32((int)27, dest);
                break;
            case TrollsModel.LocationType.SpikyTree:
                ProtoBuf.ProtoWriter.WriteInt32((int)28, dest);
                break;
            case TrollsModel.LocationType.Hedgehog:
                ProtoBuf.ProtoWriter.WriteInt32((int)29, dest);
                break;
            case TrollsModel.LocationType.Snake:
                ProtoBuf.ProtoWriter.WriteInt32((int)30, dest);
                break;
            case TrollsModel.LocationType.ElevatorGaming:
                ProtoBuf.ProtoWriter.WriteInt32((int)31, dest);
                break;
            case TrollsModel.LocationType.LavaFall:
                ProtoBuf.ProtoWriter.WriteInt32((int)32, dest);
                break;
            case TrollsModel.LocationType.Beaver:
                ProtoBuf.ProtoWriter.WriteInt32((int)33, dest);
                break;
            case TrollsModel.LocationType.Bat:
                ProtoBuf.ProtoWriter.WriteInt32((int)34, dest);
                break;
            case TrollsModel.LocationType.Stamper:
                ProtoBuf.ProtoWriter.WriteInt32((int)35, dest);
                break;
            case TrollsModel.LocationType.Animation:
                ProtoBuf.ProtoWriter.WriteInt32((int)36, dest);
                break;
            case TrollsModel.LocationType.Troll:
                ProtoBuf.ProtoWriter.WriteInt32((int)37, dest);
                break;
            case TrollsModel.LocationType.Ninja:
                ProtoBuf.ProtoWriter.WriteInt32((int)38, dest);
                break;
            case TrollsModel.LocationType.FireBombTroll:
                ProtoBuf.ProtoWriter.WriteInt32((int)39, dest);
                break;
            case TrollsModel.LocationType.Tinkerman:
                ProtoBuf.ProtoWriter.WriteInt32((int)40, dest);
                break;
            case TrollsModel.LocationType.CannonTroll:
                ProtoBuf.ProtoWriter.WriteInt32((int)41, dest);
                break;
            case TrollsModel.LocationType.Jumper:
                ProtoBuf.ProtoWriter.WriteInt32((int)42, dest);
                break;
            case TrollsModel.LocationType.Ram:
                ProtoBuf.ProtoWriter.WriteInt32((int)43, dest);
                break;
            case TrollsModel.LocationType.Archer:
                ProtoBuf.ProtoWriter.WriteInt32((int)44, dest);
                break;
            case TrollsModel.LocationType.PowerPrincess:
                ProtoBuf.ProtoWriter.WriteInt32((int)45, dest);
                break;
            case TrollsModel.LocationType.Bridge:
                ProtoBuf.ProtoWriter.WriteInt32((int)46, dest);
                break;
            case TrollsModel.LocationType.Giant:
                ProtoBuf.ProtoWriter.WriteInt32((int)47, dest);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj);
                break;
        }
    }
    /// <summary>
    /// Unlike the pair readers, this reads no field header. The caller must already have consumed
    /// the header for field 1, which the matching Write emits itself before the number. The number
    /// is matched against each member's numeric value. A number with no matching member goes to
    /// ThrowEnumException instead of being returned, so the default assigned above is only a
    /// starting value.
    /// </summary>
    private static TrollsModel.LocationType Read(TrollsModel.LocationType obj, ProtoBuf.ProtoReader source) {
        TrollsModel.LocationType value = default(TrollsModel.LocationType);
        int num1 = source.ReadInt32();
        switch (num1) {
            case (int)TrollsModel.LocationType.Water:
                value = TrollsModel.LocationType.Water;
                break;
            case (int)TrollsModel.LocationType.GrassLand:
                value = TrollsModel.LocationType.GrassLand;
                break;
            case (int)TrollsModel.LocationType.Swamp:
                value = TrollsModel.LocationType.Swamp;
                break;
            case (int)TrollsModel.LocationType.Forest:
                value = TrollsModel.LocationType.Forest;
                break;
            case (int)TrollsModel.LocationType.RockyField:
                value = TrollsModel.LocationType.RockyField;
                break;
            case (int)TrollsModel.LocationType.Desert:
                value = TrollsModel.LocationType.Desert;
                break;
            case (int)TrollsModel.LocationType.Hill:
                value = TrollsModel.LocationType.Hill;
                break;
            case (int)TrollsModel.LocationType.Mountain:
                value = TrollsModel.LocationType.Mountain;
                break;
            case (int)TrollsModel.LocationType.VolcanicMountain:
                value = TrollsModel.LocationType.VolcanicMountain;
                break;
            case (int)TrollsModel.LocationType.Tundra:
                value = TrollsModel.LocationType.Tundra;
                break;
            case (int)TrollsModel.LocationType.HighRockyMountain:
                value = TrollsModel.LocationType.HighRockyMountain;
                break;
            case (int)TrollsModel.LocationType.SnowCap:
                value = TrollsModel.LocationType.SnowCap;
                break;
            case (int)TrollsModel.LocationType.SnowField:
                value = TrollsModel.LocationType.SnowField;
                break;
            case (int)TrollsModel.LocationType.Moving:
                value = TrollsModel.LocationType.Moving;
                break;
            case (int)TrollsModel.LocationType.Aurora:
                value = TrollsModel.LocationType.Aurora;
                break;
            case (int)TrollsModel.LocationType.Night:
                value = TrollsModel.LocationType.Night;
                break;
            case (int)TrollsModel.LocationType.Title:
                value = TrollsModel.LocationType.Title;
                break;
            case (int)TrollsModel.LocationType.Bully:
                value = TrollsModel.LocationType.Bully;
                break;
            case (int)TrollsModel.LocationType.Powerup:
                value = TrollsModel.LocationType.Powerup;
                break;
            case (int)TrollsModel.LocationType.Counting:
                value = TrollsModel.LocationType.Counting;
                break;
            case (int)TrollsModel.LocationType.Object:
                value = TrollsModel.LocationType.Object;
                break;
            case (int)TrollsModel.LocationType.Booster:
                value = TrollsModel.LocationType.Booster;
                break;
            case (int)TrollsModel.LocationType.Special:
                value = TrollsModel.LocationType.Special;
                break;
            case (int)TrollsModel.LocationType.HighTech:
                value = TrollsModel.LocationType.HighTech;
                break;
            case (int)TrollsModel.LocationType.Cage:
                value = TrollsModel.LocationType.Cage;
                break;
            case (int)TrollsModel.LocationType.MetalDoor:
                value = TrollsModel.LocationType.MetalDoor;
                break;
            case (int)TrollsModel.LocationType.Frog:
                value = TrollsModel.LocationType.Frog;
                break;
            case (int)TrollsModel.LocationType.Turtle:
                value = TrollsModel.LocationType.Turtle;
                break;
            case (int)TrollsModel.LocationType.SpikyTree:
                value = TrollsModel.LocationType.SpikyTree;
                break;
            case (int)TrollsModel.LocationType.Hedgehog:
                value = TrollsModel.LocationType.Hedgehog;
                break;
            case (int)TrollsModel.LocationType.Snake:
                value = TrollsModel.LocationType.Snake;
                break;
            case (int)TrollsModel.LocationType.ElevatorGaming:
                value = TrollsModel.LocationType.ElevatorGaming;
                break;
            case (int)TrollsModel.LocationType.LavaFall:
                value = TrollsModel.LocationType.LavaFall;
                break;
            case (int)TrollsModel.LocationType.Beaver:
                value = TrollsModel.LocationType.Beaver;
                break;
            case (int)TrollsModel.LocationType.Bat:
                value = TrollsModel.LocationType.Bat;
                break;
            case (int)TrollsModel.LocationType.Stamper:
                value = TrollsModel.LocationType.Stamper;
                break;
            case (int)TrollsModel.LocationType.Animation:
                value = TrollsModel.LocationType.Animation;
                break;
            case (int)TrollsModel.LocationType.Troll:
                value = TrollsModel.LocationType.Troll;
                break;
            case (int)TrollsModel.LocationType.Ninja:
                value = TrollsModel.LocationType.Ninja;
                break;
            case (int)TrollsModel.LocationType.FireBombTroll:
                value = TrollsModel.LocationType.FireBombTroll;
                break;
            case (int)TrollsModel.LocationType.Tinkerman:
                value = TrollsModel.LocationType.Tinkerman;
                break;
            case (int)TrollsModel.LocationType.CannonTroll:
                value = TrollsModel.LocationType.CannonTroll;
                break;
            case (int)TrollsModel.LocationType.Jumper:
                value = TrollsModel.LocationType.Jumper;
                break;
            case (int)TrollsModel.LocationType.Ram:
                value = TrollsModel.LocationType.Ram;
                break;
            case (int)TrollsModel.LocationType.Archer:
                value = TrollsModel.LocationType.Archer;
                break;
            case (int)TrollsModel.LocationType.PowerPrincess:
                value = TrollsModel.LocationType.PowerPrincess;
                break;
            case (int)TrollsModel.LocationType.Bridge:
                value = TrollsModel.LocationType.Bridge;
                break;
            case (int)TrollsModel.LocationType.Giant:
                value = TrollsModel.LocationType.Giant;
                break;
            default:
                source.ThrowEnumException(typeof(TrollsModel.LocationType), num1);
                break;
        }
        return value;
    }
    /// <summary>
    /// String pair: field 1 is the key and field 2 is the value, each written only when non-null.
    /// The reader below accepts them in either order.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<string,string> obj, ProtoBuf.ProtoWriter dest) {
        {
            string val = obj.Key;
            // A null key is left out entirely rather than written empty. On read, an absent field
            // 1 leaves the key as the incoming obj.Key. An empty string is still written, as a
            // field with length 0, so "" and null stay distinct on the wire.
            if (val != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {
            string val = obj.Value;
            // A null value is omitted the same way as a null key. Only non-null text produces
            // field 2.
            if (val != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
    }
    private static System.Collections.Generic.KeyValuePair<string,string> Read(System.Collections.Generic.KeyValuePair<string,string> obj, ProtoBuf.ProtoReader source) {
        string key = obj.Key;
        string value = obj.Value;
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    string val = source.ReadString();
                    // Assigns only when text was returned, so the incoming key survives otherwise.
                    if (val != null) {
                        key = val;
                    }
                    break;
                }
                case 2: {
                    string val = source.ReadString();
                    // Same rule as the key: a returned string replaces the incoming value,
                    // otherwise obj.Value stays.
                    if (val != null) {
                        value = val;
                    }
                    break;
                }
                default:
                    source.SkipField();
                    break;
            }
        }
        return new System.Collections.Generic.KeyValuePair<string,string>(key, value);
    }
    private static void Write(System.Collections.Generic.KeyValuePair<string,TrollsModel.StageData> obj, ProtoBuf.ProtoWriter dest) {
        {
            string val = obj.Key;
            // Stage records are keyed by name. A null name omits field 1, and the reader then
            // keeps the key it was given.
            if (val != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {
            TrollsModel.StageData val = obj.Value;
            // A null stage record writes no field 2 at all. When read back, the value is whatever
            // the reader was given, which is null for a default pair.
            if (val != null) {
                // StageData is written as a length-delimited sub-message, which is why the wire
                // type is String. StartSubItem and EndSubItem must pair up with the same token so
                // the writer can fix the sub-message length. Any write to dest between them lands
                // inside the sub-message.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                Write(val, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    private static System.Collections.Generic.KeyValuePair<string,TrollsModel.StageData> Read(System.Collections.Generic.KeyValuePair<string,TrollsModel.StageData> obj, ProtoBuf.ProtoReader source) {
        string key = obj.Key;
        TrollsModel.StageData value = obj.Value;
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    string val = source.ReadString();
                    if (val != null) {
                        key = val;
                    }
                    break;
                }
                case 2: {
                    // StartSubItem limits the reader to the sub-message, so the nested Read sees
                    // field header 0 at its end and stops there. EndSubItem must run before the
                    // next outer header is read, or the outer loop would resume in the wrong
                    // place. Passing the current value lets a second field 2 in the same entry be
                    // read into the StageData from the first one.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    TrollsModel.StageData val = Read(value, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    // A null result leaves the value already held, so the pair keeps obj.Value or
                    // the earlier stage record.
                    if (val != null) {
                        value = val;
                    }
                    break;
                }
                default:
                    source.SkipField();
                    break;
            }
        }
        return new System.Collections.Generic.KeyValuePair<string,TrollsModel.StageData>(key, value);
    }
    /// <summary>
    /// Notification kind to count. Same layout as the level tier pair: field 1 is the kind number 0
    /// to 7 and field 2 the count as a varint.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,int> obj, ProtoBuf.ProtoWriter dest) {
        {
            TrollsModel.Push.PushType val = obj.Key;
            // The kind numbers here must stay equal to the members' numeric values, because
            // ReadPushType maps back by casting each member to int.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (val) {
                case TrollsModel.Push.PushType.Beginner:
                    ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case TrollsModel.Push.PushType.Upgrade:
                    ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case TrollsModel.Push.PushType.Extremely:
                    ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case TrollsModel.Push.PushType.Steal:
                    ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                    break;
                case TrollsModel.Push.PushType.Build:
                    ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
                    break;
                case TrollsModel.Push.PushType.Battle:
                    ProtoBuf.ProtoWriter.WriteInt32((int)5, dest);
                    break;
                case TrollsModel.Push.PushType.Clan:
                    ProtoBuf.ProtoWriter.WriteInt32((int)6, dest);
                    break;
                case TrollsModel.Push.PushType.Fog:
                    ProtoBuf.ProtoWriter.WriteInt32((int)7, dest);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                    break;
            }
        }
        {
            int val = obj.Value;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        }
    }
    /// <summary>
    /// Shared by both PushType pair readers, so the number-to-member mapping for PushType on the
    /// read side is kept in this one place. Like the LocationType reader, it assumes the field-1
    /// header has already been read, and it reads only the varint that follows.
    /// </summary>
    private static TrollsModel.Push.PushType ReadPushType(ProtoBuf.ProtoReader source) {
        TrollsModel.Push.PushType value = default(TrollsModel.Push.PushType);
        int num1 = source.ReadInt32();
        switch (num1) {
            case (int)TrollsModel.Push.PushType.Beginner:
                value = TrollsModel.Push.PushType.Beginner;
                break;
            case (int)TrollsModel.Push.PushType.Upgrade:
                value = TrollsModel.Push.PushType.Upgrade;
                break;
            case (int)TrollsModel.Push.PushType.Extremely:
                value = TrollsModel.Push.PushType.Extremely;
                break;
            case (int)TrollsModel.Push.PushType.Steal:
                value = TrollsModel.Push.PushType.Steal;
                break;
            case (int)TrollsModel.Push.PushType.Build:
                value = TrollsModel.Push.PushType.Build;
                break;
            case (int)TrollsModel.Push.PushType.Battle:
                value = TrollsModel.Push.PushType.Battle;
                break;
            case (int)TrollsModel.Push.PushType.Clan:
                value = TrollsModel.Push.PushType.Clan;
                break;
            case (int)TrollsModel.Push.PushType.Fog:
                value = TrollsModel.Push.PushType.Fog;
                break;
            default:
                source.ThrowEnumException(typeof(TrollsModel.Push.PushType), num1);
                break;
        }
        return value;
    }
    /// <summary>
    /// Starts from obj's kind and count, so an entry with no field 1 keeps the incoming kind.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,int> Read(System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,int> obj, ProtoBuf.ProtoReader source) {
        TrollsModel.Push.PushType key = obj.Key;
        int value = obj.Value;
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    key = ReadPushType(source);
                    break;
                case 2:
                    value = source.ReadInt32();
                    break;
                default:
                    source.SkipField();
                    break;
            }
        }
        return new System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,int>(key, value);
    }
    /// <summary>
    /// Notification kind to flag. Field 1 is laid out as in the count pair, so both readers share
    /// ReadPushType.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,bool> obj, ProtoBuf.ProtoWriter dest) {
        {
            TrollsModel.Push.PushType val = obj.Key;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (val) {
                case TrollsModel.Push.PushType.Beginner:
                    ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case TrollsModel.Push.PushType.Upgrade:
                    ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case TrollsModel.Push.PushType.Extremely:
                    ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case TrollsModel.Push.PushType.Steal:
                    ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                    break;
                case TrollsModel.Push.PushType.Build:
                    ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
                    break;
                case TrollsModel.Push.PushType.Battle:
                    ProtoBuf.ProtoWriter.WriteInt32((int)5, dest);
                    break;
                case TrollsModel.Push.PushType.Clan:
                    ProtoBuf.ProtoWriter.WriteInt32((int)6, dest);
                    break;
                case TrollsModel.Push.PushType.Fog:
                    ProtoBuf.ProtoWriter.WriteInt32((int)7, dest);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                    break;
            }
        }
        {
            bool val = obj.Value;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            // The flag is always written, true or false, as a one-byte varint of 1 or 0.
            ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        }
    }
    private static System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,bool> Read(System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,bool> obj, ProtoBuf.ProtoReader source) {
        TrollsModel.Push.PushType key = obj.Key;
        bool value = obj.Value;
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    key = ReadPushType(source);
                    break;
                case 2:
                    // Replaces the incoming flag only when field 2 is present. Without it,
                    // obj.Value stands.
                    value = source.ReadBoolean();
                    break;
                default:
                    source.SkipField();
                    break;
            }
        }
        return new System.Collections.Generic.KeyValuePair<TrollsModel.Push.PushType,bool>(key, value);
    }
    /// <summary>
    /// Release channel to text. The channel is always written, but the text is written only when
    /// non-null.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<TrollsModel.DeploymentType,string> obj, ProtoBuf.ProtoWriter dest) {
        {
            TrollsModel.DeploymentType val = obj.Key;
            // Channel numbers 0 to 2 must match the members' numeric values for the reader below
            // to map them back.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            switch (val) {
                case TrollsModel.DeploymentType.Canary:
                    ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case TrollsModel.DeploymentType.Beta:
                    ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case TrollsModel.DeploymentType.Production:
                    ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                    break;
            }
        }
        {
            // A null text omits field 2, so the reader keeps the text it was given for this
            // channel.
            string val = obj.Value;
            if (val != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
    }
    /// <summary>
    /// Starts from obj's channel and text. A missing field keeps the incoming value, and a repeated
    /// field keeps the last one read.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<TrollsModel.DeploymentType,string> Read(System.Collections.Generic.KeyValuePair<TrollsModel.DeploymentType,string> obj, ProtoBuf.ProtoReader source) {
        TrollsModel.DeploymentType key = obj.Key;
        string value = obj.Value;
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    int num1 = source.ReadInt32();
                    switch (num1) {
                        case (int)TrollsModel.DeploymentType.Canary:
                            key = TrollsModel.DeploymentType.Canary;
                            break;
                        case (int)TrollsModel.DeploymentType.Beta:
                            key = TrollsModel.DeploymentType.Beta;
                            break;
                        case (int)TrollsModel.DeploymentType.Production:
                            key = TrollsModel.DeploymentType.Production;
                            break;
                        default:
                            // A channel number outside the three listed members fails the read.
                            source.ThrowEnumException(typeof(TrollsModel.DeploymentType), num1);
                            break;
                    }
                    break;
                }
                case 2: {
                    string val = source.ReadString();
                    if (val != null) {
                        value = val;
                    }
                    break;
                }
                default:
                    source.SkipField();
                    break;
            }
        }
        return new System.Collections.Generic.KeyValuePair<TrollsModel.DeploymentType,string>(key, value);
    }
    /// <summary>
    /// Notification action as a lone value. It writes its own field-1 header and then the action
    /// number 0 to 5. An action not listed is rejected instead of being written as a raw number.
    /// </summary>
    private static void Write(TrollsModel.Push.ActionId obj, ProtoBuf.ProtoWriter dest) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        // Each literal must equal the action's numeric value if it is to be read back by a
        // cast-based mapping like the other enums here.
        switch (obj) {
            case TrollsModel.Push.ActionId.Common:
                ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                break;
            case TrollsModel.Push.ActionId.Build:
                ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                break;
            case TrollsModel.Push.ActionId.Upgrade:
                ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                break;
            case TrollsModel.Push.ActionId.Attack:
                ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                break;
            case TrollsModel.Push.ActionId.DailyReward:
                ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
                break;
            case TrollsModel.Push.ActionId.DoubleCoin:
                ProtoBuf.ProtoWriter.WriteInt32((int)5, dest);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj);
                break;
        }
    }
}
