namespace Brimedor
{
	using UnityEngine;
	using StateMachine;
	using System.Collections;
	using Brimedor.UI;
	using TrollsModel;
	using Brimedor.Village;
	using TrollsModel.Rules;
	using System.Collections.Generic;
	using Brimedor.Village.UI;
	using UnityEngine.Events;
	using TrollsModel.TutorialRules;

	/// <summary>
	/// Singleton hub that reacts to UI stack changes, runs the sequence of popups shown on entering
	/// the village, and routes village tutorial actions to the panels that carry them out.
	/// </summary>
	public class VillageController : ServiceSingleton<VillageController>
	{
		public UnityEvent VillageViewed = new UnityEvent();

		[SerializeField]
		private FSMState mainVillage;

		[SerializeField]
		private FSMState talkingHead;

		[SerializeField]
		private GameObject blocker;

		[SerializeField]
		private VillageEntityPanel villageEntityPanel;


		[SerializeField]
		private VillageOverlay villageOverlay;

		private bool waitingForScene;

		private bool isVillageVisible;

		private SceneRoot root;

		private SceneRoot Root
		{
			get
			{
				if (root == null)
				{
                    root = this.GetComponentInParent<SceneRoot>();
				}

				return root;
			}
		}

		/// <summary>
		/// Initializes the village
		/// </summary>
		/// <returns></returns>
		public override IEnumerator Start()
		{
            // wait for first frame to be done so service Awake, Start has been called
            yield return StartCoroutine(base.Start());

            // Stack listeners and upgrade events are only wired after loading ends and the entity
            // panel exists, so no handler can run against a panel that is not there yet.
            while (Loading.IsLoading)
            {
                yield return null;
            }

            // wait for VillageEntityPanel singleton
            while (!Singleton<VillageEntityPanel>.HasInstance())
            {
                yield return null;
            }

            GameProgress.UpdateChapterCompletion();

            // These subscriptions are never removed in the code shown, so each Start adds one more
            // handler.
            UIStack.Stack.AddStackChangedListener(OnStackChanged);
            Upgrades.UpgradeCollected += UpgradesOnUpgradeCollected;
			Upgrades.UpgradeCompleted += UpgradesOnUpgradeCompleted;
            Currencies.AnyCurrencyChanged += RefreshVillage;
        }

		/// <summary>
		/// Called when the village has been refreshed
		/// </summary>
		public static event global::System.Action VillageRefreshed;

		/// <summary>
		/// Refresh village based on changed collectr, upgrade completed or successful login
		/// </summary>
		public static void RefreshVillage()
		{
			// Assumes the panel instance exists; calling this before Start has finished waiting
			// for it can throw.
			for (int i = 0; i < Instance.villageEntityPanel.VillageEntities.Count; i++)
			{
				VillageEntity entity = Instance.villageEntityPanel.VillageEntities[i];
                entity.Settings.UpdateHighlightFX(entity);
            }

			if (VillageRefreshed != null)
			{
				VillageRefreshed();
			}
		}

		private void UpgradesOnUpgradeCompleted(Upgrade upgrade)
		{
			UpgradeRule upgradeRule = Upgrades.UpgradeRule(upgrade);

			if (upgradeRule == null)
			{
				return;
			}

			// Finishing a Building upgrade only completes the tutorial while its current
			// step is HurryUpgrade; other upgrades leave the tutorial untouched.
			if ((upgradeRule.Type == UpgradeType.Building) 
                && Tutorials.IsCurrentTutorialActionId(LocationType.Village, ActionId.HurryUpgrade))
			{
				FinishCurrentTutorial();
			}
		}

		private void UpgradesOnUpgradeCollected(Upgrade upgrade)
		{
			UpgradeRule upgradeRule = Upgrades.UpgradeRule(upgrade);

			if (upgradeRule == null)
			{
				return;
			}

			// Collecting a Building upgrade closes the SelectUpgrade step, which is
			// how the tutorial moves on after the player collects it.
			if (upgradeRule.Type == UpgradeType.Building
			    && Tutorials.IsCurrentTutorialActionId(LocationType.Village, ActionId.SelectUpgrade))
			{
				FinishCurrentTutorial();
			}
		}

