/*
 * Shows a level-up reward dialog: Open reads the static Context, fills the description with the
 * gem, gold and supply amounts, and hooks the close button to PopupService.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor {
    public class XPReward : StateDialogSingleton<XPReward> {
        public static XPRewardContext Context { get; set; }

        [SerializeField]
        ButtonContent closeB;
        [SerializeField]
        Text descriptionText;

       

        protected override void Open() {
            base.Open();
            // Context is read only here, so callers must set it before the dialog opens; a null
            // Context fails in Initialize as soon as XPReward is read.
            Initialize(Context);
        }

        private void Initialize(XPRewardContext context)
        {
            descriptionText.text = "Gems gained: " + context.XPReward.GemReward + ", Gold gained: " + context.XPReward.GoldReward + ", Mushrooms: " + context.XPReward.SupplyReward;
            closeB.SetListener(OnClickCloseB);

        }

        public class XPRewardContext {
            public DbLevelUp XPReward;
            
            public XPRewardContext(DbLevelUp xpReward)
            {
                XPReward = xpReward;
            }

        }

        void OnClickCloseB()
        {
            Singleton<PopupService>.Instance.CloseXPReward();
        }

    }

}
