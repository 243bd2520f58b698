/*
 * One slot in the available-upgrades UI that holds several serialized state objects. Callers
 * choose what the slot shows by calling UpdateInProgress, UpdateCompleted or UpdateBuilding. Each
 * of these fills the matching state with its data and calls that state's Initialize, which
 * switches the slot's game objects on and off. The in-progress state is also ticked every frame
 * through LateUpdate.
 */
using JetBrains.Annotations;
using UnityEngine;
using TrollsModel.Rules;
using Brimedor.StateMachine;

namespace Brimedor.Village
{
	public class AvailableUpgradeEntry : BehaviourExt
	{
		[UnityEngine.SerializeField] [State("Brimedor.Village")]
		private InProgress progress;
		[UnityEngine.SerializeField] [State("Brimedor.Village")]
		private Collect collect;
		[UnityEngine.SerializeField] [State("Brimedor.Village")]
		private BuildingReady buildingReady;
		[UnityEngine.SerializeField] [State("Brimedor.Village")]
		private CurrentUpgradeState busy;
		
		public Upgrade Upgrade { get; set; }

		public UpgradeType Type
		{
			get
			{
				var upgrade = Upgrades.UpgradeRule(Upgrade);
				// Falls back to Worker when no rule matches the current upgrade.
				return upgrade != null ? upgrade.Type : UpgradeType.Worker;
			}
		}

		[UsedImplicitly]
		public void LateUpdate()
		{
			progress.LateUpdate();
		}

		public void UpdateBuilding(UpgradeType source)
		{
			buildingReady.UpgradeType = source;
			buildingReady.Initialize();
		}

		public void UpdateInProgress(Upgrade data)
		{
			Upgrade = data;

			var type = Type;
			var villageEntity = Rules.VillageEntities.FindFirstOrDefault(entity => entity.Value.IsAnyUpgradeType(type));
			progress.VillageEntityRule = villageEntity;
			progress.Upgrade = data;
			progress.Initialize();
		}

		public void UpdateCompleted(Upgrade data)
		{
			Upgrade = data;

			var type = Type;
			var villageEntity = Rules.VillageEntities.FindFirstOrDefault(entity => entity.Value.IsAnyUpgradeType(type));
			collect.VillageEntityRule = villageEntity;
			collect.Upgrade = data;
			collect.Initialize();
		}
	}
}
