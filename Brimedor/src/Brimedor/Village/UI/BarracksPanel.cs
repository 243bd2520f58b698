/*
 * Shows the barracks list of unit cards, with one pooled BarracksUnitEntry per unit upgrade rule,
 * and scrolls the list horizontally to a chosen rule. Open subscribes to rules-changed and upgrade
 * events, reads a BarracksPanelContext from the UI stack and hands it to Initialize. Initialize
 * sets the background and location, rebuilds the list and, if the context names a rule, scrolls to
 * it. Upgrade started, completed and collected events refresh each card in place, while a rules
 * change destroys and recreates the whole list; Close removes those subscriptions. Tutorial steps
 * arrive through DoAction, and the handlers subscribed in Start finish the current step when a
 * unit upgrade is collected or completed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimedor.StateMachine;
using Brimedor.UI;
using Polyglot;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace Brimedor.Village.UI
{
    /// <summary>
    /// Singleton dialog; BarracksUnitEntry.OnClick reaches it through Instance to report a clicked
    /// card.
    /// </summary>
    public class BarracksPanel : StateDialogSingleton<BarracksPanel>
    {
        #region Serialized Fields

        [SerializeField] private FSMState fSMState;
        [SerializeField] private LocalizedText title;
        [SerializeField] private UpgradeEntry detailPanel;
        [SerializeField] private UpgradeEntry detailPanelLocked;
        [SerializeField] private BarracksUnitInfo[] detailPanelStats;

        [SerializeField] private float scrollTime = 0.5f;
        [SerializeField] private RectTransform contentPanel;
        [SerializeField] private AnimationCurve scrollTween;
        [SerializeField] private Animator cardAnim;
        [SerializeField] private GameObject entryPrefab;
        [SerializeField] private ScrollRect scroll;
        [SerializeField] private RawImage blackBackground;

        /// <summary>
        /// Shown by ClickedEntry for units that can be unlocked; its callback rebuilds the list.
        /// </summary>
        public NewUnitPanel newUnitPanel;

        #endregion

        #region Vars
        /// <summary>
        /// Cards in display order. CreateList replaces the list object, and DestroyList returns
        /// each card's GameObject to the pool before clearing it. Update, FindEntry and the refresh
        /// handlers all walk this list.
        /// </summary>
        private List<BarracksUnitEntry> entries = new List<BarracksUnitEntry>();

        /// <summary>
        /// DoAction sets this to true, and the ScrollTo loop checks it each frame and stops
        /// animating when it is set. ScrollTo sets it back to false once its own animation starts.
        /// </summary>
        private bool stopScrolling;
        /// <summary>
        /// Cleared in Initialize; if it is non-null afterwards, Initialize scrolls to it before any
        /// scroll the context asks for.
        /// </summary>
        private UpgradeRule firstUnselected;
        #endregion

        #region State things

        public FSMState FSMState
        {
            get { return fSMState; }
            set { fSMState = value; }
        }
        #endregion

        /// <summary>
        /// CreateList sets this to true as soon as the prefab check passes, even when no Upgrades
        /// instance exists yet.
        /// </summary>
        private bool hasSetOnce = false;

        /// <summary>
        /// Data a caller pushes on the UI stack for this state. Initialize reads Texture, Location,
        /// UpgradeRule, ScrollInsta and ScrollDone.
        /// </summary>
        public class BarracksPanelContext
        {
            public BarracksPanelContext(bool army, Texture texture, LocationType locationType, UpgradeType type, bool showAll = false, UpgradeRule upgradeRule = null, bool scrollInsta = false, Action<BarracksUnitEntry> scrollDone = null, string[] keepCategories = null, string[] excludeCategories = null)
            {
                Army = army;
                Texture = texture;
                Location = locationType;
                Type = type;
                ShowAll = showAll;
                UpgradeRule = upgradeRule;
                ScrollInsta = scrollInsta;
                ScrollDone = scrollDone;
                ExcludeCategories = excludeCategories;
                KeepCategories = keepCategories;
            }

            public Texture Texture { get; set; }

            public LocationType Location { get; set; }

            public UpgradeType Type { get; set; }

            public bool ShowAll { get; set; }

            public UpgradeRule UpgradeRule { get; set; }

            public bool ScrollInsta { get; set; }

            /// <summary>
            /// Called with the entry that was scrolled to, or with null when no entry matches the
            /// rule.
            /// </summary>
            public Action<BarracksUnitEntry> ScrollDone { get; set; }

            public bool Army { get; set; }

            public string[] ExcludeCategories, KeepCategories;
        }

        /// <summary>
        /// Static, so it outlives the panel. Both scroll methods set it to the requested rule
        /// before they look up its entry, so it changes even when the lookup fails.
        /// </summary>
        public static UpgradeRule SelectedUpgrade { get; set; }

        public override IEnumerator Start()
        {
            // The base start-up finishes before the tutorial handlers subscribe. Close does not
            // remove these two, so they stay attached while the list handlers come and go with
            // Open and Close.
            yield return StartCoroutine(base.Start());
            Upgrades.UpgradeCollected += UpgradesOnUpgradeCollected;
            Upgrades.UpgradeCompleted += UpgradesOnUpgradeCompleted;
        }

        void Update()
        {
            // Runs every frame so each card can advance its potion glow; UpdateGlow returns at
            // once for cards whose potion icon is hidden.
            if (this.entries != null && this.entries.Count > 0)
            {
                for (int i = 0; i < this.entries.Count; i++)
                {
                    this.entries[i].UpdateGlow();
                }
            }
        }

        /// <summary>
        /// Only a Unit upgrade finishing ends the tutorial, and only while the current step is
        /// HurryUpgrade for this location.
        /// </summary>
        private void UpgradesOnUpgradeCompleted(Upgrade upgrade)
        {
            var rule = Upgrades.UpgradeRule(upgrade);
              
            if (rule != null && (rule.Type == UpgradeType.Unit) && Tutorials.IsCurrentTutorialActionId(Location, ActionId.HurryUpgrade))
                FinishCurrentTutorial();
        }

        private void UpgradesOnUpgradeCollected(Upgrade upgrade)
        {
            var rule = Upgrades.UpgradeRule(upgrade);
            // Works like the completed handler, but a collected Unit upgrade finishes the tutorial
            // only while the current step is CollectUpgrade for this location.
            if (rule != null && (rule.Type == UpgradeType.Unit) && Tutorials.IsCurrentTutorialActionId(Location, ActionId.CollectUpgrade))
                FinishCurrentTutorial();
        }

        /// <summary>
        /// Non-Unit upgrades re-run the tutorial after collection; Unit upgrades are handled
        /// by the collect and complete handlers instead.
        /// </summary>
        public void UpgradeCollectFinished(Upgrade upgrade)
        {
            var rule = Upgrades.UpgradeRule(upgrade);
            if (rule != null && (rule.Type != UpgradeType.Unit))
                PlayTutorial();
        }

   

        /// <summary>
        /// Jumps in one step, using the same centring maths as ScrollTo. Initialize forces a layout
        /// rebuild before calling it, so the entry's localPosition is current.
        /// </summary>
        private void ScrollToInstant(UpgradeRule rule, Action<BarracksUnitEntry> scrollDone)
        {
            SelectedUpgrade = rule;
            var selected = FindEntry(rule);
            if (selected == null)
            {
                Log.WarnNullRef("EntityUpgrade", "Could not find entity upgrade for " + rule, this);
                if (scrollDone != null)
                    scrollDone(null);
                return;
            }

          

                float targetX = selected.RectTransform.localPosition.x;
                float viewportWidth = scroll.viewport.rect.width;
                float contentWidth = contentPanel.rect.width;
                float left = 0f;
                float right = contentWidth - viewportWidth;

                // Centres the entry in the viewport. With the entry at x 900, a 600-wide viewport
                // and 2000-wide content, x = 900 - 300 = 600, which lies inside [0, 1400], so the
                // content moves to -600. An entry near either end clamps to 0 or to content width
                // minus viewport width.
                float x = targetX - (viewportWidth * 0.5f);
                x = Mathf.Clamp(x, left, right);
                var anchoredPosition = new Vector2(-x, contentPanel.anchoredPosition.y);
            contentPanel.anchoredPosition = anchoredPosition;
                if (scrollDone != null)
                    scrollDone(selected);
        }

        private IEnumerator ScrollTo(UpgradeRule rule, Action<BarracksUnitEntry> scrollDone)
        {
            SelectedUpgrade = rule;
            var selected = FindEntry(rule);
            if (selected == null)
            {
                Log.WarnNullRef("EntityUpgrade", "Could not find entity upgrade for " + rule, this);
                if (scrollDone != null)
                    scrollDone(null);
                yield break;
            }
            // Waits one frame before reading positions, so a list that CreateList has just built
            // has had a layout pass.
            yield return null;
            float targetX = selected.RectTransform.localPosition.x;
            float viewportWidth = scroll.viewport.rect.width;
            float contentWidth = contentPanel.rect.width;
            float left = 0f;
            float right = contentWidth - viewportWidth;

            float x = targetX - (viewportWidth * 0.5f);
            x = Mathf.Clamp(x, left, right);
            var anchoredPosition = new Vector2(-x, contentPanel.anchoredPosition.y);
            stopScrolling = false;
            var time = 0f;
            var from = contentPanel.anchoredPosition;
            // Eases from the starting position along scrollTween over scrollTime seconds. The loop
            // quits early once the content is within one unit of the target, or when stopScrolling
            // is set. scrollDone runs after the loop in every case.
            while (time <= scrollTime)
            {
                if (Math.Abs(contentPanel.anchoredPosition.x - anchoredPosition.x) < 1f)
                    break;
                if (stopScrolling)
                    break;
                contentPanel.anchoredPosition = Vector2.Lerp(from, anchoredPosition, scrollTween.Evaluate(time / scrollTime));
                yield return null;
                // Time advances only after the frame yields, so the first step samples the curve
                // at 0.
                time += Time.deltaTime;
            }

            if (scrollDone != null)
                scrollDone(selected);
        }

        protected override void Open()
        {
            // A rules change calls RecreateList, which discards every card and builds new ones
            // from the current rules.
            Rules.AddRulesChangedListener(RecreateList, false);

            // Each handler is removed before it is added, so repeated Open calls leave exactly one
            // subscription.
            Upgrades.UpgradeStarted -= OnUpgradeStarted;
            Upgrades.UpgradeStarted += OnUpgradeStarted;

            Upgrades.UpgradeCompleted -= OnUpgradeCompleted;
            Upgrades.UpgradeCompleted += OnUpgradeCompleted;

            Upgrades.UpgradeCollected -= OnUgradeCollected;
            Upgrades.UpgradeCollected += OnUgradeCollected;

            base.Open();

            // The context is used without a null check, so whatever opens this state must push a
            // BarracksPanelContext for Scene.State.
            object uiState = UIStack.Stack.GetContext(Scene.State);
            var context = uiState as BarracksPanelContext;
            Initialize(context);
        }

      
        public override void DoAction(TutorialRule tutorial, TutorialActionRule action)
        {
            // Set before any new scroll starts, so a running ScrollTo loop sees it at its next
            // check.
            stopScrolling = true;
            UpgradeRule rule = null;
            switch (action.Id)
            {
                // Each upgrade action looks up the rule for action.Entity, scrolls to it without a
                // callback and then places the tutorial at the matching button. Close and Back
                // only place the tutorial, and any other id does nothing.
                case ActionId.StartUpgrade:
                    rule = Upgrades.UpgradeRule(action.Entity);
                    StartCoroutine(ScrollTo(rule, null));

                    ShowTutorialAtUpgradeOrUnlockButton(rule, action, tutorial.TextLocalizationKey);

                    break;
                case ActionId.SelectUpgrade:
                    rule = Upgrades.UpgradeRule(action.Entity);
                    StartCoroutine(ScrollTo(rule, null));

                    ShowTutorialAtSelectButton(rule, action, tutorial.TextLocalizationKey);

                    break;
                case ActionId.CollectUpgrade:
                    rule = Upgrades.UpgradeRule(action.Entity);
                    StartCoroutine(ScrollTo(rule, null));

                    ShowTutorialAtCollectButton(rule, action, tutorial.TextLocalizationKey);

                    break;
                case ActionId.HurryUpgrade:
                    rule = Upgrades.UpgradeRule(action.Entity);
                    StartCoroutine(ScrollTo(rule, null));

                    ShowTutorialAtSpeedupButton(rule, action, tutorial.TextLocalizationKey);
                    break;

                case ActionId.Close:
                    ShowTutorialAtCloseButton(action, tutorial.TextLocalizationKey);
                    break;
                case ActionId.Back:
                    ShowTutorialAtBackButton(action, tutorial.TextLocalizationKey);
                    break;
               
                default:
                    break;
            }
        }

        BarracksUnitEntry FindEntry(UpgradeRule rule)
        {
            // Compares each card's rule with ==, and returns null when no card holds the rule.
            // Rules that CreateList skips, such as ComingSoon rules or names starting with
            // Tutorial, never match.
            return entries.FindFirstOrDefault(entry => entry.UpgradeRule == rule);
        }

        private void OnUpgradeStarted(Upgrade obj)
        {
            // Refreshes cards in place without rebuilding the list, skipping null slots. The
            // started and completed handlers then call PlayTutorial; the collected handler does
            // not.
            for (int i = 0; i < entries.Count; i++)
            {
                BarracksUnitEntry entry = entries[i];
                if (entry != null)
                    entry.UpdateExistingData();
            }
            PlayTutorial();
        }

        private void OnUpgradeCompleted(Upgrade obj)
        {
            for (int i = 0; i < entries.Count; i++)
            {
                BarracksUnitEntry entry = entries[i];
                if (entry != null)
                    entry.UpdateExistingData();
            }
            PlayTutorial();
        }

        private void OnUgradeCollected(Upgrade obj)
        {
            for (int i = 0; i < entries.Count; i++)
            {
                BarracksUnitEntry entry = entries[i];
                if (entry != null)
                    entry.UpdateExistingData();
            }
        }

        private void Initialize(BarracksPanelContext context)
        {
            // The context texture goes both to the dialog background and to
            // InfoPanel.currentBackground.
            DialogPanel.Background.texture = context.Texture;
            InfoPanel.currentBackground = context.Texture;
            Location = context.Location;
            title.Key = "ENTITYUPGRADE_TITLE_UNIT";
            firstUnselected = null;
            // UpdateList refreshes the cards left from the previous opening, and then RecreateList
            // replaces them with a fresh set.
            UpdateList();

            RecreateList();

            if (firstUnselected != null)
            {
                StartCoroutine(ScrollTo(firstUnselected, null));
            }

            if (context.UpgradeRule != null)
            {
                if (context.ScrollInsta)
                {
                    // The layout is forced first because ScrollToInstant reads positions
                    // immediately, instead of waiting a frame like ScrollTo.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(contentPanel);
                    ScrollToInstant(context.UpgradeRule, context.ScrollDone);
                }
                else
                {
                    StartCoroutine(ScrollTo(context.UpgradeRule, context.ScrollDone));
                }
                // Cleared after use, so a context object left on the UI stack does not repeat the
                // same scroll and callback on the next Open.
                context.UpgradeRule = null;
                context.ScrollDone = null;
            }

            // Removed and then added, so repeated Initialize calls leave one subscription. A
            // consumed potion refreshes every card and the detail panels.
            LoginServer.PotionSuccessfullyConsumed -= UpdateList;
            LoginServer.PotionSuccessfullyConsumed += UpdateList;
        }

        private void CollectEntry(BarracksUnitEntry obj)
        {
            if (obj != null)
            {

            }
        }

        void ShowTutorialAtSelectButton(UpgradeRule upgradeRule, TutorialActionRule action, string text)
        {
        }

        void ShowTutorialAtCollectButton(UpgradeRule upgradeRule, TutorialActionRule action, string text)
        {
        }

        void ShowTutorialAtSpeedupButton(UpgradeRule upgradeRule, TutorialActionRule action, string text)
        {
        }

        void ShowTutorialAtUpgradeOrUnlockButton(UpgradeRule upgradeRule, TutorialActionRule action, string text)
        {
        }

        protected override void TurnOff()
        {
            base.TurnOff();
        }

        protected override void Toggle(bool toggle)
        {
            // Refreshes the cards before the base toggle runs.
            UpdateList();
            base.Toggle(toggle);
        }

        protected override void Close()
        {
            // Undoes the rules listener and the upgrade subscriptions added in Open; the handlers
            // added in Start remain.
            Rules.DeregisterRulesChangedListener(RecreateList);
            Upgrades.UpgradeStarted -= OnUpgradeStarted;
            Upgrades.UpgradeCompleted -= OnUpgradeCompleted;
            Upgrades.UpgradeCollected -= OnUpgradeCollected;
            base.Close();
        }

        private void OnUpgradeCollected(Upgrade obj)
        {
            UpdateList();
        }

        private void UpdateList()
        {
            // Unlike the event handlers, this loop has no null check, so entries must not contain
            // null.
            for (int i = 0; i < entries.Count; i++)
            {
                var entry = entries[i];

                entry.UpdateExistingData();
            }
            // Assigning UpgradeRule to itself passes the current rule back through the setter.
            // Stats with no rule are skipped.
            detailPanel.UpgradeRule = detailPanel.UpgradeRule;

            foreach (var stat in detailPanelStats)
            {
                if (stat.UpgradeRule != null)
                    stat.UpgradeRule = stat.UpgradeRule;
            }
        }

        private void DestroyList()
        {
            // The renderers that CreateList registered are cleared together with the cards. Each
            // GameObject goes back to the pool under entryPrefab, so PoolService.Get can hand it
            // out again.
            DialogPanel.ClearRenderers();
            for (int i = 0; i < entries.Count; i++)
            {
                var entry = entries[i];
                PoolService.Put(entryPrefab, entry.GameObject);
            }
            entries.Clear();
        }

        private void CreateList()
        {
            if (entryPrefab == null)
            {
                Log.ErrorNullRef(Name, "itemEntryPrefab", this);
                return;
            }

            hasSetOnce = true;

            if (!Singleton<Upgrades>.HasInstance())
                return;

            // Unit rules are filtered, sorted by Upgrades.SortUpgradeRule, then sorted by UnitSort
            // and reversed. The final order is therefore descending by level, then shards, then
            // experience, then name.
            var list = PlayerEntityService.AllOfType(UpgradeType.Unit).ToList();
            list.RemoveAll(rule => rule.ComingSoon);
            list.Sort(Upgrades.SortUpgradeRule);
            list.Sort(UnitSort);

            list.Reverse();

            entries = new List<BarracksUnitEntry>();

            for (int i = 0; i < list.Count; i++)
            {
                var rule = list[i];
                if (rule != null)
                {
                    // Rules whose names start with Tutorial, in any letter case, get no card.
                    if (rule.Name.StartsWith("Tutorial", StringComparison.OrdinalIgnoreCase))
                        continue;
                    // The card holds the rule that Rules.Upgrades stores under the same name, not
                    // the rule object from the sorted list.
                    var upgradeRule = Rules.Upgrades[rule.Name];

                    var upgrade = Upgrades.Instance.Upgrade(upgradeRule.UpgradedEntityName);

                    GameObject slot = entryPrefab;
                    var entry = PoolService.Get<BarracksUnitEntry>(slot, contentPanel);
                    object uiState = UIStack.Stack.GetContext(Scene.State);
                    entries.Add(entry);
                    entry.UpgradeRule = upgradeRule;
                    entry.UpdateExistingData();
                    DialogPanel.AddRenderer(detailPanel.MaterialEffect);
                }
            }
            // Resets the content to its origin and stops inertia, so a rebuilt list does not keep
            // an old offset or motion.
            scroll.content.localPosition = Vector3.zero;
            scroll.StopMovement();
        }

        /// <summary>
        /// Ascending comparer on level, then shards, then experience, then ordinal name. Example: A
        /// at level 3 and B at level 5 gives 3 - 5 = -2, so A sorts first; after CreateList
        /// reverses the list, B comes first.
        /// </summary>
        private int UnitSort(UpgradeRule ruleA, UpgradeRule ruleB)
        {
            var upgradeA = Upgrades.Instance.Upgrade(ruleA);
            var upgradeB = Upgrades.Instance.Upgrade(ruleB);

            if (upgradeA.Level == upgradeB.Level)
            {
                if (upgradeA.Shards == upgradeB.Shards)
                {
                    if (upgradeA.Experience == upgradeB.Experience)
                    {
                        return String.CompareOrdinal(upgradeA.UpgradeName, upgradeB.UpgradeName);
                    }
                    return upgradeA.Experience - upgradeB.Experience;
                }
                return upgradeA.Shards - upgradeB.Shards;
            }
            return upgradeA.Level - upgradeB.Level;
        }

        private void RecreateList()
        {
            DestroyList();
            CreateList();
        }

        public void ClickedEntry(UpgradeRule unit)
        {
            Upgrade upgrade = Upgrades.Instance.Upgrade(unit);
            if (upgrade.Unlockable)
            {
                // An unlockable unit opens NewUnitPanel with the dialog background and the unit's
                // shard sprite, and the list is rebuilt when that panel calls back. Any other unit
                // loads the upgrade scene over blackBackground's texture.
                newUnitPanel.Show(dialogPanel.Background.mainTexture, ShardSpriteRegistry.FindByName(unit.Name).Sprite, unit, () =>
                {
                    RecreateList();
                });
            }
            else
            {
                SceneService.LoadBarracksUpgrade(blackBackground.texture, unit, null, null);
            }
        }

        public void FlipCard()
        {
            // Flips the IsFront animator bool, so each call turns the card to its other side.
            cardAnim.SetBool("IsFront", !cardAnim.GetBool("IsFront"));
        }
    }
}
