/*
 * Server request naming chests by index. Merging appends the other request's indexes to this one.
 */
using System;
using System.Collections.Generic;

internal class OpenChestRequest : ServerRequest
{
    public List<int> ChestIndexes;

    public OpenChestRequest()
    {
    }

    public override bool MergeWith(ServerRequest requestToMerge)
    {
        OpenChestRequest chestRequest = requestToMerge as OpenChestRequest;
        // Merging with a request of another type throws instead of returning false.
        if(chestRequest == null)
        {
            throw new NullReferenceException("openChestRequestToMerge");
        }

        ChestIndexes.AddRange(chestRequest.ChestIndexes);

        return true;
    }
}
