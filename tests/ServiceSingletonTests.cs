using UnityEngine;
using Xunit;

/// <summary>
/// How services start: a ServiceSingleton holds back its initialisation until the save game
/// (GameProgress) has loaded.
/// </summary>
[Collection("Engine")]
public class ServiceSingletonTests : EngineSession
{
    [Fact]
    public void ServiceInitialisesOnlyAfterGameProgressHasLoaded()
    {
        var service = new GameObject("LevelDefeat").AddComponent<LevelDefeat>();
        var progress = new GameObject("GameProgress").AddComponent<GameProgress>();

        EngineLoop.Run(10);
        Assert.False(GameProgress.IsLoaded);
        Assert.False(service.Initialized);

        // What LoginServer does with the account's save game; a new account has none.
        progress.Load(null);

        Assert.True(EngineLoop.RunUntil(() => service.Initialized, 5));
        Assert.Same(service, LevelDefeat.Instance);
    }
}
