/*
 * A protobuf record of developer switches and level overrides, held as the Debug member of
 * LocalSettingsData. Members are read by tag number, so the tags, not the declaration order,
 * define the format, and gaps in the numbering are allowed. SkipConstructor means a deserialized
 * instance holds only what the stream carries, with every unset member at its type default.
 */
using ProtoBuf;
using TrollsModel;
using TrollsModel.Push;
using TrollsModel.Rules;

namespace TrollsModel {
  [ProtoContract(SkipConstructor=true)]
  public class DebugSettingsData {
    /// <summary>
    /// Used only as ServerAddress's initializer. That initializer runs when the class is built with
    /// new, as in LocalSettingsData.Reset, but not when protobuf-net creates the instance, so a
    /// stream without tag 18 leaves ServerAddress null.
    /// </summary>
    private const string DefaultServerAddress = "localhost:8081";

    [ProtoMember(1)]
    public bool Collision;
    [ProtoMember(4)]
    public bool FSM;
    [ProtoMember(6)]
    public bool FastSkip;
    [ProtoMember(8)]
    public bool GodMode;
    [ProtoMember(9)]
    public bool StatusBars;
    [ProtoMember(10)]
    public bool HighMojoSpawnRate;
    [ProtoMember(11)]
    public bool HighGoldSpawnRate;
    [ProtoMember(13)]
    public bool InfiniteMojo;
    [ProtoMember(14)]
    public bool LogEverything;
    [ProtoMember(15)]
    public bool FastRecharge;
    [ProtoMember(17)]
    public bool ReservedTiles;
    [ProtoMember(19)]
    public bool UseLocalServer;
    [ProtoMember(21)]
    public bool ServerLog;
    [ProtoMember(22)]
    public bool GUINames;
    [ProtoMember(23)]
    public bool ShowLocalizationKeys;
    [ProtoMember(26)]
    public bool AbilityBars;
    [ProtoMember(27)]
    public bool Targeting;
    [ProtoMember(28)]
    public int OverrideVikingLevel;
    [ProtoMember(29)]
    public int OverrideTrollLevel;
    [ProtoMember(30)]
    public bool SkipTutorials;
    [ProtoMember(31)]
    public bool BuildingInfo;
    [ProtoMember(32)]
    public bool DebugButtons;
    [ProtoMember(33)]
    public bool OffersInfo;
    [ProtoMember(34)]
    public bool AlwaysReturnMultipleAccounts;
    [ProtoMember(35)]
    public bool Winrates;
    [ProtoMember(36)]
    public bool StarCounts;
    [ProtoMember(37)]
    public bool TotalFieldRect;
    [ProtoMember(38)]
    public bool GameFieldRect;
    [ProtoMember(39)]
    public bool GridRect;
    [ProtoMember(40)]
    public PushData StartPushData;
    [ProtoMember(41)]
    public float ServerInstability;
    [ProtoMember(42)]
    public bool GameCenterDisabled;
    [ProtoMember(43)]
    public bool PlayGamesDisabled;
    /// <summary>
    /// Declared last yet carries tag 18; its position among the fields has no effect on the
    /// encoding.
    /// </summary>
    [ProtoMember(18)]
    public string ServerAddress = DefaultServerAddress;
  }
}
