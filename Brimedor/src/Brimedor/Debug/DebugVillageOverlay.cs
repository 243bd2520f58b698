/*
 * Places pooled debug text objects over village entities and tracks them in one list per kind.
 * AddVillageEntity adds a coming-soon label when flagged, and then, for buildings only, adds
 * resource, storage and upgrade-type counts according to the upgrade. Each text is taken from its
 * prefab's pool at the entity's harvest number point and bound to the entity. RemoveVillageEntity
 * finds the building's text in each list and returns it to that same prefab's pool. Both public
 * methods are compiled out of builds without the DEBUG symbol.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Brimedor.Village;
using TrollsModel.Rules;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Brimedor.Debug
{
	public class DebugVillageOverlay : ServiceSingleton< DebugVillageOverlay >
	{
		[ SerializeField ]
		private Transform parent;

		[ SerializeField ]
		private GameObject resourceCountPrefab;

		[ SerializeField ]
		private GameObject storageCountPrefab;

		[ SerializeField ]
		private GameObject upgradeTypeCountPrefab;

		[ SerializeField ]
		private GameObject labelPrefab;

		/// <summary>
		/// Each list holds only objects taken from its matching prefab, which is the pool they are
		/// returned to.
		/// </summary>
		private List< DebugResourceCount > resourceCounts = new List< DebugResourceCount >();
		private List< DebugStorageCount > storageCounts = new List< DebugStorageCount >();
		private List< DebugUpgradeTypeCount > upgradeTypeCounts = new List< DebugUpgradeTypeCount >();
		private List< DebugLabel > comingSoons = new List< DebugLabel >();

		/// <summary>
		/// With Conditional, calls, including their argument evaluation, disappear from builds
		/// without DEBUG.
		/// </summary>
		[ Conditional( "DEBUG" ) ]
		public void RemoveVillageEntity( VillageBuildingEntity building )
		{
			if ( building == null )
			{
				Log.ErrorNullRef( "Debug", "VillageBuildingEntity", this );
				return;
			}

			RemoveDebugVillageText( building, resourceCounts, resourceCountPrefab );
			RemoveDebugVillageText( building, storageCounts, storageCountPrefab );
			RemoveDebugVillageText( building, upgradeTypeCounts, upgradeTypeCountPrefab );
			RemoveDebugVillageText( building, comingSoons, labelPrefab );
		}

		private static void RemoveDebugVillageText< T >( VillageBuildingEntity building, List< T > texts, GameObject prefab ) where T : DebugVillageText
		{
			// Only the first text bound to the building is removed, so a building added twice
			// keeps one text in the list.
			T count = texts.FindFirstOrDefault( delegate( T count1 )
			{
				return count1.VillageBuildingEntity == building;
			} );

			if ( count != null )
			{
				// The object is returned to the pool of the prefab it came from before the list
				// entry is dropped.
				PoolService.Put( prefab, count.GameObject );
				texts.Remove( count );
			}
		}

		[ Conditional( "DEBUG" ) ]
		public void AddVillageEntity( VillageEntity building )
		{
			if ( building == null )
			{
				Log.ErrorNullRef( "Debug", "building", this );
				return;
			}

			// The coming-soon label is added for any flagged entity, but entities that are not
			// buildings stop after it.
			if ( building.ComingSoon )
			{
				AddVillageText( building, comingSoons, labelPrefab, parent );
			}

			if ( !building.IsBuilding )
				return;

			Upgrade upgrade = building.Upgrade;
			if ( upgrade == null )
			{
				Log.ErrorNullRef( "Debug", "upgrade", this );
				return;
			}

			if ( Harvest.Instance.IsCurrencyMine( upgrade ) )
				AddVillageText( ( VillageBuildingEntity ) building, resourceCounts, resourceCountPrefab, parent );

			if ( Harvest.Instance.IsCurrencyStorage( upgrade ) )
				AddVillageText( ( VillageBuildingEntity ) building, storageCounts, storageCountPrefab, parent );

			// A building can carry up to three count texts plus a coming-soon label, one per list.
			if ( building.UpgradeType != UpgradeType.None )
				AddVillageText( ( VillageBuildingEntity ) building, upgradeTypeCounts, upgradeTypeCountPrefab, parent );
		}

		private static void AddVillageText< T >( VillageEntity building, List< T > texts, GameObject prefab, Transform parent ) where T : DebugVillageText
		{
			if ( building.HarvestNumberPoint == null )
			{
				Log.ErrorNullRef( "Debug", "building.HarvestNumberPoint on " + building, building );
				return;
			}

			// The harvest point's world position is converted into the parent's local space and
			// passed with identity rotation and unit scale.
			GameObject villageText = PoolService.Get( prefab, parent,
				parent.InverseTransformPoint( building.HarvestNumberPoint.position ),
				Quaternion.identity, Vector3.one );

			var resourceCount = villageText.GetComponent< T >();
			// If the prefab lacks a T component, the pooled object stays active but is not
			// tracked.
			if ( resourceCount == null )
				return;

			resourceCount.VillageBuildingEntity = building;

			texts.Add( resourceCount );
		}
	}
}
