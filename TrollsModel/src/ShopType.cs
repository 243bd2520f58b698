/*
 * Flags enum of shop kinds using powers of two, so they combine. For example, Gem | Gold is 3.
 */
using System;

namespace TrollsModel
{
    [Flags]
    public enum ShopType
    {
        None = 0,
        Gem = 1,
        Gold = 2,
        Supply = 4,
        Worker = 8,
    }
}
