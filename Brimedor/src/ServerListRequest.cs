using System;
using UnityEngine;

public class ServerListRequest
{
    public string Environment
    {
        get
        {
            #if PRODUCTION_MODE
            return "Live";
            #else
            return Debug.isDebugBuild ? "Development" : "Live";
            #endif
        }
    }
}
