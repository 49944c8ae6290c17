/*
 * Runs one play session of a level made of stacked floors. It builds the level, counts down a
 * 60-second timer, and handles failure, continue, finish, restart and the pause menu. Start and
 * StartLevel both call PrepareLevel and ResetTimer: PrepareLevel stacks this object's children or
 * builds a random stack from three difficulty lists, and Update then drains the timer until
 * LevelFailed or LevelFinished stops it. Run state is kept in GameManager.instance (IsPlaying,
 * CurrentLevel, BestScore, _randomLevelOn), and many counters and flags are saved in PlayerPrefs,
 * where they feed achievement checks. Scene changes go through SceneManager, either by a build
 * index equal to the level number or by the random-level scene name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets._GameAssets.Scripts
{
    public class LevelManager : MonoBehaviour
    {

        public GameObject Ball;

        public GameObject CameraTarget;

        [Header("UI HUD")]
        public GameObject HUD;
        public GameObject MainMenuButtons;
        public Text LevelFinishedLabelHUD;
        public Text TimerLabelHUD;
        public Image TimerProgressHUD;
        public Text LevelNumberLabelHUD;
        public Text ScoreLabelHUD;
        public Image MainMenuButton;
        public Image SoundSwitch;
        public Image LeaderBoardsSwitch;
        public Image ADSSwitch;
        public Image LeaderBoard;
        public GameObject RestartButton;

        [Header("UI Overlay")]
        public GameObject OverlayMenu;
        public Text OverlayMenuLabel;
        public Text CurrentLevelReached;
        public Text CurrentBestScoreLabel;

        [Header("UI SPRITES")]
        public Sprite SoundAndMusicOn;
        public Sprite SoundOnly;
        public Sprite MusicOnly;
        public Sprite SoundAnfMusicOff;

        public Sprite ADSOn;
        public Sprite ADSOff;

        public Sprite LeaderBoardAndroidOn;
        public Sprite LeaderBoardAndroidOff;
        public Sprite LeaderBoardiOSOn;
        public Sprite LeaderBoardiOSOff;

        [Header("RANDOM")]
        public List<GameObject> EasyFloors;
        public List<GameObject> MediumFloors;
        public List<GameObject> HardFloors;
        public GameObject LevelEnd;
        /// <summary>
        /// This is the height of the random stack, and its last slot always holds LevelEnd.
        /// </summary>
        public int NumberOfRandomFloors;

        private bool _timerStarted;
        /// <summary>
        /// This is the full timer length in seconds. It is also the divisor for the fill bar, so 30
        /// s left shows the bar half full.
        /// </summary>
        private float TotalTime = 60f;
        private float _currentTime;
        /// <summary>
        /// Holds the last whole second written to the label, so the text is only reassigned when
        /// that value changes.
        /// </summary>
        private int _prevSeconds;

        private bool _menuButtonsOn;

        private AudioManager _audioManager;

        /// <summary>
        /// Sets the vertical spacing between floors: floor i sits at y = -i × 1.9, so the fourth
        /// floor (i = 3) is at -5.7.
        /// </summary>
        private float _distance = 1.9f;

        [HideInInspector]
        public FloorTypes _floorType;
        public enum FloorTypes
        {
            Easy,
            Medium,
            Hard
        }

        private AdManager _adManager;

        /// <summary>
        /// Holds the floor from the last LevelFailed call whose argument was not null.
        /// ContinueLevelWithDelay moves this floor out of the way.
        /// </summary>
        private GameObject _lastFloor = null;

        /// <summary>
        /// Found by tag in Awake and shown or hidden by AdsToggle.
        /// </summary>
        private GameObject DonateMoneyPanel;

        
        private void Awake()
        {
            // FindGameObjectWithTag only returns active objects, so the panel must be active when
            // the scene loads. It is hidden right after it is found.
            DonateMoneyPanel = GameObject.FindGameObjectWithTag("DonateMoney");
            DonateMoneyPanel.SetActive(false);
        }

        private void Start()
        {
            _adManager = GameManager.instance.GetComponent<AdManager>();
            _audioManager = FindObjectOfType<AudioManager>();
            HUD.SetActive(true);
            _adManager.HideBanner();
            OverlayMenu.SetActive(false);
            ResetTimer();
            PrepareLevel();
        }

        private void Update()
        {
            if (_timerStarted)
            {
                // The timer counts down by frame time, and the fill bar shows the fraction left:
                // 45 s of 60 gives 0.75.
                _currentTime -= Time.deltaTime;
                TimerProgressHUD.fillAmount = _currentTime / TotalTime;
                // CeilToInt keeps the label at 1 until the timer actually reaches 0; e.g. 0.2s
                // left shows "1".
                var seconds = Mathf.CeilToInt(_currentTime);
                if (_prevSeconds != seconds)
                {
                    // Negative seconds are never written to the label.
                    if (seconds >= 0)
                    {
                        TimerLabelHUD.text = seconds.ToString(CultureInfo.InvariantCulture);
                    }
                    _prevSeconds = seconds;
                }
                // LevelFailed clears _timerStarted, so a timeout calls it only once.
                if (_currentTime <= 0)
                {
                    LevelFailed(null);
                }
            }
        }

        /// <summary>
        /// Replays the level in place, without a scene load. It hides the overlay and banner,
        /// rebuilds the level, refills the timer and turns the ball's gravity back on.
        /// </summary>
        public void StartLevel()
        {
            _adManager.HideBanner();
            OverlayMenu.SetActive(false);
            HUD.SetActive(true);
            PrepareLevel();
            ResetTimer();
            Ball.GetComponent<Rigidbody>().useGravity = true;
        }

        /// <summary>
        /// Ends the run. On the timeout path from Update the argument is null, so any floor stored
        /// earlier is kept. The run score in BestScore is set to 0, and the failure overlay is
        /// shown with a banner ad.
        /// </summary>
        public void LevelFailed(GameObject lastFloor)
        {
            if(lastFloor != null)
            _lastFloor = lastFloor;
            
            _currentTime = 0;
            _timerStarted = false;                                                             
            OverlayMenuLabel.text = Strings.LevelFailed;
            GameManager.instance.IsPlaying = false;                                                         
            HUD.SetActive(false);                                  
            CurrentLevelReached.text = "level " + GameManager.instance.CurrentLevel;
            GameManager.instance.BestScore = 0;
            ScoreLabelHUD.text = GameManager.instance.BestScore.ToString();
            _adManager.ShowBanner();
            OverlayMenu.SetActive(true);
        }

        public void ContinueLevel()
        {
            StartCoroutine(ContinueLevelWithDelay());
        }
        
        /// <summary>
        /// The ad call and the UI swap happen at once. The ball's flags, a full 60 s timer and
        /// IsPlaying come back only after one second.
        /// </summary>
        IEnumerator ContinueLevelWithDelay()
        {
            _adManager.HideBanner();
            _adManager.ShowRewarded();
            HUD.SetActive(true);
            OverlayMenu.SetActive(false);

            if(_lastFloor != null)
            _lastFloor.transform.position = new Vector3(0f, 30f, 0f);

            // Counts continues across all sessions. GetInt returns 0 for a missing key, so the
            // first continue stores 1.
            PlayerPrefs.SetInt("AllTimeContinueCount", PlayerPrefs.GetInt("AllTimeContinueCount") + 1);
            AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.ResumeXTimesAfterLosing, PlayerPrefs.GetInt("AllTimeContinueCount"));

            yield return new WaitForSeconds(1);
            Ball.GetComponent<BallController>().ContinueGameResetFlags();
            _currentTime = TotalTime;
            _timerStarted = true;
            GameManager.instance.IsPlaying = true;
        }

        /// <summary>
        /// Achievement checks run first, while _currentTime still holds the time left. Only then is
        /// the timer stopped and the delayed load of the next level started.
        /// </summary>
        public void LevelFinished()
        {
            // The time-based achievements fire once each, because a PlayerPrefs flag set to 1
            // blocks any later check. Finishing with 3.2 s left unlocks the last-5-seconds one;
            // finishing with 42 s left, so more than 30 of the 60 remain, unlocks the
            // first-30-seconds one.
            if(_currentTime < 5f && PlayerPrefs.GetInt("AllTimeWinInLast5Seconds") == 0)
            {
                AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.WinLast5Seconds, 100);
                PlayerPrefs.SetInt("AllTimeWinInLast5Seconds", 1);
            }
            else if (_currentTime > 30 && PlayerPrefs.GetInt("AllTimeWinInFirst30Seconds") == 0)
            {
                AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.WinFirst30Seconds, 100);
                PlayerPrefs.SetInt("AllTimeWinInFirst30Seconds", 1);
            }

            // The flag is read for this level and then set back to 1 for the next level.
            if (PlayerPrefs.GetInt("CompleteLevelRotatingRight") == 1)
            {
                AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.CompleteLevelRotateOnlyRight, 100);
            }
            PlayerPrefs.SetInt("CompleteLevelRotatingRight", 1);

            // PrepareLevel stores the level's blue-cube count here. If the value is 0 at finish,
            // the achievement unlocks, and the count is then set back to 0.
            if (PlayerPrefs.GetInt("TotalBlueCubesInLevel") == 0)
            {
                AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.CatchAllTimeBoosters, 100);
            }
            PlayerPrefs.SetInt("TotalBlueCubesInLevel", 0);

            // Follows the same pattern as above: the flag is read, then set back to 1 for the next
            // level.
            if(PlayerPrefs.GetInt("CompleteLevelWithNoTimeBoosters") == 1)
            {
                AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.CompleteLevelNoTimeBuster, 100);
            }
            PlayerPrefs.SetInt("CompleteLevelWithNoTimeBoosters", 1);

            _currentTime = 0;
            _timerStarted = false;
            LevelFinishedLabelHUD.gameObject.SetActive(true);
            // Reports the all-time total kept in PlayerPrefs, not the run score held in BestScore.
            UIScript.Instance.ReportScoreToLeaderBoard(PlayerPrefs.GetInt("AllTimeScore"));
            StartCoroutine(DelayedLoadNextLevel());
            GameManager.instance.IsPlaying = false;
        }

        private void ResetTimer()
        {
            _timerStarted = true;
            _currentTime = TotalTime;
            TimerProgressHUD.fillAmount = 1f;
        }

        /// <summary>
        /// Refreshes the HUD labels from GameManager and PlayerPrefs and sets the blue-cube count
        /// to 0. It then builds the level in one of two ways, and both ways add every
        /// BlueCube-tagged mesh into TotalBlueCubesInLevel.
        /// </summary>
        private void PrepareLevel()
        {
            GameManager.instance.IsPlaying = true;
            AudioLeaderboardsAdsSetup();
            LevelFinishedLabelHUD.gameObject.SetActive(false);
            LevelFinishedLabelHUD.text = Strings.LevelCompleted;                                             // label on UI on level finish
            LevelNumberLabelHUD.text = GameManager.instance.CurrentLevel.ToString();                                        // current level label on UI
            ScoreLabelHUD.text = GameManager.instance.BestScore.ToString();
            CurrentLevelReached.text = "level " + GameManager.instance.CurrentLevel.ToString();
            CurrentBestScoreLabel.text = PlayerPrefs.GetInt("ScoreReached").ToString();
            PlayerPrefs.SetInt("TotalBlueCubesInLevel", 0);
                                                      
            if (GameManager.instance._randomLevelOn)
            {
                PrepareRandomLevel();                       
            }
            else
            {
                // For fixed levels, each direct child is placed at the origin and then lowered by
                // its index. Child order therefore decides the stacking order from top to bottom.
                for (int i = 0; i < transform.childCount; i++)   
                {
                    transform.GetChild(i).position = Vector3.zero;
                    transform.GetChild(i).position -= new Vector3(0, i * _distance, 0);
                }

                // GetComponentsInChildren covers this object and all its active descendants, so
                // every active tagged cube in the level is counted.
                var result = this.GetComponentsInChildren<MeshFilter>();
                foreach (MeshFilter meshFilter in result)
                {
                    if(meshFilter.tag == "BlueCube")
                    {
                        PlayerPrefs.SetInt("TotalBlueCubesInLevel", PlayerPrefs.GetInt("TotalBlueCubesInLevel") + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Places NumberOfRandomFloors floors from index 0 downward. For each one, the index picks
        /// a difficulty set, the set picks a floor type, and a random floor of that type is taken
        /// out of its list.
        /// </summary>
        private void PrepareRandomLevel()
        {
            for (int i = 0; i < NumberOfRandomFloors; i++)
            {
                var difficultySet = ChooseRandomDifficultySet(i);
                _floorType = ChooseRandomFloorType(difficultySet);

                GameObject randomFloor;

                switch (_floorType)
                {
                    case FloorTypes.Easy:
                        // Random.Range with int arguments excludes the upper bound, so the index
                        // runs from 0 to Count - 1. RemoveAt stops the same floor from being
                        // placed twice.
                        var easyIndex = Random.Range(0, EasyFloors.Count);
                        randomFloor = EasyFloors[easyIndex];
                        EasyFloors.RemoveAt(easyIndex);
                        if(EasyFloors.Count == 0)
                        {
                            Debug.Log("Run out of Easy floors");
                        }
                        break;
                    case FloorTypes.Medium:
                        var mediumIndex = Random.Range(0, MediumFloors.Count);
                        randomFloor = MediumFloors[mediumIndex];
                        MediumFloors.RemoveAt(mediumIndex);
                        if (MediumFloors.Count == 0)
                        {
                            Debug.Log("Run out of Medium floors");
                        }
                        break;
                    case FloorTypes.Hard:
                        var hardIndex = Random.Range(0, HardFloors.Count);
                        randomFloor = HardFloors[hardIndex];
                        HardFloors.RemoveAt(hardIndex);
                        if (HardFloors.Count == 0)
                        {
                            Debug.Log("Run out of Hard floors");
                        }
                        break;
                    default:
                        randomFloor = EasyFloors[Random.Range(0, EasyFloors.Count)];
                        break;
                }

                // The last slot always gets the level end, even though a floor was still drawn and
                // removed from its list for this slot.
                if (i == NumberOfRandomFloors - 1)
                {
                    randomFloor = LevelEnd; 
                }

                // The chosen object itself is moved; nothing is instantiated. Its position is
                // reset before the offset is applied, so offsets don't build up. The random Y turn
                // is added on top of whatever rotation the object already has.
                randomFloor.transform.position = Vector3.zero;
                randomFloor.transform.Rotate(0, Random.Range(0, 360), 0);
                randomFloor.transform.position -= new Vector3(0, i * _distance, 0);

                var result = randomFloor.GetComponentsInChildren<MeshFilter>();
                foreach (MeshFilter meshFilter in result)
                {
                    if (meshFilter.tag == "BlueCube")
                    {
                        PlayerPrefs.SetInt("TotalBlueCubesInLevel", PlayerPrefs.GetInt("TotalBlueCubesInLevel") + 1);
                    }
                }

                // Each red mesh whose mesh name contains the given fragment has a 1 in 10 chance
                // (Random.Range(0, 10) == 0) of getting an ObstacleRot, which makes it swing.
                MeshFilter[] meshFilters = randomFloor.transform.GetComponentsInChildren<MeshFilter>(false);
                foreach (MeshFilter meshFilter in meshFilters)
                {
                    if (meshFilter.tag == "Red" && (meshFilter.mesh.name.Contains("325o")) && Random.Range(0, 10) == 0)
                        meshFilter.gameObject.AddComponent<ObstacleRot>();
                }

            }

        }

        /// <summary>
        /// Draws a number from 1 to 100 (the int upper bound is exclusive) and maps it to a floor
        /// type by set. Set 1 gives Easy for every draw, and set 2 is 80% Easy, 20% Medium. Sets 3,
        /// 4 and 5 split Easy/Medium/Hard as 40/40/20, 10/50/40 and 5/35/60. Any other set returns
        /// Easy. For example, a draw of 65 in set 4 gives Hard.
        /// </summary>
        FloorTypes ChooseRandomFloorType(int difficultySet)
        {
            var percentageLeft = Random.Range(1, 101);
            switch (difficultySet)
            {
                case 1:
                    if (percentageLeft <= 100) return FloorTypes.Easy;
                    else return FloorTypes.Hard;
                case 2:
                    if (percentageLeft <= 80) return FloorTypes.Easy;
                    else if (percentageLeft >= 81 && percentageLeft <= 100) return FloorTypes.Medium;
                    else return FloorTypes.Hard;
                case 3:
                    if (percentageLeft <= 40) return FloorTypes.Easy;
                    else if (percentageLeft >= 41 && percentageLeft <= 80) return FloorTypes.Medium;
                    else if (percentageLeft >= 81 && percentageLeft <= 100) return FloorTypes.Hard;
                    else return FloorTypes.Hard;
                case 4:
                    if (percentageLeft <= 10) return FloorTypes.Easy;
                    else if (percentageLeft >= 11 && percentageLeft <= 60) return FloorTypes.Medium;
                    else if (percentageLeft >= 61 && percentageLeft <= 100) return FloorTypes.Hard;
                    else return FloorTypes.Hard;
                case 5:
                    if (percentageLeft <= 5) return FloorTypes.Easy;
                    else if (percentageLeft >= 6 && percentageLeft <= 40) return FloorTypes.Medium;
                    else if (percentageLeft >= 41 && percentageLeft <= 100) return FloorTypes.Hard;
                    else return FloorTypes.Hard;
            }
            return FloorTypes.Easy;
        }

        /// <summary>
        /// Maps a zero-based floor index to a difficulty set: 0–5 gives 1, 6–15 gives 2, 16–30
        /// gives 3, 31–50 gives 4, and 51 or more gives 5. For example, the 21st floor (index 20)
        /// gets set 3, and negative indices also give 1.
        /// </summary>
        int ChooseRandomDifficultySet(int floorNb)
        {
            if (floorNb <= 5) return 1;
            else if (floorNb >= 6 && floorNb <= 15) return 2;
            else if (floorNb >= 16 && floorNb <= 30) return 3;
            else if (floorNb >= 31 && floorNb <= 50) return 4;
            else if (floorNb >= 51) return 5;

            return 0;
        }

        /// <summary>
        /// Shows the interstitial, runs the level-count achievement check and resets the same-level
        /// replay counter to 1 right away. One second later it advances and saves the level, clears
        /// the run score and ScoreReached, and loads the next scene.
        /// </summary>
        IEnumerator DelayedLoadNextLevel()
        {
            _adManager.ShowInterstitial();
            AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.CompleteXLevels, GameManager.instance.CurrentLevel);
            PlayerPrefs.SetInt("AllTimeSameLevelPlaytrough", 1);
            yield return new WaitForSeconds(1);
            GameManager.instance.IncreaseAndSaveLevel();                                                       
            GameManager.instance.BestScore = 0;
            PlayerPrefs.SetInt("ScoreReached", 0);
            if(GameManager.instance._randomLevelOn)
            {
                SceneManager.LoadScene("LevelRandom");
            }
            else
            {
                // The level number is used directly as the build index, so fixed level scenes must
                // sit at matching indices in the build settings.
                SceneManager.LoadScene(GameManager.instance.CurrentLevel);                                                   
            }
        }

        public void RestartLevel()
        {
            // An interstitial is shown only if the current scene has been running for more than 60
            // seconds.
            if (Time.timeSinceLevelLoad > 60f)
            {
                _adManager.ShowInterstitial();
            }
            // SceneManager.LoadScene completes on the next frame, so the counter and achievement
            // lines below it still run.
            if (GameManager.instance._randomLevelOn)
            {
                SceneManager.LoadScene("LevelRandom");
            }
            else
            {
                SceneManager.LoadScene(GameManager.instance.CurrentLevel);
            }  
            PlayerPrefs.SetInt("AllTimeSameLevelPlaytrough", PlayerPrefs.GetInt("AllTimeSameLevelPlaytrough") + 1);
            AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.PlaySameLevelXTimes, PlayerPrefs.GetInt("AllTimeSameLevelPlaytrough"));
        }

        /// <summary>
        /// Resets the saved level and best score and updates the labels. It also turns random mode
        /// off before the load below.
        /// </summary>
        public void RestartProgress()
        {
            PlayerPrefs.SetInt("LevelReached", 1);
            GameManager.instance.CurrentLevel = 1;
            LevelNumberLabelHUD.text = GameManager.instance.CurrentLevel.ToString();                                       
            CurrentLevelReached.text = "level " + GameManager.instance.CurrentLevel;
            GameManager.instance.BestScore = 0;
            PlayerPrefs.SetInt("ScoreReached", 0);
            GameManager.instance._randomLevelOn = false;
            // Goes back to build index 1, the first level.
            SceneManager.LoadScene(1);                   
        }

        /// <summary>
        /// Opens or closes the pause menu. Opening pauses the ball and timer and slides the buttons
        /// to y = 206 at full size. Closing resumes play and slides them to y = 125 while shrinking
        /// them to zero. The flag is flipped after the coroutine starts, and the coroutine reads it
        /// only after its loop, so it sees the new state.
        /// </summary>
        public void MainMenuButtonsShowHide()
        {
            if(!_menuButtonsOn)
            {
                Ball.GetComponent<BallController>().PauseGame();
                _timerStarted = false;
                GameManager.instance.IsPlaying = false;
                MainMenuButton.color = new Color(MainMenuButton.color.r, MainMenuButton.color.g, MainMenuButton.color.b, 0.8f);
                MainMenuButtons.SetActive(true);
                StartCoroutine(MoveAndScaleTransformRect(MainMenuButtons, new Vector3(0, 206, 0), new Vector3(1f, 1f, 1f), new Color(1f, 1f, 1f, 1f), 26f, 0.3f, 0.3f));
            }
            else
            {
                Ball.GetComponent<BallController>().UnpauseGame();
                _timerStarted = true;
                GameManager.instance.IsPlaying = true;
                MainMenuButton.color = Color.white;
                StartCoroutine(MoveAndScaleTransformRect(MainMenuButtons, new Vector3(0, 125, 0), new Vector3(0, 0, 0), new Color(1f, 1f, 1f, 0f), 13f, 0.3f, 0.3f));
            }

            _menuButtonsOn = !_menuButtonsOn;
        }

        /// <summary>
        /// Runs five steps about 0.01 s apart. Each step moves position and scale toward their
        /// targets by at most moveSpeed and scaleSpeed, reading the current values from
        /// MainMenuButtons, and closes half the remaining gap in each switch colour. Opening covers
        /// up to 5 × 26 = 130 units and 5 × 0.3 = 1.5 in scale, enough for 125→206 and 0→1. After
        /// five halvings 1/32 of the colour gap is still left, so the final colours are then set
        /// outright.
        /// </summary>
        IEnumerator MoveAndScaleTransformRect(GameObject item, Vector3 positionEnd, Vector3 scaleEnd, Color colorEnd, float moveSpeed, float scaleSpeed, float alphaSpeed)
        {
            for (int i = 0; i < 5; i++ )
            {
                item.GetComponent<RectTransform>().anchoredPosition =
                    Vector3.MoveTowards(MainMenuButtons.GetComponent<RectTransform>().anchoredPosition, positionEnd, moveSpeed);
                item.GetComponent<RectTransform>().localScale =
                    Vector3.MoveTowards(MainMenuButtons.GetComponent<RectTransform>().localScale, scaleEnd, scaleSpeed);

                SoundSwitch.color = Color.Lerp(SoundSwitch.color, colorEnd, 0.5f);
                ADSSwitch.color = Color.Lerp(ADSSwitch.color, colorEnd, 0.5f);
                LeaderBoard.color = Color.Lerp(LeaderBoard.color, colorEnd, 0.5f);

                yield return new WaitForSeconds(0.01f);
            }

            if (!_menuButtonsOn)
            {
                MainMenuButtons.SetActive(false);
                SoundSwitch.color = new Color(1f, 1f, 1f, 0f);
                ADSSwitch.color = new Color(1f, 1f, 1f, 0f);
                LeaderBoard.color = new Color(1f, 1f, 1f, 0f);
            }
            else
            {
                SoundSwitch.color = Color.white;
                ADSSwitch.color = Color.white;
                LeaderBoard.color = Color.white;
            }
        }

        /// <summary>
        /// With 55 s left, a 10 s booster gives 59, not 65, and negative values can't push the time
        /// below 0.
        /// </summary>
        public void AddTime(float time)
        {
            _currentTime += time;
            _currentTime = Mathf.Clamp(_currentTime, 0, 59);                                                    // adds time - max allowed is time limit per stage (59sec)
        }

        /// <summary>
        /// Adds the score to both the run score and the all-time total, and checks the points
        /// achievement against the total. A new best is saved only when the run score beats the
        /// stored ScoreReached.
        /// </summary>
        public void AddScore(int score)
        {
            GameManager.instance.BestScore += score;
            PlayerPrefs.SetInt("AllTimeScore", PlayerPrefs.GetInt("AllTimeScore") + score);
            AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.ReachXPoints, PlayerPrefs.GetInt("AllTimeScore"));
            ScoreLabelHUD.text = GameManager.instance.BestScore.ToString();
            if (GameManager.instance.BestScore > PlayerPrefs.GetInt("ScoreReached"))
            {
                GameManager.instance.SaveNewBestScore();
                CurrentBestScoreLabel.text = GameManager.instance.BestScore.ToString();
            }
        }

        public void ShowAchivements()
        {
            Social.Active.ShowAchievementsUI();
        }

        /// <summary>
        /// Applies stored settings. An AudioState of 0, which is also the value when the key is
        /// missing, mutes all audio through AudioListener.volume. LeaderBoardsState only selects
        /// the switch sprite, with 0 meaning the On sprite.
        /// </summary>
        public void AudioLeaderboardsAdsSetup()
        {
            if (PlayerPrefs.GetInt("AudioState") == 0)
            {
                AudioListener.volume = 0f;
                SoundSwitch.sprite = SoundAnfMusicOff;
            }
            else
            {
                AudioListener.volume = 1f;
                SoundSwitch.sprite = SoundOnly;
            }

            if (PlayerPrefs.GetInt("LeaderBoardsState") == 0)
            {
                LeaderBoardsSwitch.sprite = LeaderBoardAndroidOn;
            }
            else
            {
                LeaderBoardsSwitch.sprite = LeaderBoardAndroidOff;
            }
        }

        /// <summary>
        /// Flips AudioState between 0 and 1 and applies the matching volume and sprite, using the
        /// same pairs as AudioLeaderboardsAdsSetup.
        /// </summary>
        public void AudioToggle()
        {
            if (PlayerPrefs.GetInt("AudioState") == 0)
            {
                PlayerPrefs.SetInt("AudioState", 1);
                AudioListener.volume = 1f;
                SoundSwitch.sprite = SoundOnly;
            }
            else
            {
                PlayerPrefs.SetInt("AudioState", 0);
                AudioListener.volume = 0f;
                SoundSwitch.sprite = SoundAnfMusicOff;
            }
        }

        public void LeaderBoardsToggle()
        {
            UIScript.Instance.ShowLeaderboards();
        }

        /// <summary>
        /// Shows or hides the donate panel based on whether it is currently active, and displays
        /// the ADSOn sprite while the panel is shown.
        /// </summary>
        public void AdsToggle()
        {
            if(DonateMoneyPanel.activeSelf)
            {
                ADSSwitch.sprite = ADSOff;
                DonateMoneyPanel.SetActive(false);
            }
            else
            {
                ADSSwitch.sprite = ADSOn;
                DonateMoneyPanel.SetActive(true);
            }
            
        }

        public void TestGPG()
        {
            UIScript.Instance.ShowAchievements();
        }

        public void TestGPGUnlock(int score)
        {
            UIScript.Instance.Unlock("ACHIEVEMENT_ID_PLACEHOLDER", score);
        }
    }
}
