/*
 * Starts harvest effects in the village scene for gold, supply and gems. Harvest picks the
 * HarvestResource for the currency, spawns an optional building burst and a pooled HarvestEffect
 * that flies to the resource icon, and shows the currency panel. HarvestEffect calls
 * EndEffect(HarvestEffect) once for each particle that arrives, which spawns an icon burst. That
 * burst later returns to its pool through EndEffect(HarvestIconEffect).
 */
using System.Collections;
using Brimedor;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village
{
    /// <summary>
    /// Spawns harvest effects for the village scene
    /// </summary>
    public class HarvestingEffectManager : Singleton<HarvestingEffectManager>
    {
        [SerializeField]
        private Transform uiContent;

        [SerializeField]
        private HarvestResource gold;

        [SerializeField]
        private HarvestResource gems;

        [SerializeField]
        private HarvestResource supply;

        /// <summary>
        /// Maps a harvested amount to a particle count, which is then floored.
        /// </summary>
        [SerializeField]
        private AnimationCurve spawnMultiplier;

        [SerializeField] private GameObject harvestNumberPrefab;
        [SerializeField] private float debugAmount;

        /// <summary>
        /// Returns null for amounts of zero or less, and for any currency other than the three
        /// handled here. Otherwise it returns the coroutine that shows and then pools the number
        /// popup over the entity.
        /// </summary>
        public Coroutine Harvest(Transform behindContent, Transform infrontContent, VillageEntity villageEntity, CurrencyValue currency)
        {
            if (currency.Value <= 0)
            {
                return null;
            }
            switch (currency.Type)
            {
                case Currency.Gold:
                    HarvestGold(behindContent, villageEntity.Transform, currency.Value);
                    return CreateHarvestNumber(villageEntity, currency.Value, gold.Color);
                case Currency.Supply:
                    HarvestSupply(behindContent, villageEntity.Transform, currency.Value);
                    return CreateHarvestNumber(villageEntity, currency.Value, supply.Color);
                case Currency.Gems:
                    HarvestGems(behindContent, villageEntity.Transform, currency.Value);
                    return CreateHarvestNumber(villageEntity, currency.Value, gems.Color);
            }

            return null;
        }

        /// <summary>
        /// Same effects as the entity overload, but starting from a UI button, with no number popup
        /// and nothing returned.
        /// </summary>
        public void Harvest(Transform behind, Transform button, CurrencyValue currency)
        {
            if (currency.Value <= 0)
            {
                return;
            }

            switch (currency.Type)
            {
                case Currency.Gold:
                    HarvestGold(behind, button, currency.Value);
                    break;

                case Currency.Supply:
                    HarvestSupply(behind, button, currency.Value);
                    break;

                case Currency.Gems:
                    HarvestGems(behind, button, currency.Value);
                    break;
            }
        }

        private Coroutine CreateHarvestNumber(VillageEntity target, int number, Color color)
        {
            if (number == 0)
            {
                return null;
            }

            // The popup is placed at the entity's HarvestNumberPoint. The same position is also
            // handed to the AnimatedDigit.
            GameObject damageNumber = PoolService.Get(harvestNumberPrefab, uiContent, target.HarvestNumberPoint.position,
                Quaternion.identity, Vector3.one);
            AnimatedDigit animatedDigit = damageNumber.GetComponent<AnimatedDigit>();

            animatedDigit.Color = color;
            animatedDigit.Number = number;
            animatedDigit.Position = target.HarvestNumberPoint.position;

            return StartCoroutine(PutHarvestNumber(damageNumber, animatedDigit.FadeTime));
        }

        /// <summary>
        /// Keeps the currency panel visible for the popup's fade time, then returns the popup to
        /// the pool under harvestNumberPrefab. Putting it back must use the same key it was taken
        /// with.
        /// </summary>
        private IEnumerator PutHarvestNumber(GameObject damageNumber, float fadeTime)
        {
            CurrencyPanel.Show(fadeTime);
            yield return new WaitForSeconds(fadeTime);
            PoolService.Put(harvestNumberPrefab, damageNumber);
        }

        private void HarvestGold(Transform behind, Transform fromLocation, int value)
        {
            Harvest(behind, gold, fromLocation, value);
        }

        private void HarvestSupply(Transform behind, Transform fromLocation,int value)
        {
            Harvest(behind, supply, fromLocation, value);
        }

        private void HarvestGems(Transform behind, Transform fromLocation, int value)
        {
            Harvest(behind, gems, fromLocation, value);
        }

        private void Harvest(Transform behind, HarvestResource resource, Transform fromLocation, int value)
        {
            if (resource == null)
            {
                Log.ErrorNullRef("Harvest", "HarvestResource for " + behind, this);
                return;
            }

            // The curve turns an amount into particles. If the curve returns 7.8 for an amount of
            // 500, seven particles fly.
            int count = Mathf.FloorToInt(spawnMultiplier.Evaluate(value));

            // The building burst needs at least one particle and a parent. The flying
            // HarvestEffect below is spawned either way.
            if (count > 0 && behind != null)
            {
                // The source position is converted into the local space of behind before being
                // given as the spawn position.
                Vector3 toLocation = behind.InverseTransformPoint(fromLocation.position);
                PoolAfterSeconds effect = PoolService.Get<PoolAfterSeconds>(resource.BuildingEffectPrefab, behind, toLocation, Quaternion.identity, Vector3.one);
                // Setting Prefab tells the pooled object which pool key to return under.
                effect.Prefab = resource.BuildingEffectPrefab;
                resource.PlaySpawnSound();
            }

            Vector3 fromLocationRelative = uiContent.InverseTransformPoint(fromLocation.position);
            HarvestEffect harvestEffect = PoolService.Get<HarvestEffect>(resource.Prefab, uiContent, fromLocationRelative, Quaternion.identity, Vector3.one);
            // Village set to true routes the effect's arrivals back to this manager, not the mojo
            // one. HarvestResource must be set before Initialize, because LateUpdate reads the
            // icon from it.
            harvestEffect.Village = true;
            harvestEffect.HarvestResource = resource;
            harvestEffect.Initialize(count);
            
            CurrencyPanel.Show(Singleton<CurrencyPanel>.Instance.CurrencyChangeTimeVisible);
        }

        public void EndEffect(HarvestEffect harvestEffect)
        {
            // Runs once for each particle that arrives. Position is passed to the pool and then
            // set again directly on the Transform in world space.
            HarvestIconEffect harvestIconEffect = PoolService.Get<HarvestIconEffect>(harvestEffect.HarvestResource.IconEffectPrefab, uiContent, harvestEffect.HarvestResource.Icon.position, Quaternion.identity, Vector3.one);
            harvestIconEffect.Village = true;
            harvestIconEffect.Transform.position = harvestEffect.HarvestResource.Icon.position;
            harvestIconEffect.IsActivated = true;
        }

        public void EndEffect(HarvestIconEffect harvestEffect)
        {
            PoolService.Put(harvestEffect.Prefab, harvestEffect.GameObject);
        }
    }
}
