/*
 * A serializable block that shows a localized no-offer message and a button whose listener the
 * caller supplies.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Village
{
    [Serializable]
    public class NoOfferContent : ContentPanel
    {
        [SerializeField] private TextContent text;
        [SerializeField] private ButtonContent button;

        public void UpdateLayout(string key)
        {
            text.Key = key;
        }

        public void SetListener(UnityAction call)
        {
            button.SetListener(call);
        }
    }
}
