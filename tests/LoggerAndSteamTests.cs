/*
 * Checks that Logger puts the bracketed source before each message at every level. It also checks
 * that the Steam client connects, reconnects when its AppID changes, and logs under the ModError
 * source.
 */
using Steamworks;
using UnityEngine;
using Xunit;

namespace Kitchen.Tests;

public class LoggerAndSteamTests
{
    [Fact]
    public void LoggerPrefixesTheSourceAtEachLevel()
    {
        using var log = new LogCapture();
        Logger.Log(LogSource.Steam, "ready");
        Logger.Warn(LogSource.Twitch, "slow");
        Logger.Error(LogSource.ModError, "broken");
        // Log, Warn and Error map to Unity's Log, Warning and Error types in that order.
        Assert.Equal(new[] { ("[Steam] ready", LogType.Log), ("[Twitch] slow", LogType.Warning), ("[ModError] broken", LogType.Error) }, log.Messages);
    }

    [Fact]
    public void SteamClientConnectsOnceReconnectsUnderANewIdAndLogsFailures()
    {
        var client = Steam.Client.Instance;
        using var log = new LogCapture();
        client.AppID = 0;
        // AppID 0 makes Init fail, and the failure is logged.
        Assert.False(client.Init());
        Assert.StartsWith("[ModError] Failed to connect to Steamworks", log.Messages[0].Text);

        client.AppID = 480;
        Assert.True(client.Init());
        // A second Init while connected still returns true.
        Assert.True(client.Init());
        client.AppID = 480;
        Assert.Equal("[ModError] Connected to Steam with AppID 480", log.Messages[1].Text);
        // Reassigning the AppID already in use neither reconnects nor logs, so the count stays at
        // 2.
        Assert.Equal(2, log.Messages.Count);

        // Setting a new AppID while connected reconnects under it and adds a third message.
        client.AppID = 481;
        Assert.Equal(481u, (uint)SteamClient.AppId);
        Assert.Equal(3, log.Messages.Count);

        Assert.True(client.Shutdown());
        Assert.False(SteamClient.IsValid);
        // After Shutdown, setting AppID only stores the value; the client stays disconnected.
        client.AppID = 482;
        Assert.False(SteamClient.IsValid);
        Assert.Equal(482u, (uint)client.AppID);
    }
}
