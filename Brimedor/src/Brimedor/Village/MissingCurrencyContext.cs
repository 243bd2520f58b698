/*
 * Holds what a missing-currency dialog receives through the UI stack.
 */
using System;
using UnityEngine;

namespace Brimedor.Village
{
    public class MissingCurrencyContext
    {
        public CurrencyValue CurrencyValue { get; set; }
        public Action Success { get; set; }
        public RenderTexture background;
    }
}