        private void OnStackChanged()
		{
			FSMState state = UIStack.Stack.Peek();

            // The popup sequence starts when the stack is empty or back on the main village, and
            // only if a sequence is not already running, so repeated stack changes do not start it
            // twice.
            if ((state == null || (state != null && state.State == mainVillage.State)) && !onVillageIsRunning)
			{
                StartCoroutine(OnVillageViewed());
            }

			// The currency panel is toggled only on visibility changes, so Show and Hide are each
			// called once per transition and not on every stack change.
			if (Root.ShowCurrency)
			{
                if (state == null || (state != null && state.State == mainVillage.State))
                {
                    if (!isVillageVisible)
                    {
                        isVillageVisible = true;
                        CurrencyPanel.Show();
                    }
                }
                else
                {
                    if (isVillageVisible)
                    {
                        isVillageVisible = false;
                        CurrencyPanel.Hide();
                    }
                }
            }
        }

		bool onVillageIsRunning = false;

		/// <summary>
		/// Shown on each return to the village: account selection, viewed event, push start,
		/// rewards, chest, offer, tutorial or fallback checks, daily bonus. Each popup is waited
		/// for before the next opens.
		/// </summary>
		private IEnumerator OnVillageViewed()
		{
            onVillageIsRunning = true;

            // wait a frame to handle the case where the stack transitions from library back to main village
            yield return null;

            // Account selection must close before anything else, since later popups depend on
            // which account is active.
            if (LoginServer.Instance.MultipleAccountsDetected)
            {
                SceneService.LoadAccountSelection(LoginServer.Instance.MultipleAccounts);

                while (AccountSelectionPanel.HasInstance() && AccountSelectionPanel.Instance.IsOpen)
                {
                    yield return null;
                }
            }

            FireVillageViewedEvent();

			// start push notifications
			if (LocalSettings.Instance.AnyPushTypeEnabled)
			{
				PushService.Instance.StartReceivingPushMessages();
			}

            // check for rewards to display
			if (StaticRewardPanel.CheckForDisplay(this, villageOverlay.VillageCamera, false, WaitForSceneDone))
			{
				// WaitForSceneDone, passed as the close callback, clears this flag; if the popup
				// never calls it this loop never ends and the flag stays set.
				waitingForScene = true;

				while (waitingForScene)
				{
					yield return null;
				}
			}

            // check if we have a chest to display
            if (ChestSelectPanel.CheckForDisplay(this, villageOverlay.VillageCamera, false, WaitForSceneDone))
			{
				waitingForScene = true;

                while (waitingForScene)
                {
                    yield return null;
                }
            }

            // look for a village offer to display
			waitingForScene = true;
			// The offer lookup runs without waiting here; OpenOffer clears waitingForScene. If the
			// lookup finishes while the fallback below is also requesting an offer, both share one
			// flag.
			Offers.Instance.FindOneVillageOffer(OpenOffer);

            // play tutorial first
            if (PlayTutorial())
            {
                // When a tutorial is already running or just started, the fallback chest and offer
                // checks are skipped until it finishes.
                GameProgress.Instance.AddLocationViewed(LocationType.Village);

                while (Tutorials.CurrentTutorial != null)
                {
                    yield return null;
                }
            }
            // if there is no tutorial playing check for a chest or offer servers response to display
            else
            {
                yield return CheckForChest_Offer_Tutorial();
			}

			Achievements.UpdateProgress();

            if (DailyGems.Collectable)
            {
                SceneService.LoadDailyCurrency();

                while (DailyCurrencyPanel.HasInstance() && DailyCurrencyPanel.Instance.IsOpen) { yield return 0; }
            }

            // Waits for any tutorial blocker to go away before the running flag is cleared, so a
            // new sequence cannot start under an active blocker.
            while (blocker.activeSelf)
            {
                yield return null;
            }

            onVillageIsRunning = false;
        }

        private void WaitForSceneDone()
        {
            waitingForScene = false;
        }

