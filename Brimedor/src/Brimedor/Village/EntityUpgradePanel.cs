/*
 * Shows a scrollable dialog that lists upgrade rules of one upgrade type, with one pooled entry
 * per filtered rule, and keeps those entries in step with upgrade events and tutorial steps. Open
 * subscribes to rule and upgrade events and reads an EntityUpgradePanelContext from the UI stack.
 * Initialize then either rebuilds or refreshes the list, depending on whether the filters changed,
 * and scrolls to a requested rule. GetFilteredRules feeds both CreateList and UpdateList, and
 * entriesCount stores its count so that a changed count forces a rebuild. Close removes what Open
 * subscribed; the handlers added in Start stay attached.
 */
namespace Brimedor.Village {
  using StateMachine;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using TrollsModel;
  using TrollsModel.Rules;
  using TrollsModel.TutorialRules;
  using UI;
  using UnityEngine;
  using UnityEngine.EventSystems;
  using UnityEngine.UI;

  public class EntityUpgradePanel : StateDialogSingleton<EntityUpgradePanel> {
    [SerializeField] private FSMState fSMState;

    public FSMState FSMState {
      get {
        return fSMState;
      }
      set {
        fSMState = value;
      }
    }

    [FlagMask, SerializeField] private UpgradeType debugType;
    [RuleName("Upgrades", -1), SerializeField] private string debugScrollTo;
    [SerializeField] private Polyglot.LocalizedText title;
    [SerializeField] private RectTransform contentPanel;
    [SerializeField] private AnimationCurve scrollTween;
    [SerializeField] private GameObject entryPrefab;
    [SerializeField] private ScrollRect scroll;
    /// <summary>
    /// DoAction sets this to halt a ScrollTo animation in progress. Each ScrollTo clears it again
    /// just before it starts moving.
    /// </summary>
    private bool stopScrolling;
    [SerializeField] private float scrollTime = 0.5f;

    /// <summary>
    /// Holds entries in sorted rule order. Rules whose names start with "Tutorial" get no entry, so
    /// this count can be lower than entriesCount.
    /// </summary>
    private List<UpgradeEntry> entries = new List<UpgradeEntry>();
    [NonSerialized] private UpgradeType upgradeType;
    /// <summary>
    /// Counts every filtered rule, skipped "Tutorial" rules included, so UpdateList compares it
    /// with GetFilteredRules().Count rather than with entries.Count.
    /// </summary>
    private int entriesCount;
    /// <summary>
    /// The first entry not yet selected during army selection while free slots remain. Initialize
    /// clears it, lets the list code fill it, then scrolls to it.
    /// </summary>
    private UpgradeRule firstUnselected;

    /// <summary>
    /// Set by ScrollTo and ScrollToInstant to the requested rule even when no entry for it is
    /// found.
    /// </summary>
    public static UpgradeRule SelectedUpgrade {
      get;
      set;
    }

    public bool ShowAll {
      get;
      set;
    }
    private String[] ExcludeCategories { get; set; }
    private String[] KeepCategories { get; set; }

    /// <summary>
    /// Arrives through the UI stack. Initialize nulls UpgradeRule and ScrollDone after using them,
    /// so a later Initialize with the same context does not scroll or call back again.
    /// </summary>
    public class EntityUpgradePanelContext {
      /// <summary>
      /// The parameter order is keepCategories before excludeCategories, the reverse of the
      /// assignments below.
      /// </summary>
      public EntityUpgradePanelContext(bool army, Texture texture, LocationType locationType, UpgradeType type, bool showAll = false, UpgradeRule upgradeRule = null, bool scrollInsta = false, Action<UpgradeEntry> scrollDone = null, string[] keepCategories = null, string[] excludeCategories = null) {
        this.Army = army;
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

      public Texture Texture {
        get;
        set;
      }

      public bool ShowAll {
        get;
        set;
      }

      public UpgradeRule UpgradeRule {
        get;
        set;
      }

      public bool ScrollInsta {
        get;
        set;
      }

      public Action<UpgradeEntry> ScrollDone {
        get;
        set;
      }

      public LocationType Location {
        get;
        set;
      }

      public bool Army {
        get;
        set;
      }

      public UpgradeType Type {
        get;
        set;
      }

      public string[] ExcludeCategories;
      public string[] KeepCategories;
    }

