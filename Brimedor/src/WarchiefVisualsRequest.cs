/*
 * Request body for warchief visuals with two integers, What and Value.
 */
using Brimedor;
using UnityEngine;

public class WarchiefVisualsRequest : ServerRequest
{
    public WarchiefVisualsRequest( )
    {
    }

    public int What { get; set; }
    public int Value { get; set; }
}
