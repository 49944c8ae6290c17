using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton that hands achievements, leaderboard scores and the service UIs on to
/// PlayGamesScript, and shows the points counter.
/// </summary>
public class UIScript : MonoBehaviour
{
    public static UIScript Instance { get; private set; }

    public Text PointsText;

    private void Awake()
    {
        // Set in Awake, like AchievementsControler, so it is ready before any event fires.
        Instance = this;
    }

    public void Unlock(string id, int score)
    {
        PlayGamesScript.UnlockAchievement(id, score);
    }

    public void ReportScoreToLeaderBoard(int score)
    {
        PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_ID", score);
    }

    public void ShowLeaderboards()
    {
        PlayGamesScript.ShowLeaderboardsUI();
    }

    public void ShowAchievements()
    {
        PlayGamesScript.ShowAchievementsUI();
    }

    public void UpdatePointsText()
    {
        PointsText.text = ManagerScript.Counter.ToString();
    }
}