    public UpgradeType UpgradeType {
      get {
        return upgradeType;
      }
      set {
        upgradeType = value;
      }
    }

    /// <summary>
    /// True only when every bit of type is set. With UpgradeType = Building|Unit, Unit gives true;
    /// with UpgradeType = Building, Building|Unit gives false.
    /// </summary>
    public bool IsUpgradeType(UpgradeType type) {
      return (UpgradeType & type) == type;
    }

    /// <summary>
    /// True when type shares at least one bit with UpgradeType. A zero type matches any panel type.
    /// </summary>
    public bool IsAnyUpgradeType(UpgradeType type) {
      return (UpgradeType & type) != 0 || type == 0;
    }

    /// <summary>
    /// Runs whenever the dialog gains or loses the top of the stack; UpdateList rebuilds the list
    /// if the rule count changed meanwhile.
    /// </summary>
    protected override void OnFocusChange(bool isOnTop) {
      UpdateList();
      base.OnFocusChange(isOnTop);
    }

    /// <summary>
    /// These static handlers only finish tutorial steps for Building-type upgrades.
    /// </summary>
    public override IEnumerator Start() {
      // Subscribes once, after the base start finishes. Close never removes these handlers, so
      // they also run while the panel is closed.
      yield return StartCoroutine(base.Start());
      Upgrades.UpgradeCollected += UpgradesOnUpgradeCollected;
      Upgrades.UpgradeCompleted += UpgradesOnUpgradeCompleted;
    }

    private void UpgradesOnUpgradeCompleted(Upgrade upgrade) {
      var upgradeRule = Upgrades.UpgradeRule(upgrade);
      // Events for upgrades with no known rule are ignored.
      if (upgradeRule != null && upgradeRule.Type == UpgradeType.Building && Tutorials.IsCurrentTutorialActionId(Location, ActionId.WaitForCompletedUpgrade)) {
        FinishCurrentTutorial();
      }
    }

    private void UpgradesOnUpgradeCollected(Upgrade upgrade) {
      var upgradeRule = Upgrades.UpgradeRule(upgrade);
      if (upgradeRule != null && upgradeRule.Type == UpgradeType.Building && Tutorials.IsCurrentTutorialActionId(Location, ActionId.CollectUpgrade)) {
        FinishCurrentTutorial();
      }
    }

    /// <summary>
    /// Collections of non-Building upgrades replay the tutorial instead.
    /// </summary>
    public void UpgradeCollectFinished(Upgrade upgrade) {
      // Counterpart of UpgradesOnUpgradeCollected, which handles only the Building case.
      var upgradeRule = Upgrades.UpgradeRule(upgrade);
      if (upgradeRule != null && upgradeRule.Type != UpgradeType.Building) {
        PlayTutorial();
      }
    }

    /// <summary>
    /// Any type other than exactly Building or Unit gets the spell title, including combined flags.
    /// </summary>
    private void UpdateTitle() {
      if (UpgradeType == UpgradeType.Building) {
        title.Key = "ENTITYUPGRADE_TITLE_BUILDING";
      } else if (UpgradeType == UpgradeType.Unit) {
        title.Key = "ENTITYUPGRADE_TITLE_UNIT";
      } else {
        title.Key = "ENTITYUPGRADE_TITLE_SPELL";
      }
    }

