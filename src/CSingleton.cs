/// <summary>
/// One shared instance of a plain class, made on first use. The class starts itself (e.g. its
/// own Init) when its owner calls it.
/// </summary>
public class CSingleton<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
