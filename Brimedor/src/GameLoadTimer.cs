/*
 * Constructing one sets the loading screen's progress bar target to step and its error message to
 * message.
 */
using System;
using UnityEngine;

public class GameLoadTimer : IDisposable
{
    private readonly string message;

    public GameLoadTimer(int step, string message)
    {
        Singleton<Loading>.Instance.SetProgressBarTargetValue(step);
        Singleton<Loading>.Instance.SetErrorMessage(message);

        this.message = message;
    }

    public void Dispose()
    {
    }
}