    /// <summary>
    /// Centres the entry in the viewport. Example: entry x 900, viewport 600, content 2000 gives x
    /// = 900 - 300 = 600, inside the range 0 to 1400, so the content anchor moves to -600. It reads
    /// positions at once, so Initialize forces a layout rebuild before calling it.
    /// </summary>
    private void ScrollToInstant(UpgradeRule rule, Action<UpgradeEntry> scrollDone) {
      SelectedUpgrade = rule;
      UpgradeEntry selected = FindEntry(rule);
      if (selected == null) {
        // When the entry is missing, scrollDone still gets null, so a caller waiting on the
        // callback is not left hanging.
        Log.WarnNullRef("EntityUpgrade", "Could not find entity upgrade for " + rule, this);
        if (scrollDone != null) {
          scrollDone(null);
        }
        return;
      }
      var targetX = selected.RectTransform.localPosition.x;
      var viewportWidth = scroll.viewport.rect.width;
      var contentWidth = contentPanel.rect.width;
      var left = 0f;
      var right = contentWidth - viewportWidth;
      var x = targetX - viewportWidth * .5f;
      x = Mathf.Clamp(x, left, right);
      var anchoredPosition = new Vector2(-x, contentPanel.anchoredPosition.y);
      contentPanel.anchoredPosition = anchoredPosition;
      if (scrollDone != null) {
        scrollDone(selected);
      }
    }

    private IEnumerator ScrollTo(UpgradeRule rule, Action<UpgradeEntry> scrollDone) {
      SelectedUpgrade = rule;
      UpgradeEntry selected = FindEntry(rule);
      if (selected == null) {
        Log.WarnNullRef("EntityUpgrade", "Could not find entity upgrade for " + rule, this);
        if (scrollDone != null) {
          scrollDone(null);
        }
        yield break;
      }
      // Waits one frame before reading positions, unlike ScrollToInstant, which relies on a forced
      // rebuild instead.
      yield return null;
      var targetX = selected.RectTransform.localPosition.x;
      var viewportWidth = scroll.viewport.rect.width;
      var contentWidth = contentPanel.rect.width;
      // Nothing moves when the content fits the viewport, but scrollDone is still called in that
      // case.
      if (contentWidth > viewportWidth) {
        var left = 0f;
        var right = contentWidth - viewportWidth;
        var x = targetX - viewportWidth * .5f;
        x = Mathf.Clamp(x, left, right);
        var anchoredPosition = new Vector2(-x, contentPanel.anchoredPosition.y);
        stopScrolling = false;
        var time = 0f;
        var from = contentPanel.anchoredPosition;
        // Ends after scrollTime seconds, once within 1 unit of the target, or when stopScrolling
        // is set. Example: with scrollTime 0.5, a frame at time 0.25 samples the curve at 0.5.
        while (time <= scrollTime) {
          if (Math.Abs(contentPanel.anchoredPosition.x - anchoredPosition.x) < 1) {
            break;
          }
          if (stopScrolling) {
            break;
          }
          contentPanel.anchoredPosition = Vector2.Lerp(from, anchoredPosition, scrollTween.Evaluate(time / scrollTime));
          yield return null;
          time += Time.deltaTime;
        }
        if (scrollDone != null) {
          scrollDone(selected);
        }
        yield break;
      }
      if (scrollDone != null) {
        scrollDone(selected);
      }
    }

    protected override void Open() {
      // Any rules change rebuilds the whole list.
      Rules.AddRulesChangedListener(RecreateList, false);
      // Each handler is removed before it is added, so opening again never subscribes it twice.
      Upgrades.UpgradeStarted -= OnUpgradeStarted;
      Upgrades.UpgradeStarted += OnUpgradeStarted;
      Upgrades.UpgradeCompleted -= OnUpgradeCompleted;
      Upgrades.UpgradeCompleted += OnUpgradeCompleted;
      Upgrades.UpgradeCollected -= OnUgradeCollected;
      Upgrades.UpgradeCollected += OnUgradeCollected;
      base.Open();
      var stateContext = UIStack.Stack.GetContext(Scene.State);
      var entityUpgradeContext = stateContext as EntityUpgradePanelContext;
      Initialize(entityUpgradeContext);
    }

