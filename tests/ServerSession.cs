using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// A client against the game-server stand-in, started here on a free loopback port and reading the
/// same rule files as the game; LogIn logs the client in through LoginServer.
/// </summary>
public class ServerSession : EngineSession
{
    protected GameServer.Server server;
    readonly string shippedResources = EngineLoop.ResourcesPath;

    public ServerSession() : this(EngineLoop.ResourcesPath)
    {
    }

    /// <summary>
    /// Game and server on the rules of another Resources folder.
    /// </summary>
    protected ServerSession(string resources)
    {
        EngineLoop.ResourcesPath = resources;
        server = new GameServer.Server(FreePort(), new GameServer.RuleFiles(Path.Combine(resources, "Rules")), "1.0");
        server.Start();
        Environment.SetEnvironmentVariable(RestTools.BaseUrlVariable, server.Url);
        Rules.LoadAllRules();
        var settings = LoginSettings.Instance;
        Assert.True(Until(() => settings.Loaded));
    }

    public override void Dispose()
    {
        server.Stop();
        Environment.SetEnvironmentVariable(RestTools.BaseUrlVariable, null);
        EngineLoop.ResourcesPath = shippedResources;
        base.Dispose();
    }

    internal static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Runs frames until the condition holds, giving the server time to answer.
    /// </summary>
    internal static bool Until(Func<bool> condition)
    {
        var end = DateTime.UtcNow.AddSeconds(20);
        while (!condition())
        {
            if (DateTime.UtcNow > end)
            {
                return false;
            }
            EngineLoop.Frame();
            Thread.Sleep(1);
        }
        return true;
    }

    /// <summary>
    /// Sends a request as the game's services do and runs frames until its reply is applied.
    /// </summary>
    internal static PlayerResponse Execute(string path, ServerRequest request)
    {
        PlayerResponse reply = null;
        LoginServer.Execute(path, request, response => reply = response);
        Assert.True(Until(() => reply != null));
        return reply;
    }

    /// <summary>
    /// Logs in and waits for the league request the login sends to be answered too: a reply coming
    /// during a later login, which forgets the account, would find none.
    /// </summary>
    protected static void LogIn()
    {
        var done = false;
        var updated = false;
        Action loggedIn = () => done = true;
        Action update = () => updated = done;
        LoginServer.PlayerLoggedIn += loggedIn;
        LoginServer.AccountUpdated += update;
        try
        {
            LoginServer.Instance.StartCoroutine(LoginServer.Instance.LoginPlayer());
            Assert.True(Until(() => updated));
        }
        finally
        {
            LoginServer.PlayerLoggedIn -= loggedIn;
            LoginServer.AccountUpdated -= update;
        }
    }

}
