/*
 * Fills a bar that names a required upgrade at a level, or the warchief at a level, and wires its
 * button to the given action.
 */
using System;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Village.UI
{
    [Serializable]
    public class ShowRequiredBarContent : ContentPanel
    {
        [SerializeField]
        private Polyglot.LocalizedText text;
        [SerializeField]
        private ButtonContent button;

        #region Methods

        private void SetListener(UnityEngine.Events.UnityAction onShow)
        {
            button.SetListener(onShow);
        }

        public void UpdateLayout(RequiredUpgrade required, UnityEngine.Events.UnityAction onShow)
        {
            // The listener is set even when the bar is inactive; the text is updated only while it
            // is active and, here, only when the requirement names an upgrade.
            SetListener(onShow);
            if (IsActive && required.Upgrade != null)
            {
                text.SetParameters(Polyglot.Localization.Get(required.Upgrade.NameLocalizationKey), required.Level);
            }
        }

        public void UpdateLayout(int requiredLevel, UnityEngine.Events.UnityAction onShow)
        {
            SetListener(onShow);
            if (IsActive)
            {
                text.SetParameters(Polyglot.Localization.Get("WARCHIEF_NAME"), requiredLevel);
            }
        }

        #endregion


    }
}
