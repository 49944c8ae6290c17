using UnityEngine;
using System;
using System.Collections;
using System.Globalization;

namespace Assets._GameAssets.Scripts {
    /// <summary>
    /// A singleton kept across scene loads. It loads saved progress and keeps the daily play
    /// streak.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance = null;

        [HideInInspector]
        public int CurrentLevel;
        [HideInInspector]
        public bool IsPlaying;
        [HideInInspector]
        public int TotalNumberOfScenes;
        [HideInInspector]
        public int BestScore;
        [HideInInspector]
        public bool _randomLevelOn;

        public GameObject[] LevelsPrefabs;

        /// <summary>
        /// The first instance is kept; any later one is destroyed.
        /// </summary>
        void Awake()
        {
            //Check if instance already exists
            if (instance == null)
            {
                //if not, set instance to this
                instance = this;
            }
            //If instance already exists and it's not this:
            else if (instance != this)
            {
                //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameManager.
                Destroy(gameObject);
            }
            //Sets this to not be destroyed when reloading scene
            DontDestroyOnLoad(gameObject);
        }

        // Use this for initialization
        void Start()
        {
            if (PlayerPrefs.HasKey("LevelReached"))
            {
                CurrentLevel = PlayerPrefs.GetInt("LevelReached");
                BestScore = PlayerPrefs.GetInt("ScoreReached");

                // The streak grows by one when the last start was 1 to 2 days ago, for example 30
                // hours. Past 2 days it resets to 1. Under a day nothing changes. The date
                // round-trips through ToString and Parse in the invariant culture, so a change of
                // locale between starts still reads it.
                if (PlayerPrefs.GetString("DateTimeStart") != string.Empty)
                {
                    TimeSpan dtDiff = System.DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("DateTimeStart"), CultureInfo.InvariantCulture);
                    if ((dtDiff > TimeSpan.FromDays(1)) && (dtDiff < TimeSpan.FromDays(2)))
                    {
                        PlayerPrefs.SetInt("ContinuousDaysPlaying", PlayerPrefs.GetInt("ContinuousDaysPlaying") + 1);
                        AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.PlayXDaysInARow, PlayerPrefs.GetInt("ContinuousDaysPlaying"));
                        PlayerPrefs.SetString("DateTimeStart", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                    }
                    else if (dtDiff > TimeSpan.FromDays(2))
                    {
                        PlayerPrefs.SetString("DateTimeStart", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                        PlayerPrefs.SetInt("ContinuousDaysPlaying", 1);
                    }
                }
            }
            else
            {
				// On first run every saved key gets its default. The two "Complete..." flags start
				// at 1 and play clears them.
				CurrentLevel = 1;
                PlayerPrefs.SetInt("LevelReached", CurrentLevel);
                PlayerPrefs.SetInt("ScoreReached", 0);
                //Audio
                PlayerPrefs.SetInt("AudioState", 1);
                //LeaderBoardsState
                PlayerPrefs.SetInt("LeaderBoardsState", 0);
                //Achievements
                PlayerPrefs.SetInt("State", 0);
                PlayerPrefs.SetInt("AllTimeScore", 0);
                PlayerPrefs.SetInt("AllTimeBrokenRings", 0);
                PlayerPrefs.SetInt("AllTimeHighestCombo", 0);
                PlayerPrefs.SetInt("AllTimeHighestComboInSigleLevel", 0);
                PlayerPrefs.SetInt("AllTimeContinueCount", 0);
                PlayerPrefs.SetInt("AllTimeSameLevelPlaytrough", 1);
                PlayerPrefs.SetInt("AllTimeFinishWithoutTimeBooster", 0);
                PlayerPrefs.SetInt("AllTimeWinInLast5Seconds", 0);
                PlayerPrefs.SetInt("AllTimeWinInFirst30Seconds", 0);

                PlayerPrefs.SetInt("CompleteLevelRotatingRight", 1);
                PlayerPrefs.SetInt("TotalBlueCubesInLevel", 0);
                PlayerPrefs.SetInt("CompleteLevelWithNoTimeBoosters", 1);
                PlayerPrefs.SetString("DateTimeStart", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                PlayerPrefs.SetInt("ContinuousDaysPlaying", 1);
            }

            BestScore = 0;
            TotalNumberOfScenes = UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings;
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "TitleScene")
            {
                // The coroutine is started by name, so this string must match the method name.
                StartCoroutine("SplashScreenWaitTimer");
            }
        }

        IEnumerator SplashScreenWaitTimer()
        {
            yield return new WaitForSeconds(3.0f);

            // Scene index equals level number. The last two build slots are not fixed levels. With
            // 12 scenes, levels 1 to 10 load directly and level 11 onward loads LevelRandom.
            if (CurrentLevel <= TotalNumberOfScenes - 2)
                UnityEngine.SceneManagement.SceneManager.LoadScene(CurrentLevel);
            else
            {
                _randomLevelOn = true;
                UnityEngine.SceneManagement.SceneManager.LoadScene("LevelRandom");
            }
        }

        public void IncreaseAndSaveLevel()
        {
            CurrentLevel++;
            PlayerPrefs.SetInt("LevelReached", CurrentLevel);

            // Once past the last fixed level, random mode stays on for the rest of the session.
            if (CurrentLevel > TotalNumberOfScenes - 2)
            {
                _randomLevelOn = true;
            }
        }

        public void SaveNewBestScore()
        {
            // Stores BestScore as it is; any comparison with the old best is left to the caller.
            PlayerPrefs.SetInt("ScoreReached", BestScore);
        }
    }
}
