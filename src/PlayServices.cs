/*
 * Wraps Google Play Games calls for leaderboards and achievements through the plugin's singletons.
 * StartService subscribes handlers for connection, achievement and score events, then either runs
 * the connected handler at once or starts connecting. loadLeaderBoards and loadAchievements each
 * add their own listener just before requesting data. OnAchivmentsLoaded removes its listener once
 * it fires. OnDestroy removes the StartService subscriptions from each singleton that still
 * exists.
 */
using UnityEngine;

public class PlayServices : MonoBehaviour
{
    public void StartService()
    {
        // Listen to all events for illustration purposes
        Singleton<GooglePlayConnection>.instance.addEventListener("player_connected", OnPlayerConnected);
        Singleton<GooglePlayConnection>.instance.addEventListener("player_disconnected", OnPlayerDisconnected);
        Singleton<GooglePlayConnection>.instance.addEventListener("connection_result_received", OnConnectionResult);

        Singleton<GooglePlayManager>.instance.addEventListener("achievement_updated", OnAchivmentUpdated);
        Singleton<GooglePlayManager>.instance.addEventListener("score_submited", OnScoreSubmited);

        // When the connection is already up, the handler is invoked directly instead of connecting
        // again.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            OnPlayerConnected();
        }
        else
        {
            Singleton<GooglePlayConnection>.instance.connect();
        }

    }

    /// <summary>
    /// Any state other than connected, including one still in progress, leads to another connect
    /// call.
    /// </summary>
    void ConncetButtonPress()
    {
        Debug.Log("GooglePlayManager State  -> " + GooglePlayConnection.state.ToString());

        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            Singleton<GooglePlayConnection>.instance.disconnect();
        }
        else
        {
            Singleton<GooglePlayConnection>.instance.connect();
        }
    }

    void showLeaderBoardsUI()
    {
        Singleton<GooglePlayManager>.instance.showLeaderBoardsUI();
    }

    void loadLeaderBoards()
    {
        // The listener is added before the load request, so the handler is in place whenever the
        // loaded event fires.
        Singleton<GooglePlayManager>.instance.addEventListener("leaderboards_loeaded", OnLeaderBoardsLoaded);
        Singleton<GooglePlayManager>.instance.loadLeaderBoards();
    }

	/// <summary>
	/// Scores are submitted by this name, while showLeaderBoard opens a board by the id below. Both
	/// constants must refer to the same board.
	/// </summary>
	private const string LEADERBOARD_NAME = "leaderboard_arcade__most_money";
	private const string LEADERBOARD_ID = "YOUR_PLAY_GAMES_LEADERBOARD_ID";



	public void showLeaderBoard() {
		Singleton<GooglePlayManager>.instance.showLeaderBoardById(LEADERBOARD_ID);

	}

	/// <summary>
	/// The plugin reports the outcome through the score_submited event, which StartService routes
	/// to OnScoreSubmited.
	/// </summary>
	public void submitScore(int score) {
		Singleton<GooglePlayManager>.instance.submitScore(LEADERBOARD_NAME, score);
	}


    void showAchivmentsUI()
    {
        Singleton<GooglePlayManager>.instance.showAchivmentsUI();
    }

    void loadAchievements()
    {
        // OnAchivmentsLoaded removes this listener again, so it stays registered for only one
        // load.
        Singleton<GooglePlayManager>.instance.addEventListener("achievements_loaded", OnAchivmentsLoaded);
        Singleton<GooglePlayManager>.instance.loadAchievements();
    }

    void reportAchievement()
    {
        Singleton<GooglePlayManager>.instance.reportAchievement("achievement_prime");
    }

    void incrementAchievement()
    {
        // Each call raises this achievement's progress by one step.
        Singleton<GooglePlayManager>.instance.incrementAchievement("achievement_bored", 1);
    }

    void revealAchievement()
    {
        Singleton<GooglePlayManager>.instance.revealAchievement("achievement_humble");
    }

    //
    // events
    //

    void OnAchivmentsLoaded(CEvent e)
    {
        // Unsubscribes itself, matching the add in loadAchievements. The loaded data is not read
        // here.
        Singleton<GooglePlayManager>.instance.removeEventListener("achievements_loaded", OnAchivmentsLoaded);
    }



    void OnAchivmentUpdated(CEvent e)
    {
    }



    void OnLeaderBoardsLoaded(CEvent e)
    {
    }

    void OnScoreSubmited(CEvent e)
    {
    }

    void OnPlayerDisconnected()
    {
    }

    void OnPlayerConnected()
    {
    }

    void OnConnectionResult(CEvent e)
    {
    }


    void OnDestroy()
    {
        // Services may be destroyed first at shutdown. Every listener added in StartService is
        // removed here.
        if (!Singleton<GooglePlayConnection>.IsDestroyed)
        {
            Singleton<GooglePlayConnection>.instance.removeEventListener("player_connected", OnPlayerConnected);
            Singleton<GooglePlayConnection>.instance.removeEventListener("player_disconnected", OnPlayerDisconnected);
            Singleton<GooglePlayConnection>.instance.removeEventListener("connection_result_received", OnConnectionResult);
        }


        if (!Singleton<GooglePlayManager>.IsDestroyed)
        {
            Singleton<GooglePlayManager>.instance.removeEventListener("achievement_updated", OnAchivmentUpdated);
            Singleton<GooglePlayManager>.instance.removeEventListener("score_submited", OnScoreSubmited);
        }
    }

}
