// Stands in for Polyglot's LocalizedText: a script beside a UI Text that shows its key's text in
// the selected language, formatted with its parameters, again whenever the key, the parameters or
// the language change.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Polyglot
{
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour, ILocalize
    {
        [SerializeField]
        private string key;

        private readonly List<object> parameters = new List<object>();

        public string Key
        {
            get { return key; }
            set
            {
                key = value;
                OnLocalize();
            }
        }

        /// <summary>
        /// Changing the list itself shows at the next change of key, parameters or language.
        /// </summary>
        public List<object> Parameters
        {
            get { return parameters; }
        }

        public void AddParameter(object parameter)
        {
            parameters.Add(parameter);
            OnLocalize();
        }

        public void SetParameters(params object[] newParameters)
        {
            parameters.Clear();
            parameters.AddRange(newParameters);
            OnLocalize();
        }

        public void ClearParameters()
        {
            parameters.Clear();
            OnLocalize();
        }

        /// <summary>
        /// No key shows nothing.
        /// </summary>
        public void OnLocalize()
        {
            string text = string.IsNullOrEmpty(key) ? string.Empty : Localization.Get(key);
            GetComponent<Text>().text = parameters.Count > 0 ? string.Format(text, parameters.ToArray()) : text;
        }

        private void OnEnable()
        {
            Localization.Instance.AddOnLocalizeEvent(this);
        }

        private void OnDisable()
        {
            Localization.Instance.RemoveOnLocalizeEvent(this);
        }
    }
}
