/*
 * Encodes DebugSettingsData and decodes both ArmyData and DebugSettingsData in protocol buffer
 * wire format, as static Read and Write overloads of a TypeModel that are chosen by argument type.
 * Each Read loops on field headers until the reader reports none left and dispatches on the field
 * number. It creates the target object lazily and skips unknown numbers, so it can either build a
 * new object or merge into one passed in. Write emits only non-default members, in ascending
 * field-number order. The nested PushData is handed to another Write overload inside a
 * length-delimited sub-item, and the matching Read overload consumes it between StartSubItem and
 * EndSubItem.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

using TrollsModel;


public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Reads one ArmyData message from the current position of source until ReadFieldHeader returns
    /// 0, which happens at the end of the input or of the enclosing sub-item. A non-null instance
    /// is merged into: repeated strings are appended to lists it already holds, and Name is
    /// overwritten. With a null instance, an ArmyData is built with its parameterless constructor
    /// on the first field, or after the loop if there were no fields.
    /// </summary>
    private static TrollsModel.ArmyData Read(TrollsModel.ArmyData instance, ProtoBuf.ProtoReader source)
    {
        // num holds the field number of the header just read; the wire type from the same header
        // stays on source and governs how ReadString or SkipField consume the value.
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // Field numbers 1, 3 and 4 are repeated strings (Units, Spells, Ultimates), sent as
            // one length-delimited entry per element; 2 is the single Name string.
            switch (num)
            {
                case 1:
                    {
                        // The object is created on first need inside each case rather than before
                        // the loop, so a caller-supplied instance is always kept; NoteObject
                        // records a newly made object with the reader right after construction,
                        // before any field is set on it.
                        if (instance == null) { instance = new TrollsModel.ArmyData(); ProtoReader.NoteObject(instance, source); }
                        List<string> list;
                        // original keeps the list reference the instance held on entry, so the
                        // code can tell afterwards whether a new list was created and must be
                        // assigned back.
                        List<string> original = list = instance.Units;
                        // With no existing list a fresh one is started; an existing list is
                        // appended to in place, so reading the same data into the same instance
                        // twice doubles its elements.
                        if (list == null) { list = new List<string>(); }
                        // The field number is captured so the loop below keeps reading only while
                        // the next header repeats this same field.
                        int fieldNumber = source.FieldNumber;
                        // The header already read belongs to the first element, so at least one
                        // string is added before checking for more.
                        do
                        {
                            // TryReadFieldHeader consumes the next header only if it has this
                            // field number. Entries of field 1 separated by another field come
                            // back to case 1 later and are appended through the property to the
                            // list assigned the first time.
                            list.Add(source.ReadString());
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // Only a newly created list needs writing back; when the instance already
                        // owned a list, original == list and the elements went into it directly.
                        if (original != list)
                        {
                            // Inside this branch list is a new list holding at least one element,
                            // so the condition yields list itself; an empty new list would become
                            // null and leave the property untouched. Example: Units was null and
                            // entries "a" and "b" arrive consecutively, so list.Count is 2 and the
                            // list is kept and assigned.
                            list = ((list == original || list == null || list.Count != 0) ? list : null);
                            List<string> result = list;
                            if (result != null)
                            {
                                instance.Units = result;
                            }
                        }
                        break;
                    }
                case 2:
                    {
                        if (instance == null) { instance = new TrollsModel.ArmyData(); ProtoReader.NoteObject(instance, source); }
                        // A single string field: each occurrence replaces Name, so the last one in
                        // the input wins, and the assignment happens only for a non-null string.
                        string name = source.ReadString();
                        if (name != null)
                        {
                            instance.Name = name;
                        }
                        break;
                    }
                case 3:
                    {
                        if (instance == null) { instance = new TrollsModel.ArmyData(); ProtoReader.NoteObject(instance, source); }
                        List<string> list;
                        // Spells follows the same merge rules as Units in case 1: append to an
                        // existing list, or build and assign a new non-empty one.
                        List<string> original = list = instance.Spells;
                        if (list == null) { list = new List<string>(); }
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            list.Add(source.ReadString());
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        if (original != list)
                        {
                            list = ((list == original || list == null || list.Count != 0) ? list : null);
                            List<string> result = list;
                            if (result != null)
                            {
                                instance.Spells = result;
                            }
                        }
                        break;
                    }
                case 4:
                    {
                        if (instance == null) { instance = new TrollsModel.ArmyData(); ProtoReader.NoteObject(instance, source); }
                        List<string> list;
                        // Ultimates follows the same append-or-assign rules as Units and Spells.
                        List<string> original = list = instance.Ultimates;
                        if (list == null) { list = new List<string>(); }
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            list.Add(source.ReadString());
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        if (original != list)
                        {
                            list = ((list == original || list == null || list.Count != 0) ? list : null);
                            List<string> result = list;
                            if (result != null)
                            {
                                instance.Ultimates = result;
                            }
                        }
                        break;
                    }
                default:
                    {
                        // Unknown field numbers are skipped by their wire type, so data with extra
                        // fields still loads; the object is created first so that a message
                        // holding only such fields still yields an instance.
                        if (instance == null) { instance = new TrollsModel.ArmyData(); ProtoReader.NoteObject(instance, source); }
                        source.SkipField();
                        break;
                    }
            }
        }
        // Reached when the message had no fields at all, such as an empty sub-item; the result is
        // then a new ArmyData with constructor defaults rather than null.
        if (instance == null) { instance = new TrollsModel.ArmyData(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }

    /// <summary>
    /// Writes DebugSettingsData as field headers and values in ascending field-number order. A
    /// member is emitted only when it differs from its type's default: true bools, non-zero numbers
    /// and non-null references. An object with every member at its default therefore produces no
    /// bytes, and numbers such as 2, 3, 5 and 7 are never written.
    /// </summary>
    private static void Write(TrollsModel.DebugSettingsData obj, ProtoWriter dest)
    {
        // Exact type comparison: a subclass instance causes ThrowUnexpectedSubtype instead of
        // being written with only the base members.
        if (obj.GetType() != typeof(TrollsModel.DebugSettingsData))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.DebugSettingsData), obj.GetType());
        }
        // Bools use the varint wire type. Because false is never written, a reader sees only the
        // flags that are set, and a Read merging into an existing object keeps that object's value
        // for any omitted flag.
        bool collision = obj.Collision;
        if (collision)
        {
            // Header first, then value: WriteFieldHeader records the field number and wire type
            // for the WriteBoolean call that follows, and true goes out as the varint 1.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(collision, dest);
        }
        bool fsm = obj.FSM;
        if (fsm)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(fsm, dest);
        }
        bool fastSkip = obj.FastSkip;
        if (fastSkip)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(fastSkip, dest);
        }
        bool godMode = obj.GodMode;
        if (godMode)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(godMode, dest);
        }
        bool statusBars = obj.StatusBars;
        if (statusBars)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(statusBars, dest);
        }
        bool highMojoSpawnRate = obj.HighMojoSpawnRate;
        if (highMojoSpawnRate)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(highMojoSpawnRate, dest);
        }
        bool highGoldSpawnRate = obj.HighGoldSpawnRate;
        if (highGoldSpawnRate)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(highGoldSpawnRate, dest);
        }
        bool infiniteMojo = obj.InfiniteMojo;
        if (infiniteMojo)
        {
            ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(infiniteMojo, dest);
        }
        bool logEverything = obj.LogEverything;
        if (logEverything)
        {
            ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(logEverything, dest);
        }
        bool fastRecharge = obj.FastRecharge;
        if (fastRecharge)
        {
            ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(fastRecharge, dest);
        }
        bool reservedTiles = obj.ReservedTiles;
        if (reservedTiles)
        {
            ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(reservedTiles, dest);
        }
        // Strings use the length-delimited wire type; an empty string is non-null and is still
        // written, unlike null.
        string serverAddress = obj.ServerAddress;
        if (serverAddress != null)
        {
            ProtoWriter.WriteFieldHeader(18, WireType.String, dest);
            ProtoWriter.WriteString(serverAddress, dest);
        }
        bool useLocalServer = obj.UseLocalServer;
        if (useLocalServer)
        {
            ProtoWriter.WriteFieldHeader(19, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(useLocalServer, dest);
        }
        bool serverLog = obj.ServerLog;
        if (serverLog)
        {
            ProtoWriter.WriteFieldHeader(21, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(serverLog, dest);
        }
        bool guiNames = obj.GUINames;
        if (guiNames)
        {
            ProtoWriter.WriteFieldHeader(22, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(guiNames, dest);
        }
        bool showLocalizationKeys = obj.ShowLocalizationKeys;
        if (showLocalizationKeys)
        {
            ProtoWriter.WriteFieldHeader(23, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(showLocalizationKeys, dest);
        }
        bool abilityBars = obj.AbilityBars;
        if (abilityBars)
        {
            ProtoWriter.WriteFieldHeader(26, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(abilityBars, dest);
        }
        bool targeting = obj.Targeting;
        if (targeting)
        {
            ProtoWriter.WriteFieldHeader(27, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(targeting, dest);
        }
        // Int32 values are written as varints only when non-zero; a negative level takes the
        // ten-byte varint form protobuf uses for negative int32.
        int overrideVikingLevel = obj.OverrideVikingLevel;
        if (overrideVikingLevel != 0)
        {
            ProtoWriter.WriteFieldHeader(28, WireType.Variant, dest);
            ProtoWriter.WriteInt32(overrideVikingLevel, dest);
        }
        int overrideTrollLevel = obj.OverrideTrollLevel;
        if (overrideTrollLevel != 0)
        {
            ProtoWriter.WriteFieldHeader(29, WireType.Variant, dest);
            ProtoWriter.WriteInt32(overrideTrollLevel, dest);
        }
        bool skipTutorials = obj.SkipTutorials;
        if (skipTutorials)
        {
            ProtoWriter.WriteFieldHeader(30, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(skipTutorials, dest);
        }
        bool buildingInfo = obj.BuildingInfo;
        if (buildingInfo)
        {
            ProtoWriter.WriteFieldHeader(31, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(buildingInfo, dest);
        }
        bool debugButtons = obj.DebugButtons;
        if (debugButtons)
        {
            ProtoWriter.WriteFieldHeader(32, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(debugButtons, dest);
        }
        bool offersInfo = obj.OffersInfo;
        if (offersInfo)
        {
            ProtoWriter.WriteFieldHeader(33, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(offersInfo, dest);
        }
        bool alwaysReturnMultipleAccounts = obj.AlwaysReturnMultipleAccounts;
        if (alwaysReturnMultipleAccounts)
        {
            ProtoWriter.WriteFieldHeader(34, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(alwaysReturnMultipleAccounts, dest);
        }
        bool winrates = obj.Winrates;
        if (winrates)
        {
            ProtoWriter.WriteFieldHeader(35, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(winrates, dest);
        }
        bool starCounts = obj.StarCounts;
        if (starCounts)
        {
            ProtoWriter.WriteFieldHeader(36, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(starCounts, dest);
        }
        bool totalFieldRect = obj.TotalFieldRect;
        if (totalFieldRect)
        {
            ProtoWriter.WriteFieldHeader(37, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(totalFieldRect, dest);
        }
        bool gameFieldRect = obj.GameFieldRect;
        if (gameFieldRect)
        {
            ProtoWriter.WriteFieldHeader(38, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(gameFieldRect, dest);
        }
        bool gridRect = obj.GridRect;
        if (gridRect)
        {
            ProtoWriter.WriteFieldHeader(39, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(gridRect, dest);
        }
        // The nested PushData is framed as a length-delimited sub-item. StartSubItem opens it, the
        // PushData overload of Write fills the body, and EndSubItem completes the length using the
        // same token. These three calls must stay paired and in this order.
        TrollsModel.Push.PushData startPushData = obj.StartPushData;
        if (startPushData != null)
        {
            ProtoWriter.WriteFieldHeader(40, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(startPushData, dest);
            Write(startPushData, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        // The float goes out as Fixed32, four bytes regardless of value. The != 0 test treats -0.0
        // as zero, so it is not written, while NaN compares unequal to zero and is written.
        float serverInstability = obj.ServerInstability;
        if (serverInstability != 0)
        {
            ProtoWriter.WriteFieldHeader(41, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(serverInstability, dest);
        }
        bool gameCenterDisabled = obj.GameCenterDisabled;
        if (gameCenterDisabled)
        {
            ProtoWriter.WriteFieldHeader(42, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(gameCenterDisabled, dest);
        }
        // Field 43 is the highest number written; Read below handles the same set of numbers with
        // the same value types.
        bool playGamesDisabled = obj.PlayGamesDisabled;
        if (playGamesDisabled)
        {
            ProtoWriter.WriteFieldHeader(43, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(playGamesDisabled, dest);
        }
    }

    /// <summary>
    /// Reads DebugSettingsData and mirrors Write, with one case per field number Write emits. A new
    /// object comes from GetUninitializedObject, which runs no constructor or field initializers,
    /// so members absent from the input stay false, 0 or null, the same defaults Write omits.
    /// Passing an existing instance merges into it, and only fields present in the data are
    /// overwritten.
    /// </summary>
    private static TrollsModel.DebugSettingsData Read(TrollsModel.DebugSettingsData instance, ProtoBuf.ProtoReader source)
    {
        int num;
        // The loop ends when ReadFieldHeader returns 0. Field order in the input does not matter,
        // and a field number that appears again is applied again, so its last value wins.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        // Same lazy creation as in the ArmyData overload, but through
                        // GetUninitializedObject, so no DebugSettingsData constructor runs.
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        // The value is assigned without a default check, so an explicit false in
                        // the input does clear a flag on a merged instance.
                        bool value = source.ReadBoolean();
                        instance.Collision = value;
                        break;
                    }
                case 4:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.FSM = value;
                        break;
                    }
                case 6:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.FastSkip = value;
                        break;
                    }
                case 8:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.GodMode = value;
                        break;
                    }
                case 9:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.StatusBars = value;
                        break;
                    }
                case 10:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.HighMojoSpawnRate = value;
                        break;
                    }
                case 11:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.HighGoldSpawnRate = value;
                        break;
                    }
                case 13:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.InfiniteMojo = value;
                        break;
                    }
                case 14:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.LogEverything = value;
                        break;
                    }
                case 15:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.FastRecharge = value;
                        break;
                    }
                case 17:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.ReservedTiles = value;
                        break;
                    }
                case 18:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        // As with ArmyData.Name, ServerAddress is set only for a non-null string,
                        // and a later occurrence replaces an earlier one.
                        string value = source.ReadString();
                        if (value != null)
                        {
                            instance.ServerAddress = value;
                        }
                        break;
                    }
                case 19:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.UseLocalServer = value;
                        break;
                    }
                case 21:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.ServerLog = value;
                        break;
                    }
                case 22:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.GUINames = value;
                        break;
                    }
                case 23:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.ShowLocalizationKeys = value;
                        break;
                    }
                case 26:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.AbilityBars = value;
                        break;
                    }
                case 27:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.Targeting = value;
                        break;
                    }
                case 28:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        // ReadInt32 decodes the varint written by WriteInt32, including the
                        // ten-byte form used for negative values.
                        int value = source.ReadInt32();
                        instance.OverrideVikingLevel = value;
                        break;
                    }
                case 29:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        int value = source.ReadInt32();
                        instance.OverrideTrollLevel = value;
                        break;
                    }
                case 30:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.SkipTutorials = value;
                        break;
                    }
                case 31:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.BuildingInfo = value;
                        break;
                    }
                case 32:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.DebugButtons = value;
                        break;
                    }
                case 33:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.OffersInfo = value;
                        break;
                    }
                case 34:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.AlwaysReturnMultipleAccounts = value;
                        break;
                    }
                case 35:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.Winrates = value;
                        break;
                    }
                case 36:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.StarCounts = value;
                        break;
                    }
                case 37:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.TotalFieldRect = value;
                        break;
                    }
                case 38:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.GameFieldRect = value;
                        break;
                    }
                case 39:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.GridRect = value;
                        break;
                    }
                case 40:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        // The current StartPushData is handed to the PushData overload of Read so
                        // that incoming data merges into the existing object instead of replacing
                        // it.
                        TrollsModel.Push.PushData existing = instance.StartPushData;
                        // StartSubItem reads the length prefix and limits the reader to that many
                        // bytes, so the nested Read's header loop stops at the end of the PushData
                        // body; EndSubItem then lifts that limit so this outer loop continues
                        // after it.
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        TrollsModel.Push.PushData read = Read(existing, source);
                        ProtoReader.EndSubItem(token, source);
                        TrollsModel.Push.PushData result = read;
                        // The property is set only when the nested Read returned an object; when
                        // that Read merged into the existing one, the same reference is assigned
                        // back.
                        if (result != null)
                        {
                            instance.StartPushData = result;
                        }
                        break;
                    }
                case 41:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        // ReadSingle consumes the four Fixed32 bytes written by WriteSingle.
                        float value = source.ReadSingle();
                        instance.ServerInstability = value;
                        break;
                    }
                case 42:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.GameCenterDisabled = value;
                        break;
                    }
                case 43:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        bool value = source.ReadBoolean();
                        instance.PlayGamesDisabled = value;
                        break;
                    }
                default:
                    {
                        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
                        // Numbers that Write never emits, such as 2, 3, 5, 7, 12, 16, 20, 24 and
                        // 25, are skipped by wire type along with any other unknown numbers, not
                        // rejected.
                        source.SkipField();
                        break;
                    }
            }
        }
        // A message with no fields, which is what Write produces for an object with every member
        // at its default, still returns a non-null uninitialized DebugSettingsData.
        if (instance == null) { instance = (TrollsModel.DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(TrollsModel.DebugSettingsData)); ProtoReader.NoteObject(instance, source); }
        return instance;
    }
}
