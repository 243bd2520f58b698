/*
 * Drives one in-battle card slot: it shows the slot's upgrade icon, its cost or remaining unit
 * charges, and a cooldown fill with a countdown, and it feeds pointer and game state into Animator
 * parameters every frame. Affordability is cached, and it is refreshed only in Start, when the
 * play state machine changes state, or when the stage's apparent mojo changes; cooldown values are
 * re-cached on every Update. Pointer down, up and click arrive through the public BaseEventData
 * methods, pass through OnPress and OnClick, and end in the PressEvent, ReleaseEvent and
 * ClickEvent delegates. Rule must be assigned before Initialize, and Initialize needs a live
 * Stage.
 */
using System;
using System.Collections.Generic;
using Brimedor.Army;
using Brimedor.StateMachine;
using Brimedor.Style;
using Brimedor.Tutorial;
using Brimedor.UI;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using JetBrains.Annotations;

namespace Brimedor
{
    public class SlotButton : BehaviourExt, IUpgradeRuleContainer,
                              IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Raised by OnClick only for an interactable, enabled button that is active in the
        /// hierarchy, is not recharging, and whose pointer did not leave between press and click.
        /// </summary>
        public Action<SlotButton> ClickEvent;
        /// <summary>
        /// Raised on press only after the recharge and affordability checks in OnPress pass.
        /// </summary>
        public Action<SlotButton> PressEvent;
        /// <summary>
        /// Raised on every release that gets past the interactable and enabled checks in OnPress;
        /// there is no recharge or cost check.
        /// </summary>
        public Action<SlotButton> ReleaseEvent;

        /// <summary>
        /// Toggled off and on by UpdateMask after sprite or play-state changes.
        /// </summary>
        [SerializeField]
        Mask mask;

        [SerializeField]
        GameObject content;

        [SerializeField]
        Animator animator;

        [SerializeField]
        TutorialSlotButtonElement tutorialElement;

        [SerializeField]
        FSMDesc playFSM;

        [SerializeField]
        UpgradeType upgradeType;

        [SerializeField]
        MegaImage image;

        /// <summary>
        /// Receives the same sprite as image, so the cooldown overlay matches the icon.
        /// </summary>
        [SerializeField]
        Image cooldownImage;

        [SerializeField]
        Text cooldownText;

        [SerializeField]
        Sprite armySelectionEmpty;

        [SerializeField]
        GameObject cost;

        [SerializeField]
        IntLabel costLabel;

        [SerializeField]
        StyledText costStyle;

        [SerializeField]
        GameObject unitChargesCost;

        [SerializeField]
        IntLabel unitChargesCostLabel;

        /// <summary>
        /// A null rule makes EntityName null, so the slot counts as empty: its cost is 0, it never
        /// recharges and it shows the armySelectionEmpty sprite.
        /// </summary>
        [NonSerialized]
        UpgradeRule rule;

        /// <summary>
        /// -1 means the stage has no unit charge table, so the slot has no charge limit; any other
        /// value is the number of charges left, shown in unitChargesCostLabel.
        /// </summary>
        private int unitCharge = -1;

        private bool charged;

        [NonSerialized]
        bool started;

        /// <summary>
        /// Read through CanAffordCard and refreshed only by CacheCanAfford, not every frame.
        /// </summary>
        [NonSerialized]
        bool canAffordCardCache = false;

        /// <summary>
        /// Every non-null image in this list gets its fillAmount set to the cooldown progress.
        /// </summary>
        [SerializeField]
        List<Image> cooldowns;

        /// <summary>
        /// 0 means ready; a value in (0, 1] is the fraction of the recharge still to go, as
        /// computed by GetCooldownProgress.
        /// </summary>
        private float cachedCooldownProgress;
        private int cachedCooldownTimeLeft;

        public bool interactable = true;

        private bool isPointerInside;
        private bool isPointerDown;
        private bool isPointerUp;
        /// <summary>
        /// Set when the pointer exits and cleared on pointer down, so a click that follows a drag
        /// off the button is ignored.
        /// </summary>
        private bool hasLeft;


        public EntitySlotPanel Panel { get; set; }

        public UpgradeType UpgradeType
        {
            get { return upgradeType; }
            set { upgradeType = value; }
        }

        public string EntityName
        {
            get { return Rule != null ? Rule.UpgradedEntityName : null; }
        }

        public UpgradeRule Rule
        {
            get { return rule; }
            set { rule = value; }
        }

