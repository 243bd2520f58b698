/*
 * Serializable pair of API key strings, live and development, set through Unity serialized fields.
 * Consumers read the key through GetKey.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;

[Serializable]
public class ApiKey
{
    [SerializeField]
    private string live;

    [SerializeField]
    private string development;

    public string Development
    {
        get
        {
            return development;
        }

        set
        {
            development = value;
        }
    }

    public string Live
    {
        get
        {
            return live;
        }

        set
        {
            live = value;
        }
    }

    /// <summary>
    /// Returns only the live key, whatever the development value holds.
    /// </summary>
    public string GetKey()
    {
        return Live;
    }
}
