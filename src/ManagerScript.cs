/*
 * IncrementCounter raises a static counter. RestartGame reports the counter to a leaderboard and
 * then zeroes it, and the points text is refreshed after each change.
 */
using UnityEngine;

public class ManagerScript : MonoBehaviour
{
	public static ManagerScript Instance { get; private set; }

    public static int Counter { get; private set; }

    // Use this for initialization
    void Start()
    {
		Instance = this;
    }

    public void IncrementCounter()
    {
        Counter++;

        UIScript.Instance.UpdatePointsText();
    }

    public void RestartGame()
    {
        PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_ID", Counter);		
		// Reset counter 
		Counter = 0;

		// Update the text UI
		UIScript.Instance.UpdatePointsText();
    }
}
