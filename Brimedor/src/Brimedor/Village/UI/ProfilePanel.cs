/*
 * Shows the player's profile dialog: account id, warchief level, experience progress, guild fields
 * and the selected avatar visuals. On its first Open it subscribes to the profile's warchief
 * updates and to player-name changes, so the text refreshes while it is open, and every Open
 * refreshes text and visuals again. The click handlers open the rename and visual-selection
 * dialogs through SceneService with this panel's camera. Other handlers compose a feedback mail or
 * copy the account id to the clipboard.
 */
using System;
using System.Collections.Generic;

using DG.Tweening;

using Brimedor.StateMachine;

using Polyglot;

using TrollsModel;
using TrollsModel.Rules;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class ProfilePanel : StateDialogSingleton<ProfilePanel>
    {
        [SerializeField]
        private Camera panelCamera;

        [SerializeField]
        private Text accountIdField;

        [SerializeField]
        private Text levelField;

        [SerializeField]
        private Text experienceField;

        [SerializeField]
        private Text guildNameField;

        [SerializeField]
        private Text guildIdField;

        [SerializeField]
        private FSMDesc worldMapFSMDesc;

        [SerializeField]
        private StateDesc worldMapState;

        [SerializeField]
        private WarchiefAvatar warchief;

        [SerializeField]
        private Image selectIcon;

        [SerializeField]
        private Image selectFrame;

        [SerializeField]
        private Image selectBanner;

        [SerializeField]
        private Image selectColor;

        private bool dataRead;

        public bool ReadyToUse { get; set; }

        public Camera PanelCamera
        {
            get { return this.panelCamera; }
            set { this.panelCamera = value; }
        }

        protected override void Open()
        {
            // Subscription happens once per instance and is guarded by remove-then-add, so later
            // opens only refresh values.
            if (!this.dataRead)
            {
                ProfileDataSource.WarchiefUpdated -= this.SetProfileValues;
                ProfileDataSource.WarchiefUpdated += this.SetProfileValues;

                LoginServer.PlayerNameChanged -= this.SetAccountPlayer;
                LoginServer.PlayerNameChanged += this.SetAccountPlayer;

                this.SetProfileValues();
                this.dataRead = true;
            }

            base.Open();

            this.DialogPanel.Background.texture = UIStack.Stack.GetContext(this.Scene.State) as RenderTexture;

            this.SetProfileValues();
            this.SetGraphicalValues();
        }

        private void SetProfileValues()
        {
            this.SetAccountPlayer();
            this.warchief.SetValues();
        }

        /// <summary>
        /// Experience shows as progress within the current level: when the level is below the last
        /// entry of the level table, it is shown relative to the required experience of the level
        /// below.
        /// </summary>
        private void SetAccountPlayer()
        {
            this.accountIdField.text = ProfileDataSource.AccountId;
            this.levelField.text = Warchief.WarchiefLevel.ToString();

            // At or past the last index of the level table, a localized maximum text replaces the
            // progress numbers.
            if (Warchief.WarchiefLevel >= Rules.Warchief.Levels.Length - 1)
            {
                this.experienceField.text = Localization.Get("GENERIC_MAXIMUM");
            }
            else
            {
                // E.g. level 3 with required(3) = 500, required(2) = 300 and 380 experience shows
                // "80 / 200"; at level 1 or below the lower bound is 0.
                var curExp = Warchief.WarchiefExperience;
                var curLvlExp = WarchiefAvatar.GetRequiredExperience(Warchief.WarchiefLevel);
                var prevLvlExp = Warchief.WarchiefLevel > 1 ? WarchiefAvatar.GetRequiredExperience(Warchief.WarchiefLevel - 1) : 0;
                this.experienceField.text = string.Empty + (curExp - prevLvlExp) + " / " + (curLvlExp - prevLvlExp);
            }

            this.guildNameField.text = "Guild: " + ProfileDataSource.Instance.GuildName;
            this.guildIdField.text = "Guild ID: " + ProfileDataSource.Instance.GuildId;
        }

        public void OnCloseButton()
        {
            this.PopSelf();
        }

        public void OnNameClick()
        {
            SceneService.LoadChangeName(this.panelCamera);
        }

        public void OnIconClick()
        {
            SceneService.LoadWarchiefSelectIcon(this.panelCamera);
        }

        public void OnFrameClick()
        {
            SceneService.LoadWarchiefSelectFrame(this.panelCamera);
        }

        public void OnBannerClick()
        {
            SceneService.LoadWarchiefSelectBanner(this.panelCamera);
        }

        public void OnColorClick()
        {
            SceneService.LoadWarchiefSelectColor(this.panelCamera);
        }

        /// <summary>
        /// Builds a feedback mail whose body carries app version, account id, device model and
        /// operating system, and hands it to the platform's mail handler as a mailto link.
        /// </summary>
        public void OnFeedback()
        {
            string email = "feedback@game-studio.example";
            string subject = "Trolls vs Vikings 2 Feedback";
            string body = "Version: " + Application.version +
                "\nAccountID: " + ProfileDataSource.AccountId +
                "\nDevice: " + SystemInfo.deviceModel +
                "\nOperating System: " + SystemInfo.operatingSystem +
                "\n\n Please add your feedback below: \n\n";

            string url = "mailto:" + email + "?subject=" + WWW.EscapeURL(subject).Replace("+", "%20") + "&body=" + WWW.EscapeURL(body).Replace("+", "%20");
            Application.OpenURL(url);
        }

        public void OnCopyId()
        {
            GUIUtility.systemCopyBuffer = ProfileDataSource.AccountId;
        }

        /// <summary>
        /// Each preview image is set only when its reference exists and the stored index is below
        /// the option count, so an index past the end leaves the previous sprite or colour.
        /// </summary>
        private void SetGraphicalValues()
        {
            if (this.selectIcon && ProfileDataSource.Instance.IconOptions.Length > ProfileDataSource.Instance.IconIndex)
            {
                this.selectIcon.sprite = ProfileDataSource.Instance.IconOptions[ProfileDataSource.Instance.IconIndex];
            }

            if (this.selectFrame && ProfileDataSource.Instance.FramOptions.Length > ProfileDataSource.Instance.FrameIndex)
            {
                this.selectFrame.sprite = ProfileDataSource.Instance.FramOptions[ProfileDataSource.Instance.FrameIndex];
            }

            if (this.selectBanner && ProfileDataSource.Instance.BannerOptions.Length > ProfileDataSource.Instance.BannerIndex)
            {
                this.selectBanner.sprite = ProfileDataSource.Instance.BannerOptions[ProfileDataSource.Instance.BannerIndex].sprite;
            }

            if (this.selectColor && ProfileDataSource.Instance.ColorOptions.Length > ProfileDataSource.Instance.ColorIndex)
            {
                this.selectColor.color = ProfileDataSource.Instance.ColorOptions[ProfileDataSource.Instance.ColorIndex];
            }
        }
    }
}
