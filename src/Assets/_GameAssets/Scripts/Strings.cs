/*
 * Holds static text shared across scripts: two result labels and one scene name.
 */
namespace Assets._GameAssets.Scripts
{
    public class Strings
    {
        public static string LevelScene = "Level1";

        public static string LevelFailed = "LEVEL FAILED!";

        public static string LevelCompleted = "LEVEL PASSED!";
    }
}
