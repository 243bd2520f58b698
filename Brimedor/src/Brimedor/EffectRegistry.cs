/*
 * Holds a serialized collection of effect prefabs as GameObject references and serves them through
 * static accessors on the single registry instance. Every static member goes through Instance, so
 * the Singleton base must supply that instance before any lookup. There are two routes to the
 * data. One is a property per fixed effect slot, each returning its own serialized field. The
 * other is a set of name searches that scan only the items list, matching each GameObject's name.
 * The named fields and the list are filled separately by serialization, so a prefab reachable by
 * property is found by name only if it was also placed in items.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// Gets Instance and the Initialize hook from Singleton and keeps no runtime state beyond what
    /// serialization assigns.
    /// </summary>
    public class EffectRegistry : Singleton<EffectRegistry>
    {
        /// <summary>
        /// Equals the number of named effect fields declared below, 58; nothing in this class
        /// compares it with the size of items, so adding or removing a slot means updating this
        /// constant as well.
        /// </summary>
        public const int Length = 58;

        /// <summary>
        /// The only collection that FindByName and FindByNames search; a null entry is skipped by
        /// every lookup rather than causing an error.
        /// </summary>
        [SerializeField]
        private List<GameObject> items;

        /// <summary>
        /// Like each field below, this is filled by Unity serialization and not by code, and stays
        /// null if the slot was left unassigned; the matching static property returns that null
        /// unchanged.
        /// </summary>
        [SerializeField]
        private GameObject barricadedeath;

        [SerializeField]
        private GameObject burningdeath;

        [SerializeField]
        private GameObject burnloop;

        [SerializeField]
        private GameObject chillloop;

        [SerializeField]
        private GameObject dragonfirebreath;

        [SerializeField]
        private GameObject electrocuteskeleton;

        [SerializeField]
        private GameObject emitrootstest;

        [SerializeField]
        private GameObject enragewolfshout;

        [SerializeField]
        private GameObject explosionsmall;

        [SerializeField]
        private GameObject fallingmeteor;

        [SerializeField]
        private GameObject fireaoe;

        [SerializeField]
        private GameObject freezeaoe;

        [SerializeField]
        private GameObject freezedeath;

        [SerializeField]
        private GameObject freezedeathsmoke;

        [SerializeField]
        private GameObject freezeloop;

        [SerializeField]
        private GameObject freezeloopend;

        [SerializeField]
        private GameObject frostbreath;

        [SerializeField]
        private GameObject frosticespike;

        [SerializeField]
        private GameObject genericmarker3x3;

        [SerializeField]
        private GameObject genericmarkeraoe;

        [SerializeField]
        private GameObject hasteloop;

        [SerializeField]
        private GameObject healaoe;

        [SerializeField]
        private GameObject healthregen;

        [SerializeField]
        private GameObject impactfire;

        [SerializeField]
        private GameObject impactfrost;

        [SerializeField]
        private GameObject impactpoison;

        [SerializeField]
        private GameObject impactregular;

        [SerializeField]
        private GameObject invulnerable;

        [SerializeField]
        private GameObject lightningstrike;

        [SerializeField]
        private GameObject lokiswitch;

        [SerializeField]
        private GameObject magicimmuneimpact;

        [SerializeField]
        private GameObject markerfire3x3;

        [SerializeField]
        private GameObject markerfreeze3x3;

        [SerializeField]
        private GameObject markerhammerlane;

        [SerializeField]
        private GameObject markerheal3x3;

        [SerializeField]
        private GameObject markerlightning1x1;

        [SerializeField]
        private GameObject markernaturelane;

        [SerializeField]
        private GameObject mojopickupeffect;

        [SerializeField]
        private GameObject pileofashes;

        [SerializeField]
        private GameObject placeholderloop;

        [SerializeField]
        private GameObject placeholderoneshot;

        [SerializeField]
        private GameObject poisonbubblesloop;

        [SerializeField]
        private GameObject rockaoe;

        [SerializeField]
        private GameObject rockstun;

        [SerializeField]
        private GameObject rootaoe;

        [SerializeField]
        private GameObject rootbuffloop;

        [SerializeField]
        private GameObject shieldfriendlyloop;

        [SerializeField]
        private GameObject shieldhostileloop;

        [SerializeField]
        private GameObject shieldloop;

        [SerializeField]
        private GameObject shieldmaidengroundburst;

        [SerializeField]
        private GameObject shieldmaidenimpact;

        [SerializeField]
        private GameObject shieldmaidenshieldpulse;

        [SerializeField]
        private GameObject spellrootlane;

        [SerializeField]
        private GameObject squashdeath;

        [SerializeField]
        private GameObject stunloop;

        [SerializeField]
        private GameObject thawaoe;

        [SerializeField]
        private GameObject wolfeyeglow;

        [SerializeField]
        private GameObject wolfrage;

        /// <summary>
        /// Returns the serialized list itself, not a copy, so a caller that adds or removes entries
        /// changes what later name lookups see.
        /// </summary>
        public static List<GameObject> Items { get { return Instance.items; } }
        /// <summary>
        /// Each property below evaluates Instance on every call and returns exactly the reference
        /// stored in the serialized data.
        /// </summary>
        public static GameObject BarricadeDeath { get { return Instance.barricadedeath; } }
        public static GameObject BurningDeath { get { return Instance.burningdeath; } }
        public static GameObject BurnLoop { get { return Instance.burnloop; } }
        public static GameObject ChillLoop { get { return Instance.chillloop; } }
        public static GameObject DragonFirebreath { get { return Instance.dragonfirebreath; } }
        public static GameObject ElectrocuteSkeleton { get { return Instance.electrocuteskeleton; } }
        public static GameObject EmitRootsTest { get { return Instance.emitrootstest; } }
        public static GameObject EnrageWolfShout { get { return Instance.enragewolfshout; } }
        public static GameObject ExplosionSmall { get { return Instance.explosionsmall; } }
        public static GameObject FallingMeteor { get { return Instance.fallingmeteor; } }
        public static GameObject FireAoe { get { return Instance.fireaoe; } }
        public static GameObject FreezeAoe { get { return Instance.freezeaoe; } }
        public static GameObject FreezeDeath { get { return Instance.freezedeath; } }
        public static GameObject FreezeDeathSmoke { get { return Instance.freezedeathsmoke; } }
        public static GameObject FreezeLoop { get { return Instance.freezeloop; } }
        public static GameObject FreezeLoopEnd { get { return Instance.freezeloopend; } }
        public static GameObject FrostBreath { get { return Instance.frostbreath; } }
        public static GameObject FrostIceSpike { get { return Instance.frosticespike; } }
        public static GameObject GenericMarker3x3 { get { return Instance.genericmarker3x3; } }
        public static GameObject GenericMarkerAoe { get { return Instance.genericmarkeraoe; } }
        public static GameObject HasteLoop { get { return Instance.hasteloop; } }
        public static GameObject HealAoe { get { return Instance.healaoe; } }
        public static GameObject HealthRegen { get { return Instance.healthregen; } }
        public static GameObject ImpactFire { get { return Instance.impactfire; } }
        public static GameObject ImpactFrost { get { return Instance.impactfrost; } }
        public static GameObject ImpactPoison { get { return Instance.impactpoison; } }
        public static GameObject ImpactRegular { get { return Instance.impactregular; } }
        public static GameObject Invulnerable { get { return Instance.invulnerable; } }
        public static GameObject LightningStrike { get { return Instance.lightningstrike; } }
        public static GameObject LokiSwitch { get { return Instance.lokiswitch; } }
        public static GameObject MagicImmuneImpact { get { return Instance.magicimmuneimpact; } }
        public static GameObject MarkerFire3x3 { get { return Instance.markerfire3x3; } }
        public static GameObject MarkerFreeze3x3 { get { return Instance.markerfreeze3x3; } }
        public static GameObject MarkerHammerLane { get { return Instance.markerhammerlane; } }
        public static GameObject MarkerHeal3x3 { get { return Instance.markerheal3x3; } }
        public static GameObject MarkerLightning1x1 { get { return Instance.markerlightning1x1; } }
        public static GameObject MarkerNatureLane { get { return Instance.markernaturelane; } }
        public static GameObject MojoPickupEffect { get { return Instance.mojopickupeffect; } }
        public static GameObject PileOfAshes { get { return Instance.pileofashes; } }
        public static GameObject PlaceholderLoop { get { return Instance.placeholderloop; } }
        public static GameObject PlaceholderOneShot { get { return Instance.placeholderoneshot; } }
        public static GameObject PoisonBubblesLoop { get { return Instance.poisonbubblesloop; } }
        public static GameObject RockAoe { get { return Instance.rockaoe; } }
        public static GameObject RockStun { get { return Instance.rockstun; } }
        public static GameObject RootAoe { get { return Instance.rootaoe; } }
        public static GameObject RootBuffLoop { get { return Instance.rootbuffloop; } }
        public static GameObject ShieldFriendlyLoop { get { return Instance.shieldfriendlyloop; } }
        public static GameObject ShieldHostileLoop { get { return Instance.shieldhostileloop; } }
        public static GameObject ShieldLoop { get { return Instance.shieldloop; } }
        public static GameObject ShieldmaidenGroundBurst { get { return Instance.shieldmaidengroundburst; } }
        public static GameObject ShieldmaidenImpact { get { return Instance.shieldmaidenimpact; } }
        public static GameObject ShieldmaidenShieldPulse { get { return Instance.shieldmaidenshieldpulse; } }
        public static GameObject SpellRootLane { get { return Instance.spellrootlane; } }
        public static GameObject SquashDeath { get { return Instance.squashdeath; } }
        public static GameObject StunLoop { get { return Instance.stunloop; } }
        public static GameObject ThawAoe { get { return Instance.thawaoe; } }
        public static GameObject WolfEyeGlow { get { return Instance.wolfeyeglow; } }
        public static GameObject WolfRage { get { return Instance.wolfrage; } }

        /// <summary>
        /// Overrides the Singleton hook with an empty body; every reference this class serves comes
        /// from serialized fields, so no table or cache is built here.
        /// </summary>
        protected override void Initialize()
        {

        }

        /// <summary>
        /// Searches items for a non-null entry whose GameObject name equals the argument under
        /// ordinal, case-sensitive string equality; the result when nothing matches is whatever
        /// FindFirstOrDefault yields.
        /// </summary>
        public static GameObject FindByName(string name)
        {
            // The null test comes first so that an unassigned slot, or a destroyed object that
            // Unity's overloaded equality reports as null, is skipped before its name is read.
            return Items.FindFirstOrDefault(desc => desc != null && desc.name == name);
        }

        /// <summary>
        /// Returns null for a null or empty argument, but returns a new, possibly empty, list when
        /// no item matches, so callers must check for both. The result keeps the order of items,
        /// not of names, and a name given twice adds no duplicates: names ("Fx", "Fx") with one
        /// item named Fx yields a one-element list.
        /// </summary>
        public static List<GameObject> FindByNames(params string[] names)
        {
            // This also catches a call with no arguments at all, since params then passes a
            // zero-length array.
            if (names == null || names.Length == 0)
                return null;

            // Every item is tested against every name through LINQ Contains, so the cost grows
            // with items times names; a prefab listed twice in items appears twice in the result.
            return Items.FindAll(desc => desc != null && names.Contains(desc.name));
        }

        /// <summary>
        /// Runs the same search as the params overload for callers that already hold a List; each
        /// overload has its own copy of the filter, so the two must be kept in step.
        /// </summary>
        public static List<GameObject> FindByNames(List<string> names)
        {
            // An empty list returns null here too, matching the array overload, rather than an
            // empty result list.
            if (names == null || names.Count == 0)
                return null;

            // List.Contains uses default string equality, so matching is exact and case-sensitive,
            // just as in FindByName.
            return Items.FindAll(desc => desc != null && names.Contains(desc.name));
        }
    }
}
