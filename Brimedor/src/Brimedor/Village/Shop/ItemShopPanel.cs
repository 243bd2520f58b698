/*
 * An item shop dialog that lists pooled entries for offers and shows a clock, a refresh cost,
 * locks based on warchief level and a free offer. Opening starts a coroutine that rewrites the
 * clock every second, and Close stops it. Each rebuild, on open or on refresh, returns the entries
 * to the pool, shows loading and requests gem offers with a minimum of 0. The free offer shows
 * only after offers arrive and hides once it is clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brimedor.Village.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.Shop
{
    public class ItemShopPanel : StateDialogSingleton<ItemShopPanel>
    {
        [Header("Local Variables")]
        [SerializeField] private Text refreshTimer;
        [SerializeField] private Text refreshCost;
        [SerializeField] private GameObject FreeOffer;
        [SerializeField] private GameObject Lock1;
        [SerializeField] private GameObject Lock2;

        [Header("States")]
        [SerializeField] private ContentPanel entries;
        [SerializeField] private ContentPanel loading;
        [SerializeField] private ContentPanel noOffers;

        [Header("Entry Variables")]
        [SerializeField] private GameObject prefab;
        [SerializeField] private Transform parent;
        
        private readonly List<ItemShopEntry> shopItems = new List<ItemShopEntry>(6);

        /// <summary>
        /// Holds the running clock coroutine so Close can stop it; it is null while the dialog is
        /// closed.
        /// </summary>
        private Coroutine refreshTimerRoutine;

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void Open()
        {
            base.Open();

            var context = UIStack.Stack.GetContext(Scene.State);
            var texture = context as RenderTexture;
            DialogPanel.Background.texture = texture;

            // Hidden until OnOffersFound runs, so the free offer never appears in the loading or
            // no-offers state.
            FreeOffer.SetActive(false);

            refreshTimerRoutine = StartCoroutine(UpdateRefreshTimer());
            UpdateLayout();
        }

        protected override void Close()
        {
            if (refreshTimerRoutine != null)
            {
                // Clearing the handle after stopping keeps a later Close from stopping it again.
                StopCoroutine(refreshTimerRoutine);
                refreshTimerRoutine = null;
            }
            base.Close();
        }

        /// <summary>
        /// Loops while the coroutine runs, writing the local time in short format once per second.
        /// </summary>
        private IEnumerator UpdateRefreshTimer()
        {
            while (true)
            {
                refreshTimer.text = DateTime.Now.ToShortTimeString();
                yield return new WaitForSeconds(1);
            }
        }

        private void UpdateLayout()
        {
            refreshTimer.text = DateTime.Now.ToShortTimeString();
            refreshCost.text = "21";
            
            // Example: at warchief level 4, Lock1 is hidden and Lock2 stays shown; from level 6
            // on, both are hidden.
            Lock1.SetActive(Warchief.WarchiefLevel < 3);
            Lock2.SetActive(Warchief.WarchiefLevel < 6);

            if (prefab == null)
            {
                Log.ErrorNullRef(Name, "shopEntryPrefab", this);
                return;
            }

            for (var i = 0; i < shopItems.Count; ++i)
            {
                var item = shopItems[i];

                // Only entries with an offer go back to the pool.
                if (item.Offer != null)
                {
                    PoolService.Put(prefab, item.GameObject);
                }
            }

            shopItems.Clear();

            SetContentActive(ShopState.Loading);

            Offers.Instance.FindGemOffer(0, offers => OnOffersFound(offers, false));
        }

        private void SetContentActive(ShopState shopState)
        {
            entries.SetActive(shopState == ShopState.HasOffers);
            loading.SetActive(shopState == ShopState.Loading);
            noOffers.SetActive(shopState == ShopState.NoOffers);
        }

        private void OnOffersFound(List<Offer> offers, bool ads)
        {
            // A null or empty list shows the no-offers panel and leaves the free offer hidden.
            if (offers == null || offers.Count <= 0)
            {
                SetContentActive(ShopState.NoOffers);
                return;
            }

            SetContentActive(ShopState.HasOffers);

            offers.Sort(PlayerEntityService.SortOrder);

            for (var i = 0; i < offers.Count; ++i)
            {
                var offer = offers[i];

                var item = AddOffer(prefab, parent);

                // AddOffer returns null when the pool fails, and this call is made on whatever it
                // returned.
                item.UpdateData(offer);
            }

            FreeOffer.SetActive(true);
        }

        private ItemShopEntry AddOffer(GameObject entryPrefab, Transform entryParent)
        {
            var entry = PoolService.Get<ItemShopEntry>(entryPrefab, entryParent);

            if (entry == null)
            {
                Log.ErrorNullRef(Name, nameof(entry), this);
                return null;
            }

            shopItems.Add(entry);
            return entry;
        }

        public void OnClickRefresh()
        {
            // A refresh repeats the full rebuild, including a fresh offer request.
            UpdateLayout();
        }

        public void OnClickFreeOffer()
        {
            FreeOffer.SetActive(false);
        }
    }
}
