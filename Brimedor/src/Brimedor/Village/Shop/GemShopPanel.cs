/*
 * A gem shop dialog that lists pooled entries for gem offers. Opening sets the background from the
 * stack context and rebuilds the list, and a completed real-money purchase rebuilds it again. Each
 * rebuild returns the current entries to their pools, shows the loading state and asks Offers for
 * gem offers at or above the static Context's minimum. The callback then sorts the offers and
 * fills the normal and special areas.
 */
using System.Collections.Generic;
using Brimedor.Village.UI;
using Polyglot;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.Shop
{
    public class GemShopPanel : StateDialogSingleton<GemShopPanel>
    {
        /// <summary>
        /// Static and shared across openings; when it is null, the offer search uses a minimum of
        /// 0.
        /// </summary>
        public static GemShopContext Context;

        [SerializeField] private LocalizedText title;
        [SerializeField] private StateMachine.StateDesc offState;
        [SerializeField] private GameObject specialPrefab;
        [SerializeField] private GameObject prefab;
        [SerializeField] private Transform specialParent;
        [SerializeField] private Transform parent;
        [SerializeField] private ContentPanel entries;
        [SerializeField] private ContentPanel loading;
        [SerializeField] private ContentPanel noOffers;

        /// <summary>
        /// Tracks every entry taken from a pool so the next rebuild can return them.
        /// </summary>
        private readonly List<GemShopEntry> shopItems = new List<GemShopEntry>(6);

        
        public RawImage image;

        protected override void Initialize()
        {
            base.Initialize();

            // Removing the handler before adding it keeps a single subscription if Initialize runs
            // more than once.
            RealMoneyStore.PurchaseComplete -= OffersOnPurchaseComplete;
            RealMoneyStore.PurchaseComplete += OffersOnPurchaseComplete;
        }

        private void OffersOnPurchaseComplete()
        {
            UpdateLayout();
        }

        protected override void Open()
        {
            base.Open();

            var stackContext = UIStack.Stack.GetContext(Scene.State);
            var context = stackContext as MissingCurrencyContext;

            // A non-matching context gives null from the cast, so the background then becomes the
            // stack context as a RenderTexture, or null if it is neither.
            if (context == null)
            {
                var texture = stackContext as RenderTexture;

                DialogPanel.Background.texture = texture;
            }
            else
            {
                DialogPanel.Background.texture = context.background;
            }
            
            
            UpdateLayout();
        }

        private void UpdateLayout()
        {
            title.Key = "GEM_SHOP_TITLE";

            if (prefab == null)
            {
                Log.ErrorNullRef(Name, "shopEntryPrefab", this);
                return;
            }

            // Special entries go back to the special prefab's pool and all others to the normal
            // prefab's pool. Entries whose Offer is null are not put back.
            for (var i = 0; i < shopItems.Count; ++i)
            {
                var item = shopItems[i];

                if (item.Offer != null)
                {
                    if (item.Offer.Special)
                    {
                        PoolService.Put(specialPrefab, item.GameObject);
                    }
                    else
                    {
                        PoolService.Put(prefab, item.GameObject);
                    }
                }
            }

            shopItems.Clear();

            SetContentActive(ShopState.Loading);

            // The search is asynchronous, so the loading panel stays visible until OnOffersFound
            // runs.
            Offers.Instance.FindGemOffer(Context != null ? Context.MinimumValue : 0, offers => OnOffersFound(offers, false));
        }

        private void OnOffersFound(List<Offer> offers, bool ads)
        {
            // A null or empty list shows the no-offers panel and adds no entries.
            if (offers == null || offers.Count <= 0)
            {
                SetContentActive(ShopState.NoOffers);
                return;
            }

            SetContentActive(ShopState.HasOffers);

            offers.Sort(PlayerEntityService.SortOrder);

            var special = false;
            for (var i = 0; i < offers.Count; ++i)
            {
                var offer = offers[i];

                // Video-ad offers use the normal prefab but are placed in the special area, and
                // they also count towards showing it.
                if (offer.isVideoAd)
                {
                    var item = AddOffer(prefab, specialParent);

                    item.UpdateAdLayout();
                    special = true;
                    continue;
                }

                if (offer.Special)
                {
                    var item = AddOffer(specialPrefab, specialParent);

                    item.UpdateSpecialLayout(offer);
                    special = true;
                }
                else
                {
                    var item = AddOffer(prefab, parent);

                    item.UpdateLayout(offer);
                }
            }

            // The special area is visible only when at least one special or video-ad entry was
            // added.
            specialParent.gameObject.SetActive(special);
        }

        private void AddAdOffer()
        {
            var item = AddOffer(prefab, parent);

            item.UpdateAdLayout();
        }

        private GemShopEntry AddOffer(GameObject entryPrefab, Transform entryParent)
        {
            var entry = PoolService.Get<GemShopEntry>(entryPrefab, entryParent);

            // When the pool yields no entry, the method logs and returns null without tracking it.
            if (entry == null)
            {
                Log.ErrorNullRef(Name, nameof(entry), this);
                return null;
            }

            shopItems.Add(entry);
            return entry;
        }

        private void SetContentActive(ShopState shopState)
        {
            entries.SetActive(shopState == ShopState.HasOffers);
            loading.SetActive(shopState == ShopState.Loading);
            noOffers.SetActive(shopState == ShopState.NoOffers);
        }

        public void SetInteractableAllGemShopEntries(bool interactable)
        {
            // Nothing happens when no entries are listed.
            if (shopItems.IsNullOrEmpty()) return;
            foreach (var entry in shopItems)
            {
                entry.SetInteractable(interactable);
            }
        }
    }
}
