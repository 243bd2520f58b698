/*
 * Lets the player pick an account name. UpdateLayout sets up the input field: a per-character
 * filter, listeners for edit-end and value-change, and a starting value of the current account
 * name or a random adjective-plus-noun name. While typing, the confirm button is enabled only when
 * the text passes the length and reserved-name check. Confirming a valid name, by ending the edit
 * or pressing the button, finishes the current tutorial, asks LoginServer to rename the account,
 * then sends VillageFSM to its Off state.
 */
using Brimedor.StateMachine;
using Polyglot;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor
{
    public class AccountNamePanel : StateDialogSingleton<AccountNamePanel>
    {
        [SerializeField]
        private LocalizedText title;

        [SerializeField]
        private InputField nameInput;

        [SerializeField]
        private ButtonContent button;

        public LocalizedText Title
        {
            get { return title; }
            set { title = value; }
        }

        public InputField NameInput
        {
            get { return nameInput; }
            set { nameInput = value; }
        }

        public ButtonContent Button
        {
            get { return button; }
            set { button = value; }
        }

        private void UpdateLayout()
        {
            if (Title != null)
            {
                Title.Key = "NAME_TITLE";
            }

            // Runs once per typed character; returning '\0' makes the InputField drop that
            // character.
            NameInput.onValidateInput = ValidateInput;
            NameInput.text = SuggestedPlayerName;

            // Clearing the listeners before adding stops handlers from stacking if the layout is
            // set up more than once.
            NameInput.onEndEdit.RemoveAllListeners();
            NameInput.onEndEdit.AddListener(OnValueConfirmed);

            NameInput.onValueChanged.RemoveAllListeners();
            NameInput.onValueChanged.AddListener(OnValueChanged);

            // The text was assigned before this listener was attached, so the button state is
            // synced by an explicit call here.
            OnValueChanged(NameInput.text);
            Button.SetListener(OnValueConfirmed);
        }

        private static string SuggestedPlayerName
        {
            get
            {
                // With no account, the suggestion is empty, which leads to a random name below.
                string suggestion = Singleton<LoginServer>.Instance.Account != null ?
                    Singleton<LoginServer>.Instance.Account.PlayerName : string.Empty;

                // "Player" counts as an unset default, the same name the string check rejects.
                if (string.IsNullOrEmpty(suggestion) || suggestion == "Player")
                {
                    string[] adjectives = { "Bark", "Black", "Boil", "Brown",
                        "Cross", "Dig",
                        "Fast", "Flap", "Green", "Grey", "Grim", "Grunt", "Gargle",
                        "Hag", "Hard", "Hex", "Hurt",
                        "Jiggle",
                        "Long", "Loop",
                        "Mad",
                        "Quick",
                        "Short", "Scar", "Squint", "Slap", "Slow", "Smart", "Snag", "Squeak", "Smack", "Sneak",
                        "Tough", "Troll",
                        "Under",
                        "Warp", "Wart", "Weird", "Wiggle", "Worm", "Wry"
                    };

                    string[] nouns = { "bark", "bat", "bear", "belt", "bird", "boil", "brush",
                        "cut",
                        "ear", "eye",
                        "feet", "fart", "finger", "foot",
                        "grin", "gut",
                        "hand",
                        "nail", "nap", "nose",
                        "pelt",
                        "ring", "rock", "rune",
                        "scar", "scream", "shout", "skin", "slap", "slate", "sling", "smile", "snail", "stomp", "stone",
                        "tooth", "twig",
                        "wart", "welt", "worm"
                    };

                    // The int overload of Random.Range excludes its max, so each index stays
                    // within its array; for example, indices 1 and 0 give "Blackbark".
                    suggestion = adjectives[UnityEngine.Random.Range(0, adjectives.Length)] + nouns[UnityEngine.Random.Range(0, nouns.Length)];
                }

                return suggestion;
            }
        }

        /// <summary>
        /// Characters removed as they are typed; see the char overload of ValidateInput.
        /// </summary>
        private static readonly char[] escapedCharacters = { '\'', '"', '<', '>', '*', '@', '#', '¤', '$', '£', '~', '^', '%', '&', '/', '\\', '{', '}', '?', '+', '-' };

        private char ValidateInput(string text, int charindex, char addedChar)
        {
            if (escapedCharacters.Contains(addedChar))
            {
                addedChar = '\0';
            }

            return addedChar;
        }

        private void OnValueChanged(string playerName)
        {
            if (Button != null)
            {
                Button.Interactable = ValidateInput(playerName);
            }
            else
            {
                Log.ErrorNullRef("AccountName", "Button", this);
            }
        }

        private bool ValidateInput(string text)
        {
            // For example, with a character limit of 12, "Bo" fails as too short, "PLAYER" fails
            // because the compare ignores case, and "Bob" passes.
            return !string.IsNullOrEmpty(text) && text.Length >= 3 && text.Length <= NameInput.characterLimit && !text.Equals("Player", StringComparison.InvariantCultureIgnoreCase);
        }

        private void OnValueConfirmed(string playerName)
        {
            if (ValidateInput(playerName))
            {
                // The tutorial is finished before the rename request and the state change.
                FinishCurrentTutorial();
                Singleton<LoginServer>.Instance.RenameAccount(playerName);
                FSMService.Go("VillageFSM", "Off");
            }
        }

        /// <summary>
        /// A parameterless overload so the button can confirm using the current field text.
        /// </summary>
        private void OnValueConfirmed()
        {
            OnValueConfirmed(NameInput.text);
        }
    }
}
