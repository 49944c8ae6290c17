/// <summary>
/// Each member names the AudioSource object that plays it. BallController picks the bounce sounds
/// as members 0 to 4 and the single glass breaks as members 5 and 6, so the order matters.
/// </summary>
public enum SoundTypes
{
    Bounce1,
    Bounce2,
    Bounce3,
    Bounce4,
    Bounce5,
    GlassBreak1,
    GlassBreak2,
    GlassBreakMultiple,
    CubeCollect,
    LevelPass
}
