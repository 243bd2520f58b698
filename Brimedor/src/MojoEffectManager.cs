/*
 * Spawns pooled mojo harvest visuals at a world position and shows the harvested number in the
 * overlay. The first EndEffect overload turns a finished harvest effect into a UI icon effect at
 * the resource icon, parented to uiContent. The second returns an icon effect to the pool under
 * its prefab.
 */
using UnityEngine;
using Brimedor.Village;
using Brimedor;

public class MojoEffectManager : Singleton<MojoEffectManager> {
	[SerializeField]
	private Transform uiContent;
	[SerializeField]
	private HarvestResource mojo;
	[SerializeField]
	private AnimationCurve spawnMultiplier;

	[SerializeField]
	private float debugAmount;

	public void Harvest(Vector3 position, int value) {
		// Zero or negative harvests produce no effects and no number.
		if (value <= 0)
			return;

		// The curve maps value to a particle count, floored: 2.7 gives 2, and anything below 1
		// gives 0. At 0 the building effect and sound are skipped, but the harvest effect still
		// spawns with a count of 0.
		var spawnAmount = Mathf.FloorToInt(spawnMultiplier.Evaluate(value));
		if (spawnAmount > 0) {
			var harvestEffect = PoolService.Get<PoolAfterSeconds>(mojo.BuildingEffectPrefab, null, position, Quaternion.identity, Vector3.one);
			harvestEffect.Prefab = mojo.BuildingEffectPrefab;
			mojo.PlaySpawnSound ();
		}

		var effect = PoolService.Get<HarvestEffect> (mojo.Prefab, null, position, Quaternion.identity, Vector3.one);
		effect.Village = false;
		effect.HarvestResource = mojo;
		effect.Initialize (spawnAmount);
		GameOverlay.Instance.CreateMojoNumber (position, value);
	}

	public void EndEffect(HarvestEffect harvestEffect) {
		var iconEffect = PoolService.Get<HarvestIconEffect> (harvestEffect.HarvestResource.IconEffectPrefab, uiContent, harvestEffect.HarvestResource.Icon.position, Quaternion.identity, Vector3.one);
		iconEffect.Village = false;
		iconEffect.Transform.position = harvestEffect.HarvestResource.Icon.position;
		iconEffect.IsActivated = true;
	}

	public void EndEffect(HarvestIconEffect harvestEffect) {
		PoolService.Put (harvestEffect.Prefab, harvestEffect.GameObject);
	}
}
