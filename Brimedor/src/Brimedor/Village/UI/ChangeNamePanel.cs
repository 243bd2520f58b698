/*
 * Runs the dialog for renaming the player's account, showing the rename price and charging nothing
 * when that price is zero. A caller must first store a ChangeNameContext in the static Context,
 * because Open reads its background texture and the confirm and cancel paths run its callbacks.
 * OnInputValueChange keeps the confirm cover active until the typed name is acceptable.
 * OnConfirmButton either finishes the rename at once or, when gems fall short, opens the
 * missing-currency scene and passes CompleteNameChange as the continuation.
 */
using DG.Tweening;

using JetBrains.Annotations;

using Brimedor.Db;

using Polyglot;

using TrollsModel.Rules;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class ChangeNamePanel : StateDialogSingleton<ChangeNamePanel>
    {
        /// <summary>
        /// Holds what one rename session needs from its caller: the dialog background texture and
        /// the actions to run on completion and on cancel. Either action may be null, and it is
        /// then skipped.
        /// </summary>
        public class ChangeNameContext
        {
            public ChangeNameContext(System.Action complete, System.Action cancel, RenderTexture texture)
            {
                this.Texture = texture;
                this.CompleteAction = complete;
                this.CancelAction = cancel;
            }

            public RenderTexture Texture { get; set; }

            public System.Action CompleteAction { get; set; }

            public System.Action CancelAction { get; set; }
        }

        [SerializeField]
        private Camera panelCamera;

        [SerializeField]
        private InputField nameInputField;

        [SerializeField]
        private Text nameInputFieldInput;

        [SerializeField]
        private Text nameInputFieldPlaceholder;

        [SerializeField]
        private LocalizedText priceDesc;

        [SerializeField]
        private Text priceCost;

        [SerializeField]
        private GameObject confirmCover;

        public GameObject CostPanel;

        public Camera PanelCamera
        {
            get { return this.panelCamera; }
            set { this.panelCamera = value; }
        }

        private bool loadedMissingCurrency;

        /// <summary>
        /// Shared by every open of this singleton dialog, so the last value assigned wins; it is
        /// read without a null check in Open, CompleteNameChange and OnCancel.
        /// </summary>
        public static ChangeNameContext Context { get; set; }

        /// <summary>
        /// SetValues runs before base.Open so price, description and placeholder are ready when the
        /// dialog shows; the input text is then set to the account name, replacing the empty string
        /// SetValues wrote.
        /// </summary>
        protected override void Open()
        {
            this.SetValues();
            base.Open();
            this.DialogPanel.Background.texture = Context.Texture;
            this.nameInputField.text = LoginServer.AccountName;
        }

        private int currentPrice;

        private void SetValues()
        {
            this.SetupCurrentPriceAndDesc();
            this.nameInputField.text = string.Empty;
            this.confirmCover.SetActive(true);
            this.nameInputFieldPlaceholder.text = ProfileDataSource.Instance.UserName;
            this.priceCost.text = currentPrice.ToString();
        }

        /// <summary>
        /// Compares the gem balance with the price from SetupCurrentPriceAndDesc; e.g. price 100
        /// and 40 gems request a top-up of 100 - 40 = 60 gems, with CompleteNameChange as the
        /// continuation, while 100 or more gems complete at once.
        /// </summary>
        public void OnConfirmButton()
        {
            int softCurrency = Currencies.Get(Currency.Gems);

            // Cost Panel
            if (softCurrency < this.currentPrice)
            {
                this.loadedMissingCurrency = true;

                SceneService.LoadMissingCurrency(dialogPanel.camera, new CurrencyValue
                {
                    Value = this.currentPrice - softCurrency,
                    Type = Currency.Gems
                }, CompleteNameChange);
                return;
            }

            this.loadedMissingCurrency = false;
            this.CompleteNameChange();
        }

        /// <summary>
        /// The trimmed name goes through ProfileDataSource.UserName, which sends the rename to the
        /// server and updates the local account. The local rename counter is then raised, the
        /// caller's completion action runs, and the dialog pops itself.
        /// </summary>
        private void CompleteNameChange()
        {
            string accountName = this.nameInputField.text.Trim();

            ProfileDataSource.Instance.UserName = accountName;
            LoginServer.Instance.Account.AccountRenameCount++;

            if (Context.CompleteAction != null)
            {
                Context.CompleteAction();
            }

            this.PopSelf();
        }

        /// <summary>
        /// The cover stays active when the trimmed text is shorter than 3 characters or matches the
        /// current name exactly; e.g. "  ab " trims to "ab" of length 2 and stays covered, while
        /// "abc" passes if it differs from the current name.
        /// </summary>
        public void OnInputValueChange()
        {
            this.confirmCover.SetActive(this.nameInputField.text.Trim().Length < 3 || string.IsNullOrEmpty(this.nameInputField.text.Trim()) || this.nameInputField.text == ProfileDataSource.Instance.UserName);
        }

        public void OnCancel()
        {
            if (Context.CancelAction != null)
            {
                Context.CancelAction();
            }

            this.PopSelf();
        }

        /// <summary>
        /// A cost of 0 hides the cost panel and selects the first-time description key; any
        /// positive cost shows the panel and selects the additional-time key.
        /// </summary>
        public void SetupCurrentPriceAndDesc()
        {
            this.currentPrice = LoginServer.Instance.AccountRenameCost;
            this.CostPanel.SetActive(this.currentPrice > 0);
            this.priceDesc.Key = this.currentPrice == 0 ? "NAMECHANGE_FIRSTTIME_DESC" : "NAMECHANGE_ADDITIONALTIME_DESC";
        }
    }
}
