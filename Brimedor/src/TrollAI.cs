using UnityEngine;

/// <summary>
/// A troll's AI: besides the abilities it picks itself, the troll has an active ability the player
/// fires at a point on the field.
/// </summary>
public class TrollAI : AI
{
    /// <summary>
    /// The ability the troll's rule names as its active one; null when it names none.
    /// </summary>
    public Ability ActiveAbility
    {
        get
        {
            var troll = Unit as Troll;
            if (troll == null || string.IsNullOrEmpty(troll.ActiveAbilityType))
            {
                return null;
            }
            return abilities.Find(ability => troll.ActiveAbilityType.Equals(ability.Rule.Name));
        }
    }

    public bool IsActiveAbilityReady
    {
        get
        {
            var ability = ActiveAbility;
            return ability != null && ability.IsReady;
        }
    }

    /// <summary>
    /// Fires the active ability at the position, if it is ready; the cast runs on the next update.
    /// </summary>
    public void OnAbility(Vector2 position)
    {
        if (!IsActiveAbilityReady)
        {
            return;
        }
        Cast(ActiveAbility, new AbilityArgs
        {
            Grid = Vector2Helper.ToGrid(position),
            Position = position
        });
    }
}
