/*
 * One row in an account list. UpdateLayout copies a player's name, warchief level, gem count and
 * last update date into the row's text fields. It also wires the row's button so that a click
 * hands that same player to the AccountSelectionPanel singleton. Context keeps the player between
 * the layout call and the click, so UpdateLayout must run before the button can select anything.
 */
using Brimedor.Db;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor
{
    public class AccountEntry : BehaviourExt
    {
        [SerializeField]
        private Text accountName;

        [SerializeField]
        private Text currentGems;

        [SerializeField]
        private Text currentWarchiefLevel;

        [SerializeField]
        private Text lastUpdated;

        [SerializeField]
        private ButtonContent selectButton;

        public Text AccountName
        {
            get { return accountName; }
            set { accountName = value; }
        }

        public Text CurrentGems
        {
            get { return currentGems; }
            set { currentGems = value; }
        }

        public Text CurrentWarchiefLevel
        {
            get { return currentWarchiefLevel; }
            set { currentWarchiefLevel = value; }
        }

        public Text LastUpdated
        {
            get { return lastUpdated; }
            set { lastUpdated = value; }
        }

        public ButtonContent SelectButton
        {
            get { return selectButton; }
            set { selectButton = value; }
        }

        public DbPlayer Context { get; set; }

        public void UpdateLayout(DbPlayer dbPlayer)
        {
            Context = dbPlayer;

            AccountName.text        = dbPlayer.PlayerName;
            CurrentWarchiefLevel.text = "Warchief level: " + dbPlayer.Warchief.Level;
            // The gem count is read from Currencies at index 2, so that list needs at least three
            // entries.
            CurrentGems.text        = "Gems: " + dbPlayer.Currencies[2].Amount;
            LastUpdated.text        = dbPlayer.Updated.ToShortDateString();

            SelectButton.SetListener(OnClick);
        }

        private void OnClick()
        {
            Singleton<AccountSelectionPanel>.Instance.Select(Context);
        }
    }
}