        /// <summary>
        /// Fallback used when no tutorial was playing: it shows reward, chest and offer one after
        /// another, then starts any pending village tutorial unless debug settings skip tutorials.
        /// </summary>
        public IEnumerator CheckForChest_Offer_Tutorial()
        {
            if (StaticRewardPanel.CheckForDisplay(this, villageOverlay.VillageCamera, false, WaitForSceneDone))
            {
                waitingForScene = true;

                while (waitingForScene)
                {
                    yield return null;
                }
            }

            // check if we have a chest to display
            if (ChestSelectPanel.CheckForDisplay(this, villageOverlay.VillageCamera, false, WaitForSceneDone))
            {
                waitingForScene = true;

                while (waitingForScene)
                {
                    yield return 0;
                }
            }

            // look for a village offer and wait until it is done
            waitingForScene = true;
            Offers.Instance.FindOneVillageOffer(OpenOffer);

            while (waitingForScene)
            {
                yield return 0;
            }

            TutorialRule tutorial = Tutorials.FindCurrentTutorial(LocationType.Village);

            if (tutorial != null && !DebugSettings.Instance.SkipTutorials)
            {
                GameProgress.Instance.AddLocationViewed(LocationType.Village);
                Tutorials.Instance.PlayTutorial(tutorial);
            }
        }

		/// <summary>
		/// Opens the offer
		/// </summary>
		/// <param name="offer"></param>
		public void OpenOffer(Offer offer)
		{
            // A null offer means nothing to show; the blocker and wait flag must still be cleared
            // or the waiting loops would hang.
            if (offer == null)
            {
                DisableBlocker();

                waitingForScene = false;
                
                return;
            }

            // The shop opens only when the main village is the only entry on the stack; otherwise
            // it is skipped so it cannot cover another screen.
            if(mainVillage.IsCurrentState && UIStack.Stack.Count == 1)
			{
				SceneService.LoadVillageShop(villageOverlay.VillageCamera, offer, null, DisableBlocker, WaitForSceneDone);
			}
            else
            {
                DisableBlocker();

                waitingForScene = false;
            }
        }

		/// <summary>
		/// Disables the blocker GameObject
		/// </summary>
		private void DisableBlocker()
		{
            blocker.SetActive(false);
        }

        /// <summary>
        /// Enable the blocker GameObject
        /// </summary>
        private void EnableBlocker()
        {
            blocker.SetActive(true);
        }

        /// <summary>
        /// Plays the Village tutorial
        /// </summary>
        /// <returns></returns>
        private static bool PlayTutorial()
		{
			// Returns true when a tutorial is already running, so the caller waits on it without
			// starting a second one.
			if (Tutorials.CurrentTutorial != null)
			{
				return true;
			}

            Tutorials.Instance.PlayTutorial(LocationType.Village);

			return Tutorials.CurrentTutorial != null;
        }

