/*
 * Tests that drive the game through a harness: each case starts a session with Game.Play,
 * sometimes seeding PlayerPrefs first and running it for a given time. It then feeds collisions
 * and waits through Program.Hit and Program.Run. Checks read HUD labels, PlayerPrefs and the
 * printed log, which Game.Printed counts and Unlocked parses. PlayerPrefs and the log are the
 * state the game and the assertions share.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Assets._GameAssets.Scripts;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Returns achievement ids in the order their "ReportProgress &lt;id&gt; 100" lines were
    /// printed. A line with any other progress value is not matched, so "ReportProgress
    /// ACHIEVEMENT_ID_00 100" yields "ACHIEVEMENT_ID_00" but a partial report yields nothing.
    /// </summary>
    static string[] Unlocked()
    {
        return Regex.Matches(Game.Output.ToString(), @"ReportProgress (\S+) 100").Select(m => m.Groups[1].Value).ToArray();
    }

    [Fact]
    public void Achievements_ExactThresholdsRangesAndTypesThatIgnoreX()
    {
        Game.Play(seconds: 0.1f);
        var achievements = AchievementsControler.Instance;
        // The expected list leaves room for just one unlock from these three level counts, so only
        // an exact threshold may fire.
        foreach (var levels in new[] { 4, 5, 6 })
        {
            achievements.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.CompleteXLevels, levels);
        }
        // One tier per call, with no gap between tiers and none past the top one.
        foreach (var points in new[] { 12000, 20000, 80000 })
        {
            achievements.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.ReachXPoints, points);
        }
        // The 0 and -1 arguments stand where these types do not read the value; each type still
        // unlocks its id.
        achievements.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.WinLast5Seconds, 0);
        achievements.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.LoseOnFirst5Rings, -1);
        Assert.Equal(new[] { "ACHIEVEMENT_ID_00", "ACHIEVEMENT_ID_14", "ACHIEVEMENT_ID_15", "ACHIEVEMENT_ID_16", "ACHIEVEMENT_ID_48", "ACHIEVEMENT_ID_54" }, Unlocked());
    }

    [Fact]
    public void Streak_UnderADayKeepsItAndPastTwoDaysResetsIt()
    {
        // Ten hours after the last start keeps a streak of 4 and leaves DateTimeStart as it was.
        // Fifty hours resets the streak to 1 and rewrites the stored date.
        foreach (var (hours, days) in new[] { (10, 4), (50, 1) })
        {
            // The string is kept so the stored value can be compared with it afterwards to see
            // whether the game replaced it.
            var last = DateTime.Now.AddHours(-hours).ToString(CultureInfo.InvariantCulture);
            Game.Play(() =>
            {
                PlayerPrefs.SetInt("LevelReached", 1);
                PlayerPrefs.SetString("DateTimeStart", last);
                PlayerPrefs.SetInt("ContinuousDaysPlaying", 4);
            }, 0.1f);
            Assert.Equal(days, PlayerPrefs.GetInt("ContinuousDaysPlaying"));
            Assert.Equal(hours < 24, PlayerPrefs.GetString("DateTimeStart") == last);
            // Neither streak outcome may unlock anything.
            Assert.Empty(Unlocked());
        }
    }

    [Fact]
    public void RandomLevel_FirstSixFloorsComeFromTheEasyPool()
    {
        // The floors are picked at random, so several runs are needed to catch a wrong pick.
        for (int run = 0; run < 5; run++)
        {
            var level = Game.Play(() => PlayerPrefs.SetInt("LevelReached", 2));
            // Only floors below y 50 are kept. The six highest of them are the first six floors
            // the ball meets.
            var top = level.transform.Cast<Transform>().Where(f => f.position.y < 50f).OrderByDescending(f => f.position.y).Take(6).ToArray();
            // Scenes.cs names the Easy pool Random0 to Random9.
            Assert.All(top, floor => Assert.InRange(int.Parse(floor.name.Substring("Random".Length)), 0, 9));
        }
    }

    [Fact]
    public void Ball_LockoutComboResetFireballAndTopComboSteps()
    {
        var level = Game.Play();
        var board = Game.Piece(0, "Board");
        // Two hits on one board 0.1 s apart must play the bounce sound only once.
        Program.Hit(board, 0.1f);
        Program.Hit(board, 0.1f);
        Assert.Equal(1, Game.Printed("PlayOneShot Bounce"));

        // A bounce ends the combo: the next hole scores 1x again.
        Program.Hit(Game.Piece(0, "Hole"));
        Program.Hit(Game.Piece(1, "Board"));
        Program.Hit(Game.Piece(1, "Hole"));
        // Each hole scores 10 at 1x, so the two holes give 10 + 10.
        Assert.Equal("20", level.ScoreLabelHUD.text);

        // While a fireball, red pieces and cubes do not register; holes four and five score 10x
        // and 20x: 10 + 30 + 50 + 100 + 200.
        level = Game.Play();
        for (int i = 0; i < 3; i++)
        {
            Program.Hit(Game.Piece(i, "Hole"));
        }
        Program.Hit(Game.Piece(3, "Red"));
        var cube = Game.Piece(4, "BlueCube");
        Program.Hit(cube);
        // The red piece did not end the run, because the overlay menu stays hidden.
        Assert.False(level.OverlayMenu.activeSelf);
        Assert.NotEqual(32f, cube.transform.position.y);
        Program.Hit(Game.Piece(3, "Hole"));
        Program.Hit(Game.Piece(4, "Hole"));
        Assert.Equal("390", level.ScoreLabelHUD.text);
        // The combo steps unlock four achievements, in this order.
        Assert.Equal(new[] { "ACHIEVEMENT_ID_27", "ACHIEVEMENT_ID_28", "ACHIEVEMENT_ID_29", "ACHIEVEMENT_ID_30" }, Unlocked());
    }

    [Fact]
    public void Timing_BoostersStopAt59AndEachEdgeWinUnlocksOnce()
    {
        var level = Game.Play();
        // Collecting the cube at the start leaves the timer at 59, not above it.
        Program.Hit(Game.Piece(4, "BlueCube"));
        Assert.Equal("59", level.TimerLabelHUD.text);

        // Under 5 s left, over 30 s left, then each again: every win past the first of a kind
        // unlocks nothing more.
        foreach (var wait in new[] { 55f, 0f, 56f, 0f })
        {
            Program.Run(wait);
            Program.Hit(GameObject.FindGameObjectWithTag("LevelEnd"), 1.1f);
        }
        Assert.Equal(5, PlayerPrefs.GetInt("LevelReached"));
        Assert.Equal(1, Game.Printed("ACHIEVEMENT_ID_48"));
        Assert.Equal(1, Game.Printed("ACHIEVEMENT_ID_49"));
    }

    [Fact]
    public void Ads_InterstitialWaitsAMinuteAndNothingShowsOnceBought()
    {
        Game.Play(seconds: 0.1f);
        var ads = GameManager.instance.GetComponent<AdManager>();
        // Within the first minute the interstitial only logs an error.
        ads.ShowInterstitial();
        Assert.Equal(1, Game.Printed("Error showing interstitial"));
        // Nothing was shown: hiding is still harmless.
        ads.HideBanner();
        Assert.Equal(1, Game.Printed("Appodeal: hide BANNER"));

        // With "bought" set and the minute passed, no ad call prints a show line.
        Game.Play(() => PlayerPrefs.SetInt("bought", 1), 61f);
        ads = GameManager.instance.GetComponent<AdManager>();
        ads.ShowBanner();
        ads.ShowInterstitial();
        ads.ShowRewarded();
        Assert.Equal(0, Game.Printed("Appodeal: show"));
    }

    [Fact]
    public void Store_PanelWaitsForItsLevelAndNoThanksKeepsItAway()
    {
        Game.Play();
        // A new player gets no donate panel, and its level key is not created.
        Assert.Null(GameObject.FindGameObjectWithTag("DonateMoney"));
        Assert.False(PlayerPrefs.HasKey("nextLevelToShowAd"));

        Game.Play(() =>
        {
            PlayerPrefs.SetInt("LevelReached", 1);
            PlayerPrefs.SetInt("nextLevelToShowAd", 1);
            PlayerPrefs.SetInt("noThanks", 0);
        });
        Assert.Null(GameObject.FindGameObjectWithTag("DonateMoney"));
        Assert.Equal(1, PlayerPrefs.GetInt("nextLevelToShowAd"));
    }

    [Fact]
    public void Audio_MissingSourceIsSkippedByPlayOneShotButStopThrows()
    {
        Game.Play();
        var audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
        audio.SoundEffectsAudioSources.RemoveAll(source => source.name == "CubeCollect");
        audio.PlayOneShot(SoundTypes.CubeCollect);
        Assert.Equal(0, Game.Printed("CubeCollect"));
        // Stop reaches the removed source and throws, unlike PlayOneShot above.
        Assert.Throws<NullReferenceException>(() => audio.Stop(SoundTypes.CubeCollect));
    }
}
