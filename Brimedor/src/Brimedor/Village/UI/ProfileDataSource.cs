/*
 * Exposes the player's profile data for UI code, reading it live from the LoginServer account and
 * writing changes both to the server and to the local account copy. The serialized option arrays
 * hold the icon, frame, banner and colour choices, and the visual index properties select among
 * them. Initialize subscribes to LoginServer.WarchiefUpdated once, and each update resets the
 * guild fields and re-raises the static WarchiefUpdated event that other UI listens to.
 */
using System;

using Brimedor.Db;

using TrollsModel;
using TrollsModel.Rules;

using UnityEngine;

namespace Brimedor.Village.UI
{
    public class ProfileDataSource : Singleton<ProfileDataSource>
    {
        [SerializeField] private Sprite[] iconOptions;
        [SerializeField] private Sprite[] frameOptions;
        [SerializeField] private WarchiefAvatar.WarchiefBanner[] bannerOptions;
        [SerializeField] private Color[] colorOptions;

        public static event Action WarchiefUpdated;

        public static int UnitExperienceIncrease;

        private bool dataRead;

        /// <summary>
        /// Empty when no LoginServer instance or account exists, so callers can display it before
        /// login.
        /// </summary>
        public static string AccountId
        {
            get { return LoginServer.HasInstance() && LoginServer.Instance.Account != null ? LoginServer.Instance.Account._id : string.Empty; }
        }

        public string GuildName { get; private set; }

        public string GuildId { get; private set; }

        /// <summary>
        /// Sends the visual kind as its integer value together with the chosen index through the
        /// SetWarchiefVisuals server call.
        /// </summary>
        private void SetWarchiefVisuals(WarchiefVisualType type, int value)
        {
            var request = new WarchiefVisualsRequest
            {
                What = (int)type,
                Value = value
            };

            LoginServer.Execute("SetWarchiefVisuals", request);
        }

        /// <summary>
        /// Reads "Player" when there is no server instance or account. The setter assumes both
        /// exist: it requests the rename first and then updates the local name.
        /// </summary>
        public string UserName
        {
            get { return LoginServer.HasInstance() && LoginServer.Instance.Account != null ? LoginServer.Instance.Account.PlayerName : "Player"; }
            set
            {
                LoginServer.Instance.RenameAccount(value);
                LoginServer.Instance.Account.PlayerName = value;
            }
        }

        /// <summary>
        /// All four index getters return 0 when not logged in or when the account is null. Each
        /// setter sends the change to the server and then writes it to the local account, so the
        /// getter reflects it straight away.
        /// </summary>
        public int IconIndex
        {
            get { return LoginServer.LoggedIn ? LoginServer.Instance.Account?.WarchiefVisuals.WarchiefIcon ?? 0 : 0; }
            set
            {
                this.SetWarchiefVisuals(WarchiefVisualType.Icon, value);
                LoginServer.Instance.Account.WarchiefVisuals.WarchiefIcon = value;
            }
        }

        public int FrameIndex
        {
            get { return LoginServer.LoggedIn ? LoginServer.Instance.Account?.WarchiefVisuals.WarchiefFrame ?? 0 : 0; }
            set
            {
                this.SetWarchiefVisuals(WarchiefVisualType.Frame, value);
                LoginServer.Instance.Account.WarchiefVisuals.WarchiefFrame = value;
            }
        }

        public int BannerIndex
        {
            get { return LoginServer.LoggedIn ? LoginServer.Instance.Account?.WarchiefVisuals.WarchiefBanner ?? 0 : 0; }
            set
            {
                this.SetWarchiefVisuals(WarchiefVisualType.Banner, value);
                LoginServer.Instance.Account.WarchiefVisuals.WarchiefBanner = value;
            }
        }

        public int ColorIndex
        {
            get { return LoginServer.LoggedIn ? LoginServer.Instance.Account?.WarchiefVisuals.WarchiefColour ?? 0 : 0; }
            set
            {
                this.SetWarchiefVisuals(WarchiefVisualType.Colour, value);
                LoginServer.Instance.Account.WarchiefVisuals.WarchiefColour = value;
            }
        }

        public Sprite[] IconOptions { get { return this.iconOptions; } }

        public Sprite[] FramOptions { get { return this.frameOptions; } }

        public WarchiefAvatar.WarchiefBanner[] BannerOptions { get { return this.bannerOptions; } }

        public Color[] ColorOptions { get { return this.colorOptions; } }

        /// <summary>
        /// Guarded by dataRead so the subscription is made only once. The handler also runs
        /// immediately, so listeners and guild fields start in a known state.
        /// </summary>
        protected override void Initialize()
        {
            if (this.dataRead)
            {
                return;
            }

            LoginServer.WarchiefUpdated += OnWarchiefUpdated;
            OnWarchiefUpdated();
            this.dataRead = true;
        }

        /// <summary>
        /// Guild name and id are always reset to empty here before listeners are notified.
        /// </summary>
        private void OnWarchiefUpdated()
        {
            this.GuildName = string.Empty;
            this.GuildId = string.Empty;

            NotifyWarchiefUpdated();
        }

        private void NotifyWarchiefUpdated()
        {
            if (WarchiefUpdated != null)
            {
                WarchiefUpdated();
            }
        }
    }
}
