/*
 * On Start this sets up Google Play Games as the active social platform and signs in. The static
 * helpers report achievement progress and leaderboard scores, or open the built-in screens.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class PlayGamesScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate has to come before SignIn, since SignIn goes through Social.Active.
        PlayGamesPlatform.Activate();

        SignIn();
    }

    void SignIn()
    {
        Social.Active.Authenticate(Social.localUser, (bool sucess) =>
        {
            if (sucess)
            {
                Debug.Log("Logged in to Social");
            }
            else
            {
                Debug.Log("Failed to log in to Social");
            }
        });
    }

    public static void UnlockAchievement(string id, int score)
    {
        // The score is passed as the progress value. The result callback is ignored, as it is in
        // IncrementAchievement.
        Social.ReportProgress(id, score, success => { });
    }

    public static void IncrementAchievement(string id, int stepsToIncrement)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(id, stepsToIncrement, (bool success) =>
        {
        });
    }

    public static void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        Social.ReportScore(score, leaderboardId, (bool success) =>
        {
            Debug.Log("LeaderBoard Report Score succesfull. Score = " + score);
        });
    }

    public static void ShowLeaderboardsUI()
    {
        Social.ShowLeaderboardUI();
    }
}
