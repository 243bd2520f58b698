/*
 * Shows the daily gem reward dialog. Opening fills the currency display with DailyGems.Amount and
 * wires the button. Pressing the button finishes any guide tutorial for this location, then passes
 * infront and the button transform to the harvest effect for that gem amount, collects the gems
 * and pops the dialog off the UI stack.
 */
using JetBrains.Annotations;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village {
    public class DailyCurrencyPanel : StateDialogSingleton<DailyCurrencyPanel> {

        [SerializeField]
        private ButtonContent button;
        [SerializeField]
        private CurrencyContent currency;

        [SerializeField]
        private FSMState offState;
        [SerializeField]
        private Transform infront;



        protected override void Initialize() {
            base.Initialize();
            CloseButton.SetActive(false);

        }

        protected override void Open() {
            currency.UpdateLayout(Currency.Gems, DailyGems.Amount, false);
            button.SetListener(OnButtonClick);

            base.Open();
        }

        private void OnButtonClick() {
            Tutorials.FinishTutorialGuide(Location);
            
            Singleton<HarvestingEffectManager>.Instance.Harvest(infront, button.Transform, new CurrencyValue(Currency.Gems, DailyGems.Amount));
            DailyGems.Collect();
            UIStack.Stack.Pop();
        }

    }
}
