/*
 * Renders a single typed value into a UI Text through a format string and reports changes.
 * Assigning Value does nothing when the value is equal; otherwise it stores the value, rebuilds
 * the text and invokes ValueChanged, in that order, so listeners already see the new text. The
 * text comes from FormatedValue, which may first replace Format with a localized string, then
 * formats the value and blanks any result listed in IllegalValues. Subclasses can override
 * equality, the formatting call or the whole text.
 */
namespace Brimedor.UI {
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class ValueLabel<T> : BehaviourExt {
        [SerializeField]
        private Text text;

        [SerializeField]
        private string format;

        // From where to get the localization key
        [SerializeField]
        private string localizationKey;

        [SerializeField]
        private T value;

        [SerializeField]
        private List<string> illegalValues;

        [SerializeField]
        private UnityEvent valueChanged = new UnityEvent();

        public UnityEvent ValueChanged {
            get {
                return this.valueChanged;
            }
        }

        public Text Text {
            get {
                return this.text;
            }

            set {
                this.text = value;
            }
        }

        public string Format {
            get {
                return this.format;
            }

            set {
                this.format = value;
            }
        }

        public List<string> IllegalValues {
            get {
                return this.illegalValues;
            }

            set {
                this.illegalValues = value;
            }
        }

        public string LocalizationKey {
            get {
                return this.localizationKey;
            }

            set {
                this.localizationKey = value;
            }
        }

        public Color Color {
            get {
                return this.text.color;
            }

            set {
                this.text.color = value;
            }
        }

        public T Value {
            get {
                return this.value;
            }

            set {
                // Equal values return early, so neither the text nor ValueChanged is touched.
                if (this.IsEqual(this.value, value)) {
                    return;
                }

                this.value = value;
                this.UpdateLayout();
                this.ValueChanged.Invoke();
            }
        }

        protected virtual bool IsEqual(T thisValue, T thatValue) {
            return thatValue.Equals(thisValue);
        }

        public virtual void Reset() {
            //Setup from ObjectFormatLabel
            ObjectFormatLabel objectFormatLabel = GetComponent<ObjectFormatLabel>();
            // The Text and Format copied here are replaced just below, so only IllegalValues and
            // the localization key remain from ObjectFormatLabel.
            if (objectFormatLabel != null) {
                this.Text = objectFormatLabel.Text;
                this.Format = objectFormatLabel.Format;
                this.illegalValues = objectFormatLabel.IllegalValues;
                this.localizationKey = objectFormatLabel.localizationKey;
            }

            this.Text = this.GetComponent<Text>();

            // Falls back to the first Text found among the children when the object has none of
            // its own.
            if (this.Text == null) {
                this.Text = this.GetComponentInChildren<Text>();
            }

            this.Format = "{0}";
        }

        #region Internal

        public void UpdateLayout() {
            string formatedValue = this.FormatedValue;

            if (this.Text != null) {
                this.Text.text = formatedValue;
            }
        }

        public void OnLocalize() {
            this.UpdateLayout();
        }

        protected virtual string FormatedValue {
            get {
                // With a key set, the localized string overwrites Format on every read, so a
                // Format assigned by code is lost at the next rebuild.
                if (!string.IsNullOrEmpty(this.localizationKey)) {
                    this.Format = Polyglot.Localization.Get(this.localizationKey);
                }

                string formatedValue = string.Empty;

                // A malformed format is logged and shows as an empty string instead of throwing
                // out of UpdateLayout.
                try {
                    formatedValue = this.CreateFormat();
                } catch (FormatException e) {
                    Log.Error("GUI", e.Message + " (format: " + this.Format + " value: " + this.Value + ")", this);
                }

                // Matches the finished text, not the raw value: with Format "{0} XP" and "0 XP"
                // listed, a value of 0 shows nothing.
                if (this.illegalValues != null && this.illegalValues.Count > 0 && this.illegalValues.Contains(formatedValue)) {
                    formatedValue = string.Empty;
                }

                return formatedValue;
            }
        }

        protected virtual string CreateFormat() {
            return string.Format(this.Format, this.Value);
        }

        #endregion
    }
}
