/*
 * Shows a single shop offer as a dialog driven by the static Context, which supplies the
 * background texture, the offer and a callback run on close. On open the offer's content is spread
 * over the fixed slot panels, and the rebate, total gem value and price are filled in. The
 * animator gets the number of visible slots and a guide is loaded. Buying pops the UI stack
 * through the purchase callback, and closing resets the animator count, hides the guide and then
 * invokes the close callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brimedor.StateMachine;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Village.Shop
{
    public class VillageShopPanel : StateDialogSingleton<VillageShopPanel>
    {
        [SerializeField]
        private Polyglot.LocalizedText title;
        [SerializeField]
        private FloatLabel rebate;
        [SerializeField]
        private Animator animator;
        [State("Brimedor.Village.Shop"), SerializeField] private List<OfferContentPanel> offerContents;
        [SerializeField]
        private IntLabel totalValue;
        [SerializeField]
        private CurrencyButtonContent button;

        /// <summary>
        /// Must be assigned before the panel opens; Open and Close read it without a null check.
        /// </summary>
        public static VillageShopContext Context;

        public class VillageShopContext
        {
            public Texture texture;
            public Offer Offer;
            public Action OnClose;


            public VillageShopContext(Texture tex, Offer offer, Action onClose)
            {
                texture = tex;
                Offer = offer;
                OnClose = onClose;
            }
        }

        #region Methods

        /// <summary>
        /// Polls once per frame until rules and progress are ready, then turns the panel off.
        /// </summary>
        public override IEnumerator Start()
        {
            while (WaitForRulesAndProgress.Wait)
            {
                yield return null;
            }

            TurnOff();
        }

        /// <summary>
        /// Builds a fixed sample offer: 1000 gems, a worker, and upgrades 13 and 27 at level 3,
        /// with a gem value for each part.
        /// </summary>
        private DbOfferContent CreateDebugContent()
        {
            var content = new DbOfferContent
            {
                Currency = Currency.Gems,
                Amount = 1000,
                CurrencyGemValue = 800,
                Worker = true,
                WorkerGemValue = 500
            };

            var upgrade13 = new DbOfferUpgrade
            {
                _id = 13,
                Level = 3,
                GemValue = 800
            };

            var upgrade27 = new DbOfferUpgrade
            {
                _id = 27,
                Level = 3,
                GemValue = 800
            };

            content.Upgrades = new List<DbOfferUpgrade> { upgrade13, upgrade27 };
            return content;
        }

        protected override void Open()
        {
            base.Open();

            dialogPanel.Background.texture = Context.texture;

            UpdateLayout(Context.Offer);
        }

        protected override void Close()
        {
            if (animator)
            {
                animator.SetInteger("Count", 0);
            }
            else
            {
                Log.ErrorNullRef("VillageShopPanel", "animator", this);
            }

            Guide.Off();

            // The close callback runs only after the base close has finished.
            base.Close();
            if (Context.OnClose != null)
            {
                Context.OnClose();
            }
        }
        #endregion

        private void UpdateLayout(Offer context)
        {
            title.Key = context.NameLocalizationKey;

            var dbOffer = context.DbOffer;
            var dbOfferContent = dbOffer.Content;
            var displayedUpgrades = dbOfferContent.Upgrades;
            var displayedWorker = false;
            var displayedCurrency = false;

            // Slots are filled in order: upgrades by index first, then the currency once, then the
            // worker once, and leftover slots are hidden. Example: four slots, two upgrades, a
            // valid currency and a worker give upgrade, upgrade, currency, worker; with three
            // slots the worker is not shown.
            for (int i = 0; i < offerContents.Count; i++)
            {
                var offerContent = offerContents[i];

                // An index past the end of the upgrade list gives null, so that slot falls through
                // to currency or worker.
                DbOfferUpgrade displayedUpgrade = i < displayedUpgrades.Count ? displayedUpgrades[i] : null;
                if (displayedUpgrade != null)
                {
                    offerContent.UpdateLayout(displayedUpgrade);
                    continue;
                }

                if (!displayedCurrency && dbOfferContent.CurrencyValue.IsValid())
                {
                    offerContent.UpdateLayout(dbOfferContent.CurrencyValue, dbOfferContent.CurrencyGemValue);
                    displayedCurrency = true;
                    continue;
                }

                if (!displayedWorker && dbOfferContent.Worker)
                {
                    offerContent.UpdateLayout(dbOfferContent.Worker, dbOfferContent.WorkerGemValue);
                    displayedWorker = true;
                    continue;
                }

                offerContent.CanvasGroup.alpha = 0;
            }

            rebate.PercentValue = dbOffer.Rebate;

            totalValue.Value = dbOfferContent.TotalGemValue;
            button.UpdateButton(context.Price, true, false);
            // The listener captures this offer, so a purchase uses the offer shown when the layout
            // was built.
            button.SetListener(() => OnPurchase(context));

            // Counts only slots with nonzero alpha, so hidden leftovers are excluded from the
            // Count given to the animator.
            animator.SetInteger("Count", offerContents.CountAll((offer) => offer.CanvasGroup.alpha > 0));

            SceneService.LoadGuide(Location, new GuideRule(context.GuideLocationKey, false, false) { Position = GuidePosition.TopLeft });
        }

        private void OnPurchase(Offer offer)
        {
            Offers.Purchase(offer, () => UIStack.Stack.Pop());
        }
    }
}