    /// <summary>
    /// Stops any running scroll. Then, for upgrade-related steps, it starts a scroll to the
    /// tutorial's entity without waiting for it and highlights that entry's button at once. Actions
    /// not listed only stop the scroll.
    /// </summary>
    public override void DoAction(TutorialRule tutorial, TutorialActionRule action) {
      stopScrolling = true;
      UpgradeRule upgrade = null;
      switch (action.Id) {
      case ActionId.StartUpgrade:
        upgrade = Upgrades.UpgradeRule(action.Entity);
        StartCoroutine(ScrollTo(upgrade, null));
        ShowTutorialAtUpgradeOrUnlockButton(upgrade, action, tutorial.TextLocalizationKey);
        break;
      case ActionId.SelectUpgrade:
        upgrade = Upgrades.UpgradeRule(action.Entity);
        StartCoroutine(ScrollTo(upgrade, null));
        ShowTutorialAtSelectButton(upgrade, action, tutorial.TextLocalizationKey);
        break;
      case ActionId.CollectUpgrade:
        upgrade = Upgrades.UpgradeRule(action.Entity);
        StartCoroutine(ScrollTo(upgrade, null));
        ShowTutorialAtCollectButton(upgrade, action, tutorial.TextLocalizationKey);
        break;
      case ActionId.Close:
        ShowTutorialAtCloseButton(action, tutorial.TextLocalizationKey);
        break;
      case ActionId.Back:
        ShowTutorialAtBackButton(action, tutorial.TextLocalizationKey);
        break;
      }
    }

    private UpgradeEntry FindEntry(UpgradeRule rule) {
      // Matches with == on the rule and returns null for rules that have no entry, such as
      // filtered or "Tutorial" ones.
      return entries.FindFirstOrDefault(entry => entry.UpgradeRule == rule);
    }

    /// <summary>
    /// Refreshes every entry. The start tutorial step is finished only when the started upgrade
    /// belongs to a listed entry, while PlayTutorial runs either way.
    /// </summary>
    private void OnUpgradeStarted(Upgrade obj) {
      for (int i = 0; i < entries.Count; i++) {
        UpgradeEntry entry = entries[i];
        if (entry != null) {
          entry.UpdateExistingData();
          if (entry.Upgrade == obj && Tutorials.IsCurrentTutorialActionId(Location, ActionId.StartUpgrade)) {
            FinishCurrentTutorial();
          }
        }
      }
      PlayTutorial();
    }

    private void OnUpgradeCompleted(Upgrade obj) {
      for (int i = 0; i < entries.Count; i++) {
        UpgradeEntry entry = entries[i];
        if (entry != null) {
          entry.UpdateExistingData();
          if (entry.Upgrade == obj && Tutorials.IsCurrentTutorialActionId(Location, ActionId.WaitForCompletedUpgrade)) {
            FinishCurrentTutorial();
          }
        }
      }
      PlayTutorial();
    }

    /// <summary>
    /// A collect can end either a collect step or a wait-for-completion step. Unlike the other two
    /// handlers, this one does not call PlayTutorial.
    /// </summary>
    private void OnUgradeCollected(Upgrade obj) {
      for (int i = 0; i < entries.Count; i++) {
        UpgradeEntry entry = entries[i];
        if (entry != null) {
          entry.UpdateExistingData();
          if (entry.Upgrade == obj) {
            if (Tutorials.IsCurrentTutorialActionId(Location, ActionId.CollectUpgrade)) {
              FinishCurrentTutorial();
            } else if (Tutorials.IsCurrentTutorialActionId(Location, ActionId.WaitForCompletedUpgrade)) {
              FinishCurrentTutorial();
            }
          }
        }
      }
    }

