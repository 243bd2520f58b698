/*
 * A gold shop dialog that lists one pooled entry per offer found for its Location. Opening sets
 * the title and background, calls SceneService.LoadCurrency and rebuilds the list. Each rebuild
 * puts every entry back into the pool, shows the loading state and fills the list when the offers
 * arrive. A purchase made in an entry calls PurchaseEntry, which plays a sound and rebuilds the
 * list through the singleton.
 */
using System.Collections.Generic;
using Brimedor.Village.UI;
using Polyglot;
using UnityEngine;

namespace Brimedor.Village.Shop
{
    public class GoldShopPanel : StateDialogSingleton<GoldShopPanel>
    {
        [SerializeField] private LocalizedText title;
        [SerializeField] private StateMachine.StateDesc offState;
        [SerializeField] private GameObject shopEntryPrefab;
        [SerializeField] private Transform parent;
        [SerializeField] private ContentPanel entries;
        [SerializeField] private ContentPanel loading;
        [SerializeField] private ContentPanel noOffers;

        private readonly List<GoldShopEntry> shopItems = new List<GoldShopEntry>(6);

        protected override void Open()
        {
            // The title key is set before base.Open runs.
            title.Key = "GOLD_SHOP_TITLE";
            base.Open();

            var stackContext = UIStack.Stack.GetContext(Scene.State);
            // The stack context is expected to be the background texture; any other type gives a
            // null background.
            var texture = stackContext as RenderTexture;
            DialogPanel.Background.texture = texture;
            
            SceneService.LoadCurrency();

            UpdateLayout();
        }

        private void UpdateLayout()
        {
            if (shopEntryPrefab == null)
            {
                Log.ErrorNullRef(Name, nameof(shopEntryPrefab), this);
                return;
            }

            for (var i = 0; i < shopItems.Count; ++i)
            {
                var item = shopItems[i];

                // All entries come from one prefab, so each goes back to that prefab's pool.
                PoolService.Put(shopEntryPrefab, item.GameObject);
            }

            shopItems.Clear();

            SetContentActive(ShopState.Loading);

            Offers.Instance.Find(Location, OnOffersFound);
        }

        private void OnOffersFound(List<Offer> offers)
        {
            // A null or empty list shows the no-offers panel instead of entries.
            if (offers == null || offers.Count <= 0)
            {
                SetContentActive(ShopState.NoOffers);
                return;
            }

            SetContentActive(ShopState.HasOffers);

            for (var i = 0; i < offers.Count; ++i)
            {
                var offer = offers[i];
                var entry = PoolService.Get<GoldShopEntry>(shopEntryPrefab, parent);

                // When the pool fails, the method logs and stops, so any later offers are not
                // listed.
                if (entry == null)
                {
                    Log.ErrorNullRef(Name, nameof(entry), this);
                    return;
                }

                entry.UpdateLayout(offer);
                shopItems.Add(entry);
            }
        }

        private void SetContentActive(ShopState shopState)
        {
            entries.SetActive(shopState == ShopState.HasOffers);
            loading.SetActive(shopState == ShopState.Loading);
            noOffers.SetActive(shopState == ShopState.NoOffers);
        }

        /// <summary>
        /// Passed as the purchase callback by each entry; it rebuilds the list from fresh offers.
        /// </summary>
        public static void PurchaseEntry()
        {
            Sound.Instance.PlaySpendGems();
            Instance.UpdateLayout();
        }
    }
}
