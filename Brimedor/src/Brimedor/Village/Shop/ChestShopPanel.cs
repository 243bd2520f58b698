/*
 * Chest shop dialog showing daily chest cards with free-chest timers. On open it uses the
 * RenderTexture stored as its UIStack context as the background, closes the current chest when
 * none remain, and lays out the cards. While it is enabled and its state is current, a chest
 * change with chests remaining loads chest select with that background. Update refreshes the timer
 * labels every frame.
 */
using System.Collections;
using JetBrains.Annotations;
using Brimedor.StateMachine;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.Shop {
    public class ChestShopPanel : StateDialogSingleton<ChestShopPanel> {
		public DailyChestCard WoodenChestCard;
		public DailyChestCard GoldenChestCard;
		public DailyChestCard EpicChestCard;
		[SerializeField]
		private string FreeWoodenChest = "FreeWoodenChest";
		[SerializeField]
		private string FreeGoldChest = "FreeGoldChest";
		[SerializeField]
		private string FreeEpicChest = "FreeEpicChest";

		public bool ReadyToUse { get; set; }

        [UsedImplicitly]
        private void OnEnable() {
            // Removing before adding keeps one subscription even if OnEnable runs twice without
            // OnDisable in between.
            Chests.ChestsChanged -= OnChestsChanged;
            Chests.ChestsChanged += OnChestsChanged;
			dialogPanel.SetInteractable(true);
        }

        [UsedImplicitly]
        private void OnDisable() {
            Chests.ChestsChanged -= OnChestsChanged;
        }

        private void OnChestsChanged() {
            if (Scene.State.IsCurrentState && Chests.ChestsRemaining > 0) {
                OpenChestScreen();
            }
        }

        protected override void Open() {
		       base.Open();

			object context = UIStack.Stack.GetContext(Scene.State);

			var renderTexture = context as RenderTexture;


			this.DialogPanel.Background.texture = renderTexture;

			dialogPanel.SetInteractable(true);

            if (!Chests.Empty && Chests.ChestsRemaining == 0) {
                Chests.CloseCurrent();
            }

		       SetupChestCardPanels();
        }

		public void OpenChestScreen() {
			SceneService.LoadChestSelect(this.DialogPanel.Background.texture as RenderTexture);
		}

		public void Refresh() {
			Open();
		}

		void Update() {
			WoodenChestCard.NextFreeChestTimerText.text = TimerText(FreeWoodenChest);
			GoldenChestCard.NextFreeChestTimerText.text = TimerText(FreeGoldChest);
		}


        public void SetupChestCardPanels() {
		    WoodenChestCard.SetWarchiefLevelLock(active: false, level: -1);
		    var woodenServerTimer = ServerTimers.Get(FreeWoodenChest);
		    WoodenChestCard.UpdateLayout(woodenServerTimer);

			// Golden chests need warchief level 10. At level 9 the card shows a lock naming level
			// 10 and skips its timer; at 10 or above the lock clears and the server timer is
			// applied.
			if (Warchief.WarchiefLevel < 10) {
			    GoldenChestCard.SetWarchiefLevelLock(active: true, level: 10);
			} else {
			    GoldenChestCard.SetWarchiefLevelLock(active: false, level: -1);
			    var goldenServerTimer = ServerTimers.Get(FreeGoldChest);
                GoldenChestCard.UpdateLayout(goldenServerTimer);
			}
		}

		/// <summary>
		/// Shows the localized available-now text while the timer has tickets, otherwise the
		/// remaining seconds formatted as time.
		/// </summary>
		private static string TimerText(string serverTimerName) {
			if (Singleton<ServerTimers>.Instance.HasTickets(serverTimerName)) {
				return Polyglot.Localization.Get("CHEST_AVAILABLENOW");
			} else {
				return TimeFormat.ToString(ServerTimers.SecondsUntilCollectable(serverTimerName));
			}
		}

		/// <summary>
		/// Blocks dialog input for five seconds and then restores it; the wait only happens when
		/// this is run as a coroutine.
		/// </summary>
		public IEnumerator WaitForResponse() {
			dialogPanel.SetInteractable(false);
			yield return new WaitForSeconds(5f);
			dialogPanel.SetInteractable(true);
		}
		}
}
