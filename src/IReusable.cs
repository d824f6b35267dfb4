/// <summary>
/// 池子对像公共规范接口
/// </summary>
public interface IReusable
{
    /// <summary>
    /// OnSpawn runs when an object is taken from the pool, and OnUnspawn when it is returned.
    /// </summary>
    void OnSpawn();
    void OnUnspawn();
}