        public int Index { get; set; }

        bool ContainsContent
        {
            get { return EntityName != null; }
        }

        public bool ArmySelection { get; set; }

        public bool PrePlay { get; set; }

        public bool Ending { get; set; }

        public bool End { get; set; }

        /// <summary>
        /// Reports Full for army selection, for an empty slot, or when no Stage exists, so
        /// GameState is queried only when a Stage exists and a rule is assigned.
        /// </summary>
        Progress RechargeProgress
        {
            get
            {
                return !ArmySelection && ContainsContent && PausableSingleton<Stage>.HasInstance()
                           ? GameState.GetRechargeProgress(Rule)
                           : Progress.Full;
            }
        }

        /// <summary>
        /// Uses the same guards as RechargeProgress and is true while the GameState recharge for
        /// this rule is not Done; it blocks both clicks and presses.
        /// </summary>
        public bool IsRecharging
        {
            get
            {
                return !ArmySelection && ContainsContent && PausableSingleton<Stage>.HasInstance()
                       && !GameState.GetRechargeProgress(Rule).Done;
            }
        }

        [UsedImplicitly]
        protected void Start()
        {
            FSMService.AddStateChangedListener(PlayFSMOnStateChanged, playFSM);
            // Update does nothing until this flag is set, so the animator is not driven before the
            // state listener is registered.
            started = true;

            // The mojo subscription is skipped when no Stage exists, but CacheCanAfford below
            // still dereferences the Stage unless ArmySelection is set or the slot is empty.
            if(PausableSingleton<Stage>.HasInstance())
                PausableSingleton<Stage>.Instance.Mojo.ApparentChanged += OnApparentMojoChanged;

            CacheCanAfford();
        }

        void PlayFSMOnStateChanged(FSMDesc fsm, StateDesc stateDesc)
        {
            if (fsm != playFSM)
                return;

            // Only these state names matter: Intro sets PrePlay, Ending sets Ending, and Victory
            // or Defeat set End; any other state clears all three.
            PrePlay = stateDesc.Name == "Intro";
            Ending = stateDesc.Name == "Ending";
            End = stateDesc.Name == "Victory" || stateDesc.Name == "Defeat";

            CacheCanAfford();
            // Passing false refreshes the cached cooldown without the CooldownFinished trigger and
            // sound.
            CacheCooldown(false);

            UpdateMask();
        }

        void OnApparentMojoChanged(int mojo, bool immediate)
        {
            CacheCanAfford();
        }

        void CacheCanAfford()
        {
            // Army selection always counts as affordable and an empty slot never does; otherwise
            // the Stage decides for the current Rule.
            canAffordCardCache = ArmySelection || (EntityName != null && PausableSingleton<Stage>.Instance.CanAfford(Rule));
        }

        bool IsSelected
        {
            get { return !ArmySelection && ContainsContent && Panel != null && Panel.SelectedButton == this; }
        }

        bool CanAfford()
        {
            return ArmySelection
                   || (ContainsContent && CanAffordCard);
        }

        [UsedImplicitly]
        public void Update()
        {
            if(!started)
                return;

            // Pressed, Highlighted and Normal exclude one another, and all three are false when
            // the slot is selected or not interactable, which Disabled reports. Active is false
            // for empty slots and during the intro, ending and end states.
            bool selected = IsSelected;
            animator.SetBool("Active", ContainsContent && !PrePlay && !Ending && !End);
            animator.SetBool("Selected", selected);
            animator.SetFloat("Cooldown", cachedCooldownProgress);
            animator.SetBool("Pressed", !selected && interactable && isPointerDown);
            animator.SetBool("Highlighted", !selected && interactable && isPointerInside && !isPointerDown);
            animator.SetBool("Normal", !selected && interactable && !isPointerDown && !isPointerInside);
            animator.SetBool("Disabled", !interactable);
            animator.SetBool("CanAfford", CanAfford());

            UpdateState();
        }

        void UpdateState()
        {
            // Passing true lets the finish trigger fire on the frame the recharge completes.
            CacheCooldown(true);

            UpdateCooldown(cachedCooldownProgress, cachedCooldownTimeLeft);

            // Charges are re-read only when Initialize found a charge table for this slot.
            if (unitCharge != -1) UpdateUnitCharge();
        }

