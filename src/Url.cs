/// <summary>
/// Server addresses the game asks.
/// </summary>
public static class Url
{
    /// <summary>
    /// The splash parameter (SplashInfo JSON), on the server that gives the game's time.
    /// </summary>
    public static readonly string CheckUrl = "http://game.example/api/apps/game/param.action";
}
