/*
 * Tracks whether the attack ability is ready, setting Tired while it is not and Normal once it is
 * ready again, before the base update runs each frame.
 */
using UnityEngine;

public class Troll2HeadedAI : TrollAI
{
    public float SlowDownFactor;

    private const string AttackTag = "Attack";

    private Ability attack;
    private AIState state;

    protected override void Start()
    {
        // Looked up before the base Start; PausableUpdate assumes the lookup found the ability.
        this.attack = GetAbility(AttackTag);
        base.Start();
    }

    public override void PausableUpdate()
    {
        switch (this.state)
        {
            case AIState.Normal:
                if (!this.attack.IsReady)
                {
                    this.state = AIState.Tired;
                }
                break;
            case AIState.Tired:
                if (this.attack.IsReady)
                {
                    this.state = AIState.Normal;
                }
                break;
        }

        base.PausableUpdate();
    }

    private enum AIState
    {
        Normal,
        Tired
    }
}
