/*
 * Runs the army selection dialog shown before a stage, where the player fills troll, spell and
 * ultimate slots and then starts the fight. Open subscribes to ArmyService.ArmySelectionChanged
 * and rebuilds everything through UpdateLayout: it takes the title, background, supply countdown,
 * cost, info popups, attempt tickets and slots from Stage.Instance and ArmyService. Clicking a
 * slot stores it in lastClickedRuleContainer and opens the upgrade scene. SelectUpgradeRule later
 * writes the chosen rule back through ArmyService, whose change event refreshes just that one
 * slot. Closing the dialog routes back to a scene that depends on the level type.
 * FadeToBlackAndPlay returns the preview units to the pool and loads the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Polyglot;
using JetBrains.Annotations;
using Brimedor.StateMachine;
using Brimedor.Tutorial;
using UnityEngine.Events;
using Object = UnityEngine.Object;

using Currency = TrollsModel.Rules.Currency;
using Facing = TrollsModel.Facing;
using LevelRule = TrollsModel.Rules.LevelRule;
using LevelType = TrollsModel.Rules.LevelType;
using LocationType = TrollsModel.LocationType;
using SpellRule = TrollsModel.Rules.SpellRule;
using UpgradeRule = TrollsModel.Rules.UpgradeRule;
using UpgradeType = TrollsModel.Rules.UpgradeType;
using TutorialActionId = TrollsModel.TutorialRules.ActionId;
using TutorialActionRule = TrollsModel.TutorialRules.TutorialActionRule;
using TutorialRule = TrollsModel.TutorialRules.TutorialRule;

namespace Brimedor.Army
{
    /// <summary>
    /// Dialog singleton hooked into the state machine. Open and Close pair the ArmyService event
    /// subscription, and DoAction and OnFocusChange drive tutorials at this location.
    /// </summary>
    public class ArmySelection : StateDialogSingleton<ArmySelection>
    {
        /// <summary>
        /// Camera that the dialog renders through. The click handlers capture a blurred image from
        /// it and hand it to the next scene, so it must be assigned in the inspector.
        /// </summary>
        [SerializeField] private Camera armyCamera;
        public Camera ArmyCamera { get { return armyCamera; } set { armyCamera = value; } }

        [SerializeField] private FightButton fightButton;
        public FightButton FightButton { get { return fightButton; } set { fightButton = value; } }

        [SerializeField] private Image background;
        public Image Background { get { return background; } set { background = value; } }

        /// <summary>
        /// Three layouts that spawn the preview slots in the scene: the player's trolls, the enemy
        /// spawns and the level's tile units. Each is paired with one of the SelectionUnitSlot
        /// lists below.
        /// </summary>
        [SerializeField] private UnitPositionLayout trollSlotPositionsLayout;
        [SerializeField] private UnitPositionLayout vikingSlotPositionsLayout;
        [SerializeField] private UnitPositionLayout tileSlotPositionsLayout;

        /// <summary>
        /// Prefab and parent for the troll buttons in the UI. CreateGUISlots takes instances from
        /// the pool and DestroyAllSlots returns them, so this same prefab is the key for both
        /// calls.
        /// </summary>
        [SerializeField] private GameObject trollGUISlotPrefab;
        [SerializeField] private Transform trollGUISlotContent;

        [SerializeField] private GameObject spellGUISlotPrefab;
        [SerializeField] private Transform spellGUISlotContent;

        [SerializeField] private GameObject ultimateSlotPrefab;
        [SerializeField] private Transform ultimateSlotContent;

        [SerializeField] private StarInfoPopup starInfoPopup;
        [SerializeField] private Button starInfoButton;

        [SerializeField] private InfoPopup vikingInfoPopup;
        [SerializeField] private Button vikingInfoButton;

        [SerializeField] private Text vikingLevelText;

        /// <summary>
        /// Root object of the "time to play" countdown. UpdateTimeToPlay shows it only while supply
        /// is short of the stage cost.
        /// </summary>
        [SerializeField] private GameObject timeToPlayContent;
        [SerializeField] private LocalizedText timeToPlay;

        /// <summary>
        /// Cost display. UpdateDebugText shows it only for campaign levels that have a positive
        /// supply cost.
        /// </summary>
        [SerializeField] private ResourceContent cost;

        [SerializeField] private LocalizedText levelTitleText;

        /// <summary>
        /// Holder for weather effects. Nothing in this class reads it.
        /// </summary>
        [SerializeField] private GameObject weatherFXHolder;                    

        /// <summary>
        /// Preview slots in the scene, one for each troll army slot, built by
        /// trollSlotPositionsLayout. Index i matches ArmyService's Unit index i, and UpdateUnitSlot
        /// relies on that.
        /// </summary>
        private List<SelectionUnitSlot> trollSlots = new List<SelectionUnitSlot>(5);
        /// <summary>
        /// Pooled UI button objects for troll slots, in index order. The capacities are only
        /// initial sizes; the real counts come from ArmyService.GetMaxSlotCount.
        /// </summary>
        private List<GameObject> trollGUISlots = new List<GameObject>(5);

        /// <summary>
        /// Pooled UI button objects for spell and ultimate slots. Both lists are read by
        /// UpdateSpellSlot, which indexes them by the slot index from the change event.
        /// </summary>
        private List<GameObject> spellSlots = new List<GameObject>(2);
        private List<GameObject> ultimateSlots = new List<GameObject>(1);

        /// <summary>
        /// Preview slots for enemy spawns and level tile units. They are rebuilt on every layout
        /// and released in FadeToBlackAndPlay.
        /// </summary>
        private List<SelectionUnitSlot> vikingSlots = new List<SelectionUnitSlot>(5);
        private List<SelectionUnitSlot> tileSlots = new List<SelectionUnitSlot>(2);

        /// <summary>
        /// Panel showing ticket based attempts. UpdateAttemptUI dereferences it without a null
        /// check, so it must be set before the dialog opens.
        /// </summary>
        public AttemptPanel CurrentAttemptPanel;

        /// <summary>
        /// Returns a localization key that names which kinds of slot still hold no rule, or null
        /// when every troll and spell button has one. Ultimate slots are not checked. Each loop
        /// stops at the first empty button. For example, trolls all filled and one spell empty
        /// gives the spell key only. Every pooled object must carry a TrollGUISlotButton, or
        /// GetComponent returns null and the Rule access throws.
        /// </summary>
        public string MissingSlots()
        {
            bool missingTroll = false;
            bool missingSpell = false;
            foreach (var troll in trollGUISlots)
			{
                if(troll.GetComponent<TrollGUISlotButton>().Rule == null)
				{
                    missingTroll = true;
                    break;
				}
			}
            foreach (var spell in spellSlots)
            {
                if (spell.GetComponent<TrollGUISlotButton>().Rule == null)
                {
                    missingSpell = true;
                    break;
                }
            }

            if(missingTroll && missingSpell)
            {
                return "ARMYSELECT_SOME_TROLL_AND_SPELL_SLOTS_UNUSED";
            }
            else if(missingTroll)
            {
                return "ARMYSELECT_SOME_TROLL_SLOTS_UNUSED";
            }
            else if(missingSpell)
            {
                return "ARMYSELECT_SOME_SPELL_SLOTS_UNUSED";
            }

            return null;
        }

        /// <summary>
        /// The slot most recently clicked, in any of the three OnSlotClick overloads.
        /// SelectUpgradeRule reads its Index to know which army slot to change, so a selection must
        /// come after a click.
        /// </summary>
        private IUpgradeRuleContainer lastClickedRuleContainer;

        /// <summary>
        /// When true, OnClose and every click handler return at once. Start resets it to false.
        /// </summary>
        private bool closing;

        /// <summary>
        /// Coroutine that waits one frame at a time until GameProgress and then Rules report
        /// loaded, and only then clears the closing flag.
        /// </summary>
        [UsedImplicitly]
        public override IEnumerator Start()
        {
            while(!GameProgress.IsLoaded)
            {
                yield return null;
            }

            while(!Rules.IsLoaded)
            {
                yield return null;
            }

            closing = false;
        }

        /// <summary>
        /// Wires the star and enemy info buttons and fills the enemy level text and the star popup
        /// from the generated level. It reads Stage.Instance.GeneratedLevel with no null check,
        /// unlike UpdateDebugText and CreateAllSlots, so a level must exist by the time
        /// UpdateLayout runs.
        /// </summary>
        private void SetupInfoPopups()
        {
            starInfoButton.onClick.AddListener(OnClickStarIcon);
            vikingInfoButton.onClick.AddListener(OnClickVikingIcon);

            vikingLevelText.text = Stage.Instance.GeneratedLevel.EnemyLevel.ToString();

            starInfoPopup.Setup(Stage.Instance.GeneratedLevel.StarCalculation);
            vikingInfoPopup.Setup("ARMY_STRENGTH_TITLE", null);
        }

        private void OnClickStarIcon()
        {
            starInfoPopup.Show();
        }

        private void OnClickVikingIcon()
        {
            vikingInfoPopup.Show();
        }

        /// <summary>
        /// Handler for ArmyService.ArmySelectionChanged. It refreshes only the one slot that
        /// changed instead of rebuilding the layout. Upgrade types other than Unit, Spell and
        /// Ultimate are ignored.
        /// </summary>
        private void OnArmySelectionChanged(UpgradeType upgradeType, int slotIndex)
        {
            switch(upgradeType)
            {
                case UpgradeType.Unit:
                    UpdateUnitSlot(slotIndex);
                    break;

                case UpgradeType.Spell:
                    UpdateSpellSlot(spellSlots, upgradeType, slotIndex);
                    break;

                case UpgradeType.Ultimate:
                    UpdateSpellSlot(ultimateSlots, upgradeType, slotIndex);
                    break;
            }
        }

        /// <summary>
        /// Reloads one spell or ultimate button from ArmyService and reinitializes it. An index
        /// past the end of the list, a destroyed slot or a missing button component ends the call
        /// quietly. For example, index 2 with two spell slots returns at the bounds check.
        /// </summary>
        private void UpdateSpellSlot(List<GameObject> slots, UpgradeType type, int index)
        {
            if((index >= slots.Count))
            {
                return;
            }

            var slot = slots[index];
            if(slot == null)
            {
                return;
            }

            var button = slot.GetComponent<TrollGUISlotButton>();
            if(button == null)
            {
                return;
            }

            button.Rule = ArmyService.FindUpgradeRule(type, index);
            button.Initialize();
        }

        /// <summary>
        /// Refreshes both views of one troll slot, the scene preview and the UI button, with the
        /// same rule from ArmyService. The index must exist in both lists. A missing preview slot
        /// is logged as an error and stops the update. A missing GUI object or button stops it
        /// quietly, after the preview has already been updated.
        /// </summary>
        private void UpdateUnitSlot(int index)
        {
            if(trollSlots.Count <= index || trollGUISlots.Count <= index)
            {
                return;
            }
            var trollSlot = trollSlots[index];
            if (trollSlot == null)
            {
                Log.ErrorNullRef("ArmySelection", "trollSlot", this);
                return;
            }
            trollSlot.Rule = ArmyService.FindUpgradeRule(UpgradeType.Unit, index);

            var trollGUISlot = trollGUISlots[index];
            if (trollGUISlot == null)
            {
                return;
            }

            var button = trollGUISlot.GetComponent<TrollGUISlotButton>();
            if(button == null)
            {
                return;
            }

            button.Rule = ArmyService.FindUpgradeRule(UpgradeType.Unit, index);
            button.Initialize();
        }

        /// <summary>
        /// Removing the handler before adding it means the handler is registered once even if Open
        /// runs again without Close. The layout is rebuilt before base.Open, so the dialog appears
        /// already filled.
        /// </summary>
        protected override void Open()
        {
            if (FadeToBlack.HasInstance())
            {
                FadeToBlack.Instance.ShowGame();
            }

            ArmyService.ArmySelectionChanged -= OnArmySelectionChanged;
            ArmyService.ArmySelectionChanged += OnArmySelectionChanged;

            UpdateLayout();

            base.Open();
        }

        /// <summary>
        /// Leaves the dialog by loading a scene chosen by the current level's type. Campaign levels
        /// go to their chapter with a fade, or to the world map when the chapter has no prefab
        /// name. Challenges go to the challenge list, which goes on to the village. League levels
        /// go back to the League screen over whichever root scene was last open. Timed content
        /// reopens the daily event over the world map. Any other type only clears the state machine
        /// stack.
        /// </summary>
        public void OnClose()
        {
            if(closing)
            {
                return;
            }

            var level = Stage.Instance.LevelRule;

            if(level.Type == LevelType.Campaign)
            {
                var chapterRule = Levels.GetCampaignChapter(level);
                if(!string.IsNullOrEmpty(chapterRule.PrefabName))
                {
                    StartCoroutine(LoadCampaignChapter(chapterRule));
                }
                else
                {
                    SceneService.LoadWorldmap();
                }
            }
            else if(level.Type == LevelType.Challenge)
            {
                SceneService.LoadChallenges(Camera.current, () => SceneService.LoadVillage());
            }
            else if(level.Type == LevelType.League)
            {
                // For League, the UI stack is popped to its root, the root scene is reloaded
                // behind a fade, and League is then opened with that scene's camera. The same
                // steps repeat for each root kind. If the last root scene is a Chapter but no
                // chapter rule is found, or it is none of the three kinds, nothing happens.
                var lastRootScene = SceneService.LastRootScene;

                // this is super hacky
                if(lastRootScene == SceneService.RootScene.Village)
                {
                    UIStack.Stack.PopToRoot(() =>
                    {
                        SceneService.LoadSceneFadeToBlack(() =>
                        {
                            SceneService.LoadVillage(null, () =>
                            {
                                SceneService.LoadLeague(VillageOverlay.Instance.VillageCamera, SceneService.LastRootScene);
                            });
                        });
                    });
                }
                else if(lastRootScene == SceneService.RootScene.Worldmap)
                {
                    UIStack.Stack.PopToRoot(() =>
                    {
                        SceneService.LoadSceneFadeToBlack(() =>
                        {
                           SceneService.LoadWorldmap(null, () =>
                           {
                               SceneService.LoadLeague(WorldMapPanel.Instance.worldMapCam, SceneService.LastRootScene);
                           });
                        });
                    });
                }
                else if(lastRootScene == SceneService.RootScene.Chapter)
                {
                    var chapterRule = Brimedor.Campaign.ChapterPanel.Instance.GetChapterRule();
                    if(chapterRule != null)
                    {
                        UIStack.Stack.PopToRoot(() =>
                        {
                            SceneService.LoadSceneFadeToBlack(() =>
                            {
                                SceneService.LoadChapter(chapterRule, null, () =>
                                {
                                    SceneService.LoadLeague(Brimedor.Campaign.ChapterPanel.Instance.GetCamera(), SceneService.LastRootScene);
                                });
                            });
                        });
                    }
                }
            }
            else if(level.Type == LevelType.TimedContent)
            {
                SceneService.LoadWorldmap(null, () =>
                {
                    SceneService.LoadDailyEvent();
                });
            }
            else
            {
                UnityEngine.Debug.Log("No specific action for the LevelType of this level");
                FSMService.ClearStack();
            }
        }

        /// <summary>
        /// The screen is hidden before the chapter loads and shown again afterwards, so the scene
        /// swap happens behind the black fade.
        /// </summary>
        private IEnumerator LoadCampaignChapter(TrollsModel.Rules.CampaignChapterRule chapterRule)
        {
            yield return FadeToBlack.Instance.HideGame();
            SceneService.LoadChapter(chapterRule);
            yield return FadeToBlack.Instance.ShowGame();
        }

        /// <summary>
        /// Unsubscribes before base.Close, so slot refreshes stop once the dialog is closing.
        /// </summary>
        protected override void Close()
        {
            ArmyService.ArmySelectionChanged -= OnArmySelectionChanged;

            base.Close();
        }

        /// <summary>
        /// Points the tutorial at the troll preview layout as a whole. This needs a TutorialElement
        /// on the same object as the layout; otherwise nothing is shown. The text key is passed
        /// only when the action asks for text.
        /// </summary>
        public void ShowTutorialAtArmySelection(TutorialActionRule action, string key)
        {
            var element = trollSlotPositionsLayout.GetComponent<TutorialElement>();
            if(element == null)
            {
                return;
            }
            TutorialController.ShowTutorial(element,
                                            null,
                                            action.Force,
                                            action.Arrow,
                                            action.Focus,
                                            action.Tap,
                                            action.Text ? key : null
                                           );
        }

        /// <summary>
        /// Points the tutorial at the first empty troll or spell button found by GetEmptyGUISlot.
        /// It does nothing when every slot is filled or the slot has no TutorialElement.
        /// </summary>
        public void ShowTuturialAtEmptySlot(TutorialActionRule action, string key)
        {
            var slot = GetEmptyGUISlot();
            if (slot == null)
            {
                return;
            }
            var element = slot.GetComponent<TutorialElement>();
            if(element == null)
            {
                return;
            }
            TutorialController.ShowTutorial(element,
                                            null,
                                            action.Force,
                                            action.Arrow,
                                            action.Focus,
                                            action.Tap,
                                            action.Text ? key : null
                                           );
        }

        /// <summary>
        /// Plays the hand tap hint on the first empty slot, if there is one.
        /// </summary>
        public void ShowTapOnEmptySlot()
        {
            var slot = GetEmptyGUISlot();
            if (slot != null)
            {
                slot.GetComponent<TrollGUISlotButton>().ShowHandTap();
            }
        }

        /// <summary>
        /// Finds the first slot without a rule. All troll buttons are searched in index order
        /// before any spell buttons, so an empty troll slot always wins over an empty spell slot.
        /// Ultimate slots are never searched. Returns null when all are filled.
        /// </summary>
        private GameObject GetEmptyGUISlot()
        {
            for(int i = 0; i < trollGUISlots.Count; i++)
            {
                var button = trollGUISlots[i].GetComponent<TrollGUISlotButton>();
                if(button.Rule == null)
                {
                    return trollGUISlots[i];
                }
            }

            for (int i = 0; i < spellSlots.Count; i++)
            {
                var button = spellSlots[i].GetComponent<TrollGUISlotButton>();
                if(button.Rule == null)
                {
                    return spellSlots[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Anchors the tutorial on the fight button. A missing TutorialElement is logged and skips
        /// the tutorial.
        /// </summary>
        public void ShowTutorialAtFightButton(TutorialActionRule action, string key)
        {
            if(FightButton.TutorialElement == null)
            {
                Log.ErrorNullRef("ArmySelection", "FightButton.TutorialElement", this);
                return;
            }
            TutorialController.ShowTutorial(FightButton.TutorialElement,
                                            null,
                                            action.Force,
                                            action.Arrow,
                                            action.Focus,
                                            action.Tap,
                                            action.Text ? key : null
                                           );
        }

        /// <summary>
        /// Runs the base tutorial handling first, then maps the action id to where its hint is
        /// anchored. Several start and charge related ids all point at the fight button.
        /// SelectTroll points at the first empty slot. Two ids are deliberately accepted with no
        /// effect here. Any other id is logged as an error.
        /// </summary>
        public override void DoAction(TutorialRule tutorial, TutorialActionRule action)
        {
            base.DoAction(tutorial, action);

            if(action == null)
            {
                return;
            }

            switch(action.Id)
            {
                case TutorialActionId.Back:
                    ShowTutorialAtBackButton(action, tutorial.TextLocalizationKey);
                    break;

                case TutorialActionId.Close:
                    ShowTutorialAtCloseButton(action, tutorial.TextLocalizationKey);
                    break;

                case TutorialActionId.ShowTutorialAtIndependanceDay:
                case TutorialActionId.ShowTutorialAtOldBootyShop:
                    break;

                case TutorialActionId.ShowTutorialAtArmySelection:
                    ShowTutorialAtArmySelection(action, tutorial.TextLocalizationKey);
                    break;

                case TutorialActionId.ShowTutorialAtMaxChargeUp:
                case TutorialActionId.ShowTutorialAtKingMaxTrolls:
                case TutorialActionId.ShowTutorialAtPriestMaxTrolls:
                case TutorialActionId.Start:
                    ShowTutorialAtFightButton(action, tutorial.TextLocalizationKey);
                    break;

                case TutorialActionId.ShowTutorialAtTapToGoWondering:
                    ShowTutorialAtFightButton(action, tutorial.TextLocalizationKey);
                    break;

                case TutorialActionId.SelectTroll:
                    ShowTuturialAtEmptySlot(action, tutorial.TextLocalizationKey);
                    break;
                default:
                    Log.Error("Tutorial", "action: " + action.Id + " not yet implemented");
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the whole dialog from Stage.Instance.LevelRule and GeneratedLevel. The current
        /// stage is updated in GameProgress before the cost and countdown parts read
        /// LoginServer.CurrentStage. Called from Open, and public so it can be called again after
        /// the level changes.
        /// </summary>
        public void UpdateLayout()
        {
            var level = Stage.Instance.LevelRule;
            Levels.UpdateLevelTitle(level, levelTitleText);
            GameProgress.UpdateCurrentStage(level);

            UpdateBackground();
            UpdateTimeToPlay();
            UpdateSlots();
            UpdateDebugText();
            SetupInfoPopups();
            UpdateAttemptUI();
        }

        /// <summary>
        /// Old attempt entries are removed before each Initialize, so repeated layouts do not pile
        /// them up. League levels take their free and purchasable ticket counts from League. Timed
        /// content takes them from a server timer named by the daily event category followed by
        /// "TimedContent", with no purchasable tickets. All other levels hide the panel.
        /// </summary>
        private void UpdateAttemptUI()
        {
            CurrentAttemptPanel.RemoveOldAttempts();
            CurrentAttemptPanel.gameObject.SetActive(true);

            var level = Stage.Instance.LevelRule;
            if (level.Type == LevelType.League)
            {
                CurrentAttemptPanel.Initialize(League.MaxFreeTickets, League.MaxTicketsAvailableForPurchase, League.CurrentFreeTickets, League.TicketsAvailableForPurchase);
            }
            else if (level.Type == LevelType.TimedContent)
            {
                var timer = ServerTimers.Get(string.Empty + Brimedor.Village.UI.EventDailyPanel.Category + "TimedContent");
                CurrentAttemptPanel.Initialize(timer.MaxTickets, 0, timer.Tickets, 0);
            }
            else
            {
                CurrentAttemptPanel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows a countdown until enough supply has been harvested to pay the stage cost. With 30
        /// supply and a cost of 50, diff is -20, so the countdown uses the seconds Harvest reports
        /// for 20 more supply. That value is floored, for example 95.7 becomes 95. When supply
        /// already covers the cost, or the reported time is not positive, the countdown is hidden.
        /// </summary>
        private void UpdateTimeToPlay()
        {
            var diff = Currencies.Get(Currency.Supply) - LoginServer.CurrentStage.SupplyCost;

            if(diff >= 0)
            {
                timeToPlayContent.SetActive(false);
                return;
            }

            var secondsToPlay = Harvest.Instance.TimeToAmount(LoginServer.CurrentStage.SupplyCost - Currencies.Get(Currency.Supply), Currency.Supply);

            var visible = secondsToPlay > 0;
            timeToPlayContent.SetActive(visible);
            if(visible)
            {
                StartCoroutine(CountDownFrom(Mathf.FloorToInt(secondsToPlay)));
            }
        }

        /// <summary>
        /// Updates the localized text, then waits one real time second, so the clock keeps running
        /// while time scale is paused. Starting from 3, it shows 3, 2 and 1 and then ends without
        /// showing 0. The loop also stops early once the dialog content is no longer active in the
        /// hierarchy.
        /// </summary>
        private IEnumerator CountDownFrom(int secondsToPlay)
        {
            while(secondsToPlay > 0)
            {
                timeToPlay.UpdateLayout("TIME_TO_PLAY", TimeFormat.ToString(secondsToPlay));
                yield return new WaitForSecondsRealTime(1);

                --secondsToPlay;

                if(!Content.activeInHierarchy)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Loads the background sprite for the generated level under the "ArmySelection" key.
        /// </summary>
        private void UpdateBackground()
        {
            Background.sprite = Levels.LoadBackground(Stage.Instance.GeneratedLevel, "ArmySelection");
        }

        /// <summary>
        /// Sets the cost display rather than any debug output. Only a campaign level whose current
        /// stage has a SupplyCost above 0 shows the cost, as supply. Every other level type, and a
        /// cost of 0 or less, hides it. No generated level leaves the display as it was.
        /// </summary>
        private void UpdateDebugText()
        {
            var level = Stage.Instance.GeneratedLevel;
            if(level == null)
            {
                return;
            }

            if(level.Type == LevelType.Campaign)
            {
                var currentStage = LoginServer.CurrentStage;
                if(currentStage.SupplyCost <= 0)
                {
                    cost.ShowCost(false);
                }
                else
                {
                    cost.Update(Currency.Supply, currentStage.SupplyCost);
                }
            }
            else if(level.Type == LevelType.Challenge)
            {
                cost.ShowCost(false);
            }
            else if(level.Type == LevelType.League)
            {
                cost.ShowCost(false);
            }
            else if(level.Type == LevelType.TimedContent)
            {
                cost.ShowCost(false);
            }
            else
            {
                cost.ShowCost(false);
            }
        }

        /// <summary>
        /// Tutorials for this location start only when the dialog comes back on top of the stack,
        /// for example after returning from the upgrade scene.
        /// </summary>
        protected override void OnFocusChange(bool isOnTop)
        {
            if(isOnTop)
            {
                Tutorials.Instance.PlayTutorial(Location);
            }
        }

        /// <summary>
        /// Releases all old slots before creating new ones, so no pooled object is listed twice.
        /// The fight button glows only when ArmyService reports all slots used.
        /// </summary>
        private void UpdateSlots()
        {
            DestroyAllSlots();
            CreateAllSlots();
            fightButton.ShowGlow(ArmyService.AllSlotsUsed);
        }

        /// <summary>
        /// The UI buttons go back to the pool under their own prefab, and their lists are cleared.
        /// The scene preview slots are removed through the layout that created them.
        /// </summary>
        private void DestroyAllSlots()
        {
            PoolService.PutAndClear(trollGUISlotPrefab, trollGUISlots);
            PoolService.PutAndClear(spellGUISlotPrefab, spellSlots);
            PoolService.PutAndClear(ultimateSlotPrefab, ultimateSlots);
            trollSlotPositionsLayout.DestroySlots(trollSlots);
            vikingSlotPositionsLayout.DestroySlots(vikingSlots);
            tileSlotPositionsLayout.DestroySlots(tileSlots);
        }

        /// <summary>
        /// Without a Stage or a generated level, it logs a warning and builds no slots. The lists
        /// stay empty after DestroyAllSlots, and later index based refreshes return at their bounds
        /// checks.
        /// </summary>
        private void CreateAllSlots()
        {
            if(!Stage.HasInstance())
            {
                Log.WarnNullRef("ArmySelection", "Stage");
                return;
            }

            if(Stage.Instance.GeneratedLevel == null)
            {
                Log.WarnNullRef("ArmySelection", "GeneratedLevel");
                return;
            }

            CreateGUISlots(trollGUISlotPrefab, trollGUISlotContent, UpgradeType.Unit, trollGUISlots);
            CreateGUISlots(spellGUISlotPrefab, spellGUISlotContent, UpgradeType.Spell, spellSlots);

            CreateTrollPreview();
            CreateVikingPreview();
            CreateTilePreview();
        }

        /// <summary>
        /// Builds one pooled button for each slot index of the given type, up to ArmyService's
        /// maximum slot count, and adds it to the list. A slot is marked forced when its current
        /// rule name is in that type's forced list. For units, the forced list comes from unit
        /// charges when there are any, and from the current army rule otherwise. An empty slot,
        /// with a null rule, is never forced.
        /// </summary>
        private void CreateGUISlots(GameObject prefab, Transform content, UpgradeType upgradeType, List<GameObject> list)
        {
            string[] forcedUnits = null;
            switch(upgradeType)
            {
                case UpgradeType.Unit:
                    if(ArmyService.HasUnitCharges())
                    {
                        forcedUnits = ArmyService.GetForcedUnitsFromUnitCharges();
                    }
                    else
                    {
                        forcedUnits = ArmyService.FindCurrentArmyRule.ForcedUnits;
                    }

                    break;

                case UpgradeType.Spell:
                    forcedUnits = ArmyService.FindCurrentArmyRule.ForcedSpells;
                    break;

                case UpgradeType.Ultimate:
                    forcedUnits = ArmyService.FindCurrentArmyRule.ForcedUltimates;
                    break;
            }

            var count = ArmyService.GetMaxSlotCount(upgradeType);

            for (int i = 0; i < count; ++i)
            {
                var rule = ArmyService.FindUpgradeRule(upgradeType, i);

                var forced = forcedUnits != null && rule != null &&
                             forcedUnits.Contains(rule.Name);

                var go = PoolService.Get(prefab);
                var button = go.GetComponent<TrollGUISlotButton>();
                button.Index = i;
                button.ClickEvent = OnSlotClick;
                button.Rule = rule;
                button.IsForced = forced;
                button.ArmySelection = true;

                // Sets layer 5 on the button and all its children.
                button.gameObject.SetLayerRecursively(5);

                button.Initialize();

                list.Add(go);
            }

            // Each slot is parented to the content with worldPositionStays false, walking from the
            // last index down to 0. Its local position, rotation and scale are reset so a pooled
            // object starts clean. It is activated only after that setup.
            for (int i = (list.Count - 1); i >= 0; i--)
            {
                var slot = list[i];
                var slotTransform = slot.transform;
                slotTransform.SetParent(content, false);
                slotTransform.localPosition = Vector3.zero;
                slotTransform.localRotation = Quaternion.identity;
                slotTransform.localScale = Vector3.one;

                slot.SetActive(true);
            }
        }

        /// <summary>
        /// Spawns the troll preview slots facing right, as many as the Unit slot count, and gives
        /// each one the same rule and forced flag logic as its UI button. The forced flag here
        /// always comes from the current army rule's ForcedUnits.
        /// </summary>
        private void CreateTrollPreview()
        {
            var count = ArmyService.GetMaxSlotCount(UpgradeType.Unit);
            trollSlotPositionsLayout.CreateUnitSlots(Facing.Right, count, trollSlots);

            var forcedUnits = ArmyService.FindCurrentArmyRule.ForcedUnits;

            for(int i = 0; i < trollSlots.Count; ++i)
            {
                var trollSlot = trollSlots[i];
                trollSlot.ClickEvent = OnSlotClick;

                var rule = ArmyService.FindUpgradeRule(UpgradeType.Unit, i);

                trollSlot.Rule = rule;
                trollSlot.IsForced = forcedUnits != null && rule != null &&
                                     forcedUnits.Contains(rule.Name);
            }
        }

        /// <summary>
        /// Creates one enemy preview for each spawn of the generated level. Each one opens the info
        /// scene when clicked.
        /// </summary>
        private void CreateVikingPreview()
        {
            var spawns = Stage.Instance.GeneratedLevel.Spawns;
            vikingSlotPositionsLayout.CreateVikingSlots(spawns, vikingSlots);

            for (int i = 0; i < vikingSlots.Count; i++)
            {
                var vikingSlot = vikingSlots[i];
                vikingSlot.ClickEvent = OnVikingSlotClick;
            }
        }

        /// <summary>
        /// Creates previews for the level's tile units, wired to the same kind of info view as the
        /// enemy slots.
        /// </summary>
        private void CreateTilePreview()
        {
            var tiles = Stage.Instance.GeneratedLevel.Units;
            tileSlotPositionsLayout.CreateTileSlots(tiles, tileSlots);

            for (int i = 0; i < tileSlots.Count; i++)
            {
                var tileSlot = tileSlots[i];
                tileSlot.ClickEvent = OnTileSlotClick;
            }
        }

        /// <summary>
        /// Builds SlotButton based slots up to the maximum army size of the type. For spells the
        /// count is also capped at the number of selectable spells: a maximum of 2 with 1
        /// selectable spell gives 1 slot. Unlike CreateGUISlots, objects are taken from the pool
        /// already under the content, and their transforms are not reset.
        /// </summary>
        private void CreateSlots(GameObject prefab, Transform content, UpgradeType type, List<GameObject> list)
        {
            var count = ArmyService.GetMaxArmySize(type);

            if(type == UpgradeType.Spell)
            {
                count = Mathf.Min(SpellService.Instance.Selectable.Count(), count);
            }

            for(int i = 0; i < count; ++i)
            {
                var go = PoolService.Get(prefab, content);
                var slot = go.GetComponent<SlotButton>();
                slot.Index = i;
                slot.ClickEvent = OnSlotClick;
                slot.Rule = ArmyService.FindUpgradeRule(type, i);
                slot.ArmySelection = true;

                slot.gameObject.SetLayerRecursively(5);

                slot.Initialize();

                list.Add(go);
            }
        }

        /// <summary>
        /// Captures the army camera at a quarter of its size, for example 1920x1080 becomes
        /// 480x270. The blurred frame, the clicked rule and the enemy level then go to the info
        /// scene.
        /// </summary>
        private void OnVikingSlotClick(SelectionUnitSlot slotButton)
        {
            if(closing)
            {
                return;
            }

            var currentCameraImage = Singleton<DownscaleAndBlur>.Instance.CaptureAndBlur(armyCamera,
                                                                                         armyCamera.pixelWidth / 4,
                                                                                         armyCamera.pixelHeight / 4,
                                                                                         "UI");

            SceneService.LoadInfo(currentCameraImage, slotButton.Rule, Stage.Instance.GeneratedLevel.EnemyLevel);
        }

        /// <summary>
        /// Same capture and info scene as enemy slots, but for a tile unit's rule.
        /// </summary>
        private void OnTileSlotClick(SelectionUnitSlot slotButton)
        {
            if (closing)
            {
                return;
            }

            var currentCameraImage = Singleton<DownscaleAndBlur>.Instance.CaptureAndBlur(armyCamera,
                                                                                         armyCamera.pixelWidth / 4,
                                                                                         armyCamera.pixelHeight / 4,
                                                                                         "UI");

            SceneService.LoadInfo(currentCameraImage, slotButton.Rule, Stage.Instance.GeneratedLevel.EnemyLevel);
        }

        /// <summary>
        /// A preview troll click always opens the unit upgrade scene, at the unit selection
        /// location. The slot is stored first so that SelectUpgradeRule can write back to its
        /// index.
        /// </summary>
        private void OnSlotClick(SelectionUnitSlot slotButton)
        {
            if(closing)
            {
                return;
            }

            lastClickedRuleContainer = slotButton;

            SceneService.LoadEntityUpgrade(true, ArmyCamera, LocationType.ArmySelectUnit, UpgradeType.Unit, false,
                                           slotButton.Rule);
        }

        /// <summary>
        /// Opens the upgrade scene at the location PlayerEntityService gives for the button's
        /// upgrade type, so spell and unit buttons share this path.
        /// </summary>
        private void OnSlotClick(SlotButton slotButton)
        {
            if(closing)
            {
                return;
            }

            lastClickedRuleContainer = slotButton;

            var location = PlayerEntityService.Location(slotButton.UpgradeType);
            SceneService.LoadEntityUpgrade(
                true,
                ArmyCamera,
                location,
                slotButton.UpgradeType,
                false,
                slotButton.Rule
            );
        }

        /// <summary>
        /// UI button clicks also finish the SelectTroll tutorial step if it is the current one,
        /// before the upgrade scene is opened.
        /// </summary>
        private void OnSlotClick(TrollGUISlotButton slotButton)
        {
            if(closing)
            {
                return;
            }

            lastClickedRuleContainer = slotButton;

            if(Tutorials.IsCurrentTutorialActionId(LocationType.Army,
                                                   TutorialActionId.SelectTroll))
            {
                Tutorials.FinishCurrentTutorial();
            }

            var location = PlayerEntityService.Location(slotButton.UpgradeType);
            SceneService.LoadEntityUpgrade(
                true,
                ArmyCamera,
                location,
                slotButton.UpgradeType,
                false,
                slotButton.Rule
            );
        }

        /// <summary>
        /// Applies the rule chosen in the upgrade scene to the last clicked slot's index, under the
        /// rule's own type. If no slot was clicked since the field was last set,
        /// lastClickedRuleContainer is null and the call throws. The resulting ArmySelectionChanged
        /// event then refreshes that slot through OnArmySelectionChanged.
        /// </summary>
        public void SelectUpgradeRule(UpgradeRule rule)
        {
            ArmyService.Instance.Select(lastClickedRuleContainer.Index, rule, rule.Type);
        }

        /// <summary>
        /// Waits for the screen to turn black before releasing units. Each troll, enemy and tile
        /// preview slot puts back its unit, and the game is loaded with the optional pre action and
        /// Stage.Instance.Play.
        /// </summary>
        public IEnumerator FadeToBlackAndPlay(Action pre = null)
        {
            yield return FadeToBlack.Instance.HideGame();

            for (int i = 0; i < trollSlots.Count; i++)
            {
                var trollSlot = trollSlots[i];
                trollSlot.PutUnit();
            }

            for (int i = 0; i < vikingSlots.Count; i++)
            {
                var vikingSlot = vikingSlots[i];
                vikingSlot.PutUnit();
            }

            for (int i = 0; i < tileSlots.Count; i++)
            {
                var tileSlot = tileSlots[i];
                tileSlot.PutUnit();
            }

            SceneService.LoadGame(pre, Stage.Instance.Play);
        }
    }
}