        public bool CanBeUsed()
        {
            // The slot is usable with no charge limit or with at least one charge left; a count of
            // 0 or below blocks it.
            if (unitCharge == -1 || unitCharge > 0) return true;

            return false;
        }

        void CacheCooldown(bool playEffect)
        {
            // oldProgress holds the progress computed now; the previous frame's value stays in
            // cachedCooldownProgress until the assignment below.
            float oldProgress = GetCooldownProgress();

            // Fires once, when the progress drops to 0 from a positive cached value: for example
            // 0.1 last frame and 0 now plays the trigger and the off-cooldown sound for
            // UpgradeType.
            if (playEffect && oldProgress <= 0f && cachedCooldownProgress > 0f)
            {
                animator.SetTrigger("CooldownFinished");
                Singleton<Sound>.Instance.PlayOffCooldown(UpgradeType);
            }

            cachedCooldownProgress = oldProgress;
            this.cachedCooldownTimeLeft = GetCooldownTimeLeft();
        }

        void UpdateCooldown(float amount, float timeleft)
        {

            if (cooldownText != null)
            {
                string cooldownString = string.Empty;
                // With zero seconds left the label is empty rather than showing 0.
                if (timeleft > 0)
                {
                    cooldownString = "" + timeleft;
                }
                cooldownText.text = cooldownString;
            }

            for (int i = 0; i < cooldowns.Count; i++)
            {
                var cd = cooldowns[i];
                // fillAmount is written only when it differs by more than Mathf.Epsilon, which
                // skips repeated assignments each frame.
                if (cd != null && Mathf.Abs(cd.fillAmount - amount) > Mathf.Epsilon)
                    cd.fillAmount = amount;
            }
        }

