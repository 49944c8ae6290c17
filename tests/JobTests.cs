using System;
using System.Globalization;
using System.Linq;
using Assets._GameAssets.Scripts;
using Assets._GameAssets.Scripts.Utils;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job in shared/jobs.md, played through the scenes as the start builds them.
/// </summary>
public class JobTests
{
    /// <summary>
    /// This takes any component on the button's object, since tests pass Image fields such as
    /// SoundSwitch. It fires that object's Button listeners directly, with no pointer input.
    /// </summary>
    static void Click(Component button)
    {
        button.GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void Job01_FirstRunWritesDefaultsAndLoadsLevel1AfterSplash()
    {
        // At 2.9 seconds the title scene still shows, and 0.2 seconds more (3.1 in all) shows
        // Level1, so the splash ends between those times; the values checked in between are the
        // ones a first run writes.
        Game.Play(seconds: 2.9f);
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelReached"));
        Assert.Equal(1, PlayerPrefs.GetInt("AudioState"));
        Assert.Equal(1, PlayerPrefs.GetInt("CompleteLevelRotatingRight"));
        Assert.Equal(1, PlayerPrefs.GetInt("ContinuousDaysPlaying"));
        Assert.NotEqual("", PlayerPrefs.GetString("DateTimeStart"));

        Program.Run(0.2f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job02_StartADayAfterTheLastAddsADay()
    {
        // The last start is saved 30 hours back, more than one day and less than two, so within
        // the first tenth of a second the streak must grow from 1 to 2 and ACHIEVEMENT_ID_55 must
        // be reported at 100.
        Game.Play(() =>
        {
            PlayerPrefs.SetInt("LevelReached", 1);
            PlayerPrefs.SetString("DateTimeStart", DateTime.Now.AddHours(-30).ToString(CultureInfo.InvariantCulture));
            PlayerPrefs.SetInt("ContinuousDaysPlaying", 1);
        }, 0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("ContinuousDaysPlaying"));
        Assert.Equal(1, Game.Printed("ReportProgress ACHIEVEMENT_ID_55 100"));

        // A date saved under one locale still reads under another, and the splash goes on.
        var culture = CultureInfo.CurrentCulture;
        try
        {
            // Korean settings write the date on a run with no saved values; it is then read under
            // ar-SA, whose default calendar is not Gregorian, and Level1 must still load by 3.2
            // seconds.
            CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
            Game.Play(seconds: 0.1f);
            var saved = PlayerPrefs.GetString("DateTimeStart");
            CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
            Game.Play(() =>
            {
                PlayerPrefs.SetInt("LevelReached", 1);
                PlayerPrefs.SetString("DateTimeStart", saved);
            });
            Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        }
        finally
        {
            // CurrentCulture belongs to the thread, so it is put back even when an assertion
            // fails; otherwise later tests on the same thread would format and parse under ar-SA.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void Job03_LevelSetUpStacksFloorsAndFillsTheHud()
    {
        var level = Game.Play();
        for (int i = 0; i < level.transform.childCount; i++)
        {
            // Floor i must sit at y = -1.9 i, compared to three decimals: 0, -1.9, -3.8 and so on
            // down the stack.
            Assert.Equal(-1.9f * i, level.transform.GetChild(i).position.y, 3);
        }
        Assert.Equal("1", level.LevelNumberLabelHUD.text);
        Assert.Equal("0", level.ScoreLabelHUD.text);
        Assert.Equal("level 1", level.CurrentLevelReached.text);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalBlueCubesInLevel"));
        // The countdown starts at 60 (Job08 sees 30 after 30 seconds and 0 after 60.2), so one
        // second after the default start it reads 59.
        Program.Run(1f);
        Assert.Equal("59", level.TimerLabelHUD.text);
    }

    [Fact]
    public void Job04_RandomLevelStacksFloorsFromThePoolsWithLevelEndLast()
    {
        var level = Game.Play(() => PlayerPrefs.SetInt("LevelReached", 2));
        Assert.Equal("LevelRandom", SceneManager.GetActiveScene().name);
        // Only children below y 50 count as stacked. Sorting by descending height puts the top
        // floor at index 0, so the same -1.9 spacing holds and the bottom slot, index 9, must be
        // LevelEnd.
        var placed = level.transform.Cast<Transform>().Where(f => f.position.y < 50f).OrderByDescending(f => f.position.y).ToArray();
        Assert.Equal(10, placed.Length);
        for (int i = 0; i < placed.Length; i++)
        {
            Assert.Equal(-1.9f * i, placed[i].position.y, 3);
        }
        Assert.Same(level.LevelEnd.transform, placed[9]);
        // Ten picks, the last one drawn and then replaced by LevelEnd.
        Assert.Equal(6, level.EasyFloors.Count + level.MediumFloors.Count + level.HardFloors.Count);

        // About one red 325o piece in ten swings; relaunch until one does.
        for (int i = 0; i < 50 && UnityEngine.Object.FindObjectOfType<ObstacleRot>() == null; i++)
        {
            // Each relaunch draws the floors anew; the loop ends as soon as an ObstacleRot exists,
            // after 50 tries at most.
            Game.Play(() => PlayerPrefs.SetInt("LevelReached", 2));
        }
        // If all 50 launches gave no swinging piece, this is null and the next line throws.
        var swinging = UnityEngine.Object.FindObjectOfType<ObstacleRot>();
        Assert.Equal("Red", swinging.tag);
        Assert.Contains("325o", swinging.GetComponent<MeshFilter>().mesh.name);
        var before = swinging.transform.localRotation;
        Program.Run(0.5f);
        // Vector3 equality allows about 1e-5, so NotEqual holds once the piece has turned by any
        // visible amount in the half second.
        Assert.NotEqual(before.eulerAngles, swinging.transform.localRotation.eulerAngles);
    }

    [Fact]
    public void Job05_BallBouncesOnABoard()
    {
        Game.Play();
        var board = Game.Piece(0, "Board");
        Program.Hit(board, Program.FrameLength);
        var ball = Game.Ball;
        Assert.Equal(new Vector3(0f, 6f, 0f), ball.GetComponent<Rigidbody>().velocity);
        Assert.Equal(1, Game.Printed("AudioSource OneShot: PlayOneShot Bounce"));
        // The ball rests on the board's top (0.1) by its half height (0.25); the decal sits just
        // above the board's surface.
        Assert.Equal(0.35f, ball.transform.position.y, 3);
        Assert.Equal(0.11f, board.transform.GetChild(0).position.y, 3);
        // Right after the bounce the ball's mesh is scaled away from one; within 0.2 seconds it is
        // back to one, within that tolerance.
        Assert.NotEqual(Vector3.one, ball.BallTransformMesh.localScale);
        Program.Run(0.2f);
        Assert.Equal(Vector3.one, ball.BallTransformMesh.localScale);
    }

    [Fact]
    public void Job06_HolesScoreCombosAndTheFireballSmashesTheNextFloor()
    {
        var level = Game.Play();
        // The BrokenGlass object's first shard and its rest position are kept, to check that the
        // break scatters the shard and that it then settles back.
        var shard = GameObject.FindGameObjectWithTag("BrokenGlass").transform.GetChild(0);
        var rest = shard.position;
        // A 0.1-second contact with floor 0's hole scores 10 and lifts that floor's Ring to y 30;
        // 0.7 seconds later the shard has stopped at its stored position.
        Program.Hit(Game.Piece(0, "Hole"), 0.1f);
        Assert.Equal("10", level.ScoreLabelHUD.text);
        Assert.Equal(30f, level.transform.GetChild(0).Find("Ring").position.y);
        Assert.NotEqual(Vector3.zero, shard.GetComponent<Rigidbody>().velocity);
        Program.Run(0.7f);
        Assert.Equal(Vector3.zero, shard.GetComponent<Rigidbody>().velocity);
        Assert.Equal(rest, shard.position);

        // Holes on floors 1 and 2 follow in a row: the score is 40 after the second hole (as Job11
        // also shows) and 90 after the third.
        Program.Hit(Game.Piece(1, "Hole"));
        Program.Hit(Game.Piece(2, "Hole"));
        Assert.Equal("90", level.ScoreLabelHUD.text);
        // After three holes the board on floor 3 is smashed, not bounced on: it adds 30 for 120
        // and lifts floor 3 itself to y 30.
        Program.Hit(Game.Piece(3, "Board"));
        Assert.Equal("120", level.ScoreLabelHUD.text);
        Assert.Equal(30f, level.transform.GetChild(3).position.y);
        // The fireball is spent: the next board only bounces.
        Program.Hit(Game.Piece(4, "Board"));
        Assert.Equal("120", level.ScoreLabelHUD.text);
    }

    [Fact]
    public void Job07_BlueCubeAddsThreeSeconds()
    {
        var level = Game.Play();
        // After the default start plus 10 seconds the clock reads 50, so the cube's three seconds
        // make 53. The cube is then moved to (0, 32, 0), and the saved cube count drops from 1 to
        // 0.
        Program.Run(10f);
        var cube = Game.Piece(4, "BlueCube");
        Program.Hit(cube);
        Assert.Equal("53", level.TimerLabelHUD.text);
        Assert.Equal(new Vector3(0f, 32f, 0f), cube.transform.position);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalBlueCubesInLevel"));
        // A booster was used: the finish grants "all boosters" but not "no boosters".
        Program.Hit(level.transform.GetChild(5).gameObject);
        Assert.Equal(1, Game.Printed("ACHIEVEMENT_ID_51"));
        Assert.Equal(0, Game.Printed("ACHIEVEMENT_ID_47"));
    }

    [Fact]
    public void Job08_CountdownFailsTheLevelAtZero()
    {
        var level = Game.Play();
        // After 30 seconds the clock shows 30 and no overlay. A further 30.2 seconds bring the
        // total past 60, so the clock stops at 0 and the overlay shows the failed text.
        Program.Run(30f);
        Assert.Equal("30", level.TimerLabelHUD.text);
        Assert.False(level.OverlayMenu.activeSelf);
        Program.Run(30.2f);
        Assert.Equal("0", level.TimerLabelHUD.text);
        Assert.True(level.OverlayMenu.activeSelf);
        Assert.Equal("LEVEL FAILED!", level.OverlayMenuLabel.text);
    }

    [Fact]
    public void Job09_FailOnRedThenContinueRestartOrRestartProgress()
    {
        // At 8.2 seconds, touching floor 0's red piece fails the level: the overlay opens, the
        // ball's body turns kinematic and one bottom banner is requested.
        var level = Game.Play(seconds: 8.2f);
        Program.Hit(Game.Piece(0, "Red"));
        Assert.True(level.OverlayMenu.activeSelf);
        Assert.True(Game.Ball.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, Game.Printed("Appodeal: show BANNER_BOTTOM"));

        // Continuing plays through the rewarded video, closes the overlay and lifts floor 0's ring
        // to y 30. After 1.1 seconds the clock reads a full 60 again and the ball moves.
        level.ContinueLevel();
        Assert.Equal(1, Game.Printed("Rewarded Video Finished"));
        Assert.False(level.OverlayMenu.activeSelf);
        Assert.Equal(30f, level.transform.GetChild(0).Find("Ring").position.y);
        Program.Run(1.1f);
        Assert.Equal("60", level.TimerLabelHUD.text);
        Assert.False(Game.Ball.GetComponent<Rigidbody>().isKinematic);

        // Restarting reloads Level1 with a new LevelManager, so the old reference no longer
        // matches Game.Level, and the same-level playthrough count becomes 2.
        level.RestartLevel();
        Program.Run(0.1f);
        Assert.NotSame(level, Game.Level);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(2, PlayerPrefs.GetInt("AllTimeSameLevelPlaytrough"));

        // A relaunch at level 6 fails on red and then resets progress. The result must be Level1
        // again with LevelReached 1, HUD 1 and the usual -1.9 spacing, all read through Game.Level
        // because level is stale after the reload.
        level = Game.Play(() => PlayerPrefs.SetInt("LevelReached", 6));
        Program.Hit(Game.Piece(0, "Red"));
        level.RestartProgress();
        Program.Run(0.1f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelReached"));
        Assert.Equal("1", Game.Level.LevelNumberLabelHUD.text);
        for (int i = 0; i < Game.Level.transform.childCount; i++)
        {
            Assert.Equal(-1.9f * i, Game.Level.transform.GetChild(i).position.y, 3);
        }
    }

    [Fact]
    public void Job10_FinishSavesAndLoadsTheNextLevel()
    {
        var level = Game.Play();
        // One hole and then the finish floor: the score of 10 goes to the leaderboard and
        // ACHIEVEMENT_ID_52 is reported. A second later the save moves to level 2, which loads as
        // LevelRandom.
        Program.Hit(Game.Piece(0, "Hole"));
        Program.Hit(level.transform.GetChild(5).gameObject);
        Assert.True(level.LevelFinishedLabelHUD.gameObject.activeSelf);
        Assert.Equal(Strings.LevelCompleted, level.LevelFinishedLabelHUD.text);
        Assert.Equal(1, Game.Printed("ReportScore LEADERBOARD_ID 10"));
        Assert.Equal(1, Game.Printed("ReportProgress ACHIEVEMENT_ID_52 100"));
        Program.Run(1f);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelReached"));
        Assert.Equal("LevelRandom", SceneManager.GetActiveScene().name);
        Assert.Equal("2", Game.Level.LevelNumberLabelHUD.text);
    }

    [Fact]
    public void Job11_ScoreAndBestScore()
    {
        // A saved best of 25 stays while the score is 10. Once two holes bring the score to 40,
        // the best is replaced both in PlayerPrefs and on the label.
        var level = Game.Play(() =>
        {
            PlayerPrefs.SetInt("LevelReached", 1);
            PlayerPrefs.SetInt("ScoreReached", 25);
        });
        Program.Hit(Game.Piece(0, "Hole"));
        Assert.Equal("10", level.ScoreLabelHUD.text);
        Assert.Equal(25, PlayerPrefs.GetInt("ScoreReached"));
        Assert.Equal("25", level.CurrentBestScoreLabel.text);
        Program.Hit(Game.Piece(1, "Hole"));
        Assert.Equal(40, PlayerPrefs.GetInt("ScoreReached"));
        Assert.Equal("40", level.CurrentBestScoreLabel.text);
    }

    [Fact]
    public void Job12_DragTurnsTheTowerAndArrowKeysTurnTheNextFloor()
    {
        var level = Game.Play();
        // The first drag, with 0.2 seconds to settle, leaves the right-turn flag at 1. The second
        // drag turns the tower by 300 squared over 1080, about 83.33 degrees to two places, and
        // clears the flag.
        Program.Drag(300f, 840f);
        Program.Run(0.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("CompleteLevelRotatingRight"));
        var turned = level.transform.eulerAngles.y;
        Program.Drag(700f, 400f);
        Assert.Equal(300f * 300f / 1080f, level.transform.eulerAngles.y - turned, 2);
        Assert.Equal(0, PlayerPrefs.GetInt("CompleteLevelRotatingRight"));

        // One frame holding LeftArrow turns floor 1 by 15 degrees, both in the level and in the
        // matching floor of GameManager's first level prefab; RightArrow then turns it back.
        Engine.SetInput(new Vector3(400f, 500f, 0f), false, KeyCode.LeftArrow);
        Engine.Frame(Program.FrameLength);
        Assert.Equal(15f, level.transform.GetChild(1).localRotation.eulerAngles.y, 2);
        Assert.Equal(15f, GameManager.instance.LevelsPrefabs[0].transform.GetChild(1).localRotation.eulerAngles.y, 2);
        Engine.SetInput(new Vector3(400f, 500f, 0f), false, KeyCode.RightArrow);
        Engine.Frame(Program.FrameLength);
        Assert.Equal(0f, level.transform.GetChild(1).localRotation.eulerAngles.y % 360f, 2);
    }

    [Fact]
    public void Job13_CameraFollowsTheBallDownOnly()
    {
        var level = Game.Play();
        // The ball is moved down to -3 and the camera target follows within a second; moving the
        // ball back up to 0 leaves the target at -3.
        Game.Ball.transform.position = new Vector3(0f, -3f, 0f);
        Program.Run(1f);
        Assert.Equal(-3f, level.CameraTarget.transform.position.y, 2);
        Game.Ball.transform.position = new Vector3(0f, 0f, 0f);
        Program.Run(1f);
        Assert.Equal(-3f, level.CameraTarget.transform.position.y, 2);
    }

    [Fact]
    public void Job14_PauseMenuPausesBallAndTimer()
    {
        var level = Game.Play();
        var menu = (RectTransform)level.MainMenuButtons.transform;
        // Opening the menu pauses the game: the ball's body turns kinematic, the menu slides to y
        // 206, the main button fades to alpha 0.8 and the sound switch turns fully white.
        level.MainMenuButtonsShowHide();
        Program.Run(0.2f);
        Assert.True(Game.Ball.GetComponent<Rigidbody>().isKinematic);
        Assert.True(level.MainMenuButtons.activeSelf);
        Assert.Equal(206f, menu.anchoredPosition.y);
        // Five steps of 0.3 toward (1, 1, 1) leave it short.
        Assert.Equal(1.5f / (float)Math.Sqrt(3), menu.localScale.x, 3);
        Assert.Equal(0.8f, level.MainMenuButton.color.a);
        Assert.Equal(Color.white, level.SoundSwitch.color);
        var time = level.TimerLabelHUD.text;
        // Two paused seconds leave the timer text unchanged.
        Program.Run(2f);
        Assert.Equal(time, level.TimerLabelHUD.text);

        // Paused on a board: the missed bounce comes on resume.
        Game.Ball.gameObject.SendMessage("OnTriggerStay", Game.Piece(0, "Board").GetComponent<Collider>());
        // The board contact is delivered by calling OnTriggerStay by name while paused. Closing
        // the menu then gives the ball its (0, 6, 0) bounce at once, before any frame runs.
        level.MainMenuButtonsShowHide();
        Assert.Equal(new Vector3(0f, 6f, 0f), Game.Ball.GetComponent<Rigidbody>().velocity);
        Program.Run(0.2f);
        Assert.False(level.MainMenuButtons.activeSelf);
        // Closing also hides the sound switch (alpha 0) and turns the main button white again; 1.5
        // seconds later the timer has moved on.
        Assert.Equal(0f, level.SoundSwitch.color.a);
        Assert.Equal(Color.white, level.MainMenuButton.color);
        Program.Run(1.5f);
        Assert.NotEqual(time, level.TimerLabelHUD.text);
    }

    [Fact]
    public void Job15_SettingsButtons()
    {
        var level = Game.Play(() =>
        {
            PlayerPrefs.SetInt("LevelReached", 1);
            PlayerPrefs.SetInt("LeaderBoardsState", 1);
        });
        // LevelReached and LeaderBoardsState are saved but AudioState is not, so the sound starts
        // muted with its Off sprite, and the leaderboard switch shows its Off sprite.
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("SoundAnfMusicOff", level.SoundSwitch.sprite.name);
        Assert.Equal("LeaderBoardAndroidOff", level.LeaderBoardsSwitch.sprite.name);

        // Each click flips AudioState and the listener volume between 1 and 0, and swaps the
        // sprite.
        Click(level.SoundSwitch);
        Assert.Equal(1, PlayerPrefs.GetInt("AudioState"));
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("SoundOnly", level.SoundSwitch.sprite.name);
        Click(level.SoundSwitch);
        Assert.Equal(0, PlayerPrefs.GetInt("AudioState"));
        Assert.Equal(0f, AudioListener.volume);

        Click(level.LeaderBoard);
        Assert.Equal(1, Game.Printed("PlayGames: ShowLeaderboardUI"));
        Click(level.MainMenuButtons.transform.Find("AchievementsButton"));
        Assert.Equal(1, Game.Printed("PlayGames: ShowAchievementsUI"));
        // TestGPG opens the achievements view a second time, and TestGPGUnlock reports the
        // placeholder achievement at the progress given.
        level.TestGPG();
        Assert.Equal(2, Game.Printed("PlayGames: ShowAchievementsUI"));
        level.TestGPGUnlock(40);
        Assert.Equal(1, Game.Printed("ReportProgress ACHIEVEMENT_ID_PLACEHOLDER 40"));

        Assert.Null(GameObject.FindGameObjectWithTag("DonateMoney"));
        // The ADS switch opens the DonateMoney object and then closes it again, setting its sprite
        // to ADSOn and then ADSOff.
        Click(level.ADSSwitch);
        Assert.NotNull(GameObject.FindGameObjectWithTag("DonateMoney"));
        Assert.Equal("ADSOn", level.ADSSwitch.sprite.name);
        Click(level.ADSSwitch);
        Assert.Null(GameObject.FindGameObjectWithTag("DonateMoney"));
        Assert.Equal("ADSOff", level.ADSSwitch.sprite.name);
    }

    [Fact]
    public void Job16_AchievementReachesSignInService()
    {
        Game.Play();
        // This is saved after the start, so the ring broken below is counted on top of 99, and
        // ACHIEVEMENT_ID_17 goes out through the sign-in service.
        PlayerPrefs.SetInt("AllTimeBrokenRings", 99);
        Program.Hit(Game.Piece(0, "Hole"));
        Assert.Equal(1, Game.Printed("PlayGames: ReportProgress ACHIEVEMENT_ID_17 100"));
    }

    [Fact]
    public void Job17_PlayGamesSignsInAndReports()
    {
        Game.Play(seconds: 0.1f);
        // The start signs in to Social within 0.1 seconds, so a second Login on the signed-in user
        // prints no Logged In; the static report and view calls after it each print one line.
        Assert.Equal(1, Game.Printed("Logged in to Social"));
        Assert.True(Social.localUser.authenticated);
        GameManager.instance.GetComponent<GPG_Manager>().Login();
        Assert.Equal(0, Game.Printed("Logged In"));
        PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_ID", 7);
        Assert.Equal(1, Game.Printed("LeaderBoard Report Score succesfull. Score = 7"));
        PlayGamesScript.IncrementAchievement("ACHIEVEMENT_ID_03", 2);
        Assert.Equal(1, Game.Printed("PlayGames: IncrementAchievement ACHIEVEMENT_ID_03 2"));
        PlayGamesScript.ShowAchievementsUI();
        PlayGamesScript.ShowLeaderboardsUI();
        Assert.Equal(1, Game.Printed("PlayGames: ShowAchievementsUI"));
        Assert.Equal(1, Game.Printed("PlayGames: ShowLeaderboardUI"));
    }

    [Fact]
    public void Job18_PointsCounterShowsAndReportsTheCount()
    {
        Game.Play(seconds: 0.1f);
        // RestartGame first brings the counter to zero. Two increments then show 2, and the next
        // restart reports 2 to the leaderboard and shows 0 again.
        ManagerScript.Instance.RestartGame();
        ManagerScript.Instance.IncrementCounter();
        ManagerScript.Instance.IncrementCounter();
        Assert.Equal("2", UIScript.Instance.PointsText.text);
        ManagerScript.Instance.RestartGame();
        Assert.Equal(1, Game.Printed("ReportScore LEADERBOARD_ID 2"));
        Assert.Equal("0", UIScript.Instance.PointsText.text);
    }

    [Fact]
    public void Job19_AdsReachTheAdService()
    {
        Game.Play(seconds: 0.1f);
        var ads = GameManager.instance.GetComponent<AdManager>();
        // A banner and a rewarded video each print one show line; the rewarded one also prints its
        // shown and closed lines.
        ads.ShowBanner();
        Assert.Equal(1, Game.Printed("Appodeal: show BANNER_BOTTOM"));
        ads.ShowRewarded();
        Assert.Equal(1, Game.Printed("Appodeal: show REWARDED_VIDEO"));
        Assert.Equal(1, Game.Printed("Rewarded Video Shown"));
        Assert.Equal(1, Game.Printed("Rewarded Video Closed"));
        // More than a minute of play passes before the interstitial is asked for.
        Program.Run(61f);
        ads.ShowInterstitial();
        Assert.Equal(1, Game.Printed("Appodeal: show INTERSTITIAL"));
    }

    [Fact]
    public void Job20_DonateStore()
    {
        // Because nextLevelToShowAd equals the current level, 1, the donate window opens at the
        // start over the open menu, and the next ad level moves ten on, to 11.
        var level = Game.Play(() =>
        {
            PlayerPrefs.SetInt("LevelReached", 1);
            PlayerPrefs.SetInt("nextLevelToShowAd", 1);
        });
        Assert.NotNull(GameObject.FindGameObjectWithTag("DonateMoney"));
        Assert.True(level.MainMenuButtons.activeSelf);
        Assert.Equal(11, PlayerPrefs.GetInt("nextLevelToShowAd"));
        var store = level.GetComponent<StoreChecker>();
        // MaybeLater closes the window without saving noThanks; after AdsToggle reopens it,
        // NoThanks closes it and saves the key.
        store.MaybeLater();
        Assert.Null(GameObject.FindGameObjectWithTag("DonateMoney"));
        Assert.False(PlayerPrefs.HasKey("noThanks"));
        level.AdsToggle();
        store.NoThanks();
        Assert.Null(GameObject.FindGameObjectWithTag("DonateMoney"));
        Assert.True(PlayerPrefs.HasKey("noThanks"));

        level.AdsToggle();
        // A completed purchase of price3 saves bought as 1 and closes the window.
        level.GetComponent<StoreManager>().OnPurchaseCompleted(new Product("price3"));
        Assert.Equal(1, PlayerPrefs.GetInt("bought"));
        Assert.Null(GameObject.FindGameObjectWithTag("DonateMoney"));
    }

    [Fact]
    public void Job21_SoundsPlayBySoundTypesName()
    {
        Game.Play();
        var audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
        // Eleven sound sources are collected, and none of them is Music.
        Assert.Equal(11, audio.SoundsOnly.Count);
        Assert.DoesNotContain(audio.SoundsOnly, source => source.name == "Music");
        audio.Play(SoundTypes.LevelPass, true);
        // Playing with loop stops that source first, and the newline in the expected text means
        // the Stop and Play lines must be printed one right after the other.
        Assert.Equal(1, Game.Printed("AudioSource LevelPass: Stop\nAudioSource LevelPass: Play LevelPass (loop)"));
        audio.Stop(SoundTypes.Bounce1);
        Assert.Equal(1, Game.Printed("AudioSource Bounce1: Stop"));
        audio.PlayOneShot(SoundTypes.CubeCollect);
        Assert.Equal(1, Game.Printed("AudioSource CubeCollect: PlayOneShot CubeCollect"));
        // PlayOneShotTest plays through the shared OneShot source, unlike PlayOneShot, which uses
        // the source named for the sound.
        audio.PlayOneShotTest(SoundTypes.GlassBreak2);
        Assert.Equal(1, Game.Printed("AudioSource OneShot: PlayOneShot GlassBreak2"));
    }

    [Fact]
    public void Job22_LooksBackgroundSpinFpsAndLevelRotateTool()
    {
        var level = Game.Play();
        var gradient = UnityEngine.Object.FindObjectOfType<GradientBackground>();
        var pixels = ((Texture2D)gradient.img.texture).GetPixels();
        // The first pixel tells which colour set was picked, 0 or 1. Set s fills pixels 0 and 1
        // with ColorSets[2s] and ColorSets[2s + 1], so set 1 uses entries 2 and 3, and both gem
        // materials use cube map s.
        var set = pixels[0].Equals(gradient.ColorSets[0]) ? 0 : 1;
        Assert.Equal(gradient.ColorSets[set * 2], pixels[0]);
        Assert.Equal(gradient.ColorSets[set * 2 + 1], pixels[1]);
        Assert.Same(gradient.GlassCubeMaps[set], gradient.GemMaterial.GetTexture("_RefractTex"));
        Assert.Same(gradient.GlassCubeMaps[set], gradient.GemMaterial2.GetTexture("_RefractTex"));

        var spinner = UnityEngine.Object.FindObjectOfType<RotateObject>().transform;
        var before = spinner.eulerAngles.y;
        Program.Run(1f);
        // One second turns the spinner by 45 degrees, compared to whole degrees, and the FPS label
        // reads 60.
        Assert.Equal(45f, spinner.eulerAngles.y - before, 0);
        Assert.Equal("60", UnityEngine.Object.FindObjectOfType<FPSText>().GetComponent<Text>().text);

        // RotateLevel prints its completion line and leaves at least one floor turned by more than
        // half a degree.
        UnityEngine.Object.FindObjectOfType<LevelRotateUtil>().RotateLevel();
        Assert.Equal(1, Game.Printed("ROTATE LEVELS COMPLETED"));
        Assert.Contains(level.transform.Cast<Transform>(), floor => floor.localRotation.eulerAngles.y > 0.5f);
    }

    [Fact]
    public void Job23_ScreenshotKeyCapturesAndShowsAFadingToast()
    {
        Game.Play();
        var toast = Game.Level.HUD.transform.parent.Find("Toast").GetComponent<CanvasGroup>();
        Assert.False(toast.gameObject.activeSelf);
        // One frame with F pressed saves Screenshot_0.png and shows the toast with that file name.
        Engine.SetInput(Vector3.zero, false, KeyCode.F);
        Engine.Frame(Program.FrameLength);
        Assert.Equal(1, Game.Printed("ScreenCapture: Screenshot_0.png"));
        Assert.True(toast.gameObject.activeSelf);
        Assert.Equal("File Screenshot_0.png saved!", toast.GetComponentsInChildren<Text>()[0].text);
        // The toast's alpha is near half at 0.5 seconds, full at 1.5 and zero by 3.1.
        Program.Run(0.5f);
        Assert.InRange(toast.alpha, 0.4f, 0.6f);
        Program.Run(1f);
        Assert.Equal(1f, toast.alpha);
        Program.Run(1.6f);
        Assert.Equal(0f, toast.alpha);

        // With the toast turned off in the scene, F still captures.
        Scenes.Serialize(UnityEngine.Object.FindObjectOfType<ScreenshotController>(), "_showToast", false);
        // A frame with no key comes first, so the next F counts as a new press; the capture number
        // goes on to 1.
        Engine.SetInput(Vector3.zero, false);
        Engine.Frame(Program.FrameLength);
        Engine.SetInput(Vector3.zero, false, KeyCode.F);
        Engine.Frame(Program.FrameLength);
        Assert.Equal(1, Game.Printed("ScreenCapture: Screenshot_1.png"));
    }
}
