// Stand-in for the Google Play plugin, a sign-in service that is not rebuilt here: the connection and
// the manager keep their listeners and raise their events; the screens they would show are only logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Singleton<T> where T : new()
{
    static T _instance;

    public static T instance => _instance == null ? _instance = new T() : _instance;

    /// <summary>
    /// Nothing destroys the plugin here, so it lives for the whole run.
    /// </summary>
    public static bool IsDestroyed => false;
}

public class CEvent
{
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class EventDispatcher
{
    public readonly List<(string name, Delegate listener)> listeners = new List<(string, Delegate)>();

    public void addEventListener(string name, Action listener) => listeners.Add((name, listener));

    public void addEventListener(string name, Action<CEvent> listener) => listeners.Add((name, listener));

    public void removeEventListener(string name, Action listener) => listeners.Remove((name, listener));

    public void removeEventListener(string name, Action<CEvent> listener) => listeners.Remove((name, listener));

    protected void dispatch(string name)
    {
        foreach (var (_, listener) in listeners.Where(l => l.name == name).ToArray())
        {
            if (listener is Action action) action();
            else ((Action<CEvent>)listener)(new CEvent());
        }
    }
}

public class GooglePlayConnection : EventDispatcher
{
    public static GPConnectionState state { get; private set; }

    public void connect()
    {
        // This connects at once and raises both events inside this call, whereas the plugin's
        // sign-in completes later through callbacks.
        state = GPConnectionState.STATE_CONNECTED;
        dispatch("player_connected");
        dispatch("connection_result_received");
    }

    public void disconnect()
    {
        state = GPConnectionState.STATE_DISCONNECTED;
        dispatch("player_disconnected");
    }
}

public class GooglePlayManager : EventDispatcher
{
    public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    public readonly Dictionary<string, string> achievementStates = new Dictionary<string, string>();
    public readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();

    public void showLeaderBoardsUI() => Debug.Log("Google Play: leaderboards screen");

    public void showLeaderBoardById(string id) => Debug.Log("Google Play: leaderboard screen " + id);

    public void loadLeaderBoards() => dispatch("leaderboards_loeaded");

    public void submitScore(string leaderboardName, long score)
    {
        scores[leaderboardName] = score;
        dispatch("score_submited");
    }

    public void showAchivmentsUI() => Debug.Log("Google Play: achievements screen");

    public void loadAchievements() => dispatch("achievements_loaded");

    public void reportAchievement(string name) => UpdateAchievement(name, "unlocked");

    public void revealAchievement(string name) => UpdateAchievement(name, "revealed");

    public void incrementAchievement(string name, int steps)
    {
        achievementSteps.TryGetValue(name, out int done);
        achievementSteps[name] = done + steps;
        dispatch("achievement_updated");
    }

    void UpdateAchievement(string name, string state)
    {
        achievementStates[name] = state;
        dispatch("achievement_updated");
    }
}
