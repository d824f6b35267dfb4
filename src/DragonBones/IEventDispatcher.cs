namespace DragonBones
{
    /// <summary>
    /// - The event data.
    /// </summary>
    /// <version>DragonBones 4.5</version>
    /// <language>en_US</language>
    /// -
    /// <summary>
    /// - EventObject 数据。
    /// </summary>
    /// <version>DragonBones 4.5</version>
    /// <language>zh_CN</language>
    public delegate void ListenerDelegate<T>(string type, T eventObject);
}
