/*
 * Shows native alert dialogs and routes the chosen button back to one caller at a time. Start
 * localizes the button labels into shared static arrays and subscribes to the Android alert click
 * event. ShowAlert then replaces the only listener on CurrentCallback and shows the alert through
 * RateBox's adapter, so each new alert takes over the callback of any earlier one.
 */
using PaperPlaneTools;
using Prime31;
using UnityEngine.Events;

namespace Brimedor
{
    public class SystemDialogService : Singleton<SystemDialogService>
    {
        public static DialogPopupEvent CurrentCallback = new DialogPopupEvent();

        public static string Ok;
        public static string Cancel;
        public static string Reset;
        public static string Dismiss;

        public static string[] OkButton = new string[1];
        public static string[] CancelOkButtons = new string[2];
        public static string[] DismissButtons = new string[1];

        public void Start()
        {
            Ok = Polyglot.Localization.Get("OK");
            Cancel = Polyglot.Localization.Get("Cancel");
            Dismiss = Polyglot.Localization.Get("Dismiss");
            Reset = Polyglot.Localization.Get("Reset");

            // The order matters because ShowAlert treats index 0 of a two-entry array as the
            // negative button and index 1 as the positive one.
            CancelOkButtons[0] = Cancel;
            CancelOkButtons[1] = Ok;

            OkButton[0] = Ok;

            DismissButtons[0] = Dismiss;

            EtceteraAndroidManager.alertButtonClickedEvent += ButtonClicked;
            
        }

        private void ButtonClicked(string button)
        {
            CurrentCallback.Invoke(button);
        }

        public void ShowAlertDismiss(string title, string message, UnityAction<string> callback)
        {
            ShowAlert(title, message, callback, DismissButtons);
        }
        
        public void ShowAlertOkCancel(string title, string message, UnityAction<string> callback)
        {
            ShowAlert(title, message, callback, CancelOkButtons);
        }

        public void ShowAlert(string title, string message, UnityAction<string> callback, string[] buttons)
        {
            if (callback == null)
            {
                // With no callback, any button press closes the system popup through PopupService.
                callback = CloseWhenPressed;
            }

            CurrentCallback.RemoveAllListeners();
            CurrentCallback.AddListener(callback);

            var alert = new Alert(title, message);

            // Arrays of any other length add no buttons to the alert.
            if (buttons.Length == 1)
            {
                alert.SetNeutralButton(buttons[0], null);
            }

            if (buttons.Length == 2)
            {
                alert.SetNegativeButton(buttons[0], null);
                alert.SetPositiveButton(buttons[1], null);
            }

            RateBox.Instance.AlertAdapter.Show(alert);
        }

        private void CloseWhenPressed(string obj)
        {
            Singleton<PopupService>.Instance.CloseSystemPopup();
        }
    }
}

/// <summary>
/// UnityEvent that passes the clicked button's label to its listener.
/// </summary>
public class DialogPopupEvent : UnityEvent<string>
{
}
