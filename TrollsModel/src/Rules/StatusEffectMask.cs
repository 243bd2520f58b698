/*
 * Flags enum giving each status effect its own bit, so effects combine with bitwise OR. For
 * example, Freeze | Stun is 1 + 64 = 65, and None (0) means no effects.
 */
using System;

namespace TrollsModel.Rules
{
    [Flags]
    public enum StatusEffectMask
    {
        None = 0,
        Freeze = 1 << 0,
        Shield = 1 << 1,
        Vulnerable = 1 << 2,
        DebuffDEPRECATED = 1 << 3,
        PoisonDEPRECATED = 1 << 4,
        LightningStroke = 1 << 5,
        Stun = 1 << 6,
        BuffImmune = 1 << 7,
        Untargetable = 1 << 8,
        Invisible = 1 << 9,
        Sleep = 1 << 10,
    }
}
