using System;
using UnityEngine;

/// <summary>
/// An FSM state in which the queued notifications with Flag show as popups.
/// </summary>
[Serializable]
public class NotificationState
{
    [SerializeField]
    private string stateName;

    [SerializeField]
    private NotificationFlag flag;

    public string StateName
    {
        get { return stateName; }
    }

    public NotificationFlag Flag
    {
        get { return flag; }
    }
}
