/*
 * A protobuf record of a player's saved progress: counters, per-name tallies, armies, unlocked
 * levels and per-stage results keyed by name. Without SkipConstructor, deserialization runs the
 * field initializers first. Every collection and Tutorial therefore starts non-null, and the
 * stream data fills them in.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Push;
using TrollsModel.Rules;

namespace TrollsModel {
[ProtoContract]
public class GameProgressData {
  [ProtoMember(1)]
  public int Version;
  [ProtoMember(2)]
  public TutorialData Tutorial = new TutorialData();

  [ProtoMember(5)]
  public bool PremiumShopItemPurchased;
  [ProtoMember(7)]
  public bool CheckedForInvites;
  [ProtoMember(8)]
  public int InviteRewardsAcceptedCount;
  [ProtoMember(9)]
  public bool AskedForFacebookLike;
  [ProtoMember(12)]
  public int TotalSecondsPlayed;
  [ProtoMember(13)]
  public Dictionary<string, int> VikingKillCounts = new Dictionary<string, int>();
  [ProtoMember(14)]
  public List<string> TipsViewed = new List<string>();
  [ProtoMember(18)]
  public Dictionary<LevelType, int> LevelTypeWinCounts = new Dictionary<LevelType, int>();
  [ProtoMember(19)]
  public int Experience;
  [ProtoMember(20)]
  public Dictionary<string, int> SpellCastCounts = new Dictionary<string, int>();
  [ProtoMember(22)]
  public Dictionary<string, int> UnitTypePlaceCounts = new Dictionary<string, int>();
  /// <summary>
  /// Each entry is an ArmyData, whose list positions are the slot indexes its lookups use.
  /// </summary>
  [ProtoMember(23)]
  public List<ArmyData> Armies = new List<ArmyData>();
  [ProtoMember(27)]
  public string LastCampaignPlayed;
  /// <summary>
  /// Both UTC times are auto-properties that stay at DateTime.MinValue until they are set or read
  /// from data.
  /// </summary>
  [ProtoMember(29)]
  public DateTime UtcCreatedTime { get; set; }
  [ProtoMember(30)]
  public DateTime UtcLastPremiumPurchaseTime { get; set; }
  [ProtoMember(32)]
  public List<string> LevelsUnlocked = new List<string>();
  [ProtoMember(33)]
  public List<LocationType> LocationsViewed = new List<LocationType>();
  [ProtoMember(34)]
  public List<string> CampaignsViewed = new List<string>();
  [ProtoMember(35)]
  public Dictionary<string, string> CurrentCampaignStage = new Dictionary<string, string>();
  /// <summary>
  /// Maps a stage name to its StageData, which holds the star count and attempt count.
  /// </summary>
  [ProtoMember(36)]
  public Dictionary<string, StageData> Stages = new Dictionary<string, StageData>();
  [ProtoMember(38)]
  public Dictionary<PushType, int> AskedForPushCount = new Dictionary<PushType, int>();
  [ProtoMember(39)]
  public int AskedForReviewCount;
  }
}
