/// <summary>
/// The Android side of the ad SDK; the game names only its callback type.
/// </summary>
public class AndroidControl
{
    public delegate void Callback();
}
