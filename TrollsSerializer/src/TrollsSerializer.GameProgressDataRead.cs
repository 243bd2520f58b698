/*
 * Decodes a GameProgressData message from a protobuf-net ProtoReader by reading one field header
 * at a time and switching on the field number to set scalar properties, nested messages, lists and
 * dictionaries. If the caller passes no instance, one is created the first time any field arrives
 * (or at the end for an empty message) and registered with the reader through NoteObject before
 * anything is assigned to it. Nested messages and map entries are read between StartSubItem and
 * EndSubItem and handed to the other Read overloads of this partial class. Repeated fields append
 * to a collection the instance already holds, and a new collection is assigned only when the
 * property was null. Field numbers with no case are skipped.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;

using ProtoBuf;
using ProtoBuf.Meta;

using TrollsModel;

using FieldInfo = System.Reflection.FieldInfo;
using LocationType = TrollsModel.LocationType;

using Bool = System.Boolean;
using DateTime = System.DateTime;
using Int32 = System.Int32;
using Single = System.Single;
using String = System.String;
public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// When value is non-null the decoded fields are merged into it rather than into a fresh
    /// object, so scalars read here overwrite its properties and collections grow in place; the
    /// same instance, or the newly created one, is returned.
    /// </summary>
    private static GameProgressData Read(GameProgressData value, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        // ReadFieldHeader yields 0 at the end of the current message or sub-item, which ends the
        // loop; a field number may appear more than once, and each time the matching case runs
        // again against the same instance.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
// Every case starts with this lazy creation so the object exists before the first assignment,
// whatever field comes first; NoteObject hands the new instance to the reader, which protobuf-net
// uses for reference tracking.
if (value == null) {
global::TrollsModel.GameProgressData _tmp = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp, source);
value = _tmp;
}
value.Version = source.ReadInt32();
                    break;
                }
                case 2: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp0 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp0, source);
value = _tmp0;
}
// The existing Tutorial is passed in so a second occurrence of field 2 merges into it; the
// property is set only when the nested Read returns a non-null object.
GameProgressData __to3523 = value;
TutorialData __read = value.Tutorial;
// StartSubItem opens the length-delimited nested message and returns a token; the matching
// EndSubItem with that token must follow the nested read so the reader returns to this message's
// fields.
SubItemToken __token4 = ProtoReader.StartSubItem(source);
TutorialData __value2 = Read(__read, source);
ProtoReader.EndSubItem(__token4, source);
if (__value2 != null)
{
__to3523.Tutorial = __value2;
}
                    break;
                }
                case 5: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp1 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp1, source);
value = _tmp1;
}
value.PremiumShopItemPurchased = source.ReadBoolean();
                    break;
                }
                case 7: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp2 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp2, source);
value = _tmp2;
}
value.CheckedForInvites = source.ReadBoolean();
                    break;
                }
                case 8: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp3 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp3, source);
value = _tmp3;
}
value.InviteRewardsAcceptedCount = source.ReadInt32();
                    break;
                }
                case 9: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp4 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp4, source);
value = _tmp4;
}
value.AskedForFacebookLike = source.ReadBoolean();
                    break;
                }
                case 12: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp5 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp5, source);
value = _tmp5;
}
value.TotalSecondsPlayed = source.ReadInt32();
                    break;
                }
                case 13: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp6 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp6, source);
value = _tmp6;
}
// A dictionary already on the instance is filled in place; only when the property is null is a new
// one created here and later assigned.
Dictionary<string,int> oldVal7 = value.VikingKillCounts;
Dictionary<string,int> newVal7 = oldVal7;
if (oldVal7 == null) {
newVal7 = new Dictionary<string,int>();
}
// The current field number is kept so TryReadFieldHeader consumes only consecutive entries of this
// same field; for example three back-to-back field-13 entries are read in one pass, and if field
// 13 reappears after another field this case runs again and adds to the now-assigned dictionary.
int field8 = source.FieldNumber;
do {
Dictionary<string,int> __target10 = newVal7;
// A default pair is the starting value for the KeyValuePair Read overload, which returns the
// decoded key and value of one map entry.
KeyValuePair<string,int> __value9 = default(KeyValuePair<string,int>);
KeyValuePair<string,int> __value5 = __value9;
SubItemToken __token11 = ProtoReader.StartSubItem(source);
KeyValuePair<string,int> __value6 = Read(__value5, source);
ProtoReader.EndSubItem(__token11, source);
// Dictionary.Add throws ArgumentException on a key already present, including a key the instance
// held before reading, so a stream repeating a key fails rather than overwriting.
__target10.Add(__value6.Key, __value6.Value);
} while (source.TryReadFieldHeader(field8));
Dictionary<string,int> __newValRef8 = newVal7;
Dictionary<string,int> __oldValRef8 = oldVal7;
// Reference comparison: if the property already held a dictionary, new and old are the same
// object, newVal7 becomes null and the setter is skipped because the entries were added in place;
// if it was null, the newly built dictionary is assigned.
newVal7 = __newValRef8 == __oldValRef8 ? null : __newValRef8;
if (newVal7 != null)
{
value.VikingKillCounts = newVal7;
}
                    break;
                }
                case 14: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp12 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp12, source);
value = _tmp12;
}
// Repeated strings: each occurrence of field 14 appends one string with ReadString, using the same
// in-place or assign-if-new rule as the dictionaries.
List<string> oldVal13 = value.TipsViewed;
List<string> newVal13 = oldVal13;
if (oldVal13 == null) {
newVal13 = new List<string>();
}
int field14 = source.FieldNumber;
do {
newVal13.Add(source.ReadString());
} while (source.TryReadFieldHeader(field14));
List<string> __newValRef14 = newVal13;
List<string> __oldValRef14 = oldVal13;
newVal13 = __newValRef14 == __oldValRef14 ? null : __newValRef14;
if (newVal13 != null)
{
value.TipsViewed = newVal13;
}
                    break;
                }
                case 18: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp15 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp15, source);
value = _tmp15;
}
// Same map pattern, with LevelType keys decoded by the matching KeyValuePair Read overload.
Dictionary<TrollsModel.Rules.LevelType,int> oldVal16 = value.LevelTypeWinCounts;
Dictionary<TrollsModel.Rules.LevelType,int> newVal16 = oldVal16;
if (oldVal16 == null) {
newVal16 = new Dictionary<TrollsModel.Rules.LevelType,int>();
}
int field17 = source.FieldNumber;
do {
Dictionary<TrollsModel.Rules.LevelType,int> __target19 = newVal16;
KeyValuePair<TrollsModel.Rules.LevelType,int> __value18 = default(KeyValuePair<TrollsModel.Rules.LevelType,int>);
KeyValuePair<TrollsModel.Rules.LevelType,int> __value14 = __value18;
SubItemToken __token20 = ProtoReader.StartSubItem(source);
KeyValuePair<TrollsModel.Rules.LevelType,int> __value15 = Read(__value14, source);
ProtoReader.EndSubItem(__token20, source);
__target19.Add(__value15.Key, __value15.Value);
} while (source.TryReadFieldHeader(field17));
Dictionary<TrollsModel.Rules.LevelType,int> __newValRef17 = newVal16;
Dictionary<TrollsModel.Rules.LevelType,int> __oldValRef17 = oldVal16;
newVal16 = __newValRef17 == __oldValRef17 ? null : __newValRef17;
if (newVal16 != null)
{
value.LevelTypeWinCounts = newVal16;
}
                    break;
                }
                case 19: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp21 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp21, source);
value = _tmp21;
}
// Plain Int32 read; a later occurrence of field 19 overwrites the earlier value.
value.Experience = source.ReadInt32();
                    break;
                }
                case 20: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp22 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp22, source);
value = _tmp22;
}
// Same map pattern as field 13, applied to SpellCastCounts.
Dictionary<string,int> oldVal23 = value.SpellCastCounts;
Dictionary<string,int> newVal23 = oldVal23;
if (oldVal23 == null) {
newVal23 = new Dictionary<string,int>();
}
int field24 = source.FieldNumber;
do {
Dictionary<string,int> __target26 = newVal23;
KeyValuePair<string,int> __value25 = default(KeyValuePair<string,int>);
KeyValuePair<string,int> __value21 = __value25;
SubItemToken __token27 = ProtoReader.StartSubItem(source);
KeyValuePair<string,int> __value22 = Read(__value21, source);
ProtoReader.EndSubItem(__token27, source);
__target26.Add(__value22.Key, __value22.Value);
} while (source.TryReadFieldHeader(field24));
Dictionary<string,int> __newValRef24 = newVal23;
Dictionary<string,int> __oldValRef24 = oldVal23;
newVal23 = __newValRef24 == __oldValRef24 ? null : __newValRef24;
if (newVal23 != null)
{
value.SpellCastCounts = newVal23;
}
                    break;
                }
                case 22: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp28 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp28, source);
value = _tmp28;
}
// Same map pattern as field 13, applied to UnitTypePlaceCounts.
Dictionary<string,int> oldVal29 = value.UnitTypePlaceCounts;
Dictionary<string,int> newVal29 = oldVal29;
if (oldVal29 == null) {
newVal29 = new Dictionary<string,int>();
}
int field30 = source.FieldNumber;
do {
Dictionary<string,int> __target32 = newVal29;
KeyValuePair<string,int> __value31 = default(KeyValuePair<string,int>);
KeyValuePair<string,int> __value27 = __value31;
SubItemToken __token33 = ProtoReader.StartSubItem(source);
KeyValuePair<string,int> __value28 = Read(__value27, source);
ProtoReader.EndSubItem(__token33, source);
__target32.Add(__value28.Key, __value28.Value);
} while (source.TryReadFieldHeader(field30));
Dictionary<string,int> __newValRef30 = newVal29;
Dictionary<string,int> __oldValRef30 = oldVal29;
newVal29 = __newValRef30 == __oldValRef30 ? null : __newValRef30;
if (newVal29 != null)
{
value.UnitTypePlaceCounts = newVal29;
}
                    break;
                }
                case 23: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp34 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp34, source);
value = _tmp34;
}
// Each list entry is its own nested message read inside its own sub-item.
List<ArmyData> oldVal35 = value.Armies;
List<ArmyData> newVal35 = oldVal35;
if (oldVal35 == null) {
newVal35 = new List<ArmyData>();
}
int field36 = source.FieldNumber;
do {
List<ArmyData> __target38 = newVal35;
SubItemToken __token43 = ProtoReader.StartSubItem(source);
// Each element starts from null, so every entry yields a separate ArmyData instead of merging into
// an existing list element.
ArmyData __value42 = Read((ArmyData)null, source);
ProtoReader.EndSubItem(__token43, source);
__target38.Add(__value42);
} while (source.TryReadFieldHeader(field36));
List<ArmyData> __newValRef36 = newVal35;
List<ArmyData> __oldValRef36 = oldVal35;
newVal35 = __newValRef36 == __oldValRef36 ? null : __newValRef36;
if (newVal35 != null)
{
value.Armies = newVal35;
}
                    break;
                }
                case 27: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp44 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp44, source);
value = _tmp44;
}
// The string is assigned only when ReadString returns non-null, leaving the current
// LastCampaignPlayed in place otherwise.
string LastCampaignPlayed = source.ReadString();
if (LastCampaignPlayed != null)
{
value.LastCampaignPlayed = LastCampaignPlayed;
}
                    break;
                }
                case 29: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp45 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp45, source);
value = _tmp45;
}
// BclHelpers.ReadDateTime decodes protobuf-net's own DateTime encoding.
value.UtcCreatedTime = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                    break;
                }
                case 30: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp46 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp46, source);
value = _tmp46;
}
// Same DateTime decoding as field 29.
value.UtcLastPremiumPurchaseTime = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                    break;
                }
                case 32: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp47 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp47, source);
value = _tmp47;
}
// Same repeated-string pattern as field 14, for LevelsUnlocked.
List<string> oldVal48 = value.LevelsUnlocked;
List<string> newVal47 = oldVal48;
if (oldVal48 == null) {
newVal47 = new List<string>();
}
int field49 = source.FieldNumber;
do {
newVal47.Add(source.ReadString());
} while (source.TryReadFieldHeader(field49));
List<string> __newValRef48 = newVal47;
List<string> __oldValRef48 = oldVal48;
newVal47 = __newValRef48 == __oldValRef48 ? null : __newValRef48;
if (newVal47 != null)
{
value.LevelsUnlocked = newVal47;
}
                    break;
                }
                case 33: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp50 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp50, source);
value = _tmp50;
}
List<LocationType> oldVal51 = value.LocationsViewed;
List<LocationType> newVal50 = oldVal51;
if (oldVal51 == null) {
newVal50 = new List<LocationType>();
}
// Both the unpacked and the packed encodings of a repeated varint field are accepted. Unpacked
// entries each carry their own field header with a varint wire type; a packed field uses the
// String (length-delimited) wire type, with every value inside a single block.
if (source.WireType != ProtoBuf.WireType.String)
{
int field52 = source.FieldNumber;
do {
// Unpacked path: one int per header, cast to LocationType and appended.
int location = source.ReadInt32();
newVal50.Add((LocationType)location);
} while (source.TryReadFieldHeader(field52));
}
else
{
// Packed path: HasSubValue keeps returning true while varints remain in the block, so a block
// holding three values appends three items before EndSubItem closes it.
SubItemToken __token62 = ProtoReader.StartSubItem(source);
while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
{
int location = source.ReadInt32();
newVal50.Add((LocationType)location);
}
ProtoReader.EndSubItem(__token62, source);
}
// Same reference check as the other collections: assign only if a new list was created because
// LocationsViewed was null.
List<LocationType> __newValRef50 = newVal50;
List<LocationType> __oldValRef50 = oldVal51;
newVal50 = __newValRef50 == __oldValRef50 ? null : __newValRef50;
if (newVal50 != null)
{
value.LocationsViewed = newVal50;
}
                    break;
                }
                case 34: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp63 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp63, source);
value = _tmp63;
}
// Same repeated-string pattern as field 14, for CampaignsViewed.
List<string> oldVal64 = value.CampaignsViewed;
List<string> newVal61 = oldVal64;
if (oldVal64 == null) {
newVal61 = new List<string>();
}
int field65 = source.FieldNumber;
do {
newVal61.Add(source.ReadString());
} while (source.TryReadFieldHeader(field65));
List<string> __newValRef64 = newVal61;
List<string> __oldValRef64 = oldVal64;
newVal61 = __newValRef64 == __oldValRef64 ? null : __newValRef64;
if (newVal61 != null)
{
value.CampaignsViewed = newVal61;
}
                    break;
                }
                case 35: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp66 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp66, source);
value = _tmp66;
}
// Map of string to string, read entry by entry; a duplicate key makes Add throw, as in field 13.
Dictionary<string,string> oldVal67 = value.CurrentCampaignStage;
Dictionary<string,string> newVal62 = oldVal67;
if (oldVal67 == null) {
newVal62 = new Dictionary<string,string>();
}
int field68 = source.FieldNumber;
do {
Dictionary<string,string> __target68 = newVal62;
KeyValuePair<string,string> __value67 = default(KeyValuePair<string,string>);
KeyValuePair<string,string> __value63 = __value67;
SubItemToken __token70 = ProtoReader.StartSubItem(source);
KeyValuePair<string,string> __value64 = Read(__value63, source);
ProtoReader.EndSubItem(__token70, source);
__target68.Add(__value64.Key, __value64.Value);
} while (source.TryReadFieldHeader(field68));
Dictionary<string,string> __newValRef66 = newVal62;
Dictionary<string,string> __oldValRef66 = oldVal67;
newVal62 = __newValRef66 == __oldValRef66 ? null : __newValRef66;
if (newVal62 != null)
{
value.CurrentCampaignStage = newVal62;
}
                    break;
                }
                case 36: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp71 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp71, source);
value = _tmp71;
}
// Map values are nested StageData messages decoded inside each entry's sub-item by the
// KeyValuePair Read overload.
Dictionary<string,StageData> oldVal72 = value.Stages;
Dictionary<string,StageData> newVal68 = oldVal72;
if (oldVal72 == null) {
newVal68 = new Dictionary<string,StageData>();
}
int field73 = source.FieldNumber;
do {
Dictionary<string,StageData> __target73 = newVal68;
KeyValuePair<string,StageData> __value71 = default(KeyValuePair<string,StageData>);
KeyValuePair<string,StageData> __value69 = __value71;
SubItemToken __token75 = ProtoReader.StartSubItem(source);
KeyValuePair<string,StageData> __value70 = Read(__value69, source);
ProtoReader.EndSubItem(__token75, source);
__target73.Add(__value70.Key, __value70.Value);
} while (source.TryReadFieldHeader(field73));
Dictionary<string,StageData> __newValRef71 = newVal68;
Dictionary<string,StageData> __oldValRef71 = oldVal72;
newVal68 = __newValRef71 == __oldValRef71 ? null : __newValRef71;
if (newVal68 != null)
{
value.Stages = newVal68;
}
                    break;
                }
                case 38: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp76 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp76, source);
value = _tmp76;
}
// Map keyed by PushType, using the matching KeyValuePair Read overload.
Dictionary<TrollsModel.Push.PushType, int> oldVal77 = value.AskedForPushCount;
Dictionary<TrollsModel.Push.PushType, int> newVal73 = oldVal77;
if (oldVal77 == null) {
newVal73 = new Dictionary<TrollsModel.Push.PushType, int>();
}
int field78 = source.FieldNumber;
do {
Dictionary<TrollsModel.Push.PushType, int> __target78 = newVal73;
KeyValuePair<TrollsModel.Push.PushType, int> __value77 = default(KeyValuePair<TrollsModel.Push.PushType, int>);
KeyValuePair<TrollsModel.Push.PushType, int> __value74 = __value77;
SubItemToken __token80 = ProtoReader.StartSubItem(source);
KeyValuePair<TrollsModel.Push.PushType, int> __value75 = Read(__value74, source);
ProtoReader.EndSubItem(__token80, source);
__target78.Add(__value75.Key, __value75.Value);
} while (source.TryReadFieldHeader(field78));
Dictionary<TrollsModel.Push.PushType, int> __newValRef76 = newVal73;
Dictionary<TrollsModel.Push.PushType, int> __oldValRef76 = oldVal77;
newVal73 = __newValRef76 == __oldValRef76 ? null : __newValRef76;
if (newVal73 != null)
{
value.AskedForPushCount = newVal73;
}
                    break;
                }
                case 39: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp81 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp81, source);
value = _tmp81;
}
// Plain Int32 read that overwrites any earlier value.
value.AskedForReviewCount = source.ReadInt32();
                    break;
                }
                // Field numbers with no case (for example 3, 4 or 6) are passed over with
                // SkipField, which consumes the field's payload according to its wire type; the
                // instance is still created first.
                default: {
if (value == null) {
global::TrollsModel.GameProgressData _tmp82 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp82, source);
value = _tmp82;
}
source.SkipField();
                    break;
                }
            }
        }
        // With an empty message the loop never runs, so this guarantees a non-null,
        // default-constructed result that is also registered with the reader.
        if (value == null) {
global::TrollsModel.GameProgressData _tmp83 = new TrollsModel.GameProgressData();
ProtoReader.NoteObject(_tmp83, source);
value = _tmp83;
}
        return value;
    }
}
