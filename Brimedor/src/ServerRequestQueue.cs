using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

/// <summary>
/// Sends the game's server requests one at a time, in the order they were added, from the frame
/// after they were added. A request added while an equal one (same path and type) still waits is
/// merged into it when its MergeWith agrees, and both callbacks get the one reply. An unreachable
/// server keeps the request at the head and retries; an error reply goes to the callbacks and the
/// queue moves on.
/// </summary>
public static class ServerRequestQueue
{
    private const float RetryDelay = 2f;

    private static readonly List<QueuedRequest> Queue = new List<QueuedRequest>();
    private static MonoBehaviour runner;
    private static QueuedRequest sending;
    private static bool running;
    private static bool serverAvailable = true;

    /// <summary>
    /// False while the server can't be reached, true once it answers again.
    /// </summary>
    public static event Action<bool> ServerAvailableEvent;
    public static event Action<string> ServerErrorEvent;
    public static event Action ServerUnreachableEvent;

    public static void Add<T>(string path, ServerRequest request, Action<string, T> callback)
    {
        // The request on its way can no longer take more.
        for (var i = 0; i < Queue.Count; i++)
        {
            var queued = Queue[i] as QueuedRequest<T>;
            if (queued != null && queued != sending && queued.Path == path && queued.Request.GetType() == request.GetType() && queued.Request.MergeWith(request))
            {
                queued.Callbacks.Add(callback);
                return;
            }
        }

        var entry = new QueuedRequest<T>(path, request);
        entry.Callbacks.Add(callback);
        Queue.Add(entry);

        // A destroyed runner took the sending coroutine with it; a new one sends the rest.
        if (!running || !runner)
        {
            running = true;
            runner = AbstractManager.coroutineSurrogate;
            runner.StartCoroutine(Run());
        }
    }

    private static IEnumerator Run()
    {
        while (Queue.Count > 0)
        {
            // Sent on the next frame: what is added meanwhile still merges into it, and it goes
            // with the player id of that moment.
            yield return null;
            var entry = Queue[0];
            sending = entry;
            yield return entry.Send();
            sending = null;

            if (entry.Unreachable)
            {
                if (serverAvailable)
                {
                    serverAvailable = false;
                    if (ServerAvailableEvent != null) ServerAvailableEvent(false);
                }
                if (ServerUnreachableEvent != null) ServerUnreachableEvent();
                yield return new WaitForSecondsRealtime(RetryDelay);
                continue;
            }

            Queue.RemoveAt(0);

            if (!serverAvailable)
            {
                serverAvailable = true;
                if (ServerAvailableEvent != null) ServerAvailableEvent(true);
            }
            if (!string.IsNullOrEmpty(entry.Error) && ServerErrorEvent != null)
            {
                ServerErrorEvent(entry.Error);
            }

            entry.Answer();
        }

        running = false;
    }

    private abstract class QueuedRequest
    {
        protected QueuedRequest(string path, ServerRequest request)
        {
            Path = path;
            Request = request;
        }

        public string Path { get; private set; }
        public ServerRequest Request { get; private set; }
        public bool Unreachable { get; protected set; }
        public string Error { get; protected set; }

        public abstract IEnumerator Send();
        public abstract void Answer();
    }

    private class QueuedRequest<T> : QueuedRequest
    {
        public readonly List<Action<string, T>> Callbacks = new List<Action<string, T>>();
        private T response;

        public QueuedRequest(string path, ServerRequest request) : base(path, request)
        {
        }

        public override IEnumerator Send()
        {
            Unreachable = false;
            return RestTools.Post<T>(RestTools.BaseUrl, Path, Request, (error, reply) =>
            {
                Error = error;
                response = reply;
            }, () => Unreachable = true);
        }

        public override void Answer()
        {
            foreach (var callback in Callbacks)
            {
                if (callback != null)
                {
                    callback(Error, response);
                }
            }
        }
    }
}
