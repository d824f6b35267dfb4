/// <summary>
/// 监听游戏时间
/// </summary>
public interface IListenGameClock
{

    /// <summary>
    /// Success and OnFaild report the two outcomes of listening for game time.
    /// </summary>
    void Success();
    void OnFaild();

}