		/// <summary>
		/// Does a tutorial action
		/// </summary>
		/// <param name="tutorial"></param>
		/// <param name="action"></param>
		public static void DoAction(TutorialRule tutorial, TutorialActionRule action)
		{
			// Actions not listed here do nothing. Most cases only show a highlight or arrow; the
			// tutorial finishes later when the player acts on it.
			switch (action.Id)
			{
				case ActionId.AskForReview:
				{
					ReviewService.AskForReview();

					break;
				}
				case ActionId.SelectBuilding:
				case ActionId.SelectWorkshop:
				case ActionId.SelectUpgrade:
				{
					// select building
					Singleton<VillageEntityPanel>.Instance.SelectUpgrade(action.Entity, action.Force);

					// show the highlight gizmo
					Singleton<VillageEntityPanel>.Instance.ShowSelectedEntity(action, tutorial.TextLocalizationKey);

					// don't finish tutorial until the players clicks on selected entity

					break;
				}
				case ActionId.HurryUpgrade:
				{
					Singleton<VillageGizmoManager>.Instance.ShowArrowAtSpeedupButton(action, tutorial.TextLocalizationKey);

					break;
				}
				case ActionId.OpenVillageButton:
				{
					Singleton<VillageOverlay>.Instance.OpenVillageButton(action.Entity, action, tutorial.TextLocalizationKey);

					break;
				}
				case ActionId.SelectCampaign:
				{
					// select campaign
					Singleton<VillageEntityPanel>.Instance.SelectCampaign(action.Entity, action.Force);

					// show the highlight gizmo
					Singleton<VillageEntityPanel>.Instance.ShowSelectedEntity(action, tutorial.TextLocalizationKey);

					break;
				}
				case ActionId.SelectWorldDetailHQ:
				{
					// don't finish tutorial until the players clicks on selected campaign

					break;
				}
				case ActionId.StartWorldMap:
				{
					Singleton<VillageOverlay>.Instance.ShowWorldMap();

					break;
				}
				case ActionId.SelectRedUpgradeChapterOn: // Properties select on first upgrade
				case ActionId.SelectRedUpgradeChapterTwo: // Properties select on second upgrade
				case ActionId.SelectRedUpgradeChapterThree:
				{
					Singleton<VillageController>.Instance.EnableBlocker();

					// subscribe before selecting property in order to catch the case
					// where the camera is already at the selected property
					Singleton<VillageCameraPanel>.Instance.EntityScrolledTo = delegate
                    {
                        FinishSelectTutorial(tutorial, action.Id);
                    };

					// select property
					Singleton<VillageEntityPanel>.Instance.SelectUpgrade(action.Entity, action.Force);

					// don't finish tutorial until the select event is fired

					break;
				}
				case ActionId.OpenUpgrades:
				{
					Singleton<VillageGizmoManager>.Instance.ShowArrowAtUpgradeButton(action, tutorial.TextLocalizationKey);

					break;
				}
				case ActionId.OpenSpells:
				{
					Singleton<VillageGizmoManager>.Instance.ShowArrowAtWizardTowerButton(action, tutorial.TextLocalizationKey);

					break;
				}
				case ActionId.OpenUnits:
				{
					Singleton<VillageGizmoManager>.Instance.ShowArrowAtBarracksButton(action, tutorial.TextLocalizationKey);

					break;
				}
				case ActionId.IsChooseSpell:
				{
					// don't finish tutorial until player has chosen a spell

					break;
				}
				case ActionId.SelectResearch:
				{
					Singleton<VillageEntityPanel>.Instance.SelectVillageEntity(action.Entity, action.Force);

					// show the highlight gizmo
					Singleton<VillageEntityPanel>.Instance.ShowSelectedEntity(action, tutorial.TextLocalizationKey);

					// Research selection finishes right away, without waiting for a click.
					FinishCurrentTutorial();

					break;
				}
				case ActionId.JoinClan:
				{
					// click on clan button
					
					break;
				}
				case ActionId.OpenAccountName:
				{
					// show open name changer
					SceneService.LoadAccountName();
					FinishCurrentTutorial();
					break;
				}
			}
		}

        /// <summary>
        /// Finishes the select tutorial.
        /// </summary>
        /// <param name="tutorial"></param>
        /// <param name="id"></param>
        private static void FinishSelectTutorial(TutorialRule tutorial, ActionId id)
        {
            // unsubscribe
            Singleton<VillageCameraPanel>.Instance.EntityScrolledTo = null;

            // finish with tutorial
            if (Tutorials.IsCurrentActionId(id))
            {
                FinishTutorial(tutorial);
            }

            // disable the blocker spanning the whole screen
            Instance.DisableBlocker();
        }

		/// <summary>
		/// Finishes the open village button tutorial.
		/// </summary>
		/// <param name="entityName">Entity name.</param>
		public static void FinishOpenVillageButtonTutorial(string entityName)
		{
			if (Tutorials.IsCurrentTutorialActionId(LocationType.Village, ActionId.OpenVillageButton, entityName))
			{
				FinishCurrentTutorial();
			}
		}

		/// <summary>
		/// Finishes the open achievement tutorial.
		/// </summary>
		public static void FinishOpenAchievementTutorial()
		{
			if (Tutorials.IsCurrentTutorialActionId(LocationType.Village, ActionId.OpenAchievements))
			{
				FinishCurrentTutorial();
			}
		}

		/// <summary>
		/// Finishes the current tutorial if there is one
		/// </summary>
		public static void FinishCurrentTutorial()
		{
			if (Tutorials.CurrentTutorial != null)
			{
				FinishTutorial(Tutorials.CurrentTutorial);
			}
		}

		/// <summary>
		/// Finishes the village tutorial
		/// </summary>
		/// <param name="tutorial"></param>
		private static void FinishTutorial(TutorialRule tutorial)
		{
            Tutorials.Instance.FinishTutorial(tutorial);
		}

		/// <summary>
		/// Fires the village viewed event.
		/// </summary>
		private void FireVillageViewedEvent()
		{
            RefreshVillage();

			if (VillageViewed != null)
			{
				VillageViewed.Invoke();
			}
		}
	}
}
