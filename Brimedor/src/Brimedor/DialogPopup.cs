/*
 * Shows a modal dialog whose texts and button callbacks come from the static Context. A caller
 * must set Context before the dialog opens, because Open reads it at that moment and copies its
 * strings into the labels and its two actions into fields. The nested context class fills its
 * fields either from localization keys, looked up through Localization.Get, or from text that is
 * already localized. OkButton and CancelButton are the click handlers. Each one runs its stored
 * action if there is one, and neither closes the dialog itself.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using Polyglot;

namespace Brimedor {
    public class DialogPopup : StateDialogSingleton<DialogPopup> {
        [SerializeField]
        private Text titleLabel = null;

        [SerializeField]
        private GameObject descriptionContent = null;
        [SerializeField]
        private Text descriptionLabel = null;

        [SerializeField]
        private Text okButtonLabel = null;
        [SerializeField]
        private GameObject okButton = null;

        [SerializeField]
        private Text cancelButtonLabel = null;
        [SerializeField]
        private GameObject cancelButton = null;

        /// <summary>
        /// Static, so the one dialog instance shares it. Initialize reads its fields without a null
        /// check, so it must hold a context whenever the dialog opens.
        /// </summary>
        public static DialogPopupContext Context { get; set; }

        private UnityAction confirmAction;
        private UnityAction cancelAction;

        protected override void Open() {
            base.Open();
            // Context is read only after base.Open has run, so whatever value is current at that
            // point is what the dialog shows.
            Initialize(Context);
        }

        private void Initialize(DialogPopupContext context) {
            titleLabel.text = context.Title;
            descriptionLabel.text = context.Description;
            okButtonLabel.text = context.OkButton;
            cancelButtonLabel.text = context.CancelButton;


            descriptionContent.SetActive(true);
            okButton.SetActive(true);
            // The ok button and the description are always shown. The cancel button shows only
            // when its text is non-empty, so a context built without a cancel key, which leaves
            // the text null, gives a single-button dialog.
            cancelButton.SetActive(!string.IsNullOrEmpty(context.CancelButton));

            // The actions are copied here rather than read from Context at click time, so
            // replacing Context after opening does not change what the buttons run.
            confirmAction = context.OkButtonAction;
            cancelAction = context.CancelButtonAction;
        }

        /// <summary>
        /// With no cancel action given, a click does nothing.
        /// </summary>
        public void CancelButton() {
            if(cancelAction != null) {
                cancelAction();
            }
        }

        public void OkButton() {
            if(confirmAction != null) {
                confirmAction();
            }
        }

        public class DialogPopupContext {
            public string Title;
            public string Description;
            public string OkButton;
            public UnityAction OkButtonAction;
            public string CancelButton;
            public UnityAction CancelButtonAction;
            public DialogPopupContext() {}
            /// <summary>
            /// Each key goes through Localization.Get. The cancel key is looked up only when it is
            /// non-null, so new DialogPopupContext("T", "D", "OK") leaves CancelButton null and
            /// hides the cancel button.
            /// </summary>
            public DialogPopupContext(string titleKey,
                                      string descriptionKey,
                                      string okButtonKey,
                                      UnityAction okButtonAction = null,
                                      string cancelButtonKey = null,
                                      UnityAction cancelButtonAction = null) {
                OpenLocalized(Localization.Get(titleKey),
                              Localization.Get(descriptionKey),
                              Localization.Get(okButtonKey),
                              okButtonAction,
                              cancelButtonKey != null ? Localization.Get(cancelButtonKey) : null,
                              cancelButtonAction);
            }

            /// <summary>
            /// This only assigns the six fields and does not show anything. The dialog picks them
            /// up when it next opens with this context.
            /// </summary>
            public void OpenLocalized(string titleText,
                                      string descriptionText,
                                      string okButtonText,
                                      UnityAction okButtonAction = null,
                                      string cancelButtonText = null,
                                      UnityAction cancelButtonAction = null) {
                Title = titleText;
                Description = descriptionText;
                OkButton = okButtonText;
                OkButtonAction = okButtonAction;
                CancelButton = cancelButtonText;
                CancelButtonAction = cancelButtonAction;
            }
        }
    }
}
