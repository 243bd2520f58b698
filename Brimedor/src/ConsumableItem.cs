/*
 * Pairs one consumable rule with a local amount; ItemSpentResponse is the callback that
 * ConsumableItems.Spend hands to the server, raising SuccessfullySpent and then the login server's
 * potion-consumed notification.
 */
using System;
using TrollsModel.Rules;
using UnityEngine;

public class ConsumableItem
{
	public event Action SuccessfullySpent;

	public ConsumableItem(ConsumableItemRule itemRule, int amount = 0)
	{
		itemId = itemRule.DbId;
		Amount = amount;
		Rule = itemRule;
	}

	public int itemId { get; private set; }

	public int Amount { get; set; }

	public ConsumableItemRule Rule { get; private set; }

	public void ItemSpentResponse(PlayerResponse response)
	{
		if (this.SuccessfullySpent != null)
		{
			this.SuccessfullySpent();
		}
		LoginServer.EvokeOnPotionSuccessfullyConsumed();
	}
}
