/*
 * These tests drive the scene's play-services component against the connection and play-manager
 * singletons, some by method name through SendMessage and some by direct calls. Each test loads
 * the scene from the base class's empty prefs and disconnected plugin. It then checks the
 * connection state, the event listeners the component has registered, printed console text, or the
 * scores and achievement states the play manager records. The singletons are shared between tests,
 * which is why the assembly runs them one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ServicesTests : SceneTest
{
    GooglePlayConnection Connection => Singleton<GooglePlayConnection>.instance;
    GooglePlayManager PlayManager => Singleton<GooglePlayManager>.instance;

    /// <summary>
    /// Counts by delegate target rather than by event name, so every handler bound to an instance
    /// method of the component is counted, whatever event it listens to.
    /// </summary>
    int ListenersOfPlayServices(EventDispatcher dispatcher) => dispatcher.listeners.Count(l => l.listener.Target == (object)scene.playServices);

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StartServiceListensThenConnectsUnlessConnected(bool connected)
    {
        // Connecting before Load lets the test expect that startup skips connecting: no result
        // event arrives, while a disconnected start gets exactly one.
        if (connected) Connection.connect();
        int results = 0;
        Action<CEvent> countResult = e => results++;
        Connection.addEventListener("connection_result_received", countResult);

        scene.Load();

        // The connection singleton outlives this test, so the counting handler comes off before
        // the assertions and cannot count events in later tests.
        Connection.removeEventListener("connection_result_received", countResult);
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
        Assert.Equal(connected ? 0 : 1, results);
        // The counts are the same for both starting states, so the component subscribes whether or
        // not it had to connect.
        Assert.Equal(3, ListenersOfPlayServices(Connection));
        Assert.Equal(2, ListenersOfPlayServices(PlayManager));
    }

    [Fact]
    public void TheConnectButtonToggles()
    {
        scene.Load();
        // The first press on a connected service disconnects it and the second press connects it
        // again.
        scene.playServices.gameObject.SendMessage("ConncetButtonPress");
        Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.state);
        scene.playServices.gameObject.SendMessage("ConncetButtonPress");
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
    }

    [Fact]
    public void LeaderboardsShowLoadAndTakeScores()
    {
        scene.Load();
        // Console output is captured so the test can check what the show calls print, and it is
        // put back before any assertion runs.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);

        scene.playServices.gameObject.SendMessage("showLeaderBoardsUI");
        scene.playServices.gameObject.SendMessage("loadLeaderBoards");
        scene.playServices.showLeaderBoard();
        scene.playServices.submitScore(500);

        Console.SetOut(console);
        Assert.Contains("leaderboards screen", output.ToString());
        Assert.Contains("YOUR_PLAY_GAMES_LEADERBOARD_ID", output.ToString());
        Assert.Contains(PlayManager.listeners, l => l.name == "leaderboards_loeaded" && l.listener.Target == (object)scene.playServices);
        // The submitted 500 must be recorded under this leaderboard id.
        Assert.Equal(500, PlayManager.scores["leaderboard_arcade__most_money"]);
    }

    [Fact]
    public void AchievementsLoadAndUpdate()
    {
        scene.Load();
        GameObject services = scene.playServices.gameObject;

        services.SendMessage("showAchivmentsUI");
        services.SendMessage("loadAchievements");
        // Loading twice and then finding no "achievements_loaded" listener checks that repeated
        // loads leave no handler behind.
        services.SendMessage("loadAchievements");
        services.SendMessage("reportAchievement");
        services.SendMessage("incrementAchievement");
        services.SendMessage("incrementAchievement");
        services.SendMessage("revealAchievement");

        Assert.Empty(PlayManager.listeners.Where(l => l.name == "achievements_loaded"));
        Assert.Equal("unlocked", PlayManager.achievementStates["achievement_prime"]);
        // Two increments give two steps.
        Assert.Equal(2, PlayManager.achievementSteps["achievement_bored"]);
        Assert.Equal("revealed", PlayManager.achievementStates["achievement_humble"]);
    }

    [Fact]
    public void DestroyingPlayServicesLeavesNoListenerOfIt()
    {
        scene.Load();
        Object.Destroy(scene.playServices.gameObject);
        // Destroying the object must remove the component's handlers from both dispatchers, giving
        // a total of zero.
        Assert.Equal(0, ListenersOfPlayServices(Connection) + ListenersOfPlayServices(PlayManager));
    }

    [Fact]
    public void TheIOSServiceMarksItselfInited()
    {
        scene.Load();
        // The field is private and static, so it is read by reflection, and GetValue takes null
        // because there is no instance.
        Assert.True((bool)typeof(IOSService).GetField("IsInited", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
    }

    [Fact]
    public void TheStoreStartsWithNoFlag()
    {
        scene.Load();
        Assert.Equal(-1, Object.FindObjectOfType<StoreInitData>().storeFlag);
    }
}
