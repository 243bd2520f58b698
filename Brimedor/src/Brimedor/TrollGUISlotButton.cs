/*
 * Shows one slot of the army selection screen: an icon for the assigned upgrade rule, a plus icon
 * when the slot is empty, a padlock when IsForced is set, and an optional tap hint. Clicks come
 * through the ButtonContent listener set in Start; a forced slot opens a banner popup instead of
 * raising ClickEvent. The play state machine listener keeps PrePlay, Ending and End matched to the
 * named states. Initialize refreshes the icon and hides the tap hint, so it should run after Rule
 * and IsForced are set.
 */
using Brimedor.Tutorial;
using System;
using Brimedor.Army;
using Brimedor.StateMachine;
using Brimedor.Style;
using Brimedor.UI;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using JetBrains.Annotations;

namespace Brimedor
{
    public class TrollGUISlotButton : BehaviourExt, IUpgradeRuleContainer
    {
        public Action<TrollGUISlotButton> ClickEvent;

        [SerializeField] GameObject content;

        [SerializeField] ButtonContent button;

        [SerializeField] TutorialSlotButtonElement tutorialElement;

        [SerializeField] FSMDesc playFSM;

        [SerializeField] UpgradeType upgradeType;

        [SerializeField] MegaImage image;

        [SerializeField] GameObject plusIcon;

        [SerializeField] GameObject padlockIcon;

        [SerializeField] GameObject tapIcon;

        [NonSerialized] UpgradeRule rule;

        /// <summary>
        /// When true, clicks show the forced banner, and a filled slot shows the padlock.
        /// </summary>
        public bool IsForced = false;

        [System.NonSerialized] bool started;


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
        /// Returns Progress.Full when no Stage exists, during army selection, or for an empty slot.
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
            started = true;

            // OnClick is wired through ButtonContent rather than through pointer interfaces.
            button.SetListener(OnClick);
        }

        void PlayFSMOnStateChanged(FSMDesc fsm, StateDesc stateDesc)
        {
            if (fsm != playFSM)
                return;

            PrePlay = stateDesc.Name == "Intro";
            Ending = stateDesc.Name == "Ending";
            End = stateDesc.Name == "Victory" || stateDesc.Name == "Defeat";
        }


        bool IsSelected
        {
            get { return !ArmySelection && ContainsContent && Panel != null && Panel.SelectedButton == this; }
        }

        void OnClick()
        {
            if (IsForced)
            {
                // The banner key is built from the upgrade type name in upper case; for example,
                // UpgradeType.Unit gives ARMYSELECT_FORCED_UNIT.
                SceneService.LoadBannerPopup("ARMYSELECT_FORCED_" + upgradeType.ToString().ToUpperInvariant(), -1f);
            }
            else
            {
                if (ClickEvent != null)
                {
                    ClickEvent(this);
                }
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
                        break;
                    default:
                        // Warchief leaves the name empty and so gets the empty-slot look with the
                        // plus icon; unknown types throw.
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Icons change only when image is assigned; plusIcon and padlockIcon are used without
            // null checks.
            if (!string.IsNullOrEmpty(spriteName) && image != null)
            {
                image.sprite = Brimedor.Village.UI.SlotIcon.Get(spriteName);
                image.gameObject.SetActive(true);
                plusIcon.SetActive(false);
                padlockIcon.SetActive(IsForced);
            }
            else if (image != null)
            {
                plusIcon.SetActive(true);
                padlockIcon.SetActive(false);
                image.gameObject.SetActive(false);
            }
        }

        public void ShowHandTap()
        {
            tapIcon.SetActive(true);
        }

        void HideHandTap()
        {
            tapIcon.SetActive(false);
        }

        public void Initialize()
        {
            UpdateSpriteName();
            // The tap hint always starts hidden, so ShowHandTap has to be called after Initialize
            // to show it.
            HideHandTap();
        }
    }
}
