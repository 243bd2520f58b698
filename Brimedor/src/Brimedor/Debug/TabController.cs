/*
 * Builds a row of tab buttons in one ToggleGroup, each showing its own content object while its
 * toggle is on. Tabs are indexed in the order AddTab is called, which is the index SelectTab(int)
 * expects.
 */
using System.Collections.Generic;
using System.Linq;

using Polyglot;

using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Debug
{
    public class TabController : MonoBehaviour
    {
        [SerializeField]
        private GameObject tabButton;
        [SerializeField]
        private LayoutGroup layout;
        [SerializeField]
        private ToggleGroup group;

        private Toggle defaultToggle;
        private readonly List<Toggle> toggles = new List<Toggle>();

        public void AddTab(string label, GameObject tab)
        {
            GameObject instance = layout.transform.InstantiateChild(tabButton);
            instance.transform.SetParent(layout.transform, false);
            var toggle = instance.GetComponent<Toggle>();

            group.RegisterToggle(toggle);
            toggle.group = group;
            // The tab is shown and hidden only through this listener, so its content follows the
            // toggle's on state.
            toggle.onValueChanged.AddListener((arg0) =>
            {
                tab.SetActive(arg0);
            });

            // A LocalizedText child named Label takes the string as a localization key; otherwise
            // a plain Text child named Label shows it as given.
            LocalizedText localizedText = instance.transform.FindComponent<LocalizedText>("Label");
            if (localizedText != null)
            {
                localizedText.Key = label;
            }
            else
            {
                Text text = instance.transform.FindComponent<Text>("Label");
                if (text != null)
                {
                    text.text = label;
                }
            }

            toggles.Add(toggle);
        }

        private void SelectTab(Toggle toggle)
        {
            if (toggle == null)
            {
                Log.ErrorNullRef("Tab", "toggle", this);
                return;
            }

            // Turning the toggle off before on makes onValueChanged fire even when it is already
            // on, so the tab's content is activated again.
            toggle.isOn = false;
            toggle.isOn = true;
            group.NotifyToggleOn(toggle);
        }

        public void SelectTab(int i)
        {
            // Indexes outside 0..Count-1 are ignored without logging.
            if (i >= 0 && i < toggles.Count)
            {
                Toggle toggle = toggles[i];
                SelectTab(toggle);
            }
        }
    }
}
