/*
 * A generic base for dialogs that open when a currency is short. Open reads a
 * MissingCurrencyContext from the UI stack, keeps it in Context and hands it to the virtual
 * UpdateLayout. Subclasses set the content button's action and may override UpdateLayout.
 * SuccessAndClose pops the dialog and then runs the context's Success callback. Content, loading
 * and no-offer panels are switched as one group by ShopState. Closing finishes the current
 * tutorial when it belongs to this dialog's Location.
 */
using System;
using Brimedor.Village.Shop;
using Polyglot;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Village
{
    /// <summary>
    /// Base dialog for a missing resource. Text keys come from the LocationType name. For example,
    /// SupplyOffer gives SUPPLYOFFER_TITLE.
    /// </summary>
    public abstract class MissingCurrencyPanel<T> : StateDialogSingleton<T> where T : class
    {
        [SerializeField] private LocalizedText title;
        [SerializeField] private MissingCurrencyContent currencyContent;
        [SerializeField] private TextContent loading;
        [SerializeField] private NoOfferContent noOffer;

        public MissingCurrencyContext Context { get; set; }

        private void UpdateText()
        {
            // Example: LocationType.SupplyOffer gives SUPPLYOFFER_LOADING for the loading text and
            // SUPPLYOFFER_NO_OFFER for the empty message.
            var name = Enum.GetName(typeof (LocationType), Location).ToUpper();
            title.Key = name + "_TITLE";
            loading.Key = name + "_LOADING";
            noOffer.UpdateLayout(name + "_NO_OFFER");
        }

        protected abstract void OnContentButton();

        protected override void Initialize()
        {
            base.Initialize();
            UpdateText();

            // Listeners are set once here, so subclass button actions must not depend on per-open
            // state being ready at this point.
            currencyContent.SetListener(OnContentButton);
            noOffer.SetListener(OnExit);
        }

        protected void UpdateContent(CurrencyValue currencyCount, CurrencyValue cost)
        {
            SetContentActive(ShopState.HasOffers);
            currencyContent.UpdateLayout(currencyCount, cost);
        }

        protected void UpdateContent(Offer offer)
        {
            // A null offer means none was found, so the no-offer panel replaces the content
            // instead of being filled.
            if (offer != null)
            {
                SetContentActive(ShopState.HasOffers);
                currencyContent.UpdateLayout(offer);
            }
            else
            {
                SetContentActive(ShopState.NoOffers);
            }
        }

        protected override void Close()
        {
            base.Close();
            // This runs after base.Close, so the tutorial is finished only once the dialog itself
            // has closed.
            if (Tutorials.IsCurrentTutorial(Location))
            {
                Tutorials.FinishCurrentTutorial();
            }
        }

        protected override void Open()
        {
            base.Open();

            var stackContext = UIStack.Stack.GetContext(Scene.State);
            var context = stackContext as MissingCurrencyContext;
            // When the stack holds no MissingCurrencyContext, the method logs and returns before
            // changing the background, Context or the layout.
            if (context == null)
            {
                Log.ErrorNullRef("MissingResource", "MissingCurrencyContext", this);
                return;
            }
            dialogPanel.Background.texture = context.background;

            Context = context;

            UpdateLayout(context);
        }

        /// <summary>
        /// The default shows the missing amount with no cost; subclasses override it to add prices
        /// or load offers.
        /// </summary>
        protected virtual void UpdateLayout(MissingCurrencyContext context)
        {
            SetContentActive(ShopState.HasOffers);

            var currency = context.CurrencyValue;
            UpdateContent(currency, CurrencyValue.None);
        }

        /// <summary>
        /// Exactly one of the three panels stays visible for HasOffers, Loading or NoOffers.
        /// </summary>
        protected void SetContentActive(ShopState shopState)
        {
            currencyContent.SetActive(shopState == ShopState.HasOffers);
            loading.SetActive(shopState == ShopState.Loading);
            noOffer.SetActive(shopState == ShopState.NoOffers);
        }

        private void OnExit()
        {
            Sound.Instance.PlayClick();
            PopSelf();
        }

        public override void DoAction(TutorialRule tutorial, TutorialActionRule action)
        {
        }

        protected void OnHarvestGold()
        {
            OnHarvestAll(Currency.Gold);
        }

        protected void OnHarvestSupply()
        {
            OnHarvestAll(Currency.Supply);
        }

        protected void OnHarvestGems()
        {
            OnHarvestAll(Currency.Gems);
        }

        private void OnHarvestAll(Currency currency)
        {
            Sound.Instance.PlayClick();
            Harvest.Instance.HarvestAll(currency);
            SuccessAndClose();
        }

        protected void SuccessAndClose()
        {
            // The dialog is popped before Success runs, so the callback sees the stack without
            // this dialog.
            PopSelf();

            if (Context.Success != null)
            {
                Context.Success();
            }
        }
    }
}
