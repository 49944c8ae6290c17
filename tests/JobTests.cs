using Assets._GameAssets.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    [Fact]
    public void Job01_FirstRunWritesDefaultsAndLoadsLevel1AfterSplash()
    {
        Game.Play(seconds: 2.9f);
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelReached"));
        Assert.Equal(1, PlayerPrefs.GetInt("AudioState"));
        Assert.Equal(1, PlayerPrefs.GetInt("CompleteLevelRotatingRight"));
        Assert.Equal(1, PlayerPrefs.GetInt("ContinuousDaysPlaying"));
        Assert.NotEqual("", PlayerPrefs.GetString("DateTimeStart"));

        Game.Run(0.2f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job16_AchievementReachesSignInService()
    {
        Game.Play();
        PlayerPrefs.SetInt("AllTimeBrokenRings", 99);
        Game.Hit(Game.Piece(0, "Hole"));
        Assert.True(Game.Printed("PlayGames: ReportProgress ACHIEVEMENT_ID_17 100"));
    }
}
