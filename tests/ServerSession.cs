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
    readonly string shippedResources = EngineLoop.ResourcesPath;
    protected GameServer.Server server;

    public ServerSession() : this(null)
    {
    }

    /// <summary>
    /// Game and server on the rules of another Resources folder, when one is given.
    /// </summary>
    protected ServerSession(string resources)
    {
        EngineLoop.ResourcesPath = resources ?? shippedResources;
        server = new GameServer.Server(FreePort(), new GameServer.RuleFiles(Path.Combine(EngineLoop.ResourcesPath, "Rules")), "1.0");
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

    protected static void LogIn()
    {
        var done = false;
        Action loggedIn = () => done = true;
        LoginServer.PlayerLoggedIn += loggedIn;
        try
        {
            LoginServer.Instance.StartCoroutine(LoginServer.Instance.LoginPlayer());
            Assert.True(Until(() => done));
        }
        finally
        {
            LoginServer.PlayerLoggedIn -= loggedIn;
        }
    }

}
