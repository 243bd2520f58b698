using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    /// <summary>
    /// Global game settings. Tags 1, 7 and 11 are unused. RuleVersion is an ordinary int field;
    /// nothing here checks it.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class SettingsRule
    {
        [ProtoMember(2)] public BattleRule Battle;

        /// <summary>
        /// only xp from Achievements and Campaign victories can be received in the time window specified
        /// </summary>
        [ProtoMember(3)] public Dictionary<ExperienceEventType, int> Experience;

        /// <summary>
        /// Starting currency amounts, keyed by Currency.
        /// </summary>
        [ProtoMember(4)] public Dictionary<Currency, int> StartingCurrencies;

        /// <summary>
        /// Conversion rate to mojo and back
        /// </summary>
        [ProtoMember(5)] public TimeConversionRule TimeConversion;

        [ProtoMember(6)] public GoldConversionRule GoldConversion;

        [ProtoMember(8)] public int RuleVersion;

        [ProtoMember(9)] public SettingsTutorialRule Tutorial;
        [ProtoMember(10)] public SettingsGameContentRule GameContent;

        [ProtoMember(12)] public float UnitXPRatio;
        [ProtoMember(13)] public int ExtraChestOpensGemCost;
        /// <summary>
        /// Gem costs for account renames, one entry per rename.
        /// </summary>
        [ProtoMember(14)] public int[] AccountRenameGemCosts;
        [ProtoMember(15)] public LeagueSettingsRule League;
    }
}
