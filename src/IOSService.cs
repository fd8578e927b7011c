/*
 * Holds an iOS leaderboard id and a static flag. Awake sets the flag on the first instance that
 * wakes, and it stays true for every later instance because nothing in the class clears it.
 */
#region usings


using UnityEngine;

#endregion

public class IOSService : MonoBehaviour
{
    #region statics

    static bool IsInited = false;
    #endregion
	private string leaderBoardId = "YOUR_IOS_LEADERBOARD_ID"; 



    #region mono
    void Awake() {
        if (!IsInited) IsInited = true;
     

    }
	




    #endregion

    #region logic

    void OnLeaderBoarScoreLoaded(CEvent e) {
        
    }

    void OnAuth() {
        
    }

    void OnAuthFailed()
    {
       
    }


    public void ShowLeaderBoard() {
        
    }

    public void SubmitScore(int score)
    {
        
    }
    #endregion


}
