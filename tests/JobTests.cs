using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static StringWriter Capture()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        return output;
    }

    [Fact]
    public void Job16_AchievementReachesSignInService()
    {
        var output = Capture();
        Engine.Launch(("TitleScene", () =>
        {
            var services = new GameObject("Services");
            services.AddComponent<AchievementsControler>();
            services.AddComponent<UIScript>();
            services.AddComponent<PlayGamesScript>();
        }));
        Engine.Frame(1f / 60f);

        AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.BreakXRings, 100);

        Assert.Contains("PlayGames: ReportProgress ACHIEVEMENT_ID_17 100", output.ToString());
    }
}
