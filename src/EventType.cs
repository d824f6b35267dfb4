/// <summary>
/// Event ids with their own Register and Broadcast overloads; 301 and up, apart from Const's
/// 101-104 and EventEnum's.
/// </summary>
public enum EventType
{
    初始化红包 = 301,
}
