using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Talks JSON over HTTP to the game server. Requests run as coroutines: they yield each frame until
/// the reply is in, then call back on the game's thread with an error text or the reply.
/// The server's address comes from the command-line argument "--game-server=URL" or else from the
/// environment variable BRIMEDOR_GAME_SERVER.
/// </summary>
public static class RestTools
{
    public const string BaseUrlArgument = "--game-server=";
    public const string BaseUrlVariable = "BRIMEDOR_GAME_SERVER";

    private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

    /// <summary>
    /// Seconds every request waits before it is sent; set from the debug panel.
    /// </summary>
    public static float DebugDelay;

    /// <summary>
    /// The servers the game server lists for this environment.
    /// </summary>
    public static List<string> ServerList { get; set; }

    /// <summary>
    /// The game server's address, always ending in "/"; null when no setting names one.
    /// </summary>
    public static string BaseUrl
    {
        get
        {
            string url = null;
            foreach (var argument in Environment.GetCommandLineArgs())
            {
                if (argument.StartsWith(BaseUrlArgument, StringComparison.Ordinal))
                {
                    url = argument.Substring(BaseUrlArgument.Length);
                }
            }

            if (string.IsNullOrEmpty(url))
            {
                url = Environment.GetEnvironmentVariable(BaseUrlVariable);
            }

            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            return url.EndsWith("/", StringComparison.Ordinal) ? url : url + "/";
        }
    }

    public static IEnumerator Post<T>(string baseUrl, string path, object request, Action<string, T> callback, Action unreachable = null)
    {
        var content = new StringContent(ToJson(request), Encoding.UTF8, "application/json");
        return Send(baseUrl, path, url => Client.PostAsync(url, content), callback, unreachable);
    }

    public static IEnumerator Get<T>(string pathAndQuery, Action<string, T> callback)
    {
        return Send<T>(BaseUrl, pathAndQuery, url => Client.GetAsync(url), callback, null);
    }

    public static string ToJson(object obj)
    {
        return JsonConvert.SerializeObject(obj, JsonTools.NetworkSerializerSettings);
    }

    public static T JsonToObject<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json, JsonTools.NetworkSerializerSettings);
    }

    /// <summary>
    /// A server that can't be reached, or answers with an error status or a body that doesn't
    /// read as T, gives an error text and default(T).
    /// </summary>
    private static IEnumerator Send<T>(string baseUrl, string path, Func<string, Task<HttpResponseMessage>> send, Action<string, T> callback, Action unreachable)
    {
        if (DebugDelay > 0)
        {
            yield return new WaitForSecondsRealtime(DebugDelay);
        }

        if (string.IsNullOrEmpty(baseUrl))
        {
            Log.Error("Rest", "No game server set: give " + BaseUrlArgument + "URL or set " + BaseUrlVariable + ".");
            Reply(callback, "No game server set.", default(T));
            yield break;
        }

        var sending = send(baseUrl + path);
        while (!sending.IsCompleted)
        {
            yield return null;
        }

        if (sending.IsFaulted || sending.IsCanceled)
        {
            var reason = sending.Exception != null ? sending.Exception.GetBaseException().Message : "timed out";
            Log.Error("Rest", path + ": server unreachable: " + reason);
            if (unreachable != null)
            {
                unreachable();
                yield break;
            }
            Reply(callback, "Server unreachable: " + reason, default(T));
            yield break;
        }

        var reply = sending.Result;
        var reading = reply.Content.ReadAsStringAsync();
        while (!reading.IsCompleted)
        {
            yield return null;
        }

        var body = reading.IsFaulted ? string.Empty : reading.Result;
        if (!reply.IsSuccessStatusCode)
        {
            Log.Error("Rest", path + ": " + (int)reply.StatusCode + " " + body);
            Reply(callback, string.IsNullOrEmpty(body) ? reply.StatusCode.ToString() : body, default(T));
            yield break;
        }

        T response;
        try
        {
            response = JsonToObject<T>(body);
        }
        catch (JsonException ex)
        {
            Log.Error("Rest", path + ": unreadable reply: " + ex.Message);
            Reply(callback, "Unreadable reply: " + ex.Message, default(T));
            yield break;
        }

        Reply(callback, null, response);
    }

    private static void Reply<T>(Action<string, T> callback, string error, T response)
    {
        if (callback != null)
        {
            callback(error, response);
        }
    }
}