    private void Initialize(EntityUpgradePanelContext context) {
      DialogPanel.Background.texture = context.Texture;
      UI.InfoPanel.currentBackground = context.Texture;
      Location = context.Location;
      // Old filter values are saved before they are overwritten, so the list is rebuilt only when
      // something changed. The category arrays are compared by reference, so a new array with the
      // same contents still forces a rebuild.
      bool showAll = ShowAll;
      ShowAll = context.ShowAll;
      UpgradeType upgradeType = UpgradeType;
      UpgradeType = context.Type;
      var oldKeepCategories = KeepCategories;
      KeepCategories = context.KeepCategories;
      var oldExcludeCategories = ExcludeCategories;
      ExcludeCategories = context.ExcludeCategories;
      UpdateTitle();
      // Cleared so that only a value found by this pass is scrolled to.
      firstUnselected = null;
      if (upgradeType != UpgradeType || showAll != ShowAll ||
          oldExcludeCategories != ExcludeCategories ||
          oldKeepCategories != KeepCategories) {
        RecreateList();
      } else {
        UpdateList();
      }
      // This scroll and the context's requested scroll can both be started; the requested one
      // starts later.
      if (firstUnselected != null) {
        StartCoroutine(ScrollTo(firstUnselected, null));
      }
      if (context.UpgradeRule != null) {
        if (context.ScrollInsta) {
          // Brings entry positions up to date so the instant scroll reads the correct positions.
          LayoutRebuilder.ForceRebuildLayoutImmediate(contentPanel);
          ScrollToInstant(context.UpgradeRule, context.ScrollDone);
        } else {
          StartCoroutine(ScrollTo(context.UpgradeRule, context.ScrollDone));
        }
        context.UpgradeRule = null;
        context.ScrollDone = null;
      }
    }

    private void ShowTutorialAtSelectButton(UpgradeRule upgradeRule, TutorialActionRule action, string text) {
      UpgradeEntry entry = FindEntry(upgradeRule);
      if (entry != null) {
        entry.ShowTutorialAtSelectButton(action, text);
      }
    }

    private void ShowTutorialAtCollectButton(UpgradeRule upgradeRule, TutorialActionRule action, string text) {
      UpgradeEntry entry = FindEntry(upgradeRule);
      if (entry != null) {
        entry.ShowTutorialAtCollectButton(action, text);
      }
    }

    private void ShowTutorialAtUpgradeOrUnlockButton(UpgradeRule upgradeRule, TutorialActionRule action, string text) {
      UpgradeEntry entry = FindEntry(upgradeRule);
      if (entry != null) {
        // Level 0 shows the unlock button, any other level the upgrade button.
        if (entry.Upgrade.Level == 0) {
          entry.ShowTutorialAtUnlockButton(action, text);
        } else {
          entry.ShowTutorialAtUpgradeButton(action, text);
        }
      }
    }

    protected override void TurnOff() {
      base.TurnOff();
    }

    protected override void Toggle(bool toggle) {
      base.Toggle(toggle);
    }

    /// <summary>
    /// Undoes the subscriptions made in Open.
    /// </summary>
    protected override void Close() {
      Rules.DeregisterRulesChangedListener(RecreateList);
      Upgrades.UpgradeStarted -= OnUpgradeStarted;
      Upgrades.UpgradeCompleted -= OnUpgradeCompleted;
      Upgrades.UpgradeCollected -= OnUgradeCollected;
      base.Close();
    }

    private void OnUpgradeCollected(Upgrade obj) {
      UpdateList();
    }

    /// <summary>
    /// A changed rule count causes a full rebuild. With an equal count, existing entries are only
    /// refreshed, even if the set of rules itself changed.
    /// </summary>
    private void UpdateList() {
      var rules = GetFilteredRules();
      if (rules.Count != entriesCount) {
        RecreateList();
        return;
      }
      entriesCount = rules.Count;
      // The army flag is read from the first entry, because CreateList sets it from the same
      // context on every entry.
      var selectFirstUnselected = entries.Count > 0 && entries[0].ArmySelection && !Army.ArmyService.AllSlotsUsed;
      for (int i = 0; i < entries.Count; ++i) {
        UpgradeEntry entry = entries[i];
        entry.UpdateExistingData();
        if (selectFirstUnselected && !entry.isSelected) {
          firstUnselected = entry.UpgradeRule;
          selectFirstUnselected = false;
        }
      }
    }

