/*
 * Declares shared enumerations and a static class of string identifier constants. None of these
 * types holds logic.
 */
using System;
using UnityEngine;

public enum AbilityDirection
{
    Forward,
    Backward,
    Both
}

public enum AbilityPriority
{
	Standard,
	Special,
	Auto,
	Slave
}

public enum AbilityTargetType
{
	None,
	Enemy
}

/// <summary>
/// The values spell out the ratio digits: 43 for 4:3, 169 for 16:9, 1024600 for 1024x600.
/// AspectOthers is 0.
/// </summary>
public enum AspectRatio
{
	Aspect4by3 = 43,
	Aspect5by4 = 54,
	Aspect5by3 = 53,
	Aspect16by9 = 169,
	Aspect16by10 = 1610,
	Aspect3by2 = 32,
	AspectCustom1024x600 = 1024600,
	AspectCustom800x480 = 800480,
	AspectOthers = 0
}

public enum AudioPickSubItemMode
{
    Disabled,
    Random,
    RandomNotSameTwice,
    Sequence,
    SequenceWithRandomStart,
    AllSimultaneously,
    TwoSimultaneously,
    StartLoopSequenceWithFirst
}

public enum AudioSubItemType
{
    Clip,
    Item
}

public enum ChestType
{
    wood,
    gold,
    epic
}

public enum DbEvent
{
    None,
    UpgradeHurried
}

/// <summary>
/// These are const strings, so each value is copied into the calling code at compile time. Changing
/// one needs callers to be rebuilt.
/// </summary>
public static class GPGSIds
{
    public const string achievement_perform_unit_upgrades = "ACHIEVEMENT_PERFORM_UNIT_UPGRADES_ID";
    public const string achievement_recruit_units = "ACHIEVEMENT_RECRUIT_UNITS_ID";
    public const string event_gems_spent = "EVENT_GEMS_SPENT_ID";
    public const string achievement_perform_spell_upgrades = "ACHIEVEMENT_PERFORM_SPELL_UPGRADES_ID";
    public const string event_gems_gained = "EVENT_GEMS_GAINED_ID";
    public const string achievement_perform_building_upgrades = "ACHIEVEMENT_PERFORM_BUILDING_UPGRADES_ID";
    public const string achievement_research_spells = "ACHIEVEMENT_RESEARCH_SPELLS_ID";
    public const string event_gems_purchased = "EVENT_GEMS_PURCHASED_ID";
}

public enum GUIElementVisibility
{
	Default,
	Hidden,
	Highlighted
}

public enum GameplaySpeed
{
	Normal,
	Triple,
	Max
}

public enum ItemMaterial
{
    Normal,
    Wood,
    Metal,
    Rock
}

public enum LevelEndType
{
    Defeat = 0,
    Surrender,
    Victory
}

public enum LevelState
{
    NotPlaying,
    Init,
    Playing,
    Paused,
    AboutToFail,
	Victory,
    Defeat,
    Surrender
}

public enum LoadedState
{
    NotLoaded,
    Loading,
    Loaded
}

public enum MessageAttributeType
{
    None,
    Info,
    Warning,
    Error
}

/// <summary>
/// Each member is a distinct power of two, so combinations are bitwise ORs. None takes bit 1 rather
/// than 0, so a value of 0 matches no member.
/// </summary>
[Flags]
public enum NotificationFlag
{
	None = 1,
	AdServiceCoinsReceived = 2,
	SocialInviteReward = 4,
	SocialConnectReward = 8,
	SocialPostReward = 16,
    ValhallaUnlockedDEPRECATED = 32,
    GuardUnlocked = 64
}

/// <summary>
/// The sign gives the outcome: Failure is -1, None is 0 and Success is 1.
/// </summary>
public enum ObjectiveState
{
    Failure = -1,
    None,
    Success
}

/// <summary>
/// GoldStorageFull is 1 and SupplyStorageFull is 2, following None at 0.
/// </summary>
public enum PlayerResponseCode
{
    None = 0,
    GoldStorageFull,
    SupplyStorageFull,
}