        void UpdateSpriteName()
        {
            string spriteName = string.Empty;
            if (rule != null)
            {
                switch (rule.Type)
                {
                    case UpgradeType.Spell:
                    case UpgradeType.Ultimate:
                        spriteName = SpellService.GetIconName(rule);
                        break;
                    case UpgradeType.Unit:
                        spriteName = UnitService.GetIconName(rule);
                        break;
                    case UpgradeType.Warchief:
                        // Warchief leaves the name empty, so the armySelectionEmpty sprite is
                        // used; any unlisted type throws.
                        break;
                        
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            var sprite = !string.IsNullOrEmpty(spriteName)
                             ? SlotIcon.Get(spriteName)
                             : armySelectionEmpty;
            if (image != null)
            {
                image.sprite = sprite;
            }
            if (cooldownImage != null)
            {
                cooldownImage.sprite = sprite;
            }
            UpdateMask();
        }

        void UpdateMask()
        {
            if (mask == null) return;

            // Turning the Mask off and on runs its disable and enable handling again, so the mask
            // is reapplied after the sprite or state changes.
            mask.enabled = false;
            mask.enabled = true;
        }

        void UpdateLabel()
        {
            // No rule shows a cost of 0; Warchief and any other type also fall through to 0.
            if (rule == null)
            {
                UpdateCost(0);
                return;
            }
            switch (rule.Type)
            {
                case UpgradeType.Spell:
                case UpgradeType.Ultimate:
                    UpdateCost(SpellService.GetCost(rule));
                    break;
                case UpgradeType.Unit:
                    UpdateCost(UnitService.GetCost(rule));
                    break;
                default:
                    UpdateCost(0);
                    break;
            }
        }

        void UpdateCost(int cost)
        {
            if (costLabel != null) costLabel.Value = cost;
        }

        int GetCooldownTimeLeft()
        {
            var p = RechargeProgress;
            // A Percent outside [0, 1) reports 0 seconds. TimeLeft is rounded half up: 2.4 gives 2
            // and 2.5 gives 3.
            if (p.Percent >= 0f && p.Percent < 1f)
            {
                return (int)(p.TimeLeft + 0.5f);
            }
            return 0;
        }

        float GetCooldownProgress()
        {
            var p = RechargeProgress;
            if (p.Percent >= 0f && p.Percent < 1f)
            {
                // Turns completion into the remaining fraction: a Percent of 0.25 gives 0.75, so
                // the fill shrinks as the recharge goes on.
                return 1f - p.Percent;
            }
            return 0f;
        }

        public bool CanAffordCard
        {
            get { return canAffordCardCache; }
        }

        /// <summary>
        /// Call after Rule is set. It sets the icon and the cost, then reads the charge table,
        /// which needs a Stage instance and, when a table exists, an entry for Rule.Name.
        /// </summary>
        public void Initialize()
        {
            UpdateSpriteName();
            UpdateLabel();

            unitCharge = -1;
            if (PausableSingleton<Stage>.Instance.unitCharges != null)
            {
                // Index 1 of the entry is taken as the starting charge count; UpdateUnitCharge
                // later subtracts index 0 from it.
                unitCharge = PausableSingleton<Stage>.Instance.unitCharges.units[Rule.Name][1];
                unitChargesCostLabel.Value = unitCharge;
            }
            // Shows the charge counter when charges apply and the cost display otherwise.
            if (unitChargesCost != null) unitChargesCost.SetActive(unitCharge != -1);
            if (cost != null) cost.SetActive(unitCharge == -1);
        }

        void UpdateUnitCharge()
        {
            int[] unitChargesInfo = PausableSingleton<Stage>.Instance.unitCharges.units[Rule.Name];
            // Charges left are entry[1] minus entry[0]; for example, an entry of {2, 5} leaves 3.
            unitCharge = unitChargesInfo[1] - unitChargesInfo[0];
            unitChargesCostLabel.Value = unitCharge;
        }

        public TutorialSlotButtonElement TutorialElement
        {
            get { return tutorialElement; }
        }

        public bool Free { get; set; }

        #region Events

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            isPointerInside = true;
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
            hasLeft = true;
        }

        /// <summary>
        /// These BaseEventData handlers are not part of the interfaces this class implements, so
        /// they run only when something calls them directly; each does nothing while the button is
        /// not interactable.
        /// </summary>
        public void OnPointerDown(BaseEventData eventData)
        {
            if(interactable)
            {
                OnPress(true);
                // A new press clears hasLeft, so only an exit after this press can cancel the
                // click.
                hasLeft = false;

                isPointerDown = true;
                isPointerUp = false;
            }
        }

        public void OnPointerUp(BaseEventData eventData)
        {
            if(interactable)
            {
                OnPress(false);

                isPointerDown = false;
                isPointerUp = true;
            }
        }

        public void OnPointerClick(BaseEventData eventData)
        {
            if(interactable)
            {
                if (hasLeft) return;
                OnClick();
            }
        }

        void OnClick()
        {
            if (!interactable) return;

            if (!enabled || !gameObject.activeInHierarchy)
                return;

            if (IsRecharging)
                return;
            
            if (ClickEvent != null)
            {
                ClickEvent(this);
            }
        }
            
        public void OnPress(bool isPressed)
        {
            if (!interactable) return;

            if (!enabled || !gameObject.activeInHierarchy)
                return;

            if(isPressed)
            {
                // IsRecharging implies a non-null rule, so rule.Type can be read here; units get
                // the troll cooldown tip and other types the spell tip, each shown for 2 seconds.
                if (IsRecharging)
                {
                    if (rule.Type == UpgradeType.Unit)
                    {
                        Singleton<TutorialController>.Instance.ShowTipsLimitedByTime(2f, "TUTORIAL_COOLDOWN_TROLL");
                    }
                    else
                    {
                        Singleton<TutorialController>.Instance.ShowTipsLimitedByTime(2f, "TUTORIAL_COOLDOWN_SPELL");
                    }
                    return;
                }
                // An unaffordable empty slot shows no tip; units report missing mojo and other
                // types missing gems. In both blocked cases PressEvent is not raised.
                if (!CanAffordCard)
                {
                    if (rule == null) return;
                    if (rule.Type == UpgradeType.Unit)
                    {
                        Singleton<TutorialController>.Instance.ShowTipsLimitedByTime(2f, "TUTORIAL_NOT_ENOUGH_MOJO");
                    }
                    else
                    {
                        Singleton<TutorialController>.Instance.ShowTipsLimitedByTime(2f, "TUTORIAL_NOT_ENOUGH_GEMS");
                    }
                    return;
                }
                if (PressEvent != null)
                {
                    PressEvent(this);
                }
            }
            else
            {
                if (ReleaseEvent != null)
                {
                    ReleaseEvent(this);
                }
            }
        }

        #endregion

        public void AnimateFocus()
        {
            animator.SetTrigger("Focus");
        }

        /// <summary>
        /// Hides the content and disables the Animator; Update keeps running and still writes the
        /// parameters.
        /// </summary>
        public void SetActive(bool active)
        {
            animator.enabled = active;
            content.SetActive(active);
        }
    }
}
