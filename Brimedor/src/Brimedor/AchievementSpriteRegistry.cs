/*
 * Stores achievement sprites for a Unity component in two independent ways: eighty named
 * serialized fields, each read through a matching static property, and a separate serialized list
 * that the name lookups scan. Every static member reads through the singleton's Instance, so all
 * data comes from what was assigned in the inspector. Initialize adds nothing at runtime. The
 * named properties give fixed access to known icons. The Find methods match strings against the
 * Name of each list entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Brimedor
{
	/// <summary>
	/// All public members are static and reach the component's fields through Instance, so callers
	/// never need a reference to the component. Inspector assignments on the one instance decide
	/// every value returned.
	/// </summary>
	public class AchievementSpriteRegistry : Singleton<AchievementSpriteRegistry>
	{
		/// <summary>
		/// Matches the count of named sprite fields below (80); keep it in step when adding or
		/// removing one.
		/// </summary>
		public const int Length = 80;
		/// <summary>
		/// The searchable list is separate from the named fields, so the Find methods only see
		/// sprites added to this list in the inspector.
		/// </summary>
		[SerializeField] private List<NamedSprite> items;
		/// <summary>
		/// The getter hands back the serialized list itself, not a copy, because List is a
		/// reference type. Adding, removing or reordering entries through it changes what every
		/// later FindByName and FindByNames call sees.
		/// </summary>
		public static List<NamedSprite> Items { get { return Instance.items; } }

		/// <summary>
		/// Unity serializes these fields by their names, so renaming one drops its inspector
		/// assignment. Its PascalCase property further down must also be renamed to match.
		/// </summary>
		[SerializeField] private NamedSprite achievementicongeneric;
		[SerializeField] private NamedSprite berserk;
		[SerializeField] private NamedSprite bounce;
		[SerializeField] private NamedSprite buildingbarracks;
		[SerializeField] private NamedSprite buildingtownhall;
		[SerializeField] private NamedSprite burn;
		[SerializeField] private NamedSprite chill;
		[SerializeField] private NamedSprite critical;
		[SerializeField] private NamedSprite currencygems;
		[SerializeField] private NamedSprite currencygold;
		[SerializeField] private NamedSprite currencysupply;
		[SerializeField] private NamedSprite doubleshot;
		[SerializeField] private NamedSprite extralightning;
		[SerializeField] private NamedSprite forestchapter1;
		/// <summary>
		/// The fields follow plain string order, which puts chapter 10 right after chapter 1.
		/// Declaration order only affects how the inspector lists them, not any lookup.
		/// </summary>
		[SerializeField] private NamedSprite forestchapter10;
		[SerializeField] private NamedSprite forestchapter2;
		[SerializeField] private NamedSprite forestchapter3;
		[SerializeField] private NamedSprite forestchapter4;
		[SerializeField] private NamedSprite forestchapter5;
		[SerializeField] private NamedSprite forestchapter6;
		[SerializeField] private NamedSprite forestchapter7;
		[SerializeField] private NamedSprite forestchapter8;
		[SerializeField] private NamedSprite forestchapter9;
		[SerializeField] private NamedSprite freeze;
		[SerializeField] private NamedSprite knockback;
		[SerializeField] private NamedSprite lightning;
		[SerializeField] private NamedSprite regen;
		[SerializeField] private NamedSprite root;
		[SerializeField] private NamedSprite shield;
		[SerializeField] private NamedSprite shield2;
		[SerializeField] private NamedSprite spawnberserk;
		[SerializeField] private NamedSprite spellfreeze;
		[SerializeField] private NamedSprite spellhammer;
		[SerializeField] private NamedSprite spellhealingtotem;
		[SerializeField] private NamedSprite spellpyroblast;
		[SerializeField] private NamedSprite spellroot;
		[SerializeField] private NamedSprite spellshock;
		[SerializeField] private NamedSprite splash;
		[SerializeField] private NamedSprite stars;
		[SerializeField] private NamedSprite stun;
		[SerializeField] private NamedSprite trishot;
		[SerializeField] private NamedSprite trollcauldronfire;
		[SerializeField] private NamedSprite trolldragonacid;
		[SerializeField] private NamedSprite trolldragonfire;
		[SerializeField] private NamedSprite trolldwarfboomerang;
		[SerializeField] private NamedSprite trolldwarfmace;
		[SerializeField] private NamedSprite trollemmaseeking;
		[SerializeField] private NamedSprite trollemmatrilane;
		[SerializeField] private NamedSprite trollfighterbrute;
		[SerializeField] private NamedSprite trollfightertank;
		[SerializeField] private NamedSprite trollfusebomb;
		[SerializeField] private NamedSprite trollfusecannon;
		[SerializeField] private NamedSprite trollhack;
		[SerializeField] private NamedSprite trollhackgold;
		[SerializeField] private NamedSprite trollhildurbounce;
		[SerializeField] private NamedSprite trollhildurfrost;
		[SerializeField] private NamedSprite trollrockmolten;
		[SerializeField] private NamedSprite trollrockshield;
		[SerializeField] private NamedSprite trollshamanfire;
		[SerializeField] private NamedSprite trollshamanlightning;
		[SerializeField] private NamedSprite trollslingshotfrost;
		[SerializeField] private NamedSprite trollslingshotmulti;
		[SerializeField] private NamedSprite ultimateragnarok;
		[SerializeField] private NamedSprite vikingarmor;
		[SerializeField] private NamedSprite vikingbadgermaster;
		[SerializeField] private NamedSprite vikingbasic;
		[SerializeField] private NamedSprite vikingberserker;
		[SerializeField] private NamedSprite vikingblacksmith;
		[SerializeField] private NamedSprite vikingdruid;
		[SerializeField] private NamedSprite vikingforestgiant;
		[SerializeField] private NamedSprite vikingfrostcaster;
		[SerializeField] private NamedSprite vikingfrostgiant;
		[SerializeField] private NamedSprite vikingicesummoner;
		[SerializeField] private NamedSprite vikinglaneswap;
		[SerializeField] private NamedSprite vikingmagicresist;
		[SerializeField] private NamedSprite vikingninja;
		[SerializeField] private NamedSprite vikingpanzer;
		[SerializeField] private NamedSprite vikingshieldmaiden;
		[SerializeField] private NamedSprite vikingwolfmaster;
		[SerializeField] private NamedSprite warchieficon;

		/// <summary>
		/// Each accessor goes through Instance, so these are only usable once the singleton exists.
		/// </summary>
		public static NamedSprite AchievementIconGeneric { get { return Instance.achievementicongeneric; } }
		/// <summary>
		/// Each property reads one field on every access, with no caching and no fallback. A field
		/// left unassigned in the inspector is returned as it is, and nothing substitutes the
		/// generic icon.
		/// </summary>
		public static NamedSprite Berserk { get { return Instance.berserk; } }
		public static NamedSprite Bounce { get { return Instance.bounce; } }
		public static NamedSprite BuildingBarracks { get { return Instance.buildingbarracks; } }
		public static NamedSprite BuildingTownHall { get { return Instance.buildingtownhall; } }
		public static NamedSprite Burn { get { return Instance.burn; } }
		public static NamedSprite Chill { get { return Instance.chill; } }
		public static NamedSprite Critical { get { return Instance.critical; } }
		public static NamedSprite CurrencyGems { get { return Instance.currencygems; } }
		public static NamedSprite CurrencyGold { get { return Instance.currencygold; } }
		public static NamedSprite CurrencySupply { get { return Instance.currencysupply; } }
		public static NamedSprite DoubleShot { get { return Instance.doubleshot; } }
		public static NamedSprite ExtraLightning { get { return Instance.extralightning; } }
		/// <summary>
		/// The properties keep the same order as the fields, so chapter 10 again comes before
		/// chapter 2 here. Keep the two blocks in step when adding an icon.
		/// </summary>
		public static NamedSprite ForestChapter1 { get { return Instance.forestchapter1; } }
		public static NamedSprite ForestChapter10 { get { return Instance.forestchapter10; } }
		public static NamedSprite ForestChapter2 { get { return Instance.forestchapter2; } }
		public static NamedSprite ForestChapter3 { get { return Instance.forestchapter3; } }
		public static NamedSprite ForestChapter4 { get { return Instance.forestchapter4; } }
		public static NamedSprite ForestChapter5 { get { return Instance.forestchapter5; } }
		public static NamedSprite ForestChapter6 { get { return Instance.forestchapter6; } }
		public static NamedSprite ForestChapter7 { get { return Instance.forestchapter7; } }
		public static NamedSprite ForestChapter8 { get { return Instance.forestchapter8; } }
		public static NamedSprite ForestChapter9 { get { return Instance.forestchapter9; } }
		public static NamedSprite Freeze { get { return Instance.freeze; } }
		public static NamedSprite Knockback { get { return Instance.knockback; } }
		public static NamedSprite Lightning { get { return Instance.lightning; } }
		public static NamedSprite Regen { get { return Instance.regen; } }
		public static NamedSprite Root { get { return Instance.root; } }
		public static NamedSprite Shield { get { return Instance.shield; } }
		public static NamedSprite Shield2 { get { return Instance.shield2; } }
		public static NamedSprite SpawnBerserk { get { return Instance.spawnberserk; } }
		public static NamedSprite SpellFreeze { get { return Instance.spellfreeze; } }
		public static NamedSprite SpellHammer { get { return Instance.spellhammer; } }
		public static NamedSprite SpellHealingTotem { get { return Instance.spellhealingtotem; } }
		public static NamedSprite SpellPyroblast { get { return Instance.spellpyroblast; } }
		public static NamedSprite SpellRoot { get { return Instance.spellroot; } }
		public static NamedSprite SpellShock { get { return Instance.spellshock; } }
		public static NamedSprite Splash { get { return Instance.splash; } }
		public static NamedSprite Stars { get { return Instance.stars; } }
		public static NamedSprite Stun { get { return Instance.stun; } }
		public static NamedSprite TriShot { get { return Instance.trishot; } }
		public static NamedSprite TrollCauldronFire { get { return Instance.trollcauldronfire; } }
		public static NamedSprite TrollDragonAcid { get { return Instance.trolldragonacid; } }
		public static NamedSprite TrollDragonFire { get { return Instance.trolldragonfire; } }
		public static NamedSprite TrollDwarfBoomerang { get { return Instance.trolldwarfboomerang; } }
		public static NamedSprite TrollDwarfMace { get { return Instance.trolldwarfmace; } }
		public static NamedSprite TrollEmmaSeeking { get { return Instance.trollemmaseeking; } }
		public static NamedSprite TrollEmmaTrilane { get { return Instance.trollemmatrilane; } }
		public static NamedSprite TrollFighterBrute { get { return Instance.trollfighterbrute; } }
		public static NamedSprite TrollFighterTank { get { return Instance.trollfightertank; } }
		public static NamedSprite TrollFuseBomb { get { return Instance.trollfusebomb; } }
		public static NamedSprite TrollFuseCannon { get { return Instance.trollfusecannon; } }
		public static NamedSprite TrollHack { get { return Instance.trollhack; } }
		public static NamedSprite TrollHackGold { get { return Instance.trollhackgold; } }
		public static NamedSprite TrollHildurBounce { get { return Instance.trollhildurbounce; } }
		public static NamedSprite TrollHildurFrost { get { return Instance.trollhildurfrost; } }
		public static NamedSprite TrollRockMolten { get { return Instance.trollrockmolten; } }
		public static NamedSprite TrollRockShield { get { return Instance.trollrockshield; } }
		public static NamedSprite TrollShamanFire { get { return Instance.trollshamanfire; } }
		public static NamedSprite TrollShamanLightning { get { return Instance.trollshamanlightning; } }
		public static NamedSprite TrollSlingshotFrost { get { return Instance.trollslingshotfrost; } }
		public static NamedSprite TrollSlingshotMulti { get { return Instance.trollslingshotmulti; } }
		public static NamedSprite UltimateRagnarok { get { return Instance.ultimateragnarok; } }
		public static NamedSprite VikingArmor { get { return Instance.vikingarmor; } }
		public static NamedSprite VikingBadgerMaster { get { return Instance.vikingbadgermaster; } }
		public static NamedSprite VikingBasic { get { return Instance.vikingbasic; } }
		public static NamedSprite VikingBerserker { get { return Instance.vikingberserker; } }
		public static NamedSprite VikingBlacksmith { get { return Instance.vikingblacksmith; } }
		public static NamedSprite VikingDruid { get { return Instance.vikingdruid; } }
		public static NamedSprite VikingForestGiant { get { return Instance.vikingforestgiant; } }
		public static NamedSprite VikingFrostCaster { get { return Instance.vikingfrostcaster; } }
		public static NamedSprite VikingFrostGiant { get { return Instance.vikingfrostgiant; } }
		public static NamedSprite VikingIceSummoner { get { return Instance.vikingicesummoner; } }
		public static NamedSprite VikingLaneSwap { get { return Instance.vikinglaneswap; } }
		public static NamedSprite VikingMagicResist { get { return Instance.vikingmagicresist; } }
		public static NamedSprite VikingNinja { get { return Instance.vikingninja; } }
		public static NamedSprite VikingPanzer { get { return Instance.vikingpanzer; } }
		public static NamedSprite VikingShieldMaiden { get { return Instance.vikingshieldmaiden; } }
		public static NamedSprite VikingWolfMaster { get { return Instance.vikingwolfmaster; } }
		/// <summary>
		/// The last named accessor. Adding a field and property here also means updating Length. If
		/// the new icon must be found by name, it must be put into the items list as well.
		/// </summary>
		public static NamedSprite WarchiefIcon { get { return Instance.warchieficon; } }


		/// <summary>
		/// Nothing is built, checked or copied at startup. The items list is not filled from the
		/// named fields, and neither is checked for nulls or duplicate names.
		/// </summary>
		protected override void Initialize()
		{
		}

		/// <summary>
		/// The list is scanned in order and the first hit wins, so duplicate names hide later
		/// entries. With Items holding null, A named "burn" and B named "burn", FindByName("burn")
		/// skips the null and returns A. Because string == treats two nulls as equal, a null name
		/// argument matches an entry whose Name is null.
		/// </summary>
		public static NamedSprite FindByName(string name) {
			// Null entries are skipped here; returns the first match by exact, case-sensitive
			// name, or null.
			return AchievementSpriteRegistry.Items.FindFirstOrDefault(desc => desc != null && desc.Name == name);
		}
		/// <summary>
		/// Null or empty input gives null rather than an empty list; callers must check for both.
		/// </summary>
		public static List<NamedSprite> FindByNames(params string[] names) {
			// FindByNames() with no arguments reaches here as an empty params array, and
			// FindByNames((string[])null) as a null array, so both return null. A single null
			// string argument is a one-element array and does not take this path.
			if (names == null || names.Length == 0) {
				// Null here means only that no names were given. When names are given but nothing
				// matches, FindAll below returns an empty list instead.
				return null;
			}
			// Like FindByName this skips null entries in Items.
			return AchievementSpriteRegistry.Items.FindAll(desc => desc != null && names.Contains(desc.Name));
		}
		/// <summary>
		/// Same rules as the params overload: null for empty input, matches in Items order,
		/// duplicates in names add no extra results.
		/// </summary>
		public static List<NamedSprite> FindByNames(List<string> names) {
			// Mirrors the array overload. A null list or one with Count zero returns null before
			// Items is read, so an empty argument never touches the singleton.
			if (names == null || names.Count == 0) {
				// Null means no names were given. A list of names that all fail to match still
				// gets past this check and yields an empty list from FindAll.
				return null;
			}
			// For each non-null entry, List.Contains scans names linearly, so the cost is roughly
			// Items.Count times names.Count. Results follow Items order, not the order of names:
			// asking for ["stun", "burn"] returns burn first if it is listed first in Items. Names
			// with no matching entry are dropped silently, and every Items entry sharing a
			// requested name is returned.
			return AchievementSpriteRegistry.Items.FindAll(desc => desc != null && names.Contains(desc.Name));
		}

	}
}
