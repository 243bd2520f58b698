/*
 * Shows a confirmation dialog with a gem cost and OK/Cancel actions. Callers set the static
 * Context first and then open the dialog; Open runs the base opening and then fills the widgets
 * from that Context, so a Context set afterwards only takes effect on the next Open.
 */
namespace Brimedor
{
    using Brimedor.Village.UI;

    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class LastResort : StateDialogSingleton<LastResort>
    {
        #region Fields

        [SerializeField]
        private ButtonContent okButton;

        [SerializeField]
        private Text gemCostValue;

        [SerializeField]
        private ButtonContent cancelButton;

        [SerializeField]
        private RawImage background;
        #endregion

        /// <summary>
        /// Shared by every open; Open reads it but never clears it, so the last value set is
        /// reused.
        /// </summary>
        public static LastResortContext Context { get; set; }

        protected override void Open()
        {
            base.Open();

            this.Initialize(Context);
        }

        private void Initialize(LastResortContext context)
        {
            this.okButton.Content.SetActive(true);
            this.gemCostValue.text = context.gemCost.ToString();
            this.cancelButton.Content.SetActive(true);
            // Copies whatever backdrop texture InfoPanel currently holds.
            this.background.texture = InfoPanel.currentBackground;

            this.okButton.SetListener(context.OkButtonAction);
            this.cancelButton.SetListener(context.CancelButtonAction);
        }

        public class LastResortContext
        {
            public UnityAction OkButtonAction;

            public UnityAction CancelButtonAction;

            public int gemCost;

            public LastResortContext(UnityAction okButtonAction = null, UnityAction cancelButtonAction = null, int cost = 0)
            {
                this.OkButtonAction = okButtonAction;
                this.CancelButtonAction = cancelButtonAction;

                this.gemCost = cost;
            }
        }
    }
}
