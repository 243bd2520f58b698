/*
 * Request to consume a positive amount of one consumable item, tagged with an upgrade id.
 * MergeWith folds in another request for the same item and upgrade by adding its amount.
 */
using System;
using UnityEngine;
using SimpleJSON;
using Polyglot;

public class ConsumeItemRequest : ServerRequest
{
    public ConsumeItemRequest(int consumableItemId, int amount)
    {
        // Zero or negative values are rejected here, so each request enters with a positive
        // amount.
        if ( amount <= 0 )
        {
            throw new ArgumentOutOfRangeException("amount");
        }
        if ( consumableItemId <= 0 )
        {
            throw new ArgumentOutOfRangeException("consumableItemId");
        }

        ConsumableItemId = consumableItemId;
        Amount = amount;
    }

    public int ConsumableItemId { get; private set; }
    public int Amount { get; private set; }

    public TrollsModel.Rules.UpgradeId UpgradeId { get; set; }

    public override bool MergeWith(ServerRequest requestToMerge)
    {
        var request = requestToMerge as ConsumeItemRequest;
        // Any argument that is not a ConsumeItemRequest, including null, throws instead of
        // returning false.
        if (request == null)  throw new NullReferenceException("consumeItemRequestToMerge");

        // Example: amounts 2 and 3 for item 7 with equal UpgradeId merge into one request of 5. A
        // different item or upgrade returns false and changes nothing.
        if ( UpgradeId == request.UpgradeId && ConsumableItemId == request.ConsumableItemId )
        {
            Amount += request.Amount;
            return true;
        }
        return false;
    }
}
