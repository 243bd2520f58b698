/*
 * Shows one profile part in the village UI with a title, a description and a collect button. A
 * caller assigns ProfilePart and then calls UpdateLayout, which copies the part's localization
 * keys and count into the texts. UpdateLayout also enables collecting only when the part is
 * unlocked. Collect listeners, button interactivity and tutorial arrows are forwarded to the
 * collect button.
 */
namespace Brimedor.Village
{
    using Polyglot;
    using static Achievements;

    using TrollsModel;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class ProfilePartEntry : BehaviourExt
    {
        #region Fields

        [SerializeField]
        Animator animator;

        [SerializeField]
        private LocalizedText title;

        [SerializeField]
        private LocalizedText description;

        [SerializeField]
        private ButtonContent collectButton;

        [SerializeField]
        Image PartGraphic;

        #endregion

        #region Public Properties

        /// <summary>
        /// Must be set before UpdateLayout, which is the only place the entry reads it.
        /// </summary>
        public ProfilePart ProfilePart { get; set; }

        public Transform RewardTransform {
            get
            {
                return PartGraphic.transform;
            }
        }

        public bool CollectInteractable {
            get
            {
                return collectButton.Interactable;
            }
            set
            {
                collectButton.Interactable = value;
            }
        }

        #endregion

        #region Public Methods

        public void SetCollectListener(UnityAction action)
        {
            this.collectButton.SetListener(action);
        }

        public void UpdateLayout()
        {
            // Without a part the entry logs a warning and keeps its previous texts and button
            // state.
            if (this.ProfilePart == null)
            {
                Log.WarnNullRef("ProfilePart", "ProfilePart", this);
                return;
            }

            this.title.Key = this.ProfilePart.NameLocalizationKey;
            this.description.UpdateLayout(this.ProfilePart.DescLocalizationKey, this.ProfilePart.Count);
            // Overrides any earlier CollectInteractable value on each layout update.
            this.collectButton.Interactable = ProfilePart.IsUnlocked;
        }

        public void ShowTutorialAtCollectButton(TrollsModel.TutorialRules.TutorialActionRule action, string arrowTextLocalizationKey)
        {
            this.collectButton.ShowTutorial(null, action, arrowTextLocalizationKey);
        }

        #endregion
    }
}
