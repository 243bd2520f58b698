/*
 * In-game popup dialog run by a state machine. A caller sets the static Context, and when the
 * state opens, Initialize applies the title and message keys to localized labels and rebuilds one
 * button per key from a prefab. Clicking a button raises ButtonClicked with that key, which
 * reaches only the current context's callback, and then calls PopSelf.
 */
using Polyglot;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor
{
    public class SystemPopup : StateDialogSingleton<SystemPopup>
    {
        /// <summary>
        /// Holds the localization keys and the callback for one showing of the popup. The button
        /// keys are also the values passed to the callback.
        /// </summary>
        public class SystemPopupContext
        {
            public string TitleKey;
            public string MessageKey;
            public UnityAction<string> Callback;
            public string[] ButtonKeys;

            public SystemPopupContext(string titleKey, string messageKey, UnityAction<string> callback, string[] buttonKeys)
            {
                TitleKey   = titleKey;
                MessageKey = messageKey;
                Callback   = callback;
                ButtonKeys = buttonKeys;
            }
        }

        public static SystemPopupButtonEvent ButtonClicked = new SystemPopupButtonEvent();

        [SerializeField]
        private Brimedor.StateMachine.FSMState off;

        [SerializeField]
        private GameObject buttonPrefab;

        [SerializeField]
        private Transform buttonGrid;

        [SerializeField]
        private LocalizedText titleLabel;

        [SerializeField]
        private LocalizedText messageLabel;

        /// <summary>
        /// Because this is static, it must be set before the popup opens; Open reads whatever value
        /// it holds at that moment.
        /// </summary>
        public static SystemPopupContext Context { get; set; }

        protected override void Open()
        {
            base.Open();
            Initialize(Context);
        }

        private System.Collections.Generic.List<Button> Initialize(SystemPopupContext context)
        {
            var result = new System.Collections.Generic.List<Button>();

            if (context == null)
            {
                Log.ErrorNullRef("Popup", "context", this);
                return result;
            }

            if (ButtonClicked != null)
            {
                // Clearing first stops callbacks from earlier popups from firing on this popup's
                // clicks.
                ButtonClicked.RemoveAllListeners();
                ButtonClicked.AddListener(context.Callback);
            }

            if (titleLabel != null)
            {
                titleLabel.Key = context.TitleKey;
            }

            if (messageLabel != null)
            {
                messageLabel.Key = context.MessageKey;
            }

            if (buttonGrid == null)
            {
                Log.ErrorNullRef("Popup", "buttonGrid", this);
                return result;
            }
            // Old buttons are destroyed before the prefab check, so a missing prefab leaves the
            // grid empty.
            TransformHelper.DestroyChildren(buttonGrid);
            if (buttonPrefab == null)
            {
                Log.ErrorNullRef("Popup", "buttonPrefab", this);
                return result;
            }
            for (int index = 0; index < context.ButtonKeys.Length; index++)
            {
                var buttonKey = context.ButtonKeys[index];
                if (buttonKey == null)
                {
                    Log.ErrorNullRef("Popup", "context.ButtonKeys[" + index + "]", this);
                    // A null key is logged and skipped, so the popup can show fewer buttons than
                    // there are keys.
                    continue;
                }
                var iconInstance = TransformHelper.InstantiateChild(buttonGrid, buttonPrefab);
                var button = iconInstance.GetComponent<Button>();
                if (button != null)
                {
                    result.Add(button);
                    // The lambda captures buttonKey, which is declared inside the loop, so each
                    // button reports its own key.
                    button.onClick.AddListener(() => OnButtonClicked(buttonKey));
                }

                var labelText = iconInstance.GetComponentInChildren<LocalizedText>();
                if (labelText != null)
                {
                    labelText.Key = buttonKey;
                }
            }

            return result;
        }

        private void OnButtonClicked(string buttonText)
        {
            ButtonClicked.Invoke(buttonText);
            PopSelf();
        }
    }
}

public class SystemPopupButtonEvent : UnityEvent<string>
{
}
