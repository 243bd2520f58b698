/*
 * Base body for server requests. Each one carries the player id, read from LoginSettings when
 * accessed, and by default MergeWith returns false so requests do not combine.
 */
using Brimedor;
using Polyglot;
using UnityEngine;

public class ServerRequest
{
    public static readonly ServerRequest Default = new ServerRequest();

    public string PlayerId { get { return LoginSettings.PlayerId;} }

    public virtual bool MergeWith(ServerRequest requestToMerge)
    {
        return false;
    }
}
