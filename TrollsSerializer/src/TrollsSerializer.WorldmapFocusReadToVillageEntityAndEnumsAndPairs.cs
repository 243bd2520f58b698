public sealed partial class TrollsSerializer : global::ProtoBuf.Meta.TypeModel {
    
    /// <summary>
    /// Merges a WorldmapFocusRule message into instance, which may be null. It reads one field
    /// header at a time until ReadFieldHeader returns zero or less, which ends the message. Fields
    /// 1 to 6 each set one property. A field that is absent leaves its property as it was, so a
    /// non-null instance passed in keeps its old values for missing fields. If a field number
    /// repeats, the later occurrence overwrites the earlier one. The result is never null.
    /// </summary>
    private static global::TrollsModel.TutorialRules.WorldmapFocusRule Read(global::TrollsModel.TutorialRules.WorldmapFocusRule instance, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        // The assignment inside the condition keeps the header just read in fieldNumber. The loop
        // body must consume that field's payload before the next header can be read.
        while((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    // The object is built lazily, only once a field actually arrives.
                    // GetUninitializedObject skips every constructor, so fields start zeroed or
                    // null and no constructor or initializer defaults apply. NoteObject hands the
                    // new object to the reader before its payload is read. The same block repeats
                    // in every case because any field may be the first one.
                    if(instance == null) {global::TrollsModel.TutorialRules.WorldmapFocusRule newInstance = (global::TrollsModel.TutorialRules.WorldmapFocusRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.TutorialRules.WorldmapFocusRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    string prop;
                    prop = source.ReadString();
                    
                    // Only a non-null string replaces TargetName. Otherwise the property keeps
                    // whatever value the instance already held.
                    if(prop != null)
                        instance.TargetName = prop;
                    
                    break;
                case 2:
                    if(instance == null) {global::TrollsModel.TutorialRules.WorldmapFocusRule newInstance = (global::TrollsModel.TutorialRules.WorldmapFocusRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.TutorialRules.WorldmapFocusRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    float prop2;
                    // ReadSingle returns the float as stored, with no range or NaN check, so a
                    // negative or NaN delay goes straight into PreScrollDelay. Fields 3 to 5 below
                    // follow the same pattern.
                    prop2 = source.ReadSingle();
                    
                    instance.PreScrollDelay = prop2;
                    
                    break;
                case 3:
                    if(instance == null) {global::TrollsModel.TutorialRules.WorldmapFocusRule newInstance = (global::TrollsModel.TutorialRules.WorldmapFocusRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.TutorialRules.WorldmapFocusRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    float prop3;
                    prop3 = source.ReadSingle();
                    
                    instance.ScrollDuration = prop3;
                    
                    break;
                case 4:
                    if(instance == null) {global::TrollsModel.TutorialRules.WorldmapFocusRule newInstance = (global::TrollsModel.TutorialRules.WorldmapFocusRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.TutorialRules.WorldmapFocusRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    float prop4;
                    prop4 = source.ReadSingle();
                    
                    instance.PostScrollDelay = prop4;
                    
                    break;
                case 5:
                    if(instance == null) {global::TrollsModel.TutorialRules.WorldmapFocusRule newInstance = (global::TrollsModel.TutorialRules.WorldmapFocusRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.TutorialRules.WorldmapFocusRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    float prop5;
                    prop5 = source.ReadSingle();
                    
                    instance.ActivationDuration = prop5;
                    
                    break;
                case 6:
                    if(instance == null) {global::TrollsModel.TutorialRules.WorldmapFocusRule newInstance = (global::TrollsModel.TutorialRules.WorldmapFocusRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.TutorialRules.WorldmapFocusRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    bool prop6;
                    prop6 = source.ReadBoolean();
                    
                    instance.SetTargetViewed = prop6;
                    
                    break;
                // An unknown field number still creates the instance, so a message made only of
                // unknown fields yields an empty object rather than null. SkipField consumes that
                // field's payload according to its wire type. Without it, the next ReadFieldHeader
                // would start inside the skipped data.
                default:
                    if(instance == null) {global::TrollsModel.TutorialRules.WorldmapFocusRule newInstance = (global::TrollsModel.TutorialRules.WorldmapFocusRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.TutorialRules.WorldmapFocusRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    source.SkipField();
                    break;
            }
        }
        // This is reached when the message held no fields and the caller passed null. An empty
        // message still produces an object, built the same uninitialized way, so callers can rely
        // on a non-null result.
        if(instance == null) {global::TrollsModel.TutorialRules.WorldmapFocusRule newInstance2 = (global::TrollsModel.TutorialRules.WorldmapFocusRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.TutorialRules.WorldmapFocusRule));
            global::ProtoBuf.ProtoReader.NoteObject(newInstance2, source);
            instance = newInstance2;
        }
        // A caller-supplied instance comes back as the same object, updated in place. A null one
        // is replaced by the newly created object.
        return instance;
    }
    
    /// <summary>
    /// Writes VerificationResponse as field 1 (IsValid, varint) and field 2 (Message,
    /// length-delimited string), the same numbers the matching Read switches on. Default values are
    /// left out: false is not written and null is not written. An instance with IsValid false and
    /// Message null therefore produces no bytes at all, and reading that back yields an empty
    /// object.
    /// </summary>
    private static void Write(global::TrollsModel.VerificationResponse instance, global::ProtoBuf.ProtoWriter dest) {
        // The exact runtime type must match. A subclass instance throws here instead of being
        // written with only the base fields, which would silently lose its extra data.
        if(instance.GetType() != typeof(global::TrollsModel.VerificationResponse)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.VerificationResponse), instance.GetType());
        bool IsValid_prop = instance.IsValid;
        // Field 1 with varint wire type, so true goes out as the bytes 08 01. When IsValid is
        // false nothing is emitted, and the reader then leaves IsValid as the target instance
        // already had it.
        if(IsValid_prop) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(IsValid_prop, dest);
    }
            
        string Message_prop = instance.Message;
        // Only null is skipped. An empty string is still written as field 2 with a zero length,
        // the bytes 12 00.
        if(Message_prop != null) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(Message_prop, dest);
    }
            
    }
    
    /// <summary>
    /// Mirrors the writer above: field 1 goes to IsValid, field 2 to Message, and anything else is
    /// skipped. Lazy creation and the non-null result work as in the WorldmapFocusRule reader.
    /// </summary>
    private static global::TrollsModel.VerificationResponse Read(global::TrollsModel.VerificationResponse instance, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    if(instance == null) {global::TrollsModel.VerificationResponse newInstance = (global::TrollsModel.VerificationResponse)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VerificationResponse));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    bool prop;
                    prop = source.ReadBoolean();
                    
                    instance.IsValid = prop;
                    
                    break;
                case 2:
                    if(instance == null) {global::TrollsModel.VerificationResponse newInstance = (global::TrollsModel.VerificationResponse)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VerificationResponse));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    string prop2;
                    prop2 = source.ReadString();
                    
                    // A null string does not clear an existing Message.
                    if(prop2 != null)
                        instance.Message = prop2;
                    
                    break;
                default:
                    if(instance == null) {global::TrollsModel.VerificationResponse newInstance = (global::TrollsModel.VerificationResponse)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VerificationResponse));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    source.SkipField();
                    break;
            }
        }
        if(instance == null) {global::TrollsModel.VerificationResponse newInstance2 = (global::TrollsModel.VerificationResponse)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VerificationResponse));
            global::ProtoBuf.ProtoReader.NoteObject(newInstance2, source);
            instance = newInstance2;
        }
        return instance;
    }
    
    /// <summary>
    /// Writes VillageEntityRule field by field in ascending field order. Numbers 6 and 8 are not
    /// written here, and the matching Read sends them to its default branch, which skips them. Each
    /// member is omitted when it holds its default: null strings, zero floats, false booleans,
    /// UpgradeType 0 and ShopType.None. Write and Read must keep the same number-to-property pairs,
    /// or old data would land in a different property.
    /// </summary>
    private static void Write(global::TrollsModel.VillageEntityRule instance, global::ProtoBuf.ProtoWriter dest) {
        if(instance.GetType() != typeof(global::TrollsModel.VillageEntityRule)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.VillageEntityRule), instance.GetType());
        string Name_prop = instance.Name;
        // A string is written as a length-delimited field only when non-null. An empty string
        // still goes out as its tag plus a zero length byte, and comes back empty rather than
        // null.
        if(Name_prop != null) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(Name_prop, dest);
    }
            
        string Prefab_prop = instance.Prefab;
        if(Prefab_prop != null) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(Prefab_prop, dest);
    }
            
        float X_prop = instance.X;
        // X and Y are skipped only when equal to 0F. Because -0F == 0F is true, negative zero is
        // skipped too, while NaN compares unequal and is written. Example: X 0 and Y 2.5 emits
        // only field 4.
        if(X_prop != 0F) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
        // Fixed32 means the float is written as its 4 raw bytes, so every written coordinate costs
        // one tag byte plus 4 bytes whatever its value.
        global::ProtoBuf.ProtoWriter.WriteSingle(X_prop, dest);
    }
            
        float Y_prop = instance.Y;
        if(Y_prop != 0F) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
        global::ProtoBuf.ProtoWriter.WriteSingle(Y_prop, dest);
    }
            
        string UpgradeName_prop = instance.UpgradeName;
        if(UpgradeName_prop != null) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(UpgradeName_prop, dest);
    }
            
        string CampaignName_prop = instance.CampaignName;
        if(CampaignName_prop != null) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(CampaignName_prop, dest);
    }
            
        bool Flipped_prop = instance.Flipped;
        // Flipped, ComingSoon, League and Challenge are emitted only when true. A false value is
        // absent on the wire, so from this writer's output the reader only sees true for these
        // flags.
        if(Flipped_prop) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(Flipped_prop, dest);
    }
            
        global::TrollsModel.Rules.UpgradeType UpgradeType_prop = instance.UpgradeType;
        // Zero is omitted, and any other value goes out as its plain int value. The wire number
        // therefore follows the C# enum value, so renumbering the enum changes what existing data
        // decodes to.
        if(UpgradeType_prop != (global::TrollsModel.Rules.UpgradeType)0) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)UpgradeType_prop, dest);
    }
            
        string SelectionSound_prop = instance.SelectionSound;
        if(SelectionSound_prop != null) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(SelectionSound_prop, dest);
    }
            
        string ConstructionSitePrefab_prop = instance.ConstructionSitePrefab;
        if(ConstructionSitePrefab_prop != null) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(ConstructionSitePrefab_prop, dest);
    }
            
        string ConstructionSiteSound_prop = instance.ConstructionSiteSound;
        if(ConstructionSiteSound_prop != null) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(ConstructionSiteSound_prop, dest);
    }
            
        global::TrollsModel.ShopType ShopType_prop = instance.ShopType;
        // Unlike UpgradeType above, the skip test is against the named member None, not against 0.
        // Which number is left out therefore depends on how None is defined, and every other
        // member is written as its int.
        if(ShopType_prop != global::TrollsModel.ShopType.None) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)ShopType_prop, dest);
    }
            
        bool ComingSoon_prop = instance.ComingSoon;
        if(ComingSoon_prop) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(ComingSoon_prop, dest);
    }
            
        bool League_prop = instance.League;
        if(League_prop) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(League_prop, dest);
    }
            
        bool Challenge_prop = instance.Challenge;
        if(Challenge_prop) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(Challenge_prop, dest);
    }
            
    }
    
    /// <summary>
    /// Reads VillageEntityRule with the same loop, lazy creation and merge behaviour as the
    /// WorldmapFocusRule reader. Field numbers map back to the writer's properties: 1 Name, 2
    /// Prefab, 3 X, 4 Y, 5 UpgradeName, 7 CampaignName, 9 Flipped, 10 UpgradeType, 11 to 13 the
    /// sound and construction-site strings, 14 ShopType, and 15 to 17 the three flags.
    /// </summary>
    private static global::TrollsModel.VillageEntityRule Read(global::TrollsModel.VillageEntityRule instance, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    string prop;
                    prop = source.ReadString();
                    
                    if(prop != null)
                        instance.Name = prop;
                    
                    break;
                case 2:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    string prop2;
                    prop2 = source.ReadString();
                    
                    if(prop2 != null)
                        instance.Prefab = prop2;
                    
                    break;
                case 3:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    float prop3;
                    // The coordinate is stored as read, with no check for NaN or infinity.
                    prop3 = source.ReadSingle();
                    
                    instance.X = prop3;
                    
                    break;
                case 4:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    float prop4;
                    prop4 = source.ReadSingle();
                    
                    instance.Y = prop4;
                    
                    break;
                case 5:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    string prop5;
                    prop5 = source.ReadString();
                    
                    if(prop5 != null)
                        instance.UpgradeName = prop5;
                    
                    break;
                case 7:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    string prop6;
                    prop6 = source.ReadString();
                    
                    if(prop6 != null)
                        instance.CampaignName = prop6;
                    
                    break;
                case 9:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    bool prop7;
                    prop7 = source.ReadBoolean();
                    
                    instance.Flipped = prop7;
                    
                    break;
                case 10:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    global::TrollsModel.Rules.UpgradeType prop8;
                    // The int is cast without a range check, so an undefined number is stored as
                    // is.
                    prop8 = (global::TrollsModel.Rules.UpgradeType)source.ReadInt32();
                    
                    instance.UpgradeType = prop8;
                    
                    break;
                case 11:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    string prop9;
                    prop9 = source.ReadString();
                    
                    if(prop9 != null)
                        instance.SelectionSound = prop9;
                    
                    break;
                case 12:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    string prop10;
                    prop10 = source.ReadString();
                    
                    if(prop10 != null)
                        instance.ConstructionSitePrefab = prop10;
                    
                    break;
                case 13:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    string prop11;
                    prop11 = source.ReadString();
                    
                    if(prop11 != null)
                        instance.ConstructionSiteSound = prop11;
                    
                    break;
                case 14:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    global::TrollsModel.ShopType prop12;
                    // As with UpgradeType, the int is cast without checking it against the defined
                    // ShopType members.
                    prop12 = (global::TrollsModel.ShopType)source.ReadInt32();
                    
                    instance.ShopType = prop12;
                    
                    break;
                case 15:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    bool prop13;
                    prop13 = source.ReadBoolean();
                    
                    instance.ComingSoon = prop13;
                    
                    break;
                case 16:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    bool prop14;
                    prop14 = source.ReadBoolean();
                    
                    instance.League = prop14;
                    
                    break;
                case 17:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    bool prop15;
                    prop15 = source.ReadBoolean();
                    
                    instance.Challenge = prop15;
                    
                    break;
                // Numbers 6 and 8, and anything not listed above, arrive here. Their payload is
                // consumed and discarded, so data written with extra fields does not stop the
                // read.
                default:
                    if(instance == null) {global::TrollsModel.VillageEntityRule newInstance = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
                        global::ProtoBuf.ProtoReader.NoteObject(newInstance, source);
                        instance = newInstance;
                    }
                    source.SkipField();
                    break;
            }
        }
        // For an empty message with a null instance, every property is left zeroed or null rather
        // than set by a constructor.
        if(instance == null) {global::TrollsModel.VillageEntityRule newInstance2 = (global::TrollsModel.VillageEntityRule)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.VillageEntityRule));
            global::ProtoBuf.ProtoReader.NoteObject(newInstance2, source);
            instance = newInstance2;
        }
        return instance;
    }
    
    /// <summary>
    /// Writes the state as field 1, as the enum's own number.
    /// </summary>
    private static void Write(global::TrollsModel.AchievementData.AchievementState value, global::ProtoBuf.ProtoWriter dest) {
        // There is no default check here: the header and value are always written, so state 0
        // still costs two bytes, 08 00. A state numbered 3 goes out as 08 03. A negative number
        // becomes a ten-byte varint, because int32 negatives are sign-extended on the wire.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }
    
    /// <summary>
    /// Reads only the int, because the caller has already consumed the field header.
    /// </summary>
    private static global::TrollsModel.AchievementData.AchievementState Read(global::TrollsModel.AchievementData.AchievementState value, global::ProtoBuf.ProtoReader source) {
        // The value parameter is not used, so the result depends only on the stream. The int is
        // cast without checking it against the defined AchievementState members.
        int enumValue = source.ReadInt32();
        return (global::TrollsModel.AchievementData.AchievementState)enumValue;
    }
    
    /// <summary>
    /// Writes one dictionary entry as a two-field message: field 1 holds the AdNetwork key as its
    /// int, field 2 the count. Both fields are written even when zero. An entry keyed by network
    /// number 2 with value 5 becomes 08 02 10 05, and an entry of 0 and 0 becomes 08 00 10 00.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<global::TrollsModel.Ads.AdNetwork, int> kvp, global::ProtoBuf.ProtoWriter dest) {
        global::TrollsModel.Ads.AdNetwork key = kvp.Key;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)key, dest);
        
        int value = kvp.Value;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(value, dest);
    }
    
    /// <summary>
    /// Starts from the key and value of the pair passed in, so a field missing from the stream
    /// keeps that incoming value; for a default pair that is network 0 and count 0. If a field
    /// number repeats, the later occurrence wins.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<global::TrollsModel.Ads.AdNetwork, int> Read(global::System.Collections.Generic.KeyValuePair<global::TrollsModel.Ads.AdNetwork, int> kvp, global::ProtoBuf.ProtoReader source) {
        global::TrollsModel.Ads.AdNetwork key = kvp.Key;
        int value = kvp.Value;
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1: 
                    // The key arrives as a varint int, the network's own number.
                    int enumValue = source.ReadInt32();
                    key = (global::TrollsModel.Ads.AdNetwork)enumValue;
                    break;
                case 2: 
                    // The count is taken as read, and negative values are accepted.
                    value = source.ReadInt32();
                    break;
                default:
                    // An unknown field inside the entry is consumed and dropped, so the key and
                    // value are still found after it.
                    source.SkipField();
                    break;
            }
        }
        // KeyValuePair's Key and Value are read-only, so the pair is rebuilt from the two locals
        // instead of being updated in place. The incoming kvp serves only as the source of
        // starting values.
        kvp = new global::System.Collections.Generic.KeyValuePair<global::TrollsModel.Ads.AdNetwork, int>(key, value);
        return kvp;
    }
    
    /// <summary>
    /// Standalone AdNetwork writer. The network goes out as its own number, as the dictionary key
    /// does.
    /// </summary>
    private static void Write(global::TrollsModel.Ads.AdNetwork value, global::ProtoBuf.ProtoWriter dest) {
        // Field 1 is written unconditionally, so the network numbered 0 still produces 08 00.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }
    
    /// <summary>
    /// Reads only the int that follows a header the caller has already consumed.
    /// </summary>
    private static global::TrollsModel.Ads.AdNetwork Read(global::TrollsModel.Ads.AdNetwork value, global::ProtoBuf.ProtoReader source) {
        // The value parameter is ignored, and no range check is made on the cast.
        int enumValue = source.ReadInt32();
        return (global::TrollsModel.Ads.AdNetwork)enumValue;
    }
    
    /// <summary>
    /// AppRequestType is written as its own number.
    /// </summary>
    private static void Write(global::TrollsModel.AppRequestData.AppRequestType value, global::ProtoBuf.ProtoWriter dest) {
        // Header and value are always emitted, zero included; type number 1 becomes 08 01.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }
    
    private static global::TrollsModel.AppRequestData.AppRequestType Read(global::TrollsModel.AppRequestData.AppRequestType value, global::ProtoBuf.ProtoReader source) {
        // The cast has no range check, so an unknown number from the stream becomes an
        // AppRequestType value with no named member.
        int enumValue = source.ReadInt32();
        return (global::TrollsModel.AppRequestData.AppRequestType)enumValue;
    }
    
    /// <summary>
    /// Writes a string-keyed entry: field 1 is the key as a length-delimited UTF-8 string, field 2
    /// the int value. A null key is omitted, while the value is written even when 0. Example: key
    /// gold with value 7 gives 0A 04, then the four UTF-8 bytes of the key, then 10 07.
    /// </summary>
    private static void Write(global::System.Collections.Generic.KeyValuePair<string, int> kvp, global::ProtoBuf.ProtoWriter dest) {
        string key = kvp.Key;
        // When the key is null the entry holds only field 2, and the reader then keeps whatever
        // key it started with.
        if(key != null) {global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(key, dest);
    }
        
        int value = kvp.Value;
        // The value has no default skip, so a count of 0 is still present on the wire as 10 00.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(value, dest);
    }
    
    /// <summary>
    /// Uses the same merge loop as the AdNetwork pair reader. Missing fields keep the incoming key
    /// and value, a repeated field lets the last one win, and unknown fields are skipped.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, int> Read(global::System.Collections.Generic.KeyValuePair<string, int> kvp, global::ProtoBuf.ProtoReader source) {
        string key = kvp.Key;
        int value = kvp.Value;
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1: 
                    string keyValue = source.ReadString();
                    // A null read leaves key as it was, so the entry comes back with the incoming
                    // key, which is null for a default pair.
                    if(keyValue != null)
                        key = keyValue;
                    break;
                case 2: 
                    value = source.ReadInt32();
                    break;
                default:
                    source.SkipField();
                    break;
            }
        }
        // The pair is rebuilt because its members cannot be assigned. The method returns this new
        // pair, not the argument it received.
        kvp = new global::System.Collections.Generic.KeyValuePair<string, int>(key, value);
        return kvp;
    }
}
