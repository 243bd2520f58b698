/*
 * Resolves a rule's Logic name to the ability type that runs it. The static constructor fills one
 * dictionary before the first Get, so every lookup after that only reads it. Add derives each key
 * from a type name, and Get answers from the dictionary alone.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Maps an ability rule's Logic name to the ability type that runs it: the type's name without the
/// "Ability" suffix, e.g. "MoveAhead" runs MoveAheadAbility. Unknown, null or empty names give null.
/// </summary>
public static class AbilityLogicRegistry
{
    /// <summary>
    /// Keys are compared as exact, case-sensitive text, so "MoveAhead" finds a type while
    /// "moveahead" finds nothing.
    /// </summary>
    private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

    static AbilityLogicRegistry()
    {
        Add(typeof(ActiveCastAbility));
        Add(typeof(ActiveMoveAbility));
        Add(typeof(AppearanceAbility));
        Add(typeof(AttackAbility));
        Add(typeof(BlowHornAbility));
        Add(typeof(BuffAbility));
        Add(typeof(DefaultAbility));
        Add(typeof(DigAbility));
        Add(typeof(DroppedAbility));
        Add(typeof(EnrageAbility));
        Add(typeof(FreezeVikingsAbility));
        Add(typeof(GenericAbility));
        Add(typeof(GimpShowOffAbility));
        Add(typeof(HideAbility));
        Add(typeof(HideBehindAbility));
        Add(typeof(KaboomAbility));
        Add(typeof(LeapAbility));
        Add(typeof(MeteorStormAbility));
        Add(typeof(MoveAheadAbility));
        Add(typeof(MoveKnockbackAbility));
        Add(typeof(MoveTeleportationAbility));
        Add(typeof(MoveToPointAbility));
        Add(typeof(OdinFreezeAbility));
        Add(typeof(OdinMuninFreezeAbility));
        Add(typeof(OdinSendRavenAbility));
        Add(typeof(OdinThrowSpearAbility));
        Add(typeof(PatrolAbility));
        Add(typeof(PlayAnimationAbility));
        Add(typeof(RagnarokAbility));
        Add(typeof(RaidAbility));
        Add(typeof(ReincarnateAbility));
        Add(typeof(SpawnAmbushAbility));
        Add(typeof(SpawnAmbushTileAbility));
        Add(typeof(SpawnUnitAbility));
        Add(typeof(SummonAbility));
        Add(typeof(SwapLaneAbility));
        Add(typeof(ToggleAbility));
        Add(typeof(VisualAbility));
    }

    private static void Add(Type abilityType)
    {
        var name = abilityType.Name;
        // Cuts the last seven characters whatever they are, so every registered type name must end
        // in "Ability"; e.g. "LeapAbility" (11 characters) gives "Leap". The indexer lets a later
        // Add with the same key replace an earlier one instead of throwing.
        Types[name.Substring(0, name.Length - "Ability".Length)] = abilityType;
    }

    public static Type Get(string logic)
    {
        // Checked first because TryGetValue throws on a null key.
        if (string.IsNullOrEmpty(logic))
        {
            return null;
        }
        Type type;
        return Types.TryGetValue(logic, out type) ? type : null;
    }
}
