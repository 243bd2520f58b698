// Stands in for PaperPlaneTools' native dialogs (Alert, RateBox). There is no native dialog here:
// showing one logs its texts, and no button is ever pressed.
using System;
using System.Collections.Generic;

namespace PaperPlaneTools
{
    public class Alert
    {
        readonly string title;
        readonly string message;
        readonly List<string> buttons = new List<string>();

        public Alert(string title, string message)
        {
            this.title = title;
            this.message = message;
        }

        /// <summary>
        /// The action passed to each button is dropped here and never runs; PaperPlaneTools' Alert
        /// keeps it and runs it when that button is pressed on the native dialog.
        /// </summary>
        public Alert SetPositiveButton(string text, Action action)
        {
            buttons.Add(text);
            return this;
        }

        public Alert SetNeutralButton(string text, Action action)
        {
            buttons.Add(text);
            return this;
        }

        public Alert SetNegativeButton(string text, Action action)
        {
            buttons.Add(text);
            return this;
        }

        public override string ToString()
        {
            return title + ": " + message + " [" + string.Join(", ", buttons) + "]";
        }
    }

    public interface IAlertPlatformAdapter
    {
        void Show(Alert alert);
    }

    public class RateBoxTextSettings
    {
        public string Title { get; set; }
        public string Message { get; set; }
    }

    public class RateBox
    {
        static readonly RateBox instance = new RateBox();

        RateBox()
        {
            AlertAdapter = new LogAlertAdapter();
            DefaultTextSettings = new RateBoxTextSettings();
        }

        public static RateBox Instance
        {
            get { return instance; }
        }

        public IAlertPlatformAdapter AlertAdapter { get; private set; }
        public RateBoxTextSettings DefaultTextSettings { get; private set; }

        public void Show()
        {
            UnityEngine.Debug.Log("RateBox: " + DefaultTextSettings.Title + ": " + DefaultTextSettings.Message);
        }

        class LogAlertAdapter : IAlertPlatformAdapter
        {
            public void Show(Alert alert)
            {
                UnityEngine.Debug.Log("Alert: " + alert);
            }
        }
    }
}