    /// <summary>
    /// Clears the renderers registered by CreateList, then returns each entry to the pool after
    /// letting it release its own state.
    /// </summary>
    private void DestroyList() {
      this.DialogPanel.ClearRenderers();
      for (int i = 0; i < entries.Count; ++i) {
        UpgradeEntry entry = entries[i];
        entry.Put();
        PoolService.Put(entryPrefab, entry.GameObject);
      }
      entries.Clear();
    }

    /// <summary>
    /// Does nothing when no Upgrades instance exists, which leaves the list empty and entriesCount
    /// unchanged.
    /// </summary>
    private void CreateList() {
      if (!Upgrades.HasInstance()) {
        return;
      }
      var rules = GetFilteredRules();
      entriesCount = rules.Count;
      bool selectFirstUnselected = false;
      for (int i = 0; i < rules.Count; ++i) {
        var rule = rules[i];
        // Skipped rules still count toward entriesCount.
        if (rule != null && rule.Name.StartsWith("Tutorial", StringComparison.OrdinalIgnoreCase)) {
          continue;
        }
        UpgradeEntry entry = PoolService.Get<UpgradeEntry>(entryPrefab, contentPanel);
        entries.Add(entry);
        var stateContext = UIStack.Stack.GetContext(Scene.State);
        var entityUpgradeContext = stateContext as EntityUpgradePanelContext;
        entry.ArmySelection = entityUpgradeContext != null && entityUpgradeContext.Army;
        // The entry gets the rule looked up by name in Rules.Upgrades, not the filtered instance.
        entry.UpgradeRule = (UpgradeRule)Rules.Upgrades[rule.Name];
        this.DialogPanel.AddRenderer(entry.MaterialEffect);
        // Checked only at index 0, so if the first rule is skipped, no first-unselected entry is
        // searched for in this pass.
        if (i == 0 && entry.ArmySelection && !Army.ArmyService.AllSlotsUsed) {
          selectFirstUnselected = true;
        }
        if (selectFirstUnselected && !entry.isSelected) {
          firstUnselected = entry.UpgradeRule;
          selectFirstUnselected = false;
        }
      }
      // A rebuilt list starts scrolled to its beginning, with any leftover scroll motion stopped.
      scroll.content.localPosition = Vector3.zero;
      scroll.StopMovement();
    }

    private List<UpgradeRule> GetFilteredRules() {
      // ShowAll picks every rule of the type, otherwise only selectable ones. ToList gives a new
      // list, so the removals below leave the service's collection untouched. Hidden army units
      // are removed only when ShowAll is off.
      var rules = (ShowAll ? PlayerEntityService.AllOfType(UpgradeType).ToList() : PlayerEntityService.Selectable(UpgradeType).ToList());
      rules.RemoveAll(rule => rule.IsUpgradeType(UpgradeType.BattleCampaign));
      ArmyRule currentArmyRule = Army.ArmyService.FindCurrentArmyRule;
      if (!ShowAll && currentArmyRule != null && currentArmyRule.HiddenUnits != null)
        rules.RemoveAll(rule => currentArmyRule.HiddenUnits.Contains(rule.Name));
      rules.Sort(Upgrades.SortUpgradeRule);
      rules.RemoveAll(rule => rule.ComingSoon);
      return rules;
    }

    /// <summary>
    /// Also registered as the rules-changed listener in Open.
    /// </summary>
    private void RecreateList() {
      DestroyList();
      CreateList();
    }
  }
}
